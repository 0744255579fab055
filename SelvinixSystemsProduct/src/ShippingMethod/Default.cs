// Shipping Method maintenance form: the shared master-data screen over ShippingMethod.
namespace Selvinix.Systems.Product.ShippingMethod
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.ShippingMethod>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.ShippingMethod, "Shipping Method") { }
    }
}
