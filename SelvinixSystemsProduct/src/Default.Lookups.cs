/*
 * Handles the events of a product form: confirmed deletions from two cost grids, relaying of the
 * save and cancel buttons, and lookup combos that open a child maintenance form when a value is
 * missing. Grid deletions drop the row from the bound collection, and a row with a nonzero mId is
 * also queued in a deleted_ collection. Each child form gets the same setup: loaded, trimmed to a
 * fixed tool window, flagged with mICRUDToServer, pre-filled with the combo text and shown
 * modally. Its FormClosing handler reloads the combo and selects the new id when that id is
 * nonzero. The product code text is rebuilt from both category codes and the short name.
 */
using Selvinix.Systems.Utilities;

namespace Selvinix.Systems.Product
{
    public partial class Default
    {
        /// <summary>
        /// Asks for confirmation first. The casts assume the grid's DataSource is a
        /// ProductItemCashDisbursementCollection and that a row is active when the button is
        /// clicked.
        /// </summary>
        private void ultraGrid4_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            if (!MessageUtil.MessageQuestion("Are you sure you want to delete this record?")) return;

            var collection = (Vellaza.Qasa.BusinessEntities.ProductItemCashDisbursementCollection)ultraGrid4.DataSource;
            var row = (Vellaza.Qasa.BusinessEntities.ProductItemCashDisbursement)ultraGrid4.ActiveRow.ListObject;

            collection.Remove(row);
            // Rebinding the same collection after Remove makes the grid show that the row is gone.
            ultraGrid4.SetDataBinding(collection, null, true);
            ultraGrid4.Refresh();

            // The removed row object is still held here, so its mId can be read after removal. A
            // row with mId 0 is only dropped from the list, while any other row is also queued.
            if (row.mId == 0) return;

            this.deleted_ProductItemCashDisbursementCollection.Add(row);
        }

        /// <summary>
        /// Same flow as ultraGrid4, applied to the cash receipts grid and its own deleted_
        /// collection.
        /// </summary>
        private void ultraGrid5_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            if (!MessageUtil.MessageQuestion("Are you sure you want to delete this record?")) return;

            var collection = (Vellaza.Qasa.BusinessEntities.ProductItemCashReceiptsCollection)ultraGrid5.DataSource;
            var row = (Vellaza.Qasa.BusinessEntities.ProductItemCashReceipts)ultraGrid5.ActiveRow.ListObject;

            collection.Remove(row);
            ultraGrid5.SetDataBinding(collection, null, true);
            ultraGrid5.Refresh();

            if (row.mId == 0) return;

            this.deleted_ProductItemCashReceiptsCollection.Add(row);
        }

        private void icrudButton1__CancelTransaction(object sender, System.EventArgs e)
        {
            CancelTransaction();
            // mICRUDToServer is the flag this file sets on forms it opens as dialogs. When it is
            // true, cancelling also closes this form.
            if (this.mICRUDToServer) this.Close();
        }

        private void icrudButton1__SaveRecord(object sender, System.EventArgs e)
        {
            // The id from SaveRecords is stored in mProductId before Close. Close raises
            // FormClosing, so a handler on the opener can read the id, the same way the handlers
            // below read ids from child forms. When the flag is false, the result is discarded and
            // the form stays open.
            var result = this.SaveRecords();
            if (!this.mICRUDToServer) return;

            this.mProductId = result;
            this.Close();
        }

        private void CategoryultraCombo_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Does nothing when the category combo is read-only.
            if (CategoryultraCombo.ReadOnly) return;

            var default1 = new ProductCategory.Default();
            // Default_Load is called directly, so the child is initialised before its chrome and
            // fields are changed.
            default1.Default_Load(sender, e);
            default1.MaximizeBox = false;
            default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            default1.expandPanelControl1.Visible = false;
            default1.collapsePanelControl1.Visible = false;

            default1.mICRUDToServer = true;
            // Pre-fills the child form with whatever the user typed in the combo.
            default1.category_name = CategoryultraCombo.Text;

            // The handler must be attached before ShowDialog, which blocks until the child closes.
            default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ProductCategory_FormClosing);
            default1.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the dialog returns.
            default1.Dispose();
        }

        private void InventoryCategoryultraCombo_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same pattern as the category lookup, using the inventory category form,
            // category_name and InventoryCategory_FormClosing.
            var default1 = new InventoryCategory.Default();
            default1.Default_Load(sender, e);
            default1.MaximizeBox = false;
            default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            default1.expandPanelControl1.Visible = false;
            default1.collapsePanelControl1.Visible = false;

            default1.mICRUDToServer = true;
            default1.category_name = InventoryCategoryultraCombo.Text;

            default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(InventoryCategory_FormClosing);
            default1.ShowDialog();
            default1.Dispose();
        }

        private void LocationultraCombo_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same pattern, using the location form, location_name and
            // ProductLocation_FormClosing.
            var default1 = new ProductLocation.Default();
            default1.Default_Load(sender, e);
            default1.MaximizeBox = false;
            default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            default1.expandPanelControl1.Visible = false;
            default1.collapsePanelControl1.Visible = false;

            default1.mICRUDToServer = true;
            default1.location_name = LocationultraCombo.Text;

            default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ProductLocation_FormClosing);
            default1.ShowDialog();
            default1.Dispose();
        }

        private void DepartmentultraCombo_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same pattern, using the department form, department_name and Department_FormClosing.
            var default1 = new Maintenance.Department.Default();
            default1.Default_Load(sender, e);
            default1.MaximizeBox = false;
            default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            default1.expandPanelControl1.Visible = false;
            default1.collapsePanelControl1.Visible = false;

            default1.mICRUDToServer = true;
            default1.department_name = DepartmentultraCombo.Text;

            default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Department_FormClosing);
            default1.ShowDialog();
            default1.Dispose();
        }

        private void SupplierultraCombo_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same pattern, using the supplier form, supplier_name and Supplier_FormClosing.
            var default1 = new Supplier.Default();
            default1.Default_Load(sender, e);
            default1.MaximizeBox = false;
            default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            default1.expandPanelControl1.Visible = false;
            default1.collapsePanelControl1.Visible = false;

            default1.mICRUDToServer = true;
            default1.supplier_name = SupplierultraCombo.Text;

            default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Supplier_FormClosing);
            default1.ShowDialog();
            default1.Dispose();
        }

        private void CategoryultraCombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Acts only on Return, and only when UltraComboReturnValue gives 0, which the prompt
            // below treats as text that is not on the list.
            if (e.KeyCode != System.Windows.Forms.Keys.Return || ControlUtil.UltraComboReturnValue(CategoryultraCombo) != 0) return;

            if (MessageUtil.MessageQuestion("The item category you entered is not on the list. Would you like to register this new item category?"))
            {
                // Accepting the prompt opens the same child category form as the editor button.
                var default1 = new ProductCategory.Default();
                default1.Default_Load(sender, e);
                default1.MaximizeBox = false;
                default1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                default1.expandPanelControl1.Visible = false;
                default1.collapsePanelControl1.Visible = false;

                default1.mICRUDToServer = true;
                default1.category_name = CategoryultraCombo.Text;

                default1.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ProductCategory_FormClosing);
                default1.ShowDialog();
                default1.Dispose();
            }
            else
            {
                // Declining clears both the value and the typed text, so the unmatched entry is
                // not kept.
                CategoryultraCombo.Value = 0;
                CategoryultraCombo.Text = string.Empty;
            }
        }

        private void ProductCategory_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // sender is the closing child form. An id of 0 leaves the combo untouched.
            var default1 = (ProductCategory.Default)sender;
            if (default1.mProductCategoryId == 0) return;

            // The combo is reloaded before Value is set, so the new id is present among its items.
            // Focus then moves to the code box.
            UltraComboUtil.ProductCategory(CategoryultraCombo);
            CategoryultraCombo.Value = default1.mProductCategoryId;
            CodetextBox.Focus();
        }

        private void InventoryCategory_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // An id of 0 leaves the combo untouched. Otherwise the inventory categories are
            // reloaded, the new one is selected, and focus moves on to location.
            var default1 = (InventoryCategory.Default)sender;
            if (default1.mInventoryCategoryId == 0) return;

            UltraComboUtil.InventoryCategory(InventoryCategoryultraCombo);
            InventoryCategoryultraCombo.Value = default1.mInventoryCategoryId;
            LocationultraCombo.Focus();
        }

        private void ProductLocation_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Location follows the same reload-then-select order, and focus then moves to
            // department.
            var default1 = (ProductLocation.Default)sender;
            if (default1.mProductLocationId == 0) return;

            UltraComboUtil.ProductLocation(LocationultraCombo);
            LocationultraCombo.Value = default1.mProductLocationId;
            DepartmentultraCombo.Focus();
        }

        private void Department_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Department follows the same order, and focus then moves to supplier.
            var default1 = (Maintenance.Department.Default)sender;
            if (default1.mDepartmentId == 0) return;

            UltraComboUtil.Department(DepartmentultraCombo);
            DepartmentultraCombo.Value = default1.mDepartmentId;
            SupplierultraCombo.Focus();
        }

        private void Supplier_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Supplier follows the same order but moves focus nowhere, as it ends the chain.
            var default1 = (Supplier.Default)sender;
            if (default1.mSupplierId == 0) return;

            UltraComboUtil.Supplier(SupplierultraCombo);
            SupplierultraCombo.Value = default1.mSupplierId;
        }

        private void shortNametextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every short-name edit and looks up both categories from the ids their combos
            // currently return.
            var productCategory = Bll.ProductCategoryManager.GetItem(ControlUtil.UltraComboReturnValue(CategoryultraCombo));
            var inventoryCategory = Bll.InventoryCategoryManager.GetItem(ControlUtil.UltraComboReturnValue(InventoryCategoryultraCombo));

            // With neither category found, the code is cleared rather than built from the short
            // name alone.
            if (productCategory == null && inventoryCategory == null)
            {
                CodetextBox.Text = string.Empty;
            }
            else
            {
                // A missing category or a null code becomes "NA" and the short name is trimmed.
                // For example, product code "A", no inventory category and short name " x " give
                // "A NA x".
                var shortName = shortNametextBox.Text != null ? shortNametextBox.Text.Trim() : string.Empty;
                var productCode = productCategory != null && productCategory.mCode != null ? productCategory.mCode : "NA";
                var inventoryCode = inventoryCategory != null && inventoryCategory.mCode != null ? inventoryCategory.mCode : "NA";

                CodetextBox.Text = string.Format("{0} {1} {2}", productCode, inventoryCode, shortName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit dispose. The base form is
            // disposed in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
