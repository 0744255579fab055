// Product Grouping maintenance form: the shared master-data screen over ProductGrouping, with its product category.
namespace Selvinix.Systems.Product.ProductGrouping
{
    public class Default : MasterDataForm<Selvinix.Systems.BusinessEntities.ProductGrouping>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.ProductGrouping, "Product Grouping",
            x => x.mCategoryId, (x, v) => x.mCategoryId = v) { }
    }
}
