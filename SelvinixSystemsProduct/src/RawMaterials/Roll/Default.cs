// Roll maintenance form: the shared master-data screen over Roll.
namespace Selvinix.Systems.Product.RawMaterials.Roll
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Roll>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.Roll, "Roll") { }
    }
}
