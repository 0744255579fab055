using System;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;
using Vellaza.Qasa.Bll;
using Xunit;

namespace Tests
{
    public class BllTests : DataTest
    {
        [Fact]
        public void DateRangeKeepsProductsRegisteredBetweenBothDaysIncluded()
        {
            ProductManager.Save(new Product { mName = "Rice" });

            Assert.Single(ProductManager.GetList(new ProductCriteria { mStartDate = DateTime.Today, mEndDate = DateTime.Today }));
            Assert.Empty(ProductManager.GetList(new ProductCriteria { mStartDate = DateTime.Today.AddDays(1), mEndDate = DateTime.Today.AddDays(9) }));
            // With only a start date, tomorrow, the product registered today is still returned, so
            // a range with no end date is expected not to filter.
            Assert.Single(ProductManager.GetList(new ProductCriteria { mStartDate = DateTime.Today.AddDays(1) }));
        }

        [Fact]
        public void ValidateRefusesAProductWithoutName()
        {
            // A name made only of a space must count as missing and give exactly one broken rule.
            var product = new Product { mName = " " };

            Assert.False(product.Validate());
            Assert.Contains("Name", product.BrokenRules.Single().mDescription);
            product.mName = "Rice";
            Assert.True(product.Validate());
            Assert.Empty(product.BrokenRules);
        }

        [Fact]
        public void SaveCreatesTheAccountingSettingsOnceAndKeepsTheRegistrationDate()
        {
            int id = ProductManager.Save(new Product { mName = "Rice", mUserFullName = "Administrator" });
            int itemId = ProductItemManager.GetProductItemId(id);

            Assert.True(itemId > 0);
            Assert.Equal("Administrator", ProductItemManager.GetItem(itemId).mUserFullName);
            // Saving again under the same id must return that id and reuse the existing settings
            // record rather than create a second one.
            Assert.Equal(id, ProductManager.Save(new Product { mId = id, mName = "Brown Rice" }));
            Assert.Equal(itemId, ProductItemManager.GetProductItemId(id));
            // The second save passed no date, yet the stored registration date must stay today's.
            Assert.Equal(DateTime.Today, ProductManager.GetItem(id).mDate);
            Assert.Null(ProductManager.GetItem(id + 1));
        }

        [Fact]
        public void ANewProductAfterTheNewestIsDeletedGetsANewIdAndNoLines()
        {
            ProductManager.Save(new Product { mName = "Rice" });
            var sugar = new Product { mName = "Sugar" };
            int id = ProductManager.Save(sugar);
            var item = ProductItemManager.GetItem(ProductItemManager.GetProductItemId(id));
            item.mProductItemPurchaseCollection = new Vellaza.Qasa.BusinessEntities.ProductItemPurchaseCollection { new Vellaza.Qasa.BusinessEntities.ProductItemPurchase() };
            ProductItemManager.Save(item);
            ProductManager.Delete(sugar);

            // If Sugar had id 2, Salt must get 3 rather than reuse 2, and Salt's settings must not
            // inherit Sugar's purchase line.
            int next = ProductManager.Save(new Product { mName = "Salt" });
            Assert.Equal(id + 1, next);
            Assert.Empty(ProductItemManager.GetItem(ProductItemManager.GetProductItemId(next)).mProductItemPurchaseCollection);
        }

        [Fact]
        public void UserValidateGivesTheRightsOfTheSignedInUserForThatModule()
        {
            bool select = false, insert = false, update = false, delete = false, print = false, approved = false, check = false, noted = false, prepared = false, received = false;

            SessionUtil.UserValidate(ref select, ref insert, ref update, ref delete, ref print, ref approved, ref check, ref noted, ref prepared, ref received, (int)Modules.Product);
            Assert.True(select && insert && update && delete && print && approved && check && noted && prepared && received);

            // Every flag is true going into this call, so all of them coming back false shows the
            // call overwrites each flag for module 99999.
            SessionUtil.UserValidate(ref select, ref insert, ref update, ref delete, ref print, ref approved, ref check, ref noted, ref prepared, ref received, 99999);
            Assert.False(select || insert || update || delete || print || approved || check || noted || prepared || received);
        }

        [Fact]
        public void ComboListsHoldPostedRecordsOnly()
        {
            int posted = UnitManager.Save(new Unit { mName = "Piece", mPost = true });
            int draft = UnitManager.Save(new Unit { mName = "Box" });
            var combo = new UltraCombo();

            Selvinix.Systems.Utilities.UltraComboUtil.Unit(combo);

            combo.Value = draft;
            Assert.Null(combo.Value);
            combo.Value = posted;
            Assert.Equal("Piece", combo.Text);
        }
    }
}
