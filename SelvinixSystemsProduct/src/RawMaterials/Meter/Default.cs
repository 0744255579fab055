// Meter maintenance form: the shared master-data screen over Meter.
namespace Selvinix.Systems.Product.RawMaterials.Meter
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Meter>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.Meter, "Meter") { }
    }
}
