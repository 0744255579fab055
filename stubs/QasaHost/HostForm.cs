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
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvinix.Systems.Product.dll"));
            var plugins = assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IPlugin).IsAssignableFrom(t))
                .Select(t => (IPlugin)Activator.CreateInstance(t));
            foreach (var group in plugins.GroupBy(p => p.mGroupKey).OrderBy(g => g.Key))
            {
                var top = new ToolStripMenuItem(group.Key);
                foreach (var plugin in group.OrderBy(p => p.mName))
                    top.DropDownItems.Add(plugin.mName, null, (s, e) => Open(plugin));
                menu.Items.Add(top);
            }
            var bar = new ToolStrip();
            AddCrudButton(bar, "New", c => c.NewRecord());
            AddCrudButton(bar, "Save", c => c.SaveRecords());
            AddCrudButton(bar, "Delete", c => c.DeleteRecords());
            AddCrudButton(bar, "Print", c => c.PrintRecords());
            AddCrudButton(bar, "Cancel", c => c.CancelTransaction());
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

        void AddCrudButton(ToolStrip bar, string text, Action<ICRUD> action)
        {
            bar.Items.Add(text, null, (s, e) => { if (ActiveMdiChild is ICRUD c) action(c); });
        }

        // Initialize gives the plug-in a fresh form each time.
        void Open(IPlugin plugin)
        {
            plugin.Host = this;
            plugin.Initialize();
            plugin.mForm.MdiParent = this;
            plugin.mForm.Show();
        }
    }
}
