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
    /// <summary>
    /// This stub's ColumnStyle has only three members, while Infragistics' enum has many more
    /// styles, such as check boxes and drop-downs.
    /// </summary>
    public enum ColumnStyle { Default, Button, Edit }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect }

    public class UltraGrid : UserControl
    {
        DataGridView myGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        PropertyInfo[] myProperties = new PropertyInfo[0];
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
            Controls.Add(myGrid);
            myGrid.CurrentCellChanged += (s, e) => { if (myGrid.CurrentRow != null && myGrid.CurrentRow.Index < Rows.Count) ActiveRow = Rows[myGrid.CurrentRow.Index]; };
            myGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(ActiveRow = Rows[e.RowIndex])); };
            myGrid.CellContentClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = Rows[e.RowIndex].Cells.list[e.ColumnIndex];
                if (cell.Style == ColumnStyle.Button) { ActiveRow = cell.Row; ClickCellButton?.Invoke(this, new CellEventArgs(cell)); }
            };
            myGrid.CellValueChanged += (s, e) => { try { myProperties[e.ColumnIndex].SetValue(Rows[e.RowIndex].ListObject, myGrid[e.ColumnIndex, e.RowIndex].Value); } catch { } };
            myGrid.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                var rows = myGrid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).Select(i => Rows[i]).ToArray();
                if (e.KeyCode != Keys.Delete || rows.Length == 0) return;
                e.Handled = true;
                // Delete goes straight to BeforeRowsDeleted with no confirmation prompt of the
                // grid's own, unlike Infragistics' grid, which shows one unless a handler turns it
                // off through the event arguments.
                var args = new BeforeRowsDeletedEventArgs(rows);
                BeforeRowsDeleted?.Invoke(this, args);
                if (args.Cancel || !(DataSource is IList list)) return;
                foreach (var row in rows) list.Remove(row.ListObject);
                SetDataBinding(list, null);
            };
        }

        public void SetDataBinding(object dataSource, string dataMember) => SetDataBinding(dataSource, dataMember, false, false);
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns) => SetDataBinding(dataSource, dataMember, hideNewColumns, false);
        /// <summary>
        /// dataMember, hideNewColumns and hideNewBands are ignored, and only readable value-type
        /// and string properties become columns, with no child bands; Infragistics' grid uses these
        /// arguments and shows child collections as bands.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands)
        {
            DataSource = dataSource;
            var items = (dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var itemType = dataSource?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0] ?? items.FirstOrDefault()?.GetType();
            // Plain values only, base class members first.
            myProperties = itemType == null ? new PropertyInfo[0] : itemType.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .OrderBy(p => { int depth = 0; for (var type = p.DeclaringType; type != null; type = type.BaseType) depth++; return depth; }).ToArray();
            ActiveRow = null;
            Rows.list = new List<UltraGridRow>();
            myGrid.Rows.Clear();
            myGrid.Columns.Clear();
            foreach (var p in myProperties)
            {
                var column = p.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                column.Name = column.HeaderText = p.Name;
                column.ValueType = p.PropertyType;
                myGrid.Columns.Add(column);
            }
            Rows.list = items.Select((item, index) => new UltraGridRow(myGrid, index, item, myProperties)).ToList();
            foreach (var row in Rows) myGrid.Rows.Add(row.Cells.list.Select(c => c.Value).ToArray());
            var args = new InitializeLayoutEventArgs(new UltraGridLayout());
            InitializeLayout?.Invoke(this, args);
            myGrid.ReadOnly = args.Layout.Override.AllowUpdate != DefaultableBoolean.True;
            myGrid.SelectionMode = args.Layout.Override.CellClickAction == CellClickAction.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            foreach (var row in Rows) InitializeRow?.Invoke(this, new InitializeRowEventArgs(row));
        }

        public new void Refresh() => base.Refresh();
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        internal List<UltraGridRow> list = new List<UltraGridRow>();
        public int Count => list.Count;
        public UltraGridRow this[int index] => list[index];
        public IEnumerator<UltraGridRow> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class UltraGridRow
    {
        internal UltraGridRow(DataGridView grid, int index, object listObject, PropertyInfo[] properties)
        {
            Index = index;
            ListObject = listObject;
            Cells.list = properties.Select((property, column) => new UltraGridCell(this, grid, property, column)).ToList();
        }
        public int Index { get; }
        public object ListObject { get; }
        public CellsCollection Cells { get; } = new CellsCollection();
    }

    public class CellsCollection
    {
        internal List<UltraGridCell> list;
        public bool Exists(string key) => list.Any(c => c.property.Name == key);
        public UltraGridCell this[string key] => list.First(c => c.property.Name == key);
    }

    public class UltraGridCell
    {
        DataGridView myGrid;
        internal PropertyInfo property;
        int myColumn;
        ColumnStyle myStyle;
        internal UltraGridCell(UltraGridRow row, DataGridView grid, PropertyInfo property, int column) { Row = row; myGrid = grid; this.property = property; myColumn = column; }
        public UltraGridRow Row { get; }
        /// <summary>
        /// Activation is only stored in this stub. Infragistics' grid uses NoEdit and Disabled to
        /// block editing of the cell, but here only the layout's AllowUpdate decides whether cells
        /// can be edited.
        /// </summary>
        public Activation Activation { get; set; }
        public object Value => property.GetValue(Row.ListObject);
        public ColumnStyle Style
        {
            get => myStyle;
            set { myStyle = value; if (myStyle == ColumnStyle.Button) myGrid.Rows[Row.Index].Cells[myColumn] = new DataGridViewButtonCell { Value = Value }; }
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
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows) { Rows = rows; }
        public UltraGridRow[] Rows { get; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
}
