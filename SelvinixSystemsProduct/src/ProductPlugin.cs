/*
 * Gives the host the fixed name, menu group and item keys, image path and module id of the Product
 * entry, and the form to open for it. Initialize must run after Host is set so that the new form
 * receives that host.
 */
using System;
using System.Windows.Forms;
using Vellaza.Qasa.PluginInterface;
namespace Selvinix.Systems.Product
{
    /// <summary>
    /// Plug-in entry of the Product form: fixed menu, icon and module details for the host.
    /// </summary>
    public class ProductPlugin : IPlugin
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
            // Replaces the form created by the field initializer with a new one. If mForm is read
            // before Initialize, it returns a form without PluginHost or Plugin set.
            myForm = new Default();

            ((Default)myForm).PluginHost = this.Host;
            ((Default)myForm).Plugin = this;
        }

        public void Dispose()
        {
        }

        private Vellaza.Qasa.PluginInterface.IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.1 Product";
        private string myPluginAuthor = "Jordan";
        private string myPluginDescription = "This module is the area Product form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "Product";
        private string myImageName = @"images\ChartOfAccount.png";
        /// <summary>
        /// The module id is the Modules.Product enum value converted to int.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Selvinix.Systems.BusinessEntities.Modules.Product);
        private string myModulePart = "Qiss";
        private Form myForm = new Default();


        public string mModulePart
        {
            get { return myModulePart; }
        }
    }
}
