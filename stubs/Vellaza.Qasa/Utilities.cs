// Stand-in for the host application's library Vellaza.Qasa (plug-in interface, session, combo helpers, custom button).
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.Bll;

namespace Vellaza.Qasa.PluginInterface
{
    public interface IPluginHost { }
    public interface IPlugin
    {
        IPluginHost Host { get; set; }
        string mName { get; }
        string mDescription { get; }
        string mAuthor { get; }
        string mVersion { get; }
        string mGroupKey { get; }
        string mItemKey { get; }
        string mImageName { get; }
        string mModulePart { get; }
        int mModuleId { get; }
        Form mForm { get; }
        void Initialize();
        void Dispose();
    }
}

namespace Vellaza.Qasa.Utilities
{
    public static class SessionUtil
    {
        public static string user_full_name { get; set; }
        public static string mDatarowsCount { get; set; }
    }

    public static class UltraComboUtil
    {
        public static void AtcCode(UltraCombo myUltraCombo) => Bind(myUltraCombo, QasaData.Load<BusinessEntities.AtcCode>());
        public static void TransactionBook(UltraCombo myUltraCombo, string type) => Bind(myUltraCombo, QasaData.Load<BusinessEntities.TransactionBook>().Where(x => x.mType == type).ToList());
        static void Bind(UltraCombo myUltraCombo, object data)
        {
            myUltraCombo.ValueMember = "mId";
            myUltraCombo.DisplayMember = "mName";
            myUltraCombo.SetDataBinding(data, null);
        }
    }
}

namespace Vellaza.Qasa.Utilities.CustomControls
{
    public class CustomButton : Button { }
}
