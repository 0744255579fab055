/*
 * A Windows Forms screen for maintaining products. It lists products in ultraGrid1, filtered by an
 * optional date range, and copies one Product into the edit controls and back. SaveProduct reads
 * the controls into a new Product, validates it and saves it through ProductManager. When a linked
 * product item exists for the returned id, it also attaches the four deleted-row collections and
 * the current rows of grids 2 to 5 to that item and saves it. LoadFormControlsFromProduct does the
 * reverse: it clears the deleted collections first, then fills the controls and rebinds the item
 * grids. The id labels must hold integer text before any save.
 */
#region Imported Namespaces
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.BusinessEntities;
using Vellaza.Qasa.Controls;
using Vellaza.Qasa.Utilities;
using Vellaza.Qasa.Utilities.CustomControls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
#endregion

namespace Selvinix.Systems.Product
{
    public partial class Default : Form, ICRUD, IComboSelection, IRowCountUpdater
    {
        #region Private Local Variables

        /// <summary>
        /// One flag per form action. As bool fields, each starts false until something sets it.
        /// </summary>
        private bool allow_select;
        private bool allow_insert;
        private bool allow_update;
        private bool allow_delete;
        private bool allow_print;
        private bool allow_approved;
        private bool allow_checked;
        private bool allow_noted;
        private bool allow_prepared;
        private bool allow_received;
        #endregion

        #region Default Constructor
        //credentials bridge
        private LoginCredentials Credentials = new LoginCredentials();
        private TextBox clickedTextBox;
        private SplitContainer splitContainer1;
        private UltraGrid ultraGrid1;
        private Panel panel11;
        private Label label18;
        private Label label3;
        private Label Idlabel;
        private Panel OptionTypepanel;
        private CustomButton button1;
        private Panel panel1;
        private Panel panel3;
        private GroupBox conversiongroupBox;
        private GroupBox groupBox3;
        public TextBox UnitPricetextBox;
        private Label UnitPricelabel;
        private CheckBox ConversioncheckBox;
        public TextBox ReorderLeveltextBox;
        public TextBox DiscrepancyRatetextBox;
        private UltraCombo InventoryultraCombo;
        private Label label15;
        private UltraCombo CurrencyultraCombo;
        private Label label17;
        private GroupBox groupBox2;
        private UltraCombo GroupingultraCombo;
        private UltraCombo LocationultraCombo;
        private UltraCombo TrackingultraCombo;
        private UltraCombo CategoryultraCombo;
        private TextBox CodetextBox;
        public TextBox ApprovedBytextBox;
        private UltraCombo UnitultraCombo;
        private Panel panel2;
        private Label label22;
        private Label label10;
        private Label label11;
        private Label label13;
        private Label label9;
        private Label label14;
        public Label ApprovedByIdlabel;
        private Label label16;
        private Label label7;
        private Label label8;
        private Label namelabel;
        private Label label4;
        private CheckBox PostcheckBox;
        public TextBox BeginningQtytextBox;
        private Label label24;
        public TextBox UnitCosttextBox;
        private Label label23;
        public TextBox gitQtytextBox;
        public TextBox bufferQtytextBox;
        private Label label26;
        private Label label25;
        private Panel panel4;
        private Label label28;
        private DateTimePicker OnhandQtydateTimePicker;
        private Label label30;
        private UltraCombo InventoryCategoryultraCombo;
        private Label label5;
        private Label label19;
        private Label label21;
        private Panel panel5;
        private Panel panel6;
        private Panel panel7;
        public TextBox OnhandQtytextBox;
        private Label label31;
        private PictureBox ApprovedpictureBox;
        private Label label2;
        public TextBox PercentagetextBox;
        private Label label32;
        private UltraCombo OperatorultraCombo;
        private UltraCombo ConversionultraCombo;
        public TextBox ConversionValuetextBox;
        private PictureBox DisapprovedpictureBox;
        public Selvinix.Systems.Controls.ExpandPanelControl expandPanelControl1;
        public Selvinix.Systems.Controls.CollapsePanelControl collapsePanelControl1;
        public TextBox NametextBox;
        public TextBox DisapprovedByNametextBox;
        private Label label35;
        public Label DisapprovedByIdlabel;
        public TextBox RemarkstextBox;
        private Label label27;
        private Label label37;
        private Label label36;
        private UltraCombo DepartmentultraCombo;
        public CustomButton Resetbutton;
        private RadioButton ItemradioButton;
        private Label label33;
        private Label label29;
        public UltraCombo SupplierultraCombo;
        private Label categorylabel;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton8;
        private ToolStripButton refreshtoolStripButton;
        private LinkLabel importlinkLabel;
        private Panel panel8;
        private Label label39;
        private Label label40;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private CustomButton searchbutton;
        private IContainer components = null;
        private RadioButton fixedAssetradioButton;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Panel panel9;
        private Panel panel10;
        private Label label34;
        private UltraCombo AtcCodeultraCombo;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private UltraGrid ultraGrid2;
        private Panel TransactionBookpanel;
        private UltraCombo PurchasesTransactionBookultraCombo;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private UltraGrid ultraGrid3;
        private Label label41;
        private Panel panel12;
        private UltraCombo SalesTransactionBookultraCombo;
        private Label label42;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private UltraGrid ultraGrid4;
        private Label label43;
        private Panel panel13;
        private UltraCombo CashDisbursementTransactionBookultraCombo;
        private Label label44;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private UltraGrid ultraGrid5;
        private Label label45;
        private Panel panel14;
        private UltraCombo CashReceiptsTransactionBookultraCombo;
        private Label label46;
        private Label label38;
        private Label label1;
        private Panel statuspanel;
        private SearchAccountsControl1 searchAccountsControl11;
        private SearchAccountsControl1 searchAccountsControl12;
        private SearchAccountsControl1 searchAccountsControl13;
        private SearchAccountsControl1 searchAccountsControl14;
        /// <summary>
        /// SaveProduct hands this collection to the linked product item as its deleted purchase
        /// rows. LoadFormControlsFromProduct calls ClearDeletedProductItems before showing another
        /// product, so deletions made for one product do not ride along with the next save.
        /// </summary>
        private ProductItemPurchaseCollection deleted_ProductItemPurchaseCollection = new ProductItemPurchaseCollection();
        private ProductItemSalesCollection deleted_ProductItemSalesCollection = new ProductItemSalesCollection();
        private ProductItemCashDisbursementCollection deleted_ProductItemCashDisbursementCollection = new ProductItemCashDisbursementCollection();
        private ProductItemCashReceiptsCollection deleted_ProductItemCashReceiptsCollection = new ProductItemCashReceiptsCollection();
        public Selvinix.Systems.Controls.ICRUDButton icrudButton1;
        private TextBox shortNametextBox;
        private Label label6;


        /// <summary>
        /// The control fields are null until InitializeComponent runs, so no member that touches a
        /// control may be called before the constructor finishes.
        /// </summary>
        public Default()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Property

        /// <summary>
        /// When true, LoadProduct returns without touching the grid, so the product list is not
        /// fetched or rebound.
        /// </summary>
        public bool mICRUDToServer { get; set; }
        /// <summary>
        /// Read by SaveProduct: when false, the whole product list is reloaded after a save; when
        /// true, the grid keeps its current binding.
        /// </summary>
        public bool mEditMode { get; set; }
        public int mProductId { get; set; }
        public int _SupplierId { get; set; }
        public int _UnitId { get; set; }
        public int _CurrencyId { get; set; }
        /// <summary>
        /// Copied into the Product by LoadProductFromFormControls and restored from the Product by
        /// LoadFormControlsFromProduct. Loading a product and saving it therefore keeps its canvass
        /// link unchanged.
        /// </summary>
        public bool _IsFromCanvassReg { get; set; }
        public int _FromCanvassDetilIdItem { get; set; }
        public string _ItemFromCanvass { get; set; }
        /// <summary>
        /// This field, not the radio buttons, is what LoadProductFromFormControls writes to
        /// mItemType. It must hold the intended type before a save.
        /// </summary>
        public string _SelectedItemType { get; set; }
        public int _DepartmentId { get; set; }
        /// <summary>
        /// SaveProduct sets this right after ProductManager.Save returns, before the product item
        /// is saved and whatever id came back.
        /// </summary>
        public bool _RegistrationCompleted { get; set; }
        public Vellaza.Qasa.PluginInterface.IPluginHost PluginHost { get; set; }
        public Vellaza.Qasa.PluginInterface.IPlugin Plugin { get; set; }
        /// <summary>
        /// Id of the Product bound to the active row of ultraGrid1. It is 0 when there is no active
        /// row, when the row index is -1, or when the row's object is not a Product. For example, a
        /// row bound to a Product with mId 57 gives 57.
        /// </summary>
        private int _mId
        {
            get
            {
                if (ultraGrid1.ActiveRow == null || ultraGrid1.ActiveRow.Index == -1) return 0;
                Selvinix.Systems.BusinessEntities.Product currentItem = ultraGrid1.ActiveRow.ListObject as Selvinix.Systems.BusinessEntities.Product;
                return currentItem != null ? currentItem.mId : 0;
            }
        }

        #endregion

        #region Private Function

        /// <summary>
        /// Rebinds ultraGrid1 with products from ProductManager.GetList inside the loading-form
        /// helper. Because the helper may run the delegate off the UI thread, the grid work is sent
        /// back with Invoke when InvokeRequired is true. It does nothing at all when mICRUDToServer
        /// is true.
        /// </summary>
        private void LoadProduct()
        {
            if (!mICRUDToServer)
            {
                FetchData_LoadingUtil.LoadDataWithLoadingForm(() =>
                {
                    ProductCriteria hCriteria = null;
                    // Both branches build the same criteria, rebind ultraGrid1, refresh the
                    // select-all combos and then report the new row count. A change to one branch
                    // has to be copied to the other, or the list depends on which thread happened
                    // to load it.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new System.Action(() =>
                        {
                            hCriteria = new ProductCriteria();
                            // The date range is applied only when both pickers are checked; with
                            // one or neither checked, the criteria carry no dates. .Date drops the
                            // time of day, so a picker showing 15:30 on a day sends midnight of
                            // that day.
                            if (dateTimePicker1.Checked && dateTimePicker2.Checked)
                            {
                                hCriteria.mStartDate = dateTimePicker1.Value.Date;
                                hCriteria.mEndDate = dateTimePicker2.Value.Date;
                            }
                            // The true argument is the grid's hide-new-columns option, so
                            // properties the grid layout does not already define stay hidden after
                            // rebinding.
                            ultraGrid1.SetDataBinding(ProductManager.GetList(hCriteria), null, true);
                            ultraGrid1.Refresh();
                            RefreshAllSelection(); //refresh combo select all
                            // Runs after the rebind, so the count reflects the list just loaded.
                            // Rows.Count covers top-level rows only.
                            UpdateRowCount(ultraGrid1.Rows.Count);
                        }));
                    }
                    else
                    {
                        hCriteria = new ProductCriteria();
                        if (dateTimePicker1.Checked && dateTimePicker2.Checked)
                        {
                            hCriteria.mStartDate = dateTimePicker1.Value.Date;
                            hCriteria.mEndDate = dateTimePicker2.Value.Date;
                        }
                        ultraGrid1.SetDataBinding(ProductManager.GetList(hCriteria), null, true);
                        ultraGrid1.Refresh();
                        RefreshAllSelection(); //refresh combo select all
                        UpdateRowCount(ultraGrid1.Rows.Count);
                    }
                });
            }
        }
        
        /// <summary>
        /// Replaces the item's purchase collection with a fresh one holding the row object of every
        /// top-level row of ultraGrid2, in grid order. A row whose object is not a
        /// ProductItemPurchase makes the cast throw InvalidCastException. A null object is added as
        /// null.
        /// </summary>
        private void LoadProductItemPurchaseFromFormControls(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {            
            Vellaza.Qasa.BusinessEntities.ProductItemPurchaseCollection myProductItemPurchaseCollection =
                    new Vellaza.Qasa.BusinessEntities.ProductItemPurchaseCollection();
            // Get updated collection from grid                    
            foreach (UltraGridRow row in ultraGrid2.Rows)
            {
                myProductItemPurchaseCollection.Add((Vellaza.Qasa.BusinessEntities.ProductItemPurchase)row.ListObject);
            }
            // set the property
            myProductItem.mProductItemPurchaseCollection = myProductItemPurchaseCollection;
        }

        /// <summary>
        /// Same pattern as the purchase method, reading ultraGrid3 into the item's sales
        /// collection.
        /// </summary>
        private void LoadProductItemSalesFromFormControls(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {
            Vellaza.Qasa.BusinessEntities.ProductItemSalesCollection myProductItemSalesCollection =
                    new Vellaza.Qasa.BusinessEntities.ProductItemSalesCollection();
            // Get updated collection from grid                    
            foreach (UltraGridRow row in ultraGrid3.Rows)
            {
                myProductItemSalesCollection.Add((Vellaza.Qasa.BusinessEntities.ProductItemSales)row.ListObject);
            }
            // set the property
            myProductItem.mProductItemSalesCollection = myProductItemSalesCollection;
        }

        /// <summary>
        /// Same pattern, reading ultraGrid4 into the item's cash disbursement collection.
        /// </summary>
        private void LoadProductItemCashDisbursementFromFormControls(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {
            Vellaza.Qasa.BusinessEntities.ProductItemCashDisbursementCollection myProductItemCashDisbursementCollection =
                    new Vellaza.Qasa.BusinessEntities.ProductItemCashDisbursementCollection();
            // Get updated collection from grid                    
            foreach (UltraGridRow row in ultraGrid4.Rows)
            {
                myProductItemCashDisbursementCollection.Add((Vellaza.Qasa.BusinessEntities.ProductItemCashDisbursement)row.ListObject);
            }
            // set the property
            myProductItem.mProductItemCashDisbursementCollection = myProductItemCashDisbursementCollection;
        }

        /// <summary>
        /// Same pattern, reading ultraGrid5 into the item's cash receipts collection.
        /// </summary>
        private void LoadProductItemCashReceiptsFromFormControls(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {
            Vellaza.Qasa.BusinessEntities.ProductItemCashReceiptsCollection myProductItemCashReceiptsCollection =
                    new Vellaza.Qasa.BusinessEntities.ProductItemCashReceiptsCollection();
            // Get updated collection from grid                    
            foreach (UltraGridRow row in ultraGrid5.Rows)
            {
                myProductItemCashReceiptsCollection.Add((Vellaza.Qasa.BusinessEntities.ProductItemCashReceipts)row.ListObject);
            }
            // set the property
            myProductItem.mProductItemCashReceiptsCollection = myProductItemCashReceiptsCollection;
        }

        /// <summary>
        /// Returns the id ProductManager.Save gives back, or 0 when validation fails. A failed
        /// validation saves nothing and shows the broken rules in a modal list instead.
        /// </summary>
        private int SaveProduct()
        {
            Selvinix.Systems.BusinessEntities.Product mProduct = new Selvinix.Systems.BusinessEntities.Product();
            LoadProductFromFormControls(mProduct);
            if (mProduct.Validate())
            {
                // The product must be saved first, because its returned id is the key used to look
                // up the linked product item below.
                int hId = ProductManager.Save(mProduct);
                _RegistrationCompleted = true;
                // With no linked item (lookup 0 or less), grids 2 to 5 and the deleted collections
                // are not saved. Only the product itself is written.
                if (Vellaza.Qasa.Bll.ProductItemManager.GetProductItemId(hId) > 0)
                {
                    Vellaza.Qasa.BusinessEntities.ProductItem newItem = Vellaza.Qasa.Bll.ProductItemManager.GetItem(Vellaza.Qasa.Bll.ProductItemManager.GetProductItemId(hId));
                    // Each deleted list and grid collection is set on the item before
                    // ProductItemManager.Save runs, so the item is saved with all four sets of
                    // deletions and current rows.
                    newItem.mProductItemPurchaseCollectionDeleted = deleted_ProductItemPurchaseCollection;
                    LoadProductItemPurchaseFromFormControls(newItem);
                    newItem.mProductItemSalesCollectionDeleted = deleted_ProductItemSalesCollection;
                    LoadProductItemSalesFromFormControls(newItem);
                    newItem.mProductItemCashDisbursementCollectionDeleted = deleted_ProductItemCashDisbursementCollection;
                    LoadProductItemCashDisbursementFromFormControls(newItem);
                    newItem.mProductItemCashReceiptsCollectionDeleted = deleted_ProductItemCashReceiptsCollection;
                    LoadProductItemCashReceiptsFromFormControls(newItem);
                    // Stamps the item with the current session user's full name before it is
                    // saved.
                    newItem.mUserFullName = Vellaza.Qasa.Utilities.SessionUtil.user_full_name;

                    Vellaza.Qasa.Bll.ProductItemManager.Save(newItem);
                }
                 

                // Runs only after both saves. The controls must already have been read, because
                // EndEditing resets the form.
                EndEditing(); //reset form

                // In new mode, the list is reloaded so the new product appears. In edit mode, the
                // grid is left as it was.
                if (!mEditMode) LoadProduct(); //reload all if only in new mode
                return hId;
            }
            else
            {
                // TopMost keeps the validation list above other windows. ShowDialog blocks until
                // the user closes it, and only then is 0 returned.
                ValidationListForm vForm = new ValidationListForm();
                vForm.mBrokenRules = mProduct.BrokenRules;
                vForm.TopMost = true;
                vForm.ShowDialog();
                return 0;
            }           
        }

        /// <summary>
        /// Copies the form into myProduct.
        /// </summary>
        private void LoadProductFromFormControls(Selvinix.Systems.BusinessEntities.Product myProduct)
        {
            // int.Parse throws FormatException if Idlabel does not hold integer text, so the label
            // must be filled (for instance by LoadFormControlsFromProduct) before a save.
            myProduct.mId = int.Parse(Idlabel.Text);          
            myProduct.mCode = CodetextBox.Text;
            myProduct.mName = NametextBox.Text;
            myProduct.mUnitId = ControlUtil.UltraComboReturnValue(UnitultraCombo);
            myProduct.mPost = PostcheckBox.Checked;
            myProduct.mUserId = Selvinix.Systems.Utilities.SessionUtil.mUser.mId; //for tracking
            myProduct.mTrackingId = ControlUtil.UltraComboReturnValue(TrackingultraCombo);
            myProduct.mLocationId = ControlUtil.UltraComboReturnValue(LocationultraCombo);
            myProduct.mGroupingId = ControlUtil.UltraComboReturnValue(GroupingultraCombo);
            myProduct.mCurrencyId = ControlUtil.UltraComboReturnValue(CurrencyultraCombo);
            // This form always sends 0 for the purchase id.
            myProduct.mPurchaseId = 0;
            myProduct.mInventoryTypeId = ControlUtil.UltraComboReturnValue(InventoryCategoryultraCombo);
            myProduct.mUnitPrice = ControlUtil.TextBoxDecimal(UnitPricetextBox);
            myProduct.mUnitCost = ControlUtil.TextBoxDecimal(UnitCosttextBox);
            myProduct.mBeginningQty = ControlUtil.TextBoxDecimal(BeginningQtytextBox);
            // Buffer and goods-in-transit quantities are read as whole numbers, matching the N0
            // format used when they are shown.
            myProduct.mBufferQty = ControlUtil.TextBoxInt(bufferQtytextBox);
            myProduct.mGitQty = ControlUtil.TextBoxInt(gitQtytextBox);
            // Like Idlabel, both approval id labels must hold integer text or int.Parse throws.
            myProduct.mApprovedById = int.Parse(ApprovedByIdlabel.Text);
            myProduct.mDisapprovedById = int.Parse(DisapprovedByIdlabel.Text);
            myProduct.mDepartmentId = ControlUtil.UltraComboReturnValue(DepartmentultraCombo);
            myProduct.mSupplierId = ControlUtil.UltraComboReturnValue(SupplierultraCombo);
            myProduct.mRemarks = RemarkstextBox.Text;
            myProduct.mItemType = _SelectedItemType;
            // Fields that apply only to general items are read from the controls when
            // ItemradioButton is checked. They are forced to zero or false for a fixed asset. If
            // neither button is checked, they keep whatever the Product already holds; in
            // SaveProduct that is a freshly created object.
            if (ItemradioButton.Checked)
            {
                myProduct.mProductCategoryId = ControlUtil.UltraComboReturnValue(CategoryultraCombo);
                myProduct.mInventoryId = ControlUtil.UltraComboReturnValue(InventoryultraCombo);
                myProduct.mDiscrepancyRate = ControlUtil.TextBoxDecimal(DiscrepancyRatetextBox);
                myProduct.mReorderLevel = ControlUtil.TextBoxDecimal(ReorderLeveltextBox);
                myProduct.mPercentageValue = ControlUtil.TextBoxDecimal(PercentagetextBox);
                myProduct.mIsconversion = ConversioncheckBox.Checked;
                myProduct.mConversionValue = ControlUtil.TextBoxDecimal(ConversionValuetextBox);
                myProduct.mOperatorId = ControlUtil.UltraComboReturnValue(OperatorultraCombo);
            }
            else if (fixedAssetradioButton.Checked)
            {
                myProduct.mProductCategoryId = 0;
                myProduct.mInventoryId = 0;
                myProduct.mDiscrepancyRate = 0.00m;
                myProduct.mReorderLevel = 0.00m;
                myProduct.mPercentageValue = 0.00m;
                myProduct.mIsconversion = false;
                myProduct.mConversionValue = 0.00m;
                myProduct.mOperatorId = 0;
            }
            myProduct.mIsFromCanvassReg = _IsFromCanvassReg;
            myProduct.mFromCanvassDetailIdItem = _FromCanvassDetilIdItem;
            myProduct.mShortName = shortNametextBox.Text;
            // A null combo value becomes 0. Otherwise the value is unboxed as int, which throws
            // InvalidCastException if the combo's value is boxed as any other type.
            myProduct.mAtcCodeId = AtcCodeultraCombo.Value == null ? 0 : (int)AtcCodeultraCombo.Value;
            myProduct.mChartOfAccountIdPayable = PurchasesTransactionBookultraCombo.Value == null ? 0 : (int)PurchasesTransactionBookultraCombo.Value;
            myProduct.mChartOfAccountIdSales = SalesTransactionBookultraCombo.Value == null ? 0 : (int)SalesTransactionBookultraCombo.Value;
            myProduct.mCashDisbursementId = CashDisbursementTransactionBookultraCombo.Value == null ? 0 : (int)CashDisbursementTransactionBookultraCombo.Value;
            myProduct.mCashReceiptsId = CashReceiptsTransactionBookultraCombo.Value == null ? 0 : (int)CashReceiptsTransactionBookultraCombo.Value;

        }

        /// <summary>
        /// Clears the deleted-row collections first, so a later save of this product sends only
        /// deletions made after it was shown. It then fills every control from the Product and
        /// rebinds the item grids when a linked item exists.
        /// </summary>
        private void LoadFormControlsFromProduct(Selvinix.Systems.BusinessEntities.Product myProduct)
        {
            ClearDeletedProductItems();
            Idlabel.Text = myProduct.mId.ToString();
            CodetextBox.Text = myProduct.mCode;
            NametextBox.Text = myProduct.mName;
            UnitultraCombo.Value = myProduct.mUnitId;
            CategoryultraCombo.Value = myProduct.mProductCategoryId;
            PostcheckBox.Checked = myProduct.mPost;
            TrackingultraCombo.Value = myProduct.mTrackingId;
            LocationultraCombo.Value = myProduct.mLocationId;
            GroupingultraCombo.Value = myProduct.mGroupingId;
            CurrencyultraCombo.Value = myProduct.mCurrencyId;
            InventoryultraCombo.Value = myProduct.mInventoryId;
            InventoryCategoryultraCombo.Value = myProduct.mInventoryTypeId;
            // At least two places, and every further place the value holds, so that a save without
            // changes writes back the stored value.
            DiscrepancyRatetextBox.Text = myProduct.mDiscrepancyRate.ToString("#,0.00##########################");
            ReorderLeveltextBox.Text = myProduct.mReorderLevel.ToString("#,0.00##########################");
            ConversioncheckBox.Checked = myProduct.mIsconversion;
            ApprovedByIdlabel.Text = myProduct.mApprovedById.ToString();
            DisapprovedByIdlabel.Text = myProduct.mDisapprovedById.ToString();
            ApprovedBytextBox.Text = myProduct.mApprovedByName;
            DisapprovedByNametextBox.Text = myProduct.mDisapprovedByName;
            // N2 rounds to two places. A price stored as 12.3456 shows as 12.35, and that shown
            // text is what LoadProductFromFormControls reads back on the next save.
            UnitPricetextBox.Text = myProduct.mUnitPrice.ToString("N2");
            UnitCosttextBox.Text = myProduct.mUnitCost.ToString("N2"); 
            BeginningQtytextBox.Text = myProduct.mBeginningQty.ToString("N2");
            // Shown without a format. LoadProductFromFormControls never reads this box, so the
            // on-hand quantity is display only here.
            OnhandQtytextBox.Text = myProduct.mOnhandQty.ToString();
            bufferQtytextBox.Text = myProduct.mBufferQty.ToString("N0");
            gitQtytextBox.Text = myProduct.mGitQty.ToString("N0");
            ConversionValuetextBox.Text = myProduct.mConversionValue.ToString("N2");
            PercentagetextBox.Text = myProduct.mPercentageValue.ToString("N2");
            OperatorultraCombo.Value = myProduct.mOperatorId;
            DepartmentultraCombo.Value = myProduct.mDepartmentId;
            SupplierultraCombo.Value = myProduct.mSupplierId;
            RemarkstextBox.Text = myProduct.mRemarks;
            // Only the exact strings "General" and "Fixed Asset" set the two buttons here. Any
            // other value leaves them as they were before SetItemType runs below.
            if (myProduct.mItemType == "General")
            {
                ItemradioButton.Checked = true;
                fixedAssetradioButton.Checked = false;
            }
            else if (myProduct.mItemType == "Fixed Asset")
            {
                ItemradioButton.Checked = false;
                fixedAssetradioButton.Checked = true;
            }
            // Keeps the loaded type in the field that LoadProductFromFormControls writes back, so
            // saving without changes keeps the stored type.
            _SelectedItemType = myProduct.mItemType;
            _IsFromCanvassReg = myProduct.mIsFromCanvassReg;
            _FromCanvassDetilIdItem = myProduct.mFromCanvassDetailIdItem;
            shortNametextBox.Text = myProduct.mShortName;
            // Runs after the explicit radio settings above, so its result on the radio buttons in
            // statuspanel is the final one.
            SetItemType(myProduct.mItemType);

            PurchasesTransactionBookultraCombo.Value = myProduct.mChartOfAccountIdPayable;
            SalesTransactionBookultraCombo.Value = myProduct.mChartOfAccountIdSales;
            CashDisbursementTransactionBookultraCombo.Value = myProduct.mCashDisbursementId;
            CashReceiptsTransactionBookultraCombo.Value = myProduct.mCashReceiptsId;
            AtcCodeultraCombo.Value = myProduct.mAtcCodeId;

            // load product item
            if (Vellaza.Qasa.Bll.ProductItemManager.GetProductItemId(myProduct.mId) > 0)
            {
                Vellaza.Qasa.BusinessEntities.ProductItem item =
                    Vellaza.Qasa.Bll.ProductItemManager.GetItem(
                        Vellaza.Qasa.Bll.ProductItemManager.GetProductItemId(myProduct.mId)
                        );

                LoadFormControlsFromProductItemPurchase(item);
                LoadFormControlsFromProductItemSales(item);
                LoadFormControlsFromProductItemCashDisbursement(item);
                LoadFormControlsFromProductItemCashReceipts(item);

            }
        }

        private void SetItemType(string itemType)
        {
            SetRadioButton(statuspanel, itemType);
        }
        /// <summary>
        /// Checks each RadioButton that is a direct child of the panel only when its Text equals
        /// value exactly (case-sensitive), and unchecks the rest. For example, "Fixed Asset" checks
        /// only a button whose Text is "Fixed Asset"; a value matching no button leaves all of them
        /// unchecked. Buttons inside nested containers are not touched.
        /// </summary>
        private void SetRadioButton(Control panel, string value)
        {            
            foreach (var rb in panel.Controls.OfType<RadioButton>())
            {
                rb.Checked = rb.Text == value;
            }
        }
        
        /// <summary>
        /// Binds ultraGrid2 to the purchases filtered by the item's id. These rows are what
        /// LoadProductItemPurchaseFromFormControls later reads back on save.
        /// </summary>
        private void LoadFormControlsFromProductItemPurchase(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {
            Vellaza.Qasa.BusinessEntities.ProductItemPurchaseCriteria mCriteria = new Vellaza.Qasa.BusinessEntities.ProductItemPurchaseCriteria();
            mCriteria.mProductItem = myProductItem.mId;
            //load all purchases

            ultraGrid2.SetDataBinding(Vellaza.Qasa.Bll.ProductItemPurchaseManager.GetList(mCriteria), null, true, true);
            ultraGrid2.Refresh();

        }

        /// <summary>
        /// Same as the purchase loader, binding ultraGrid3 to the item's sales rows. It pairs with
        /// LoadProductItemSalesFromFormControls on save.
        /// </summary>
        private void LoadFormControlsFromProductItemSales(Vellaza.Qasa.BusinessEntities.ProductItem myProductItem)
        {
            Vellaza.Qasa.BusinessEntities.ProductItemSalesCriteria mCriteria = new Vellaza.Qasa.BusinessEntities.ProductItemSalesCriteria();
            mCriteria.mProductItem = myProductItem.mId;
            ultraGrid3.SetDataBinding(Vellaza.Qasa.Bll.ProductItemSalesManager.GetList(mCriteria), null, true, true);
            ultraGrid3.Refresh();

        }
        #endregion
    }
}
