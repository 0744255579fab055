/*
 * Exposes the Sheet maintenance module to a plugin host through read-only properties that return
 * fixed metadata and the module's form. The host should set Host before calling Initialize,
 * because Initialize builds a new Default form and hands it the current host and this plugin.
 */
using System;
using System.Windows.Forms;
using Selvinix.Systems.BusinessEntities;

namespace Selvinix.Systems.Product.RawMaterials.Sheet 
{
    public class Sheet :Vellaza.Qasa.PluginInterface.IPlugin
    {
        private Vellaza.Qasa.PluginInterface.IPluginHost myPluginHost = null;
        private string myPluginName = "12.5.13 Sheet";
        private string myPluginAuthor = "Alex Morgan";
        private string myPluginDescription = "This module is the area Sheet form";
        private string myPluginVersion = "1.0.0";
        private string myGroupKey = "Maintenance";
        private string myItemKey = "Sheet";
        private string myImageName = "images\\ChartOfAccount.png";
        /// <summary>
        /// The module id is the integer value of the Modules.Sheet enum member.
        /// </summary>
        private int myModuleId = Convert.ToInt32(Modules.Sheet);
        private string myModulePart = "Qiss";

        /// <summary>
        /// This instance is replaced by Initialize, so until then mForm returns a form with no host
        /// or plugin attached.
        /// </summary>
        private Form myForm = new Default();

        public Vellaza.Qasa.PluginInterface.IPluginHost Host
        {
            set { myPluginHost = value; }
            get { return myPluginHost; }
        }
       public string mName
        {
            get{return myPluginName;}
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
        public void Initialize()
        {
            myForm = new Default();
            // The cast cannot fail because myForm was assigned a Default on the line above.
            Default ctrl = (Default)myForm;
            // The host is passed to the form only here, so setting Host later does not reach the
            // form.
            ctrl.PluginHost = Host;
            ctrl.Plugin = this;            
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
