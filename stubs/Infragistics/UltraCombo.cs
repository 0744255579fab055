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
        ComboBox myComboBox = new ComboBox { Dock = DockStyle.Fill };
        Button myEditorButton;
        object myLastValue;
        bool myReadOnly;
        AutoCompleteMode myAutoCompleteMode;
        EventHandler<EditorButtonEventArgs> myEditorButtonClick;
        public string ValueMember { get; set; }
        public string DisplayMember { get => myComboBox.DisplayMember; set => myComboBox.DisplayMember = value; }
        public event EventHandler ValueChanged;

        public UltraCombo()
        {
            Controls.Add(myComboBox);
            Height = myComboBox.Height;
            myComboBox.KeyDown += (s, e) => OnKeyDown(e);
            myComboBox.SelectedIndexChanged += RaiseValueChangedIfNew;
            myComboBox.TextChanged += RaiseValueChangedIfNew;
        }

        void RaiseValueChangedIfNew(object sender, EventArgs e)
        {
            var value = Value;
            if (!Equals(value, myLastValue)) { myLastValue = value; ValueChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// ValueMember is read only as a public property of each item, so DataTable or DataView
        /// rows, which Infragistics' UltraCombo binds by column, don't work in this stub.
        /// </summary>
        object ItemValue(object item) => item.GetType().GetProperty(ValueMember).GetValue(item);

        /// <summary>
        /// dataMember is ignored here, whereas Infragistics uses it to pick a member of the data
        /// source, such as a table.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            var old = Value;
            myComboBox.Items.Clear();
            if (dataSource is IEnumerable e) myComboBox.Items.AddRange(e.Cast<object>().ToArray());
            Value = old;
        }

        public object Value
        {
            get
            {
                var item = myComboBox.SelectedItem;
                if (item == null || myComboBox.GetItemText(item) != myComboBox.Text) item = myComboBox.Items.Cast<object>().FirstOrDefault(x => myComboBox.GetItemText(x) == myComboBox.Text);
                return item == null ? null : ItemValue(item);
            }
            set
            {
                myComboBox.SelectedIndex = myComboBox.Items.Cast<object>().ToList().FindIndex(x => Equals(ItemValue(x), value));
                if (myComboBox.SelectedIndex < 0) myComboBox.Text = "";
                RaiseValueChangedIfNew(null, null);
            }
        }

        public override string Text { get => myComboBox.Text; set => myComboBox.Text = value; }
        public bool ReadOnly { get => myReadOnly; set => myComboBox.Enabled = !(myReadOnly = value); }

        public AutoCompleteMode AutoCompleteMode
        {
            get => myAutoCompleteMode;
            set
            {
                myAutoCompleteMode = value;
                myComboBox.AutoCompleteMode = (System.Windows.Forms.AutoCompleteMode)Math.Max(0, (int)value - 1);
                myComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public event EventHandler<EditorButtonEventArgs> EditorButtonClick
        {
            add
            {
                myEditorButtonClick += value;
                if (myEditorButton != null) return;
                myEditorButton = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, TabStop = false };
                myEditorButton.Click += (s, e) => myEditorButtonClick?.Invoke(this, new EditorButtonEventArgs());
                Controls.Add(myEditorButton);
            }
            remove => myEditorButtonClick -= value;
        }

        public new void Refresh() => base.Refresh();
    }
}
