using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Xunit;

namespace Tests
{
    public class MaintenanceFormTests : DataTest
    {
        // As the host opens it: the plug-in, Initialize, then mForm shown.
        private static Form Open(Vellaza.Qasa.PluginInterface.IPlugin plugin)
        {
            // Initialize must come before mForm is read.
            plugin.Initialize();
            plugin.mForm.Show();
            // Runs the queued window messages so the form has finished loading before controls are
            // read.
            Application.DoEvents();
            return plugin.mForm;
        }

        private static void Enter(Form form, string name, bool post)
        {
            ((Selvinix.Systems.Utilities.ICRUD)form).NewRecord();
            Get<TextBox>(form, "NametextBox").Text = name;
            Get<CheckBox>(form, "PostcheckBox").Checked = post;
        }

        [Fact]
        public void PluginFormAddsEditsAndDeletesAndThePostedRecordReachesTheProductForm()
        {
            Form form = Open(new Selvinix.Systems.Unit.Unit());
            UltraGrid list = Get<UltraGrid>(form, "ultraGrid1");
            Enter(form, "Sack", true);
            Dialogs.Click(form, "Save");
            Enter(form, "Crate", false);
            Dialogs.Click(form, "Save");
            // The maintenance grid lists drafts too: one posted row and one draft row.
            Assert.Equal(2, list.Rows.Count);

            // Row 1 is Crate. The joined names show the edit renamed it in place instead of adding
            // a record.
            DoubleClickRow(list, 1);
            Get<TextBox>(form, "NametextBox").Text = "Big Crate";
            Dialogs.Click(form, "Save");
            Assert.Equal("Sack Big Crate", string.Join(" ", UnitManager.GetList().Select(x => x.mName)));

            var product = new Selvinix.Systems.Product.ProductPlugin();
            Open(product);
            UltraCombo units = Get<UltraCombo>(product.mForm, "UnitultraCombo");
            units.Value = UnitManager.GetList()[0].mId;
            Assert.Equal("Sack", units.Text);
            // Crate is a draft, so the product form's unit combo does not hold it.
            units.Value = UnitManager.GetList()[1].mId;
            Assert.Null(units.Value);

            PressDelete(list, 0);
            Assert.Equal("Big Crate", UnitManager.GetList().Single().mName);
        }

        [Fact]
        public void RecordWithoutNameIsRefused()
        {
            Form form = Open(new Selvinix.Systems.Product.ShippingMethod.ShippingMethod());
            Enter(form, "", true);

            // A refused save returns 0 and stores nothing.
            Assert.Equal(0, ((Selvinix.Systems.Utilities.ICRUD)form).SaveRecords());
            Assert.Contains("Name", Dialogs.Seen.Last());
            Assert.Empty(ShippingMethodManager.GetList());
        }

        [Fact]
        public void ProductGroupingKeepsItsCategory()
        {
            int foods = ProductCategoryManager.Save(new ProductCategory { mName = "Foods", mPost = true });
            Form form = Open(new Selvinix.Systems.Product.ProductGrouping.ProductGrouping());
            Enter(form, "Grains", true);
            Get<UltraCombo>(form, "CategoryultraCombo").Value = foods;
            Dialogs.Click(form, "Save");

            var combo = new UltraCombo();
            // Groupings are listed per category, so the combo for the next category id does not
            // hold Grains.
            Selvinix.Systems.Utilities.UltraComboUtil.ProductGrouping(combo, foods);
            combo.Value = ProductGroupingManager.GetList().Single().mId;
            Assert.Equal("Grains", combo.Text);
            Selvinix.Systems.Utilities.UltraComboUtil.ProductGrouping(combo, foods + 1);
            Assert.Null(combo.Value);
        }
    }
}
