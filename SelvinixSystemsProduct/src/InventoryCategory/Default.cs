// Inventory Category maintenance form: the shared master-data screen over InventoryCategory, also opened as a registration dialog.
namespace Selvinix.Systems.Product.InventoryCategory
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.InventoryCategory>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.InventoryCategory, "Inventory Category") { }
        public string category_name { get => mNewName; set => mNewName = value; }
        public int mInventoryCategoryId => mSavedId;
    }
}
