// Product Category maintenance form: the shared master-data screen over ProductCategory, also opened as a registration dialog.
namespace Selvinix.Systems.Product.ProductCategory
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.ProductCategory>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.ProductCategory, "Product Category") { }
        public string category_name { get => mNewName; set => mNewName = value; }
        public int mProductCategoryId => mSavedId;
    }
}
