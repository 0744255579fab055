using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Controls;
using Selvinix.Systems.Product;
using Vellaza.Qasa.Bll;
using Vellaza.Qasa.BusinessEntities;
using Vellaza.Qasa.Controls;
using Xunit;
using Product = Selvinix.Systems.BusinessEntities.Product;
using Unit = Selvinix.Systems.BusinessEntities.Unit;

namespace Tests
{
    public class ProductFormTests : DataTest
    {
        private readonly int foods, dryGoods, piece, box;
        private Default form;

        public ProductFormTests()
        {
            // xUnit builds a new instance for every test, so these four records are saved before
            // each one.
            foods = ProductCategoryManager.Save(new ProductCategory { mCode = "FD", mName = "Foods", mPost = true });
            dryGoods = InventoryCategoryManager.Save(new InventoryCategory { mCode = "DG", mName = "Dry Goods", mPost = true });
            piece = UnitManager.Save(new Unit { mName = "Piece", mPost = true });
            box = UnitManager.Save(new Unit { mName = "Box", mPost = true });
        }

        // As the host opens it: the plug-in, Initialize, then mForm shown.
        private void Open()
        {
            var plugin = new ProductPlugin();
            plugin.Initialize();
            form = (Default)plugin.mForm;
            form.Show();
            Application.DoEvents();
        }

        private T Field<T>(string name) => Get<T>(form, name);
        private UltraGrid List => Field<UltraGrid>("ultraGrid1");
        private string Names => string.Join(" ", List.Rows.Select(x => ((Product)x.ListObject).mName));
        private void Press(string button) => Dialogs.Click(form, button);

        private void NewGeneralItem(string name)
        {
            form.NewRecord();
            Field<UltraCombo>("CategoryultraCombo").Value = foods;
            Field<UltraCombo>("InventoryCategoryultraCombo").Value = dryGoods;
            Field<UltraCombo>("UnitultraCombo").Value = piece;
            Field<UltraCombo>("InventoryultraCombo").Value = piece;
            Field<TextBox>("shortNametextBox").Text = name;
            Field<TextBox>("NametextBox").Text = name;
        }

        [Fact]
        public void OpenListsProductsFillsCombosAndSearchesByDate()
        {
            ProductManager.Save(new Product { mName = "Rice" });
            ProductManager.Save(new Product { mName = "Sugar" });
            Open();

            Assert.Equal("Rice Sugar", Names);
            // The row count is published as a string.
            Assert.Equal("2", Vellaza.Qasa.Utilities.SessionUtil.mDatarowsCount);
            Field<UltraCombo>("UnitultraCombo").Value = box;
            Assert.Equal("Box", Field<UltraCombo>("UnitultraCombo").Text);

            DateTimePicker from = Field<DateTimePicker>("dateTimePicker1"), to = Field<DateTimePicker>("dateTimePicker2");
            // Both products are dated today, so a range starting tomorrow shows none until the
            // start is moved back to today.
            from.Value = DateTime.Today.AddDays(1);
            to.Value = DateTime.Today.AddDays(5);
            Field<Button>("searchbutton").PerformClick();
            Assert.Equal("", Names);
            from.Value = DateTime.Today;
            Field<Button>("searchbutton").PerformClick();
            Assert.Equal("Rice Sugar", Names);

            int sack = UnitManager.Save(new Unit { mName = "Sack", mPost = true });
            // A unit saved after opening reaches the combo only after Refresh.
            Field<ToolStripButton>("refreshtoolStripButton").PerformClick();
            Field<UltraCombo>("UnitultraCombo").Value = sack;
            Assert.Equal("Sack", Field<UltraCombo>("UnitultraCombo").Text);
        }

        [Fact]
        public void FilterButtonsKeepTheirProducts()
        {
            // Stored directly so the dates and approval ids can be set, which a save through the
            // manager would not allow.
            DataStore.Store(new List<Product>
            {
                new Product { mId = 1, mName = "Old", mDate = DateTime.Today.AddDays(-30), mApprovedById = 1, mBeginningQty = 50 },
                new Product { mId = 2, mName = "Refused", mDate = DateTime.Today, mDisapprovedById = 1, mBeginningQty = 50 },
                new Product { mId = 3, mName = "Low", mDate = DateTime.Today, mApprovedById = 1, mBeginningQty = 5, mReorderLevel = 10 }
            });
            Open();

            // Each entry is "button text=expected names in list order". Old is 30 days back and
            // approved. Refused is disapproved, and still counts as awaiting approval. Low has
            // quantity 5 under reorder level 10. Old has no reorder level.
            foreach (var filter in new[] { "All=Old Refused Low", "New Item(s)=Refused Low", "For Approval=Refused", "Approved Item(s)=Old Low", "Disapproved Item(s)=Refused", "For Reorder=Low" })
            {
                string[] parts = filter.Split('=');
                Field<ToolStrip>("toolStrip1").Items.Cast<ToolStripItem>().First(x => x.Text == parts[0]).PerformClick();
                Assert.Equal(parts[1], Names);
            }
        }

        [Fact]
        public void NewGeneralItemIsSavedWithItsCodeAndConversion()
        {
            Open();
            NewGeneralItem("Rice");
            Assert.False(Field<CheckBox>("ConversioncheckBox").Checked);
            // The code is built from the category code, the inventory category code and the short
            // name: "FD" + "DG" + "Rice".
            Assert.Equal("FD DG Rice", Field<TextBox>("CodetextBox").Text);
            Field<TextBox>("ReorderLeveltextBox").Text = "100";
            // Compared through ToString("N2") so the check follows the current culture's
            // separators.
            Assert.Equal(25m.ToString("N2"), Field<TextBox>("PercentagetextBox").Text);
            Field<UltraCombo>("UnitultraCombo").Value = box;
            // Picking a unit different from the inventory unit turns conversion on.
            Assert.True(Field<CheckBox>("ConversioncheckBox").Checked);

            Press("Save");

            Product saved = ProductManager.GetList().Single();
            Assert.Equal(("FD DG Rice", "General", box, piece, 100m, true), (saved.mCode, saved.mItemType, saved.mUnitId, saved.mInventoryId, saved.mReorderLevel, saved.mIsconversion));
            Assert.Equal("Rice", Names);
            // After saving, the entry panel collapses.
            Assert.True(Field<SplitContainer>("splitContainer1").Panel2Collapsed);
        }

        [Fact]
        public void MissingOrUnknownFieldsAreListedAndNothingIsSaved()
        {
            Open();
            form.NewRecord();
            Field<TextBox>("NametextBox").Text = "Rice";
            // This text matches no inventory unit, so the combo holds text but no value.
            Field<UltraCombo>("InventoryultraCombo").Text = "Crate";

            Assert.Equal(0, form.SaveRecords());
            // The pattern fixes the order of the message: the missing fields first, then the
            // unknown inventory unit.
            Assert.Matches("Category .*Inventory Unit .*Short Name .*Inventory Unit does not exist", Dialogs.Seen.Last());

            NewGeneralItem("Rice");
            Field<TextBox>("NametextBox").Text = "";
            Assert.Equal(0, form.SaveRecords());
            Assert.Contains("Name", Dialogs.Seen.Last());
            Assert.Empty(ProductManager.GetList());
        }

        [Fact]
        public void FixedAssetSwitchesTheFieldsAndSavesWithoutTheItemFields()
        {
            Open();
            form.NewRecord();
            Field<RadioButton>("fixedAssetradioButton").Checked = true;
            Assert.True(Field<UltraCombo>("CategoryultraCombo").ReadOnly);
            Assert.Equal("Asset Name:", Field<Label>("namelabel").Text);
            Field<TextBox>("NametextBox").Text = "Truck";
            // A reorder level typed for a fixed asset is expected to be stored as 0.
            Field<TextBox>("ReorderLeveltextBox").Text = "5";

            Press("Save");

            Product saved = ProductManager.GetList().Single();
            Assert.Equal(("Fixed Asset", 0m), (saved.mItemType, saved.mReorderLevel));
            // After saving, the form returns to the Item layout.
            Assert.True(Field<RadioButton>("ItemradioButton").Checked);
            Assert.Equal("Description:", Field<Label>("namelabel").Text);
            Assert.False(Field<TextBox>("CodetextBox").ReadOnly);
        }

        [Fact]
        public void EditKeepsUnchangedValuesAndSavesChanges()
        {
            // The three-decimal amounts check that a re-save keeps values finer than the two
            // decimals shown.
            int id = ProductManager.Save(new Product { mName = "Rice", mShortName = "Rice", mItemType = "General", mProductCategoryId = foods, mInventoryId = piece, mUnitId = piece, mUnitPrice = 1234.5m, mBeginningQty = 1500m, mBufferQty = 2000, mDiscrepancyRate = 2.125m, mReorderLevel = 10.375m, mPost = true });
            Open();

            DoubleClickRow(List, 0);
            // The grid shows only two decimals.
            Assert.Equal(1234.5m.ToString("N2"), Field<TextBox>("UnitPricetextBox").Text);
            Press("Save");
            Product saved = ProductManager.GetItem(id);
            Assert.Equal((1234.5m, 1500m, 2000, 2.125m, 10.375m, piece, foods, true), (saved.mUnitPrice, saved.mBeginningQty, saved.mBufferQty, saved.mDiscrepancyRate, saved.mReorderLevel, saved.mUnitId, saved.mProductCategoryId, saved.mPost));

            form.EditModeRecord(id);
            Field<TextBox>("NametextBox").Text = "Brown Rice";
            Press("Save");
            Assert.Equal("Brown Rice", ProductManager.GetList().Single().mName);
        }

        [Fact]
        public void GroupingComboListsTheCategorysGroupingsAndIsSavedWithTheProduct()
        {
            int snacks = ProductCategoryManager.Save(new ProductCategory { mCode = "SN", mName = "Snacks", mPost = true });
            int grains = ProductGroupingManager.Save(new ProductGrouping { mName = "Grains", mCategoryId = foods, mPost = true });
            int chips = ProductGroupingManager.Save(new ProductGrouping { mName = "Chips", mCategoryId = snacks, mPost = true });
            Open();
            NewGeneralItem("Rice");
            UltraCombo grouping = Field<UltraCombo>("GroupingultraCombo");
            grouping.Value = chips;
            // Chips belongs to another category, so the combo refuses it.
            Assert.Null(grouping.Value);
            grouping.Value = grains;

            Press("Save");
            Assert.Equal(grains, ProductManager.GetList().Single().mGroupingId);
            DoubleClickRow(List, 0);
            Assert.Equal("Grains", grouping.Text);
        }

        [Fact]
        public void DeleteKeyDeletesAfterTheQuestion()
        {
            ProductManager.Save(new Product { mName = "Rice" });
            ProductManager.Save(new Product { mName = "Sugar" });
            Open();

            // Only the first question is answered No. The second delete is expected to go through.
            Dialogs.Next.Enqueue(d => Dialogs.Click(d, "No"));
            PressDelete(List, 0);
            Assert.Equal(2, ProductManager.GetList().Count);
            PressDelete(List, 0);
            Assert.Equal("Sugar", ProductManager.GetList().Single().mName);
            Assert.Equal("Sugar", Names);
        }

        [Fact]
        public void CancelAndResetClearTheFieldsUnlessApproved()
        {
            Open();
            NewGeneralItem("Rice");
            Press("Cancel");
            Assert.Equal("", Field<TextBox>("NametextBox").Text);
            Assert.True(Field<SplitContainer>("splitContainer1").Panel2Collapsed);

            NewGeneralItem("Rice");
            form.Resetbutton.PerformClick();
            Assert.Equal("", Field<TextBox>("NametextBox").Text);
            NewGeneralItem("Rice");
            // An approver id other than 0 marks the record approved, and Reset must then keep the
            // fields.
            form.ApprovedByIdlabel.Text = "1";
            form.Resetbutton.PerformClick();
            Assert.Equal("Rice", Field<TextBox>("NametextBox").Text);
            Assert.Contains("already approved", Dialogs.Seen.Last());
        }

        private static Action<Form> SignIn(string user, string password) => dialog =>
        {
            Get<TextBox>(dialog, "UserNametextBox").Text = user;
            Get<TextBox>(dialog, "PasswordtextBox").Text = password;
            Dialogs.Click(dialog, "OK");
            // If the sign-in is refused the dialog stays visible, so Cancel closes it.
            if (dialog.Visible) Dialogs.Click(dialog, "Cancel");
        };

        [Fact]
        public void ApproveAndDisapproveAskTheUsersCredentials()
        {
            Open();
            NewGeneralItem("Rice");

            Dialogs.Next.Enqueue(SignIn("admin", "wrong"));
            Call(form, "ApprovedpictureBox_Click", form, EventArgs.Empty);
            Assert.Equal("", form.ApprovedBytextBox.Text);
            Dialogs.Next.Enqueue(SignIn("admin", "admin"));
            Call(form, "ApprovedpictureBox_Click", form, EventArgs.Empty);
            Assert.Equal(("Administrator", "1"), (form.ApprovedBytextBox.Text, form.ApprovedByIdlabel.Text));
            Assert.True(Field<CheckBox>("PostcheckBox").Enabled);

            Dialogs.Next.Enqueue(SignIn("admin", "admin"));
            Call(form, "DisapprovedpictureBox_Click", form, EventArgs.Empty);
            // Disapproving clears the approval and unchecks Post.
            Assert.Equal(("Administrator", "", "0"), (form.DisapprovedByNametextBox.Text, form.ApprovedBytextBox.Text, form.ApprovedByIdlabel.Text));
            Assert.False(Field<CheckBox>("PostcheckBox").Checked);
            Press("Save");
            // After saving, the label reads 0, while the stored record keeps disapprover 1.
            Assert.Equal("0", form.DisapprovedByIdlabel.Text);
            Product saved = ProductManager.GetList().Single();
            Assert.Equal((0, 1, "Administrator"), (saved.mApprovedById, saved.mDisapprovedById, ProductManager.GetItem(saved.mId).mDisapprovedByName));
        }

        [Fact]
        public void SyncCreatesMissingAccountingSettingsAndImportSavesValidRows()
        {
            // Stored without going through ProductManager, so no accounting settings exist until
            // the sync button runs.
            DataStore.Store(new List<Product> { new Product { mId = 7, mName = "Rice", mDate = DateTime.Today } });
            Open();

            Field<Button>("button1").PerformClick();
            Assert.Equal("Administrator", ProductItemManager.GetItem(ProductItemManager.GetProductItemId(7)).mUserFullName);
            Assert.Contains("Product sync in Product Acctg. Settings", Dialogs.Seen.Last());

            string file = Path.Combine(DataStore.Folder, "products.csv");
            File.WriteAllText(file, "mName,mShortName,mUnitPrice\nSugar,Sugar,12.50\n,Nameless,1\n");
            string result = null;
            Dialogs.Next.Enqueue(dialog =>
            {
                ((ImportProduct)dialog).ImportFile(file);
                result = Get<TextBox>(dialog, "ResulttextBox").Text;
                dialog.Close();
            });
            Call(form, "importlinkLabel_LinkClicked", form, null);
            Assert.Equal(12.5m, ProductManager.GetList().Single(x => x.mName == "Sugar").mUnitPrice);
            // Rice plus the one imported row.
            Assert.Equal(2, ProductManager.GetList().Count);
            Assert.Matches("1 product\\(s\\) imported(.|\\n)*Line 3", result);
        }

        [Fact]
        public void AccountLinesComeFromTheBookAndTheSearchAndAreSavedWithTheProduct()
        {
            Open();
            NewGeneralItem("Rice");
            UltraCombo book = Field<UltraCombo>("PurchasesTransactionBookultraCombo");
            UltraGrid lines = Field<UltraGrid>("ultraGrid2");
            book.Value = 1;
            Call(form, "PurchasesTransactionBookultraCombo_Leave", book, EventArgs.Empty);
            // Book 1 brings three lines from the test's starting data.
            Assert.Equal(3, lines.Rows.Count);

            SearchAccountsControl1 search = Field<SearchAccountsControl1>("searchAccountsControl11");
            search.Controls.OfType<TextBox>().First().Text = "payable";
            // The picked account is appended as a fourth line, index 3.
            DoubleClickRow(search.mUltraGrid, 0);
            Assert.Equal("Accounts Payable", ((ProductItemPurchase)lines.Rows[3].ListObject).mChartOfAccountIdName);

            ClickButtonCell(lines, 3, "mDeleteButton");
            Assert.Equal(3, lines.Rows.Count);
            // A line that was never saved is dropped without being listed for deletion.
            Assert.Empty(Get<ProductItemPurchaseCollection>(form, "deleted_ProductItemPurchaseCollection"));

            Press("Save");
            DoubleClickRow(List, 0);
            Assert.Equal(3, lines.Rows.Count);
            ClickButtonCell(lines, 0, "mDeleteButton");
            Press("Save");
            var stored = new ProductItemPurchaseCriteria { mProductItem = ProductItemManager.GetProductItemId(ProductManager.GetList().Single().mId) };
            // Removing one of three saved lines and saving leaves two stored.
            Assert.Equal(2, ProductItemPurchaseManager.GetList(stored).Count);

            DoubleClickRow(List, 0);
            book.Value = 2;
            Call(form, "PurchasesTransactionBookultraCombo_Leave", book, EventArgs.Empty);
            // Book 2 brings no lines. Switching books replaces the lines, and the saved ones must
            // be removed from storage on save.
            Assert.Equal(0, lines.Rows.Count);
            Press("Save");
            Assert.Empty(ProductItemPurchaseManager.GetList(stored));
        }

        [Fact]
        public void LineRemovalsNotSavedAreNotCarriedOutOnAnotherProductsSave()
        {
            Open();
            NewGeneralItem("Rice");
            Field<UltraCombo>("PurchasesTransactionBookultraCombo").Value = 1;
            Call(form, "PurchasesTransactionBookultraCombo_Leave", form, EventArgs.Empty);
            Press("Save");
            NewGeneralItem("Sugar");
            Press("Save");
            var rice = new ProductItemPurchaseCriteria { mProductItem = ProductItemManager.GetProductItemId(ProductManager.GetList()[0].mId) };

            DoubleClickRow(List, 0);
            ClickButtonCell(Field<UltraGrid>("ultraGrid2"), 0, "mDeleteButton");
            // Cancel must drop the pending removal so that Salt's save does not carry it out.
            Press("Cancel");
            NewGeneralItem("Salt");
            Press("Save");
            DoubleClickRow(List, 0);
            ClickButtonCell(Field<UltraGrid>("ultraGrid2"), 0, "mDeleteButton");
            // Opening another row must also drop the pending removal on Rice, so all three of
            // Rice's lines stay stored.
            DoubleClickRow(List, 1);
            Press("Save");
            Assert.Equal(3, ProductItemPurchaseManager.GetList(rice).Count);
        }

        [Fact]
        public void EditorButtonsAndEnterRegisterTheMissingRecordInItsCombo()
        {
            Open();
            form.NewRecord();
            foreach (string kind in new[] { "Category", "InventoryCategory", "Location", "Department", "Supplier" })
            {
                UltraCombo combo = Field<UltraCombo>(kind + "ultraCombo");
                combo.Text = "New " + kind;
                // The maintenance dialog opens holding the typed text. Saving it registers the
                // record, and the combo then selects it.
                Dialogs.Next.Enqueue(dialog => Dialogs.Click(dialog, "Save"));
                Call(form, kind + "ultraCombo_EditorButtonClick", combo, new EditorButtonEventArgs());
                Assert.Equal("New " + kind, combo.Text);
                Assert.NotNull(combo.Value);
            }

            UltraCombo category = Field<UltraCombo>("CategoryultraCombo");
            category.Text = "Snacks";
            // Enter on an unknown category first asks a question, then opens the dialog, so the
            // handlers are queued in that order.
            Dialogs.Next.Enqueue(dialog => Dialogs.Click(dialog, "Yes"));
            Dialogs.Next.Enqueue(dialog => Dialogs.Click(dialog, "Save"));
            Call(form, "CategoryultraCombo_KeyDown", category, new KeyEventArgs(Keys.Return));
            Assert.Equal(ProductCategoryManager.GetList().Single(x => x.mName == "Snacks").mId, category.Value);
        }

        [Fact]
        public void OpenedByAnotherModuleSavesReturnsTheIdAndCloses()
        {
            int supplier = SupplierManager.Save(new Supplier { mName = "Acme", mPost = true });
            // Opened from another module, the form is prefilled from these values instead of
            // through the plug-in.
            form = new Default { mICRUDToServer = true, _ItemFromCanvass = "Sugar", _SupplierId = supplier, _UnitId = piece };
            form.Show();
            Application.DoEvents();
            Assert.Equal(("Sugar", (object)supplier, (object)piece), (Field<TextBox>("NametextBox").Text, Field<UltraCombo>("SupplierultraCombo").Value, Field<UltraCombo>("InventoryultraCombo").Value));
            Field<UltraCombo>("CategoryultraCombo").Value = foods;
            Field<TextBox>("shortNametextBox").Text = "Sugar";

            Press("Save");
            // The saved id is handed back through mProductId, and the form closes.
            Assert.Equal(ProductManager.GetList().Single().mId, form.mProductId);
            Assert.True(form.IsDisposed);

            form = new Default { mICRUDToServer = true };
            form.Show();
            // Cancel closes the form as well.
            Press("Cancel");
            Assert.True(form.IsDisposed);
        }
    }
}
