/*
 * Describes a plugin for the host through read-only metadata properties and supplies the form it
 * shows. The host is assigned through Host, and Initialize then builds a new Default form and
 * hands it both that host and this plugin. Host should therefore be set before Initialize, since
 * the form receives only the value Host holds at that moment.
 */
using Selvinix.Systems.Utilities;
using System;
using System.Windows.Forms;
using Vellaza.Qasa.PluginInterface;
namespace Selvinix.Systems.Product.ProductGrouping
{
    public class ProductGrouping : IPlugin
    {
        public Vellaza.Qasa.PluginInterface.IPluginHost Host
        {
            set { myPluginHost = value; }
            get { return myPluginHost; }
        }
        public string mName { get { return myPluginName; } }
        public string mDescription { get { return myPluginDescription; } }
        public string mAuthor { get { return myPluginAuthor; } }
        public string mVersion { get { return myPluginVersion; } }

        public string mGroupKey { get { return myGroupKey; } }
        public string mItemKey { get { return myItemKey; } }
        public string mImageName { get { return myImageName; } }
        public int mModuleId { get { return myModuleId; } }
        public Form mForm { get { return myForm; } }

        public void Initialize()
        {
            // This replaces the form built by the field initializer, so any reference to mForm
            // taken before Initialize points to a different form with no host or plugin set.
            myForm = new Default();

            ((Default)myForm).PluginHost = this.Host;
            ((Default)myForm).Plugin = this;
        }

        public void Dispose()
        {
        }

        private Vellaza.Qasa.PluginInterface.IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.7 Product Grouping";
        private string myPluginAuthor = "Jordan";
        private string myPluginDescription = "This module is the area Product Grouping form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "ProductGrouping";
        private string myImageName = @"images\ChartOfAccount.png";
        /// <summary>
        /// The module id is the enum member's integer value, fixed when the plugin is constructed.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Selvinix.Systems.BusinessEntities.Modules.ProductGrouping);
        private string myModulePart = "Qiss";
        private Form myForm = new Default();


        public string mModulePart
        {
            get { return myModulePart; }
        }
    }
}
