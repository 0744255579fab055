/*
 * Plugs the raw materials meter form into the host through IPlugin, and reports constant name,
 * version, group, item, image and module values. Initialize creates a new Default form and wires
 * both the host and this plugin into it, so Host must be set beforehand for the form to receive
 * it.
 */
using System;
using System.Windows.Forms;
using Vellaza.Qasa.Utilities;
using Selvinix.Systems.Controls;
using Selvinix.Systems.BusinessEntities;
using Vellaza.Qasa.PluginInterface;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Bll;

namespace Selvinix.Systems.Product.RawMaterials.Meter
{
    public class Meter : IPlugin
    {
        /// <summary>
        /// Plain backing store for Host; nothing here checks it for null before Initialize passes
        /// it along.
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

        private string myPluginName = "12.5.11 Meter";
        public string mName
        {
            get { return myPluginName; }
        }

        private string myPluginAuthor = "Dana";
        public string mDescription
        {
            get { return myPluginDescription; }
        }

        private string myPluginDescription = "This module is the area Meter form";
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

        private string myItemKey = "Meter";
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
        /// Taken from Modules.Meter when the object is constructed, and it does not change
        /// afterwards.
        /// </summary>
        private Int32 myModuleId = Convert.ToInt32(Modules.Meter);
        public Int32 mModuleId
        {
            get { return myModuleId; }
        }

        /// <summary>
        /// Gives mForm a value before Initialize runs, but this early form never receives
        /// PluginHost or Plugin.
        /// </summary>
        private System.Windows.Forms.Form myForm = new Selvinix.Systems.Product.RawMaterials.Meter.Default();
        public System.Windows.Forms.Form mForm
        {
            get { return myForm; }
        }

        public void Initialize()
        {
            // The casts are needed because myForm is typed as Form while PluginHost and Plugin
            // belong to Default, and each call drops the previous form reference.
            myForm = new Selvinix.Systems.Product.RawMaterials.Meter.Default();
            ((Selvinix.Systems.Product.RawMaterials.Meter.Default)myForm).PluginHost = this.Host;
            ((Selvinix.Systems.Product.RawMaterials.Meter.Default)myForm).Plugin = this;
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
