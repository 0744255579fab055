// Sheet maintenance form: the shared master-data screen over Sheet.
namespace Selvinix.Systems.Product.RawMaterials.Sheet
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Sheet>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.Sheet, "Sheet") { }
    }
}
