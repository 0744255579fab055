/*
 * Two small modal helper forms. One lists the broken validation rules that stop a save. The other
 * asks for a user name and password and reports the matching user through its properties.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Validation;

namespace Selvinix.Systems.Utilities
{
    /// <summary>
    /// Lists the broken rules that stop a save.
    /// </summary>
    public class ValidationListForm : Form
    {
        /// <summary>
        /// Read only when the form loads, so it must be set before ShowDialog; null shows an empty
        /// list.
        /// </summary>
        public BrokenRulesCollection mBrokenRules { get; set; }

        public ValidationListForm()
        {
            Text = "Please complete the following";
            ClientSize = new Size(320, 200);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListBox { Name = "RuleslistBox", Dock = DockStyle.Fill };
            // Because its DialogResult is OK, pressing this button, or Enter through AcceptButton,
            // closes the modal dialog.
            var button = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(list);
            Controls.Add(button);
            AcceptButton = button;
            Load += (s, e) => list.Items.AddRange((mBrokenRules ?? new BrokenRulesCollection()).Select(x => (object)x.mDescription).ToArray());
        }
    }

    /// <summary>
    /// Asks a user name and password and checks them against the users. On success m_Confirm is true
    /// and mUserName (the full name) and mUserId describe that user.
    /// </summary>
    public class LoginCredentials : Form
    {
        private TextBox UserNametextBox = new TextBox { Location = new Point(100, 15), Width = 160 };
        private TextBox PasswordtextBox = new TextBox { Location = new Point(100, 45), Width = 160, PasswordChar = '*' };

        public bool m_Confirm { get; set; }
        public string mUserName { get; set; }
        public int mUserId { get; set; }

        public LoginCredentials()
        {
            Text = "User Credentials";
            ClientSize = new Size(280, 115);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            var OKbutton = new Button { Text = "OK", Location = new Point(100, 78) };
            var Cancelbutton = new Button { Text = "Cancel", Location = new Point(185, 78), DialogResult = DialogResult.Cancel };
            OKbutton.Click += OKbutton_Click;
            Controls.AddRange(new Control[] { new Label { Text = "User name:", Location = new Point(12, 18) }, UserNametextBox,
                new Label { Text = "Password:", Location = new Point(12, 48) }, PasswordtextBox, OKbutton, Cancelbutton });
            AcceptButton = OKbutton;
            CancelButton = Cancelbutton;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // Compares against every user for an exact match, case included, and takes the first
            // match.
            User user = UserManager.GetList().FirstOrDefault(x => x.mUserName == UserNametextBox.Text && x.mPassword == PasswordtextBox.Text);
            if (user == null)
            {
                MessageUtil.Message("Invalid user name or password.");
                return;
            }
            // Cancel and the close box leave m_Confirm false, so it is the only sign of a
            // successful check.
            m_Confirm = true;
            mUserName = user.mUserFullName;
            mUserId = user.mId;
            // Closing a modal dialog this way leaves its DialogResult as Cancel, so callers must
            // read m_Confirm rather than the dialog result.
            Close();
        }
    }
}
