// Stand-in for the commercial Infragistics UltraWinGrid control, built on a Windows Forms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum AutoCompleteMode { Default, None, Suggest, Append, SuggestAppend }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum ColumnStyle { Default, Button, Edit }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect }

    public class UltraGrid : UserControl
    {
        DataGridView g = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        PropertyInfo[] ps = new PropertyInfo[0];
        public object DataSource { get; private set; }
        public RowsCollection Rows { get; } = new RowsCollection();
        public UltraGridRow ActiveRow { get; set; }
        public event EventHandler<InitializeLayoutEventArgs> InitializeLayout;
        public event EventHandler<InitializeRowEventArgs> InitializeRow;
        public event EventHandler<DoubleClickRowEventArgs> DoubleClickRow;
        public event EventHandler<BeforeRowsDeletedEventArgs> BeforeRowsDeleted;
        public event EventHandler<CellEventArgs> ClickCellButton;

        public UltraGrid()
        {
            Controls.Add(g);
            g.CurrentCellChanged += (s, e) => { if (g.CurrentRow != null && g.CurrentRow.Index < Rows.Count) ActiveRow = Rows[g.CurrentRow.Index]; };
            g.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(ActiveRow = Rows[e.RowIndex])); };
            g.CellContentClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var c = Rows[e.RowIndex].Cells.l[e.ColumnIndex];
                if (c.Style == ColumnStyle.Button) { ActiveRow = c.Row; ClickCellButton?.Invoke(this, new CellEventArgs(c)); }
            };
            g.CellValueChanged += (s, e) => { try { ps[e.ColumnIndex].SetValue(Rows[e.RowIndex].ListObject, g[e.ColumnIndex, e.RowIndex].Value); } catch { } };
            g.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                var rs = g.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).Select(i => Rows[i]).ToArray();
                if (e.KeyCode != Keys.Delete || rs.Length == 0) return;
                e.Handled = true;
                var a = new BeforeRowsDeletedEventArgs(rs);
                BeforeRowsDeleted?.Invoke(this, a);
                if (a.Cancel || !(DataSource is IList l)) return;
                foreach (var r in rs) l.Remove(r.ListObject);
                SetDataBinding(l, null);
            };
        }

        public void SetDataBinding(object dataSource, string dataMember) => SetDataBinding(dataSource, dataMember, false, false);
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns) => SetDataBinding(dataSource, dataMember, hideNewColumns, false);
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands)
        {
            DataSource = dataSource;
            var items = (dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var t = dataSource?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0] ?? items.FirstOrDefault()?.GetType();
            // Plain values only, base class members first.
            ps = t == null ? new PropertyInfo[0] : t.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .OrderBy(p => { int d = 0; for (var b = p.DeclaringType; b != null; b = b.BaseType) d++; return d; }).ToArray();
            ActiveRow = null;
            Rows.l = new List<UltraGridRow>();
            g.Rows.Clear();
            g.Columns.Clear();
            foreach (var p in ps)
            {
                var c = p.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                c.Name = c.HeaderText = p.Name;
                c.ValueType = p.PropertyType;
                g.Columns.Add(c);
            }
            Rows.l = items.Select((o, i) => new UltraGridRow(g, i, o, ps)).ToList();
            foreach (var r in Rows) g.Rows.Add(r.Cells.l.Select(c => c.Value).ToArray());
            var a = new InitializeLayoutEventArgs(new UltraGridLayout());
            InitializeLayout?.Invoke(this, a);
            g.ReadOnly = a.Layout.Override.AllowUpdate != DefaultableBoolean.True;
            g.SelectionMode = a.Layout.Override.CellClickAction == CellClickAction.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            foreach (var r in Rows) InitializeRow?.Invoke(this, new InitializeRowEventArgs(r));
        }

        public new void Refresh() => base.Refresh();
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        internal List<UltraGridRow> l = new List<UltraGridRow>();
        public int Count => l.Count;
        public UltraGridRow this[int i] => l[i];
        public IEnumerator<UltraGridRow> GetEnumerator() => l.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => l.GetEnumerator();
    }

    public class UltraGridRow
    {
        internal UltraGridRow(DataGridView g, int i, object o, PropertyInfo[] ps)
        {
            Index = i;
            ListObject = o;
            Cells.l = ps.Select((p, c) => new UltraGridCell(this, g, p, c)).ToList();
        }
        public int Index { get; }
        public object ListObject { get; }
        public CellsCollection Cells { get; } = new CellsCollection();
    }

    public class CellsCollection
    {
        internal List<UltraGridCell> l;
        public bool Exists(string key) => l.Any(c => c.p.Name == key);
        public UltraGridCell this[string key] => l.First(c => c.p.Name == key);
    }

    public class UltraGridCell
    {
        DataGridView g;
        internal PropertyInfo p;
        int c;
        ColumnStyle s;
        internal UltraGridCell(UltraGridRow r, DataGridView g, PropertyInfo p, int c) { Row = r; this.g = g; this.p = p; this.c = c; }
        public UltraGridRow Row { get; }
        public Activation Activation { get; set; }
        public object Value => p.GetValue(Row.ListObject);
        public ColumnStyle Style
        {
            get => s;
            set { s = value; if (s == ColumnStyle.Button) g.Rows[Row.Index].Cells[c] = new DataGridViewButtonCell { Value = Value }; }
        }
    }

    public class UltraGridOverride
    {
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
    }

    public class UltraGridLayout { public UltraGridOverride Override { get; } = new UltraGridOverride(); }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout l) { Layout = l; }
        public UltraGridLayout Layout { get; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow r) { Row = r; }
        public UltraGridRow Row { get; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow r) { Row = r; }
        public UltraGridRow Row { get; }
    }

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] r) { Rows = r; }
        public UltraGridRow[] Rows { get; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell c) { Cell = c; }
        public UltraGridCell Cell { get; }
    }
}
