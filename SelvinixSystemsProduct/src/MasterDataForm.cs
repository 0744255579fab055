/*
 * A generic list-and-edit screen for one master-data type T: a grid of all records, and beside it
 * a panel with Code, Name, an optional Category and Post that opens for a new or double-clicked
 * record. The user's rights for the module are read on Load and control insert, update, delete and
 * print. SaveRecords and DeleteRecords go through MasterDataManager<T> and then reload the grid. A
 * hidden label holds the id being edited, with "0" meaning a new record. With mICRUDToServer set,
 * the form works as a registration dialog: it opens on a new record with mNewName filled in, and
 * closes after a successful save with the new id in mSavedId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Controls;
using Selvinix.Systems.Utilities;

namespace Selvinix.Systems.Product
{
    /// <summary>Maintenance screen shared by the master-data forms: the list, and Code/Name/Post beside it.</summary>
    public class MasterDataForm<T> : Form, ICRUD, IComboSelection, IRowCountUpdater where T : MasterData, new()
    {
        /// <summary>
        /// These stay false until Default_Load fills them from the user's rights for myModuleId, so
        /// nothing is allowed before Load.
        /// </summary>
        private bool allow_select, allow_insert, allow_update, allow_delete, allow_print,
            allow_approved, allow_checked, allow_noted, allow_prepared, allow_received;
        private readonly int myModuleId;
        /// <summary>
        /// Both are null when the type has no category; then CategoryultraCombo is never created
        /// and stays null.
        /// </summary>
        private readonly Func<T, int> myGetCategory;
        private readonly Action<T, int> mySetCategory;
        /// <summary>
        /// The grid sits in Panel1 and the edit fields in Panel2. Panel2 is fixed, so resizing the
        /// form widens only the grid. Collapsing Panel2 is how the edit panel is hidden.
        /// </summary>
        private SplitContainer splitContainer1 = new SplitContainer { Size = new Size(780, 440), SplitterDistance = 430, FixedPanel = FixedPanel.Panel2, Dock = DockStyle.Fill };
        private UltraGrid ultraGrid1 = new UltraGrid { Dock = DockStyle.Fill };
        /// <summary>
        /// Holds the id of the record in the edit panel, "0" for a new one. It has no Name, so the
        /// Idlabel rule in ControlUtil.ClearContent does not match it, and EndEditing resets it
        /// directly.
        /// </summary>
        private Label Idlabel = new Label { Text = "0", Visible = false };
        private TextBox CodetextBox, NametextBox;
        private CheckBox PostcheckBox;
        private UltraCombo CategoryultraCombo;
        public ICRUDButton icrudButton1 = new ICRUDButton();
        public ExpandPanelControl expandPanelControl1 = new ExpandPanelControl { Dock = DockStyle.Top };
        public CollapsePanelControl collapsePanelControl1 = new CollapsePanelControl { Dock = DockStyle.Top };

        /// <summary>
        /// The caller sets this before the form loads to open it as a registration dialog.
        /// </summary>
        public bool mICRUDToServer { get; set; }
        // Registration dialog (mICRUDToServer): name of the new record, and its id once saved.
        public string mNewName { get; set; }
        /// <summary>
        /// Stays 0 unless a save in dialog mode returns a positive id.
        /// </summary>
        public int mSavedId { get; private set; }
        public Vellaza.Qasa.PluginInterface.IPluginHost PluginHost { get; set; }
        public Vellaza.Qasa.PluginInterface.IPlugin Plugin { get; set; }

        /// <summary>getCategory/setCategory, when given, add a product category combo bound to that id.</summary>
        protected MasterDataForm(Modules module, string caption, Func<T, int> getCategory = null, Action<T, int> setCategory = null)
        {
            myModuleId = (int)module;
            myGetCategory = getCategory;
            mySetCategory = setCategory;
            Text = caption;
            ClientSize = new Size(780, 440);
            splitContainer1.Panel1.Controls.Add(ultraGrid1);
            splitContainer1.Panel1.Controls.Add(expandPanelControl1);
            splitContainer1.Panel2.Controls.Add(collapsePanelControl1);
            splitContainer1.Panel2.Controls.Add(Idlabel);
            // Fields are stacked 30 pixels apart: Code at 40, Name at 70, Category at 100 when
            // present, then Post at 100 or 130, with the buttons 35 below Post (135 or 165).
            CodetextBox = Field("Code:", new TextBox(), 40);
            NametextBox = Field("Name:", new TextBox(), 70);
            int y = 100;
            if (getCategory != null) { CategoryultraCombo = Field("Category:", new UltraCombo(), y); y += 30; }
            PostcheckBox = Field("Post:", new CheckBox(), y);
            icrudButton1.Location = new Point(90, y + 35);
            splitContainer1.Panel2.Controls.Add(icrudButton1);
            Controls.Add(splitContainer1);

            Load += Default_Load;
            Activated += (s, e) => UpdateRowCount(ultraGrid1.Rows.Count);
            ultraGrid1.InitializeLayout += ThemeUtil.UltraGridThemeColor;
            ultraGrid1.DoubleClickRow += ultraGrid1_DoubleClickRow;
            // The grid's own delete is cancelled and replaced by DeleteRecords, which checks the
            // delete right, asks for confirmation and removes only the active row through the
            // manager.
            ultraGrid1.BeforeRowsDeleted += (s, e) => { e.Cancel = true; DeleteRecords(); };
            icrudButton1._SaveRecord += (s, e) =>
            {
                // SaveRecords returns 0 when the save is refused or invalid, so the dialog stays
                // open for correction and only a real id closes it.
                int id = SaveRecords();
                if (mICRUDToServer && id > 0) { mSavedId = id; Close(); }
            };
            icrudButton1._CancelTransaction += (s, e) => CancelTransaction();
            expandPanelControl1._ExpandPanel += (s, e) =>
            {
                // Reopening the panel needs the insert right for a new record and the update right
                // for an edited one.
                if (Idlabel.Text == "0" ? allow_insert : allow_update) ControlUtil.ExpandPanel(splitContainer1);
            };
            collapsePanelControl1._HidePanel += (s, e) => ControlUtil.HidePanel(splitContainer1);
        }

        /// <summary>
        /// Adds a caption label at x 12 and the control at x 90 on the same row of Panel2, and
        /// returns the control with its own type.
        /// </summary>
        private TControl Field<TControl>(string caption, TControl control, int y) where TControl : Control
        {
            splitContainer1.Panel2.Controls.Add(new Label { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            control.SetBounds(90, y, 220, 22);
            splitContainer1.Panel2.Controls.Add(control);
            return control;
        }

        public void Default_Load(object sender, EventArgs e)
        {
            // Rights must be read first, because the NewRecord call below and every later action
            // test these flags.
            SessionUtil.UserValidate(ref allow_select, ref allow_insert, ref allow_update, ref allow_delete, ref allow_print,
                ref allow_approved, ref allow_checked, ref allow_noted, ref allow_prepared, ref allow_received, myModuleId);
            ThemeUtil.Controls(splitContainer1.Panel2);
            ControlUtil.TextBoxEnterLeaveEventHandler(splitContainer1.Panel2);
            RefreshAllSelection();
            // Starts with the panel hidden and empty; RefreshAllSelection above has already bound
            // the grid.
            EndEditing();
            // Opened as a registration dialog: start on a new record.
            if (mICRUDToServer)
            {
                // Forces the insert right so NewRecord does not refuse the registration dialog,
                // whatever the user's stored rights are.
                allow_insert = true;
                NewRecord();
            }
        }

        private void LoadList()
        {
            ultraGrid1.SetDataBinding(MasterDataManager<T>.GetList(), null, true);
            ultraGrid1.Refresh();
            // Called after each save and delete as well, so the reported count follows the grid.
            UpdateRowCount(ultraGrid1.Rows.Count);
        }

        private void EndEditing()
        {
            ControlUtil.ClearContent(splitContainer1.Panel2);
            ControlUtil.HidePanel(splitContainer1);
            Idlabel.Text = "0";
        }

        public void RefreshAllSelection()
        {
            LoadList();
            if (CategoryultraCombo == null) return;
            // Refilling the combo's items would lose the selection, so the current value is kept
            // and put back afterwards.
            var selected = CategoryultraCombo.Value;
            UltraComboUtil.ProductCategory(CategoryultraCombo);
            CategoryultraCombo.Value = selected;
        }

        /// <summary>
        /// "N0" writes the count with the current culture's group separators and no decimals; for
        /// example, 1234 becomes "1,234" under en-US.
        /// </summary>
        public void UpdateRowCount(int rowCount)
        {
            // Only the host's own window reports; a registration dialog leaves the count alone.
            if (MdiParent != null) Vellaza.Qasa.Utilities.SessionUtil.mDatarowsCount = rowCount.ToString("N0");
        }

        public void NewRecord()
        {
            if (!allow_insert)
            {
                MessageUtil.NotAllowedInsertAccess();
                return;
            }
            // Clears the fields and resets the id to "0" before the panel opens, so a save that
            // follows inserts a record rather than updating one.
            EndEditing();
            ControlUtil.ExpandPanel(splitContainer1);
            // The caller's combo lists posted records only.
            if (mICRUDToServer)
            {
                NametextBox.Text = mNewName;
                PostcheckBox.Checked = true;
            }
            CodetextBox.Focus();
        }

        public int SaveRecords()
        {
            // "0" means a new record, and a positive id means the row opened by double-click. The
            // insert right is checked when the panel opens, not here.
            int id = int.Parse(Idlabel.Text);
            if (id > 0 && !allow_update)
            {
                MessageUtil.NotAllowedUpdateAccess();
                return 0;
            }
            // An edited record keeps the fields this screen does not show.
            T myData = id == 0 ? new T() : MasterDataManager<T>.GetItem(id);
            myData.mCode = CodetextBox.Text.Trim();
            myData.mName = NametextBox.Text.Trim();
            myData.mPost = PostcheckBox.Checked;
            myData.mUserId = SessionUtil.mUser.mId;
            // The combo is read only when a setter was given, because the argument is not
            // evaluated when mySetCategory is null. An empty combo gives 0.
            mySetCategory?.Invoke(myData, ControlUtil.UltraComboReturnValue(CategoryultraCombo));
            // On failure the broken rules are listed, and the panel keeps its entries so the user
            // can correct them.
            if (!myData.Validate())
            {
                new ValidationListForm { mBrokenRules = myData.BrokenRules, TopMost = true }.ShowDialog();
                return 0;
            }
            // The manager's returned id becomes this method's result; the _SaveRecord handler
            // treats a positive value as success.
            id = MasterDataManager<T>.Save(myData);
            EndEditing();
            LoadList();
            return id;
        }

        public void DeleteRecords()
        {
            if (!allow_delete)
            {
                MessageUtil.NotAllowedDeleteAccess();
                return;
            }
            // The rights message comes before the row check, so a user without the right is told
            // so even when no row is selected.
            if (ultraGrid1.ActiveRow == null || !MessageUtil.AskDelete()) return;
            T myData = (T)ultraGrid1.ActiveRow.ListObject;
            myData.mUserId = SessionUtil.mUser.mId;
            MasterDataManager<T>.Delete(myData);
            LoadList();
        }

        public void PrintRecords()
        {
            if (!allow_print) MessageUtil.NotAllowedPrintAccess();
        }

        public void CancelTransaction()
        {
            // A registration dialog closes at once without asking and leaves mSavedId at 0, so the
            // caller sees that no record was added.
            if (mICRUDToServer) Close();
            else if (MessageUtil.AskCancelEdit()) EndEditing();
        }

        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Opens the row for editing without checking the update right; SaveRecords refuses the
            // save later if that right is missing.
            T myData = (T)e.Row.ListObject;
            Idlabel.Text = myData.mId.ToString();
            CodetextBox.Text = myData.mCode;
            NametextBox.Text = myData.mName;
            PostcheckBox.Checked = myData.mPost;
            // Runs only when the type has a category, since otherwise the combo does not exist.
            if (myGetCategory != null) CategoryultraCombo.Value = myGetCategory(myData);
            ControlUtil.ExpandPanel(splitContainer1);
            NametextBox.Focus();
        }
    }
}
