/*
 * Offers a unit maintenance screen to a plugin host. Fixed metadata strings and the module id come
 * back through read-only properties. The host assigns itself through Host and then calls
 * Initialize to build the form it will show.
 */
using System;
using System.Windows.Forms;
using Vellaza.Qasa.PluginInterface;
using Vellaza.Qasa.BusinessEntities;
using Selvinix.Systems.BusinessEntities;
using Vellaza.Qasa.Utilities;
namespace Selvinix.Systems.Unit
{
    public class Unit : IPlugin
    {
        #region PluginImplementation

        private IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.4 Unit";
        private string myPluginAuthor = "Alex Morgan";
        private string myPluginDescription = "This module is the area Unit form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "Unit";
        private string myImageName = @"images\ChartOfAccount.png";
        /// <summary>
        /// Holds the integer value of the Modules.UnitForm member, worked out once when the plugin
        /// is constructed.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Modules.UnitForm);
        private string myModulePart = "Qiss";

        /// <summary>
        /// This form is created at construction, so mForm is never null. This first instance has no
        /// host or plugin wired until Initialize replaces it.
        /// </summary>
        private Form myForm = new Default();

        #region Properties

        public IPluginHost Host
        {
            get { return myPluginHost; }
            // The value is only stored here; the form picks it up when Initialize runs.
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

        public Form mForm
        {
            get { return myForm; }
        }

        #endregion Properties

        #region Functions Implementation

        /// <summary>
        /// Each call discards the current form and builds a fresh Default, passing it the current
        /// Host value and this plugin. Set Host first, because a later Host change is not pushed to
        /// the form.
        /// </summary>
        public void Initialize()
        {
            myForm = new Default();
            ((Default)myForm).PluginHost = this.Host;
            ((Default)myForm).Plugin = this;
        }

        public void Dispose()
        {
        }

        #endregion Functions Implementation

        public string mModulePart
        {
            get { return myModulePart; }
        }
        #endregion PluginImplementation
    }
}
