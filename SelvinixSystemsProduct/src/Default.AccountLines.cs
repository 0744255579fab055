/*
 * Manages four account-line grids on the product form: purchases in ultraGrid2, sales in
 * ultraGrid3, cash disbursement in ultraGrid4 and cash receipts in ultraGrid5. A row reaches a
 * grid in one of two ways. A search control can append a single chosen chart-of-account line, or
 * leaving a transaction-book combo can rebuild the whole grid from that book's detail lines. Rows
 * removed from a grid are collected in the form's deleted_ collections, which are shared with code
 * elsewhere in the form. New lines carry mId 0, and the purchase and sales delete handlers use
 * that value to tell unsaved rows from stored ones.
 */
using System;
using System.Windows.Forms;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Validation;
using Vellaza.Qasa.BusinessEntities;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.PluginInterface;
using Vellaza.Qasa.Controls;
using TextBox = System.Windows.Forms.TextBox;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using System.Drawing.Printing;
using Selvinix.Systems.Bll;
using Vellaza.Qasa.Bll;

namespace Selvinix.Systems.Product
{
    public partial class Default : Form, ICRUD, IComboSelection, IRowCountUpdater
    {
        /// <summary>
        /// Runs when the sales search control reports a chosen account. It appends one new sales
        /// line built from that account to whatever ultraGrid3 already holds.
        /// </summary>
        private void searchAccountsControl12__GetChartOfAccount(object sender, EventArgs e)
        {
            // In WinForms, docking is resolved from the back of the z-order forward. Docking the
            // search control to the top and then bringing the grid to the front lets the grid take
            // the space left below the search control.
            searchAccountsControl12.Dock = DockStyle.Top;
            ultraGrid3.BringToFront();

            // With no account chosen, the layout is still restored above, but no row is added.
            if (searchAccountsControl12.mChartOfAccount != null)
            {
                var oCollection = new ProductItemSalesCollection();
                // An empty grid gets a fresh collection. Otherwise the new line is appended to the
                // collection already bound, so existing rows and their edits are kept.
                if (ultraGrid3.Rows.Count > 0) oCollection = (ProductItemSalesCollection)ultraGrid3.DataSource;

                // mId 0 marks the line as not yet stored. Remarks, sequence and formula start
                // empty or zero. The code, name, normal balance and payable flag are copied from
                // the chosen account.
                var item = new ProductItemSales
                {
                    mId = 0,
                    mChartOfAccountId = searchAccountsControl12.mChartOfAccount.mId,
                    mChartOfAccountIdCode = searchAccountsControl12.mChartOfAccount.mCode,
                    mChartOfAccountIdName = searchAccountsControl12.mChartOfAccount.mName,
                    mNormalBalance = searchAccountsControl12.mChartOfAccount.mNormalBalance,
                    mIsPayable = searchAccountsControl12.mChartOfAccount.mIsPayable,
                    mRemarks = string.Empty,
                    mNoSequence = 0,
                    mFormulaString = string.Empty
                };
                oCollection.Add(item);
                // The same collection is rebound after the Add so the grid shows the added row.
                ultraGrid3.SetDataBinding(oCollection, null, true);
                ultraGrid3.Refresh();
            }
        }

        /// <summary>
        /// Switches layout while an account search is in progress. When the search control's own
        /// result grid is visible, the control fills the panel so the results can be seen.
        /// Otherwise it returns to the top strip with ultraGrid3 below it.
        /// </summary>
        private void searchAccountsControl12__SearchingChartOfAccount(object sender, EventArgs e)
        {
            if (searchAccountsControl12.mUltraGrid.Visible)
            {
                searchAccountsControl12.Dock = DockStyle.Fill;
                searchAccountsControl12.BringToFront();
            }
            else
            {
                searchAccountsControl12.Dock = DockStyle.Top;
                searchAccountsControl12.BringToFront();
                // This runs after the search control is brought to the front, so the account grid
                // ends up frontmost. That order gives the layout described for the chosen-account
                // handler.
                ultraGrid3.BringToFront();
            }
        }

        /// <summary>
        /// Does the same work as the sales handler above, for cash disbursement lines in
        /// ultraGrid4, using searchAccountsControl13.
        /// </summary>
        private void searchAccountsControl13__GetChartOfAccount(object sender, EventArgs e)
        {
            searchAccountsControl13.Dock = DockStyle.Top;
            ultraGrid4.BringToFront();

            if (searchAccountsControl13.mChartOfAccount != null)
            {
                var oCollection = new ProductItemCashDisbursementCollection();
                if (ultraGrid4.Rows.Count > 0) oCollection = (ProductItemCashDisbursementCollection)ultraGrid4.DataSource;

                var item = new ProductItemCashDisbursement
                {
                    mId = 0,
                    mChartOfAccountId = searchAccountsControl13.mChartOfAccount.mId,
                    mChartOfAccountIdCode = searchAccountsControl13.mChartOfAccount.mCode,
                    mChartOfAccountIdName = searchAccountsControl13.mChartOfAccount.mName,
                    mNormalBalance = searchAccountsControl13.mChartOfAccount.mNormalBalance,
                    mIsPayable = searchAccountsControl13.mChartOfAccount.mIsPayable,
                    mRemarks = string.Empty,
                    mNoSequence = 0,
                    mFormulaString = string.Empty
                };
                oCollection.Add(item);
                ultraGrid4.SetDataBinding(oCollection, null, true);
                ultraGrid4.Refresh();
            }
        }

        /// <summary>
        /// Gives searchAccountsControl13 and ultraGrid4 the same fill-or-top layout switch as the
        /// sales search.
        /// </summary>
        private void searchAccountsControl13__SearchingChartOfAccount(object sender, EventArgs e)
        {
            if (searchAccountsControl13.mUltraGrid.Visible)
            {
                searchAccountsControl13.Dock = DockStyle.Fill;
                searchAccountsControl13.BringToFront();
            }
            else
            {
                searchAccountsControl13.Dock = DockStyle.Top;
                searchAccountsControl13.BringToFront();
                ultraGrid4.BringToFront();
            }
        }

        /// <summary>
        /// Does the same work for cash receipt lines in ultraGrid5, using searchAccountsControl14.
        /// </summary>
        private void searchAccountsControl14__GetChartOfAccount(object sender, EventArgs e)
        {
            searchAccountsControl14.Dock = DockStyle.Top;
            ultraGrid5.BringToFront();

            if (searchAccountsControl14.mChartOfAccount != null)
            {
                var oCollection = new ProductItemCashReceiptsCollection();
                if (ultraGrid5.Rows.Count > 0) oCollection = (ProductItemCashReceiptsCollection)ultraGrid5.DataSource;

                var item = new ProductItemCashReceipts
                {
                    mId = 0,
                    mChartOfAccountId = searchAccountsControl14.mChartOfAccount.mId,
                    mChartOfAccountIdCode = searchAccountsControl14.mChartOfAccount.mCode,
                    mChartOfAccountIdName = searchAccountsControl14.mChartOfAccount.mName,
                    mNormalBalance = searchAccountsControl14.mChartOfAccount.mNormalBalance,
                    mIsPayable = searchAccountsControl14.mChartOfAccount.mIsPayable,
                    mRemarks = string.Empty,
                    mNoSequence = 0,
                    mFormulaString = string.Empty
                };
                oCollection.Add(item);
                ultraGrid5.SetDataBinding(oCollection, null, true);
                ultraGrid5.Refresh();
            }
        }

        private void searchAccountsControl14__SearchingChartOfAccount(object sender, EventArgs e)
        {
            if (searchAccountsControl14.mUltraGrid.Visible)
            {
                searchAccountsControl14.Dock = DockStyle.Fill;
                searchAccountsControl14.BringToFront();
            }
            else
            {
                searchAccountsControl14.Dock = DockStyle.Top;
                searchAccountsControl14.BringToFront();
                ultraGrid5.BringToFront();
            }
        }


        /* Purchases */

        private void PurchasesTransactionBookultraCombo_Leave(object sender, EventArgs e)
        {
            // Runs when focus leaves the purchases transaction-book combo. With no book selected,
            // the current lines are left untouched.
            if (PurchasesTransactionBookultraCombo.Value == null) return;

            // Before the grid is replaced, every bound purchase row is moved into
            // deleted_ProductItemPurchaseCollection. This includes rows whose mId is still 0.
            if (ultraGrid2.Rows.Count > 0)
            {
                foreach (ProductItemPurchase oProductItemPurchase in (ProductItemPurchaseCollection)ultraGrid2.DataSource)
                    deleted_ProductItemPurchaseCollection.Add(oProductItemPurchase);
                // The grid is emptied even if the chosen book turns out to have no detail lines.
                ultraGrid2.SetDataBinding(new ProductItemPurchaseCollection(), null, true, true);
                ultraGrid2.Refresh();
            }

            // Value is unboxed with a cast to int, so the combo's value must be a boxed int here.
            // For example, book 7 becomes the criteria for fetching book 7's details.
            var oCriteria = new TransactionBookDetailsCriteria
                                {mTransactionBookId = (int) PurchasesTransactionBookultraCombo.Value};
            TransactionBookDetailsCollection oCollection = TransactionBookDetailsManager.GetList(oCriteria);

            // A book with no details leaves ultraGrid2 bound to the empty collection set above.
            if (oCollection.Count == 0) return;

            // Each book detail becomes one purchase line. For example, a book with 3 details
            // yields 3 rows, each with mId 0 and mProductItem 0. Their balance, remarks, payable
            // flag, net purchases/sales, VAT, discount, sequence and formula are copied from the
            // detail.
            var oPurchasesCollection = new ProductItemPurchaseCollection();
            foreach (TransactionBookDetails oItem in oCollection)
            {
                var oBaseItem = new ProductItemPurchase
                                    {
                                        mId = 0,
                                        mProductItem = 0,
                                        mNormalBalance = oItem.mNormalBalance,
                                        mRemarks = oItem.mRemarks,
                                        mIsPayable = oItem.mIsPayable,
                                        mNetPurchasesSales = oItem.mNetPurchasesSales,
                                        mVat = oItem.mVat,
                                        mDiscount = oItem.mDiscount,
                                        mNoSequence = oItem.mNoSequence,
                                        mFormulaString = oItem.mFormulaString
                                    };

                // The account id, code and name are copied after the initializer, from the
                // detail's own account fields.
                oBaseItem.mChartOfAccountId = oItem.mChartOfAccountId;
                oBaseItem.mChartOfAccountIdCode = oItem.mChartOfAccountIdCode;
                oBaseItem.mChartOfAccountIdName = oItem.mChartOfAccountIdName;

                oPurchasesCollection.Add(oBaseItem);
            }
            // The new collection replaces the binding wholesale. Any rows from the previously
            // bound collection are reachable only through the deleted list.
            ultraGrid2.SetDataBinding(oPurchasesCollection, null, true, true);
            ultraGrid2.Refresh();
        }

        #region INITIALIZE

        /// <summary>
        /// Applies the shared grid theme to the purchases grid. It then sets clicks to select
        /// single cells and allows cell edits, so account lines can be typed into directly.
        /// </summary>
        private void ultraGrid2_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ThemeUtil.UltraGridThemeColor(sender, e);
            e.Layout.Override.CellClickAction = CellClickAction.CellSelect;
            e.Layout.Override.AllowUpdate = DefaultableBoolean.True;
        }

        #endregion

        /* Purchases End */

        /* Sales */

        private void SalesTransactionBookultraCombo_Leave(object sender, EventArgs e)
        {
            // Sales counterpart of the purchases combo handler. It rebuilds ultraGrid3 from the
            // selected book and moves the old rows into deleted_ProductItemSalesCollection.
            if (SalesTransactionBookultraCombo.Value == null) return;

            if (ultraGrid3.Rows.Count > 0)
            {
                foreach (ProductItemSales oProductItemSales in (ProductItemSalesCollection)ultraGrid3.DataSource)
                    deleted_ProductItemSalesCollection.Add(oProductItemSales);
                ultraGrid3.SetDataBinding(new ProductItemSalesCollection(), null, true, true);
                ultraGrid3.Refresh();
            }

            var oCriteria = new TransactionBookDetailsCriteria
                                {mTransactionBookId = (int) SalesTransactionBookultraCombo.Value};
            TransactionBookDetailsCollection oCollection = TransactionBookDetailsManager.GetList(oCriteria);

            // If the book has no details, the sales grid stays bound to the empty collection.
            if (oCollection.Count == 0) return;

            var oSalesCollection = new ProductItemSalesCollection();
            foreach (TransactionBookDetails oItem in oCollection)
            {
                var oBaseItem = new ProductItemSales
                {
                    mId = 0,
                    mProductItem = 0,
                    mNormalBalance = oItem.mNormalBalance,
                    mRemarks = oItem.mRemarks,
                    mIsPayable = oItem.mIsPayable,
                    mNetPurchasesSales = oItem.mNetPurchasesSales,
                    mVat = oItem.mVat,
                    mDiscount = oItem.mDiscount,
                    mNoSequence = oItem.mNoSequence,
                    mFormulaString = oItem.mFormulaString
                };

                oBaseItem.mChartOfAccountId = oItem.mChartOfAccountId;
                oBaseItem.mChartOfAccountIdCode = oItem.mChartOfAccountIdCode;
                oBaseItem.mChartOfAccountIdName = oItem.mChartOfAccountIdName;

                oSalesCollection.Add(oBaseItem);
            }
            ultraGrid3.SetDataBinding(oSalesCollection, null, true, true);
            ultraGrid3.Refresh();
        }
        /* Sales End */

        /* CashDisBursement */

        private void CashDisbursementTransactionBookultraCombo_Leave(object sender, EventArgs e)
        {
            // Cash disbursement counterpart of the same handler, using ultraGrid4 and
            // deleted_ProductItemCashDisbursementCollection.
            if (CashDisbursementTransactionBookultraCombo.Value == null)
                return;

            // Old rows are moved to the deleted list only when the grid shows at least one row.
            if (ultraGrid4.Rows.Count > 0)
            {
                foreach (ProductItemCashDisbursement oProductItemCashDisbursement in (ProductItemCashDisbursementCollection)ultraGrid4.DataSource)
                    deleted_ProductItemCashDisbursementCollection.Add(oProductItemCashDisbursement);
                ultraGrid4.SetDataBinding(new ProductItemCashDisbursementCollection(), null, true, true);
                ultraGrid4.Refresh();
            }

            var oCriteria = new TransactionBookDetailsCriteria
                                {mTransactionBookId = (int) CashDisbursementTransactionBookultraCombo.Value};
            TransactionBookDetailsCollection oCollection = TransactionBookDetailsManager.GetList(oCriteria);

            if (oCollection.Count == 0) return;

            var oCashDisbursementCollection = new ProductItemCashDisbursementCollection();
            foreach (TransactionBookDetails oItem in oCollection)
            {
                var oBaseItem = new ProductItemCashDisbursement
                {
                    mId = 0,
                    mProductItem = 0,
                    mNormalBalance = oItem.mNormalBalance,
                    mRemarks = oItem.mRemarks,
                    mIsPayable = oItem.mIsPayable,
                    mNetPurchasesSales = oItem.mNetPurchasesSales,
                    mVat = oItem.mVat,
                    mDiscount = oItem.mDiscount,
                    mNoSequence = oItem.mNoSequence,
                    mFormulaString = oItem.mFormulaString
                };

                oBaseItem.mChartOfAccountId = oItem.mChartOfAccountId;
                oBaseItem.mChartOfAccountIdCode = oItem.mChartOfAccountIdCode;
                oBaseItem.mChartOfAccountIdName = oItem.mChartOfAccountIdName;

                oCashDisbursementCollection.Add(oBaseItem);
            }
            ultraGrid4.SetDataBinding(oCashDisbursementCollection, null, true, true);
            ultraGrid4.Refresh();
        }

        /* CashDisbursement End */

        /* CashReceiptsTransactionBook */

        private void CashReceiptsTransactionBookultraCombo_Leave(object sender, EventArgs e)
        {
            // Cash receipts counterpart of the same handler, using ultraGrid5 and
            // deleted_ProductItemCashReceiptsCollection.
            if (CashReceiptsTransactionBookultraCombo.Value == null) return;

            if (ultraGrid5.Rows.Count > 0)
            {
                foreach (ProductItemCashReceipts oProductItemCashReceipts in (ProductItemCashReceiptsCollection)ultraGrid5.DataSource)
                    deleted_ProductItemCashReceiptsCollection.Add(oProductItemCashReceipts);
                ultraGrid5.SetDataBinding(new ProductItemCashReceiptsCollection(), null, true, true);
                ultraGrid5.Refresh();
            }

            var oCriteria = new TransactionBookDetailsCriteria
                                {mTransactionBookId = (int) CashReceiptsTransactionBookultraCombo.Value};
            TransactionBookDetailsCollection oCollection = TransactionBookDetailsManager.GetList(oCriteria);

            if (oCollection.Count == 0) return;

            var oCashReceiptsCollection = new ProductItemCashReceiptsCollection();
            foreach (TransactionBookDetails oItem in oCollection)
            {
                var oBaseItem = new ProductItemCashReceipts
                                    {
                                        mId = 0,
                                        mProductItem = 0,
                                        mNormalBalance = oItem.mNormalBalance,
                                        mRemarks = oItem.mRemarks,
                                        mIsPayable = oItem.mIsPayable,
                                        mNetPurchasesSales = oItem.mNetPurchasesSales,
                                        mVat = oItem.mVat,
                                        mDiscount = oItem.mDiscount,
                                        mNoSequence = oItem.mNoSequence,
                                        mFormulaString = oItem.mFormulaString
                                    };

                oBaseItem.mChartOfAccountId = oItem.mChartOfAccountId;
                oBaseItem.mChartOfAccountIdCode = oItem.mChartOfAccountIdCode;
                oBaseItem.mChartOfAccountIdName = oItem.mChartOfAccountIdName;

                oCashReceiptsCollection.Add(oBaseItem);
            }
            ultraGrid5.SetDataBinding(oCashReceiptsCollection, null, true, true);
            ultraGrid5.Refresh();
        }


        #region EditRecord & Validation
        /// <summary>
        /// Opens an existing product for editing. It reads the product by ref_id, fills the form
        /// controls from it, and expands splitContainer1. Focus then moves to the code box.
        /// </summary>
        public void EditModeRecord(int ref_id)
        {
            // The controls are filled before the panel is expanded and focused, so the user first
            // sees them already showing the stored record.
            Selvinix.Systems.BusinessEntities.Product oProduct = ProductManager.GetItem(ref_id);
            LoadFormControlsFromProduct(oProduct);
            ControlUtil.ExpandPanel(splitContainer1);
            CodetextBox.Focus();
        }
        #endregion

        #region INITIALIZE

        /// <summary>
        /// Gives each purchase row an mDeleteButton cell. That cell is drawn as a clickable button
        /// and made editable so clicks reach the ClickCellButton handler.
        /// </summary>
        private void ultraGrid2_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The check skips layouts that lack an mDeleteButton column, so no missing-key lookup
            // is made.
            if (e.Row.Cells.Exists("mDeleteButton"))
            {
                e.Row.Cells["mDeleteButton"].Activation = Activation.AllowEdit;
                e.Row.Cells["mDeleteButton"].Style = ColumnStyle.Button;
            }
        }
        #endregion

        #region PFR
        #region DELETE
        /// <summary>
        /// Deletes one purchase line after the user confirms. The row is taken out of the bound
        /// collection at once, and stored rows are also recorded for removal later.
        /// </summary>
        private void ultraGrid2_ClickCellButton(object sender, CellEventArgs e)
        {
            // A "no" answer leaves both the grid and the deleted list unchanged.
            if (!MessageUtil.MessageQuestion("Are you sure you want to delete this record?")) return;

            var oCollection = (ProductItemPurchaseCollection) ultraGrid2.DataSource;
            // The row is read from ActiveRow, which is taken to be the row whose button was
            // clicked.
            var oProductItemPurchase = (ProductItemPurchase) ultraGrid2.ActiveRow.ListObject;
            oCollection.Remove(oProductItemPurchase);
            ultraGrid2.SetDataBinding(oCollection, null, true);
            ultraGrid2.Refresh();

            // A row with mId 0 was never stored, so it is simply dropped. A row with mId 15, for
            // example, is added to deleted_ProductItemPurchaseCollection instead.
            if (oProductItemPurchase.mId == 0) return;
            deleted_ProductItemPurchaseCollection.Add(oProductItemPurchase);
        }

        #endregion
        #endregion

        /*  Sales */
        #region PFR
        #region DELETE
        private void ultraGrid3_ClickCellButton(object sender, CellEventArgs e)
        {
            // Same confirm-remove-track sequence for sales lines in ultraGrid3.
            if (!MessageUtil.MessageQuestion("Are you sure you want to delete this record?")) return;

            var oCollection = (ProductItemSalesCollection) ultraGrid3.DataSource;
            var oProductItemSales = (ProductItemSales) ultraGrid3.ActiveRow.ListObject;
            oCollection.Remove(oProductItemSales);
            ultraGrid3.SetDataBinding(oCollection, null, true);
            ultraGrid3.Refresh();

            // Only sales rows with a nonzero mId go to deleted_ProductItemSalesCollection. Unsaved
            // rows simply vanish from the grid.
            if (oProductItemSales.mId == 0) return;
            deleted_ProductItemSalesCollection.Add(oProductItemSales);
        }

        #endregion
        #endregion   /*  Sales */
    }
}
