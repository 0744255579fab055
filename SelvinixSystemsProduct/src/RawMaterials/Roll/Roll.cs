/*
 * Exposes a Roll maintenance form to a plugin host. Fixed metadata strings are returned through
 * read-only properties. The host sets Host and then calls Initialize, which builds a fresh Default
 * form and gives it the host and this plugin. mForm returns whatever form is current, so before
 * Initialize it returns a Default instance with no host attached.
 */
using System;
using Selvinix.Systems.BusinessEntities;

namespace Selvinix.Systems.Product.RawMaterials.Roll
{
    public class Roll : Vellaza.Qasa.PluginInterface.IPlugin
    {
        private Vellaza.Qasa.PluginInterface.IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.12 Roll";
        private string myPluginAuthor = "Jordan";
        private string myPluginDescription = "This module is the area Roll form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "Roll";
        private string myImageName = @"images\ChartOfAccount.png";
        /// <summary>
        /// The module id is cast from the Modules enum value, so it follows that enum rather than a
        /// literal.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Modules.Roll);
        private string myModulePart = "Qiss";
        private System.Windows.Forms.Form myForm=new Default();

       

        /// <summary>
        /// Initialize copies the value this property holds at that moment into the form, so setting
        /// it afterwards does not reach the form.
        /// </summary>
        public Vellaza.Qasa.PluginInterface.IPluginHost Host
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

        public void Initialize()
        {
            // Replaces the form created by the field initializer, so that earlier instance is
            // discarded.
            myForm = new Default();
            ((Default)myForm).PluginHost = Host;
            ((Default)myForm).Plugin = this;
        }

        public void Dispose()
        {
        }

        public string mModulePart
        {
            get { return myModulePart; }
        }
    }
}
