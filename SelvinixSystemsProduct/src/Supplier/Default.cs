// Supplier maintenance form: the shared master-data screen over Supplier, also opened as a registration dialog.
namespace Selvinix.Systems.Product.Supplier
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Supplier>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.Supplier, "Supplier") { }
        public string supplier_name { get => mNewName; set => mNewName = value; }
        public int mSupplierId => mSavedId;
    }
}
