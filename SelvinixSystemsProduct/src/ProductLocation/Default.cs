// Product Location maintenance form: the shared master-data screen over ProductLocation, also opened as a registration dialog.
namespace Selvinix.Systems.Product.ProductLocation
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.ProductLocation>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.ProductLocation, "Product Location") { }
        public string location_name { get => mNewName; set => mNewName = value; }
        public int mProductLocationId => mSavedId;
    }
}
