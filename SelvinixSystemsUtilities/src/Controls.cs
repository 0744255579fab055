using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvinix.Systems.Controls
{
    /// <summary>
    /// A small button that asks the form to show its edit panel.
    /// </summary>
    public class ExpandPanelControl : UserControl
    {
        public event EventHandler _ExpandPanel;

        public ExpandPanelControl()
        {
            Size = new Size(30, 26);
            var button = new Button { Text = "»", Dock = DockStyle.Fill };
            button.Click += (s, e) => _ExpandPanel?.Invoke(this, e);
            Controls.Add(button);
        }
    }

    /// <summary>
    /// A small button that asks the form to hide its edit panel.
    /// </summary>
    public class CollapsePanelControl : UserControl
    {
        public event EventHandler _HidePanel;

        public CollapsePanelControl()
        {
            Size = new Size(30, 26);
            var button = new Button { Text = "«", Dock = DockStyle.Fill };
            button.Click += (s, e) => _HidePanel?.Invoke(this, e);
            Controls.Add(button);
        }
    }

    /// <summary>
    /// Save and Cancel buttons of an edit panel.
    /// </summary>
    public class ICRUDButton : UserControl
    {
        public event EventHandler _SaveRecord;
        public event EventHandler _CancelTransaction;

        public ICRUDButton()
        {
            Size = new Size(170, 30);
            var save = new Button { Name = "Savebutton", Text = "Save", Location = new Point(2, 2), Size = new Size(80, 26) };
            var cancel = new Button { Name = "Cancelbutton", Text = "Cancel", Location = new Point(86, 2), Size = new Size(80, 26) };
            save.Click += (s, e) => _SaveRecord?.Invoke(this, e);
            cancel.Click += (s, e) => _CancelTransaction?.Invoke(this, e);
            Controls.Add(save);
            Controls.Add(cancel);
        }
    }
}
