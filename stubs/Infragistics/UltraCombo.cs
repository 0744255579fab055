// Stand-in for the commercial Infragistics UltraCombo control, built on a Windows Forms ComboBox.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButtonEventArgs : EventArgs { }
}

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraCombo : UserControl
    {
        ComboBox c = new ComboBox { Dock = DockStyle.Fill };
        Button b;
        object v;
        bool ro;
        AutoCompleteMode am;
        EventHandler<EditorButtonEventArgs> eb;
        public string ValueMember { get; set; }
        public string DisplayMember { get => c.DisplayMember; set => c.DisplayMember = value; }
        public event EventHandler ValueChanged;

        public UltraCombo()
        {
            Controls.Add(c);
            Height = c.Height;
            c.KeyDown += (s, e) => OnKeyDown(e);
            c.SelectedIndexChanged += Chg;
            c.TextChanged += Chg;
        }

        void Chg(object s, EventArgs e)
        {
            var n = Value;
            if (!Equals(n, v)) { v = n; ValueChanged?.Invoke(this, EventArgs.Empty); }
        }

        object V(object i) => i.GetType().GetProperty(ValueMember).GetValue(i);

        public void SetDataBinding(object dataSource, string dataMember)
        {
            var old = Value;
            c.Items.Clear();
            if (dataSource is IEnumerable e) c.Items.AddRange(e.Cast<object>().ToArray());
            Value = old;
        }

        public object Value
        {
            get
            {
                var i = c.SelectedItem;
                if (i == null || c.GetItemText(i) != c.Text) i = c.Items.Cast<object>().FirstOrDefault(x => c.GetItemText(x) == c.Text);
                return i == null ? null : V(i);
            }
            set
            {
                c.SelectedIndex = c.Items.Cast<object>().ToList().FindIndex(x => Equals(V(x), value));
                if (c.SelectedIndex < 0) c.Text = "";
                Chg(null, null);
            }
        }

        public override string Text { get => c.Text; set => c.Text = value; }
        public bool ReadOnly { get => ro; set => c.Enabled = !(ro = value); }

        public AutoCompleteMode AutoCompleteMode
        {
            get => am;
            set
            {
                am = value;
                c.AutoCompleteMode = (System.Windows.Forms.AutoCompleteMode)Math.Max(0, (int)value - 1);
                c.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public event EventHandler<EditorButtonEventArgs> EditorButtonClick
        {
            add
            {
                eb += value;
                if (b != null) return;
                b = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, TabStop = false };
                b.Click += (s, e) => eb?.Invoke(this, new EditorButtonEventArgs());
                Controls.Add(b);
            }
            remove => eb -= value;
        }

        public new void Refresh() => base.Refresh();
    }
}
