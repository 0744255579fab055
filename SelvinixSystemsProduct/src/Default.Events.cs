/*
 * Runs the product maintenance form. A master grid (ultraGrid1) lists products, and panel 2 of
 * splitContainer1 holds the editor plus four account-line grids: purchases (ultraGrid2), sales
 * (ultraGrid3), cash disbursement (ultraGrid4) and cash receipts (ultraGrid5). Default_Load fills
 * the allow_* permission flags, and the ICRUD methods check those flags before they act.
 * EndEditing puts the editor, its grids and the queued line deletions back to a blank state.
 * Approval and disapproval go through a LoginCredentials dialog, with the shared clickedTextBox
 * field telling its closing handler which action to apply. The toolbar filters rebind ultraGrid1
 * and publish its row count to the session.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Bll;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Validation;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Vellaza.Qasa.Utilities;
using Vellaza.Qasa.PluginInterface;
using System.ComponentModel;
using Vellaza.Qasa.BusinessEntities;
using Vellaza.Qasa.Bll;

namespace Selvinix.Systems.Product
{
    public partial class Default : Form, ICRUD, IComboSelection, IRowCountUpdater
    {
        #region ProductItem
        /// <summary>
        /// Binds ultraGrid4 to whatever ProductItemCashDisbursementManager returns for a criteria
        /// that carries only the product's mId, then repaints the grid.
        /// </summary>
        private void LoadFormControlsFromProductItemCashDisbursement(ProductItem myProductItem)
        {
            ProductItemCashDisbursementCriteria myCriteria = new ProductItemCashDisbursementCriteria();
            myCriteria.mProductItem = myProductItem.mId;

            ultraGrid4.SetDataBinding(ProductItemCashDisbursementManager.GetList(myCriteria), null, true, true);

            ultraGrid4.Refresh();
        }

        /// <summary>
        /// Same pattern as the cash disbursement loader, but for cash receipts lines in ultraGrid5.
        /// </summary>
        private void LoadFormControlsFromProductItemCashReceipts(ProductItem myProductItem)
        {
            ProductItemCashReceiptsCriteria myCriteria = new ProductItemCashReceiptsCriteria();
            myCriteria.mProductItem = myProductItem.mId;

            ultraGrid5.SetDataBinding(ProductItemCashReceiptsManager.GetList(myCriteria), null, true, true);

            ultraGrid5.Refresh();
        }
        #endregion

        #region Begin

        /// <summary>
        /// Returns the editor to a blank new-record state: clears and hides panel 2, resets the id
        /// and type, defaults the currency, empties all four line grids and drops queued deletions.
        /// In edit mode it also closes the form.
        /// </summary>
        private void EndEditing()
        {
            // Clear all input on panel 2
            ControlUtil.ClearContent(splitContainer1.Panel2);
            // Hide panel 2
            ControlUtil.HidePanel(splitContainer1);

            // Reset label from panel2
            Idlabel.Text = "0";
            //Reset Radion button inside frame Type
            ItemradioButton.Checked = true;
            // Setting Checked to true raises no CheckedChanged when the button is already checked,
            // so _SelectedItemType is assigned here directly to keep it in step with the radio
            // button.
            _SelectedItemType = ItemradioButton.Text;

            // Clear grid detail ProductItems
            CurrencyultraCombo.Value = CompanyNamesManager.GetList().First().mCurrencyId;

            // Each grid is rebound to a new, empty collection of its own line type. This keeps the
            // grid's DataSource of the type that later code casts it to, such as the
            // ProductItemPurchaseCollection cast in the chart-of-account handler.
            ultraGrid2.SetDataBinding(new ProductItemPurchaseCollection(), null, true);
            ultraGrid2.Refresh();

            ultraGrid3.SetDataBinding(new ProductItemSalesCollection(), null, true);
            ultraGrid3.Refresh();

            ultraGrid4.SetDataBinding(new ProductItemCashDisbursementCollection(), null, true);
            ultraGrid4.Refresh();

            ultraGrid5.SetDataBinding(new ProductItemCashReceiptsCollection(), null, true);
            ultraGrid5.Refresh();

            // Drops any queued line deletions so they cannot be applied by a later save of a
            // different product.
            ClearDeletedProductItems();

            // Close does not leave this method, so the rebinding below still runs after the form
            // is asked to close.
            if (mEditMode == true) Close();

            ultraGrid2.SetDataBinding(new ProductItemPurchaseCollection(), null, true);
            ultraGrid2.Refresh();

            ultraGrid3.SetDataBinding(new ProductItemSalesCollection(), null, true);
            ultraGrid3.Refresh();

            ultraGrid4.SetDataBinding(new ProductItemCashDisbursementCollection(), null, true);
            ultraGrid4.Refresh();

            ultraGrid5.SetDataBinding(new ProductItemCashReceiptsCollection(), null, true);
            ultraGrid5.Refresh();
        }

        // Line deletions queued for the product being edited; they go with its next save only.
        private void ClearDeletedProductItems()
        {
            // Each collection is replaced with a new instance rather than emptied in place.
            deleted_ProductItemPurchaseCollection = new ProductItemPurchaseCollection();
            deleted_ProductItemSalesCollection = new ProductItemSalesCollection();
            deleted_ProductItemCashDisbursementCollection = new ProductItemCashDisbursementCollection();
            deleted_ProductItemCashReceiptsCollection = new ProductItemCashReceiptsCollection();
        }

        /// <summary>
        /// Requires allow_insert. When the form is used as a master-detail child (mICRUDToServer),
        /// the new record is pre-filled from the values held in the _ItemFromCanvass, _SupplierId,
        /// _UnitId, _CurrencyId and _DepartmentId fields.
        /// </summary>
        public void NewRecord()
        {
            if (this.allow_insert == false)
            {
                MessageUtil.NotAllowedInsertAccess();
                return;
            }

            // Clears any previous product's values and queued deletions before the panel opens. In
            // edit mode this call closes the form.
            EndEditing();

            // Show panel 2
            ControlUtil.ExpandPanel(splitContainer1);

            // Check if form is call as master detail form
            if (mICRUDToServer == true)
            {
                NametextBox.Text = this._ItemFromCanvass;
                SupplierultraCombo.Value = this._SupplierId;
                UnitultraCombo.Value = this._UnitId;
                // The inventory unit is given the same _UnitId as the unit, so both combos start
                // on the same unit.
                InventoryultraCombo.Value = this._UnitId;
                CurrencyultraCombo.Value = this._CurrencyId;
                DepartmentultraCombo.Value = this._DepartmentId;
            }
        }

        /// <summary>
        /// Returns 0 when the update is refused or validation fails; otherwise it returns
        /// SaveProduct's result. The update check applies only when Idlabel holds a positive id, so
        /// a new record (id "0") is not checked here. int.Parse throws FormatException if Idlabel
        /// does not hold an integer.
        /// </summary>
        public int SaveRecords()
        {
            if (this.allow_update == false && int.Parse(Idlabel.Text) > 0)
            {
                MessageUtil.NotAllowedUpdateAccess();
                return 0;
            }



            // Create object fo BrokenRulesCollection
            BrokenRulesCollection ErrorCol = new BrokenRulesCollection();

            // Check for required fields
            if (ItemradioButton.Checked == true)
            {
                // Convert.ToInt32 turns a null combo Value into 0, so an empty selection counts as
                // missing. Each failing check calls Focus, so the last failing control keeps
                // focus. For example, with both category and short name missing, focus ends on
                // shortNametextBox.
                if (Convert.ToInt32(CategoryultraCombo.Value) == 0)
                {
                    ErrorCol.Add(new BrokenRule("", "      •  Category"));
                    CategoryultraCombo.Focus();
                }

                if (Convert.ToInt32(InventoryultraCombo.Value) == 0)
                {
                    ErrorCol.Add(new BrokenRule("", "      •  Inventory Unit"));
                    InventoryultraCombo.Focus();
                }

                if (string.IsNullOrEmpty(shortNametextBox.Text))
                {
                    ErrorCol.Add(new BrokenRule("", "      •  Short Name"));
                    shortNametextBox.Focus();
                }

                // This is a second, text-based check: the trimmed combo text must exactly match an
                // existing category mName. The == comparison is ordinal and case-sensitive, so
                // "widgets" fails against "Widgets". Empty text and "0" are not looked up.
                string selectedCategory = CategoryultraCombo.Text?.Trim();

                if (!string.IsNullOrEmpty(selectedCategory) && selectedCategory != "0")
                {
                    bool exists = ProductCategoryManager.GetList()
                                                        .Any(x => x.mName == selectedCategory);

                    if (!exists)
                    {
                        ErrorCol.Add(new BrokenRule("", "      •  Category does not exist."));
                        CategoryultraCombo.Focus();
                    }
                }

                // Same exact, case-sensitive name lookup, here against UnitManager's unit list for
                // the inventory unit.
                string selectedInventoryUnit = InventoryultraCombo.Text?.Trim();

                if (!string.IsNullOrEmpty(selectedInventoryUnit) && selectedInventoryUnit != "0")
                {
                    bool exists = UnitManager.GetList()
                                             .Any(x => x.mName == selectedInventoryUnit);

                    if (!exists)
                    {
                        ErrorCol.Add(new BrokenRule("", "      •  Inventory Unit does not exist."));
                        InventoryultraCombo.Focus();
                    }
                }
            }



            // Check for required fields
            if (ErrorCol.Count > 0)
            {
                // All broken rules are shown together in one modal list, each with its
                // bullet-indented label, and nothing is saved.
                ValidationListForm DetailForm = new ValidationListForm();
                DetailForm.mBrokenRules = ErrorCol;
                DetailForm.ShowDialog();

                return 0;
            }
            else return this.SaveProduct();
            
        }
        #endregion

        #region Cancel Transaction
        /// <summary>
        /// Only a confirmed cancel discards the editor's contents through EndEditing.
        /// </summary>
        public void CancelTransaction()
        {
            if (MessageUtil.AskCancelEdit()) EndEditing();
        }
        #endregion

        #region DeleteRecords
        /// <summary>
        /// Deletes the product whose id is in this._mId, not necessarily the product shown in the
        /// editor. Before the delete it stamps the session user's id on the record. Afterwards the
        /// list is reloaded, but the editor panel is not cleared.
        /// </summary>
        public void DeleteRecords()
        {
            if (this.allow_delete == false)
            {
                MessageUtil.NotAllowedDeleteAccess();
                return;
            }

            if (MessageUtil.AskDelete())
            {
                Selvinix.Systems.BusinessEntities.Product myData = Selvinix.Systems.Bll.ProductManager.GetItem(this._mId);
                myData.mUserId = Selvinix.Systems.Utilities.SessionUtil.mUser.mId;
                // Delete product from database
                ProductManager.Delete(myData);
                // Refresh product list
                LoadProduct();
            }


        }
        #endregion

        public void PrintRecords()
        {
            if (this.allow_print == false)
            {
                MessageUtil.NotAllowedPrintAccess();
                return;
            }


        }

        #region Grid Events
        private void ultraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ThemeUtil.UltraGridThemeColor(sender, e);
        }
        /// <summary>
        /// Header-area rows report index -1 and are ignored. The record is fetched by this._mId,
        /// not read from e.Row, so whatever _mId holds when the double-click arrives is what gets
        /// loaded.
        /// </summary>
        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Index == -1) return;

            Selvinix.Systems.BusinessEntities.Product myData = Selvinix.Systems.Bll.ProductManager.GetItem(this._mId);
            // Load data from database to Form's controls
            LoadFormControlsFromProduct(myData);

            // expand Panel 2
            ControlUtil.ExpandPanel(splitContainer1);
            CodetextBox.Focus();

            
        }

        /// <summary>
        /// The grid's own deletion is always cancelled, whatever the permission. Rows are removed
        /// only through DeleteRecords, which deletes in the database and reloads the list.
        /// </summary>
        private void ultraGrid1_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            if (this.allow_delete == false)
                MessageUtil.NotAllowedDeleteAccess();
            else
                DeleteRecords();

            e.Cancel = true;
        }
        #endregion

        #region Expand CollapsePanel
        /// <summary>
        /// An Idlabel of "0" marks a new record, which needs insert permission; any other id needs
        /// update permission. Without the matching permission the click does nothing.
        /// </summary>
        private void expandPanelControl1__ExpandPanel(object sender, EventArgs e)
        {
            if (Idlabel.Text == "0" && this.allow_insert == true)
                ControlUtil.ExpandPanel(splitContainer1);
            else if (Idlabel.Text != "0" && this.allow_update == true)
                ControlUtil.ExpandPanel(splitContainer1);
        }

        private void collapsePanelControl1__HidePanel(object sender, EventArgs e)
        {
            ControlUtil.HidePanel(splitContainer1);
        }
        #endregion
        /// <summary>
        /// UserValidate fills the ten permission flags by ref for the Product module. These flags
        /// gate every CRUD, approve and print action in this form.
        /// </summary>
        public void Default_Load(object sender, EventArgs e)
        {
            Selvinix.Systems.Utilities.SessionUtil.UserValidate(ref this.allow_select, ref this.allow_insert, ref this.allow_update, ref this.allow_delete, ref this.allow_print,
                                  ref this.allow_approved, ref this.allow_checked, ref this.allow_noted, ref this.allow_prepared, ref this.allow_received,
                                         (int)Modules.Product);
            ThemeUtil.Controls(splitContainer1.Panel2);
            ControlUtil.TextBoxEnterLeaveEventHandler(splitContainer1.Panel2);

            // AddMonths(1).AddDays(-1) steps to the first day of the next month and back one day.
            // The second picker therefore gets the 30th or 31st, or the 28th or 29th in February.
            DateTime firstDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            dateTimePicker1.Value = firstDayOfMonth;
            dateTimePicker2.Value = lastDayOfMonth;

            LoadProduct();

            // EndEditing closes the form in edit mode, so it and the combo refresh run only
            // outside edit mode.
            if (mEditMode == false)
            {
                EndEditing();
                LoadProduct();
                RefreshAllSelection();
            }

            // Check if form is call as master detail form
            if (mICRUDToServer == true)
            {
                // As a master-detail child the form forces insert permission on, so NewRecord's
                // permission check always passes.
                this.allow_insert = true;
                NewRecord();
            }
        }

        /// <summary>
        /// Repopulates every lookup combo from its source. The same unit list feeds three combos
        /// (unit, inventory and conversion). Each transaction-book combo is filtered by its own
        /// book code string.
        /// </summary>
        public void RefreshAllSelection()
        {
            Selvinix.Systems.Utilities.UltraComboUtil.InventoryCategory(InventoryCategoryultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.ProductCategory(CategoryultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Unit(UnitultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Unit(InventoryultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Unit(ConversionultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Currency(CurrencyultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.ProductTracking(TrackingultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.ProductLocation(LocationultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Operator(OperatorultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Department(DepartmentultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.Supplier(SupplierultraCombo);
            Vellaza.Qasa.Utilities.UltraComboUtil.AtcCode(AtcCodeultraCombo);
            Vellaza.Qasa.Utilities.UltraComboUtil.TransactionBook(PurchasesTransactionBookultraCombo, "AP");
            Vellaza.Qasa.Utilities.UltraComboUtil.TransactionBook(SalesTransactionBookultraCombo, "AR");
            Vellaza.Qasa.Utilities.UltraComboUtil.TransactionBook(CashDisbursementTransactionBookultraCombo, "PV");
            Vellaza.Qasa.Utilities.UltraComboUtil.TransactionBook(CashReceiptsTransactionBookultraCombo, "CRV");
        }

        private void GroupingultraCombo_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Re-saves every product: the list is read once, then each product is reloaded in full
        /// with GetItem, stamped with the session user's full name and saved. N products therefore
        /// cost one list query, N reads and N saves. An empty list only shows a message.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ProductCollection myData = Selvinix.Systems.Bll.ProductManager.GetList();
            if (myData.Count == 0)
            {
                MessageUtil.Message("No record found");
                return;
            }

            foreach (Selvinix.Systems.BusinessEntities.Product mh in myData)
            {
                Selvinix.Systems.BusinessEntities.Product myProduct = Selvinix.Systems.Bll.ProductManager.GetItem(mh.mId);
                myProduct.mUserFullName = Selvinix.Systems.Utilities.SessionUtil.mUser.mUserFullName;

                ProductManager.Save(myProduct);

            }

            LoadProduct();
            MessageUtil.Message("Product sync in Product Acctg. Settings");             
        }

        private void CategoryultraCombo_ValueChanged(object sender, EventArgs e)
        {
            // Whenever the category changes, the grouping combo is reloaded with the groupings for
            // the newly selected category value.
            Selvinix.Systems.Utilities.UltraComboUtil.ProductGrouping(GroupingultraCombo, ControlUtil.UltraComboReturnValue(CategoryultraCombo));
        }

        #region IRowCountUpdater Members
        private void Default_Activated(object sender, EventArgs e)
        {
            // On activation, the grid's current row count is republished to the shared session
            // value.
            UpdateRowCount(ultraGrid1.Rows.Count);
        }

        public void UpdateRowCount(int rowCount)
        {
            // "N0" adds group separators and no decimals in the current culture, for example 1234
            // becomes "1,234" under en-US.
            Vellaza.Qasa.Utilities.SessionUtil.mDatarowsCount = rowCount.ToString("N0");
        }
        #endregion

        #region Approve/Dissappoved Method
        /// <summary>
        /// Requires approve permission and no existing approver name. clickedTextBox records that
        /// this is an approval, so the dialog's closing handler knows which fields to fill. A new
        /// dialog is created on each click, and the handler is attached to that instance only.
        /// </summary>
        private void ApprovedpictureBox_Click(object sender, EventArgs e)
        {
            if (this.allow_approved == false)
            {
                MessageUtil.Message("Not allowed to approved this transaction");
                return;
            }

            if (!string.IsNullOrEmpty(ApprovedBytextBox.Text))
            {
                MessageUtil.Message("This transaction is already approved by: " + ApprovedBytextBox.Text);
                return;
            }

            clickedTextBox = ApprovedBytextBox;

            LoginCredentials myCredentials = new LoginCredentials();
            myCredentials.FormClosing += Credentials_FormClosing;
            myCredentials.ShowDialog();
        }

        /// <summary>
        /// Disapproving uses the same approve permission and is possible only after an approver
        /// name is present.
        /// </summary>
        private void DisapprovedpictureBox_Click(object sender, EventArgs e)
        {
            if (this.allow_approved == false)
            {
                MessageUtil.Message("Not allowed to disapproved this transaction");
                return;
            }

            if (string.IsNullOrEmpty(ApprovedBytextBox.Text))
            {
                MessageUtil.Message("This product is not already approved.");
                return;
            }
            clickedTextBox = DisapprovedByNametextBox;

            LoginCredentials myCredentials = new LoginCredentials();
            myCredentials.FormClosing += Credentials_FormClosing;
            myCredentials.ShowDialog();
        }

        /// <summary>
        /// Nothing changes unless the dialog confirmed. Approval fills the approver and resets the
        /// disapprover id to "0"; disapproval does the opposite and also unchecks and disables
        /// Post. The approver text change also toggles PostcheckBox through
        /// ApprovedBytextBox_TextChanged.
        /// </summary>
        private void Credentials_FormClosing(object sender, FormClosingEventArgs e)
        {
            LoginCredentials myCredentials = (LoginCredentials)sender;

            if (myCredentials.m_Confirm && clickedTextBox == ApprovedBytextBox)
            {
                ApprovedBytextBox.Text = myCredentials.mUserName;
                ApprovedByIdlabel.Text = myCredentials.mUserId.ToString();
                DisapprovedByNametextBox.Text = string.Empty;
                DisapprovedByIdlabel.Text = "0";

            }
            else if (myCredentials.m_Confirm && clickedTextBox == DisapprovedByNametextBox)
            {
                DisapprovedByNametextBox.Text = myCredentials.mUserName;
                DisapprovedByIdlabel.Text = myCredentials.mUserId.ToString();
                ApprovedBytextBox.Text = string.Empty;
                ApprovedByIdlabel.Text = "0";
                PostcheckBox.Checked = false;
                PostcheckBox.Enabled = false;
            }

        }
        #endregion

        #region Numeric Percent Half
        private void ReorderLeveltextBox_TextChanged(object sender, EventArgs e)
        {
            // The percentage field is set to 25% of the reorder level with two decimals, for
            // example 80 gives "20.00" and 7 gives "1.75". Text that does not parse leaves the
            // percentage unchanged.
            if (double.TryParse(ReorderLeveltextBox.Text, out var num))
            {
                double half;
                double percentHalf = 0.25;

                half = num * percentHalf;

                PercentagetextBox.Text = half.ToString("N2");
            }
        }
        #endregion

        #region Enabled post
        private void ApprovedBytextBox_TextChanged(object sender, EventArgs e)
        {
            // Posting can only be ticked while an approver name is present. Both approval and
            // disapproval change this text, so this handler keeps Post in step with them.
            if (string.IsNullOrEmpty(ApprovedBytextBox.Text))
                PostcheckBox.Enabled = false;
            else
                PostcheckBox.Enabled = true;
        }
        #endregion

        #region Automatic Operator
        private void UnitultraCombo_ValueChanged(object sender, EventArgs e)
        {
            // Compares the display texts of the two unit combos. For example, Unit "Box" with
            // Inventory "Piece" turns conversion on and fills the conversion combo with "Piece".
            // Matching texts clear the conversion unit, value and operator and disable the group.
            if (UnitultraCombo.Text != InventoryultraCombo.Text)
            {
                ConversioncheckBox.Checked = true;
                ConversionultraCombo.Text = InventoryultraCombo.Text;
                conversiongroupBox.Enabled = true;
            }
            else
            {
                ConversionultraCombo.Value = null;
                ConversioncheckBox.Checked = false;
                conversiongroupBox.Enabled = false;

                ConversionValuetextBox.Text = null;
                OperatorultraCombo.Value = null;

            }

        }
        #endregion

        #region Reset input
        private void ResetButton_Click(object sender, EventArgs e)
        {
            // Approved items (a non-zero ApprovedByIdlabel) cannot be cleared. int.Parse throws if
            // the label does not hold an integer.
            if (int.Parse(ApprovedByIdlabel.Text) == 0)
                ControlUtil.ClearContent(splitContainer1.Panel2);
            else
                MessageUtil.Message("You can't reset the fields, this item is already approved.");
        }

        /// <summary>
        /// Walks the control tree depth first and blanks each supported input type. Any other
        /// control type, such as RadioButton, is left alone. SplitterPanel and TabPage derive from
        /// Panel, so recursing through a SplitContainer or TabControl reaches their contents.
        /// </summary>
        private void ResetControls(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is TextBox)
                {
                    ((TextBox)ctrl).Text = string.Empty;
                }
                else if (ctrl is MaskedTextBox)
                {
                    ((MaskedTextBox)ctrl).Text = string.Empty;
                }
                else if (ctrl is CheckBox)
                {
                    ((CheckBox)ctrl).Checked = false;
                }
                else if (ctrl is ComboBox)
                {
                    ((ComboBox)ctrl).SelectedIndex = -1;
                }
                else if (ctrl is UltraCombo)
                {
                    ((UltraCombo)ctrl).Value = null;
                    ((UltraCombo)ctrl).Text = string.Empty;
                }
                else if (ctrl is DateTimePicker)
                {
                    ((DateTimePicker)ctrl).Value = DateTime.Now;
                    ((DateTimePicker)ctrl).Checked = false;
                }
                else if (ctrl is Panel || ctrl is GroupBox || ctrl is TabControl || ctrl is FlowLayoutPanel || ctrl is TableLayoutPanel || ctrl is SplitContainer)
                {
                    ResetControls(ctrl);
                }
            }
        }
        #endregion

        #region Module Type
        /// <summary>
        /// "General" makes the inventory-related fields editable; "Fixed Asset" locks them, hides
        /// two labels and relabels the name field. Any other type string changes nothing. The
        /// strings are compared against the radio buttons' Text values.
        /// </summary>
        private void module_type(string type)
        {
            if (type == "General")
            {
                CategoryultraCombo.ReadOnly = false;
                CodetextBox.ReadOnly = false;
                categorylabel.Visible = true;
                label33.Visible = true;
                InventoryultraCombo.ReadOnly = false;
                DiscrepancyRatetextBox.ReadOnly = false;
                ReorderLeveltextBox.ReadOnly = false;
                PercentagetextBox.ReadOnly = false;
                ConversioncheckBox.Enabled = true;
                conversiongroupBox.Enabled = true;
                namelabel.Text = "Description:";
            }
            else if (type == "Fixed Asset")
            {
                CategoryultraCombo.ReadOnly = true;
                CodetextBox.ReadOnly = true;
                categorylabel.Visible = false;
                label33.Visible = false;
                InventoryultraCombo.ReadOnly = true;
                DiscrepancyRatetextBox.ReadOnly = true;
                ReorderLeveltextBox.ReadOnly = true;
                PercentagetextBox.ReadOnly = true;
                ConversioncheckBox.Enabled = false;
                conversiongroupBox.Enabled = false;
                namelabel.Text = "Asset Name:";
            }
        }

        private void ItemradioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well as the one being
            // checked. Only a checked sender updates _SelectedItemType, and module_type reapplies
            // whatever that field holds on every event.
            RadioButton rb = sender as RadioButton;
            if (rb == null)
                return;

            if (rb.Checked)
                _SelectedItemType = rb.Text;

            module_type(_SelectedItemType);
        }
        #endregion

        #region Import
        private void importlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The import dialog is modal, and the product list is not reloaded after it closes.
            ImportProduct myImport = new ImportProduct();
            myImport.ShowDialog();
        }
        #endregion

        #region Filter Processing
        /// <summary>
        /// Reloads the full product list and filters it in memory by the button's text. An
        /// unrecognised text binds an empty list. Every call also republishes the row count and
        /// reloads all combos.
        /// </summary>
        private void FilteredData(string filter_by)
        {
            var productList = Selvinix.Systems.Bll.ProductManager.GetList().ToList();
            var filteredData = new List<Selvinix.Systems.BusinessEntities.Product>();
            
            if (filter_by == "All")
            {
                filteredData = productList;
            }
            else if (filter_by == "New Item(s)")
            {
                // DateTime.Today is midnight, and the comparison is strict. Run on the 10th, the
                // cutoff is midnight of the 3rd, so only items dated after that instant count as
                // new.
                DateTime sevenDaysAgo = DateTime.Today.AddDays(-7); 

                filteredData = productList.Where(item => item.mDate > sevenDaysAgo)  
                                      .ToList();
            }
            else if (filter_by == "For Approval")
            {
                // Any product with no approver id counts as awaiting approval, including one that
                // has been disapproved.
                filteredData = productList.Where(item => item.mApprovedById == 0)
                                          .ToList();
            }
            else if (filter_by == "Approved Item(s)")
            {
                filteredData = productList.Where(item => item.mApprovedById > 0)
                                          .ToList();
            }
            else if (filter_by == "Disapproved Item(s)")
            {
                filteredData = productList.Where(item => item.mDisapprovedById > 0)
                                          .ToList();
            }
            else if (filter_by == "For Reorder")
            {
                // On-hand at or below the minimum counts as a reorder: with a minimum of 10, an
                // on-hand of 10 is listed and 11 is not.
                filteredData = productList.Where(item => item.mOnhandQty == item.mMinimumQty ||
                                                       item.mOnhandQty < item.mMinimumQty)
                                          .ToList();
            }

            ultraGrid1.SetDataBinding(filteredData, null, true);
            ultraGrid1.Refresh();
            UpdateRowCount(ultraGrid1.Rows.Count);
            RefreshAllSelection();
        }

        private void filteredButton_Click(object sender, EventArgs e)
        {
            ToolStripButton clickedButton = sender as ToolStripButton;
            // The toolbar button's Text is the filter key, so button texts must match the strings
            // tested in FilteredData exactly.
            FilteredData(clickedButton.Text);
        }

        private void refreshtoolStripButton_Click(object sender, EventArgs e)
        {
            // Reloads only the lookup combos; the product grid stays as it is.
            RefreshAllSelection();
        }
        #endregion

        private void searchbutton_Click(object sender, EventArgs e)
        {
            LoadProduct();
        }

        #region Account Chart (Set Up)
        private void searchAccountsControl11__GetChartOfAccount(object sender, EventArgs e)
        {
            // Restores the layout after a search by docking the search control on top and putting
            // the purchase grid in front.
            searchAccountsControl11.Dock = DockStyle.Top;
            ultraGrid2.BringToFront();


            if (searchAccountsControl11.mChartOfAccount != null)
            {
                ProductItemPurchaseCollection myDataCol = new ProductItemPurchaseCollection();
                // The existing bound collection is reused only when the grid has rows; otherwise a
                // fresh collection is started. The cast requires ultraGrid2's DataSource to be a
                // ProductItemPurchaseCollection, which EndEditing provides.
                if (ultraGrid2.Rows.Count > 0)
                    myDataCol = (ProductItemPurchaseCollection)ultraGrid2.DataSource;

                ProductItemPurchase myData = new ProductItemPurchase();
                // mId 0 marks the line as new and unsaved. The same account can be added more than
                // once, since there is no duplicate check.
                myData.mId = 0;
                myData.mChartOfAccountId = searchAccountsControl11.mChartOfAccount.mId;
                myData.mChartOfAccountIdCode = searchAccountsControl11.mChartOfAccount.mCode;
                myData.mChartOfAccountIdName = searchAccountsControl11.mChartOfAccount.mName;
                myData.mNormalBalance = searchAccountsControl11.mChartOfAccount.mNormalBalance;
                myData.mIsPayable = searchAccountsControl11.mChartOfAccount.mIsPayable;
                myData.mRemarks = string.Empty;
                myData.mNoSequence = 0;
                myData.mFormulaString = string.Empty;

                myDataCol.Add(myData);

                // Refresh gridview

                ultraGrid2.SetDataBinding(myDataCol, null, true);
                // The collection is rebound after the Add so the grid shows the new line.
                ultraGrid2.Refresh();
            }
        }

        private void searchAccountsControl11__SearchingChartOfAccount(object sender, EventArgs e)
        {
            // While the search results grid is visible, the search control fills the area so its
            // results can be seen. Otherwise it docks on top and the purchase lines are brought
            // back in front.
            if (searchAccountsControl11.mUltraGrid.Visible == true)
            {
                searchAccountsControl11.Dock = DockStyle.Fill;
                searchAccountsControl11.BringToFront();
            }
            else
            {
                searchAccountsControl11.Dock = DockStyle.Top;
                searchAccountsControl11.BringToFront();
                ultraGrid2.BringToFront();
            }
        }
        #endregion
    }
}
