// Unit maintenance form: the shared master-data screen over Unit.
namespace Selvinix.Systems.Unit
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Unit>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.UnitForm, "Unit") { }
    }
}
