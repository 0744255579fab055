// Product Tracking maintenance form: the shared master-data screen over ProductTracking.
namespace Selvinix.Systems.Product.ProductTracking
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.ProductTracking>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.ProductTracking, "Product Tracking") { }
    }
}
