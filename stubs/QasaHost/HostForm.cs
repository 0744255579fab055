// Stands in for the host program's main window: loads the plug-ins of Selvinix.Systems.Product.dll and shows them as MDI children.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selvinix.Systems.Utilities;
using Vellaza.Qasa.PluginInterface;

namespace QasaHost
{
    public class HostForm : Form, IPluginHost
    {
        ToolStripStatusLabel myStatus = new ToolStripStatusLabel();

        public HostForm()
        {
            Text = "Qasa (host stand-in)";
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1200, 800);
            var menu = new MenuStrip();
            var asm = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvinix.Systems.Product.dll"));
            var plugins = asm.GetTypes().Where(t => !t.IsAbstract && typeof(IPlugin).IsAssignableFrom(t))
                .Select(t => (IPlugin)Activator.CreateInstance(t));
            foreach (var g in plugins.GroupBy(p => p.mGroupKey).OrderBy(g => g.Key))
            {
                var top = new ToolStripMenuItem(g.Key);
                foreach (var p in g.OrderBy(p => p.mName))
                    top.DropDownItems.Add(p.mName, null, (s, e) => Open(p));
                menu.Items.Add(top);
            }
            var bar = new ToolStrip();
            Add(bar, "New", c => c.NewRecord());
            Add(bar, "Save", c => c.SaveRecords());
            Add(bar, "Delete", c => c.DeleteRecords());
            Add(bar, "Print", c => c.PrintRecords());
            Add(bar, "Cancel", c => c.CancelTransaction());
            bar.Items.Add("Refresh", null, (s, e) => (ActiveMdiChild as IComboSelection)?.RefreshAllSelection());
            var status = new StatusStrip();
            status.Items.Add(myStatus);
            Controls.Add(bar);
            Controls.Add(menu);
            Controls.Add(status);
            MainMenuStrip = menu;
            var timer = new Timer { Interval = 500, Enabled = true };
            timer.Tick += (s, e) => myStatus.Text = "User: " + SessionUtil.mUser.mUserFullName
                + "    Rows: " + Vellaza.Qasa.Utilities.SessionUtil.mDatarowsCount;
        }

        void Add(ToolStrip bar, string text, Action<ICRUD> action)
        {
            bar.Items.Add(text, null, (s, e) => { if (ActiveMdiChild is ICRUD c) action(c); });
        }

        // Initialize gives the plug-in a fresh form each time.
        void Open(IPlugin p)
        {
            p.Host = this;
            p.Initialize();
            p.mForm.MdiParent = this;
            p.mForm.Show();
        }
    }
}
