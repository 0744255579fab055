/*
 * Registers the shipping method screen as a plugin: the host reads its fixed name, group, item
 * key, image, module id and module part through read-only properties, then sets Host and calls
 * Initialize to get a form. Initialize builds a new Default form and gives it the current host and
 * this plugin, so Host must be set first.
 */
using System;
using Selvinix.Systems.BusinessEntities;
using Vellaza.Qasa.PluginInterface;
using Vellaza.Qasa.Utilities;
namespace Selvinix.Systems.Product.ShippingMethod
{
    public class ShippingMethod : IPlugin
    {
        /// <summary>
        /// Assigned by the plugin host; its value is copied into the form only when Initialize
        /// runs, so a later assignment does not reach the form.
        /// </summary>
        public IPluginHost Host
        {
            get { return myPluginHost; }
            set { myPluginHost = value; }
        }

        public string mName
        {
            get { return myPluginName; }
        }

        public string mDescription
        {
            get { return myPluginDescription; }
        }

        public string mAuthor
        {
            get { return myPluginAuthor; }
        }

        public string mVersion
        {
            get { return myPluginVersion; }
        }

        public string mGroupKey
        {
            get { return myGroupKey; }
        }

        public string mItemKey
        {
            get { return myItemKey; }
        }

        public string mImageName
        {
            get { return myImageName; }
        }

        public int mModuleId
        {
            get { return myModuleId; }
        }

        public System.Windows.Forms.Form mForm
        {
            get { return myForm; }
        }

        /// <summary>
        /// Each call replaces the form in myForm with a fresh Default, dropping the previous
        /// instance.
        /// </summary>
        public void Initialize()
        {
            myForm = new Default();

            ((Default)myForm).PluginHost = Host;

            ((Default)myForm).Plugin = this;
        }

        public void Dispose()
        {

        }

        private IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.8 Shipping Method";
        private string myPluginAuthor = "Alex Sample";
        private string myPluginDescription = "This module is the area ShippingMethod form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "ShippingMethod";
        private string myImageName = @"images\ChartOfAccount.png";
        /// <summary>
        /// Stored as the integer value of the ShippingMethod member of Modules.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Modules.ShippingMethod);
        private string myModulePart = "Qiss";
        /// <summary>
        /// Until Initialize runs, mForm returns this form, which has no host or plugin set.
        /// </summary>
        private System.Windows.Forms.Form myForm = new Default();

        public string mModulePart
        {
            get { return myModulePart; }
        }
    }
}
