/*
 * Registers the product tracking form with a plugin host through the IPlugin contract, and exposes
 * fixed identity and menu strings along with the form to show. The host is expected to assign Host
 * first and then call Initialize. Initialize builds a fresh Default form and hands it both the
 * host and this plugin, and mForm returns that form afterwards.
 */
using System;
using System.Windows.Forms;
using Vellaza.Qasa.Utilities;
using Selvinix.Systems.Controls;
using Selvinix.Systems.BusinessEntities;
using Vellaza.Qasa.PluginInterface;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Bll;

namespace Selvinix.Systems.Product.ProductTracking
{
    public class ProductProductTracking : IPlugin
    {
        /// <summary>
        /// Stays null until the host assigns Host, and Initialize reads it, so a value set after
        /// Initialize never reaches the form.
        /// </summary>
        private   IPluginHost myPluginHost = null;

        #region MechaPlugin Members

        public IPluginHost Host
        {
            get
            {
                return myPluginHost;
            }
            set
            {
                myPluginHost = value;
            }
        }

        private string myPluginName = "12.5.6 Product Tracking";
        public string mName
        {
            get { return myPluginName; }
        }

        private string myPluginAuthor = "Dana";
        public string mDescription
        {
            get { return myPluginDescription; }
        }

        private string myPluginDescription = "This module is the area ProductTracking form";
        public string mAuthor
        {
            get { return myPluginAuthor; }
        }

        private string myPluginVersion = "1.0.0";
        public string mVersion
        {
            get { return myPluginVersion; }
        }
       

        private string myGroupKey = "Maintenance";
        public string mGroupKey
        {
            get { return myGroupKey; }
        }

        private string myItemKey = "ProductTracking";
        public string mItemKey
        {
            get { return myItemKey; }
        }


        private string myImageName = @"images\ChartOfAccount.png";
        public string mImageName
        {
            get { return myImageName; }
        }

        /// <summary>
        /// Converts the Modules enum member to its integer value once, when the plugin object is
        /// constructed.
        /// </summary>
        private Int32 myModuleId = Convert.ToInt32(Modules.ProductTracking);
        public Int32 mModuleId
        {
            get { return myModuleId; }
        }

        /// <summary>
        /// Built at construction so mForm is non-null even before Initialize, but this instance
        /// never gets PluginHost or Plugin set; Initialize replaces it.
        /// </summary>
        private System.Windows.Forms.Form myForm = new Selvinix.Systems.Product.ProductTracking.Default();
        public System.Windows.Forms.Form mForm
        {
            get { return myForm; }
        }

        public void Initialize()
        {
            // Each call replaces the form, so a reference taken from mForm before this call still
            // points at the old instance.
            myForm = new Selvinix.Systems.Product.ProductTracking.Default();
            ((Selvinix.Systems.Product.ProductTracking.Default)myForm).PluginHost = this.Host;
            ((Selvinix.Systems.Product.ProductTracking.Default)myForm).Plugin = this;
        }

        public void Dispose()
        {
        }

        private string myModulePart = "Qiss";

        public string mModulePart
        {
            get { return myModulePart; }
        }

        #endregion
    }
}
