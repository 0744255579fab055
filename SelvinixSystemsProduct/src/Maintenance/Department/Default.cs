// Department maintenance form: the shared master-data screen over Department, also opened as a registration dialog.
namespace Selvinix.Systems.Maintenance.Department
{
    public class Default : Selvinix.Systems.Product.MasterDataForm<Selvinix.Systems.BusinessEntities.Department>
    {
        public Default() : base(Selvinix.Systems.BusinessEntities.Modules.Department, "Department") { }
        public string department_name { get => mNewName; set => mNewName = value; }
        public int mDepartmentId => mSavedId;
    }
}
