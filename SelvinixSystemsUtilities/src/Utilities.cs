/*
 * Shared pieces that the maintenance forms call. They include the interfaces a host uses to drive
 * a form's record actions, combo refresh and row count, and the lookup of the signed-in user's
 * rights per module. There are helpers to show or hide an edit panel, clear its inputs, read
 * numbers and combo values, and highlight the focused text box. The rest are the standard message
 * boxes, theme colors, and a loading form shown while a long action runs.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;

namespace Selvinix.Systems.Utilities
{
    /// <summary>
    /// Record actions a host can call on any form that supports them; MasterDataForm returns the
    /// saved id from SaveRecords, or 0 when nothing was saved.
    /// </summary>
    public interface ICRUD
    {
        void NewRecord();
        int SaveRecords();
        void DeleteRecords();
        void PrintRecords();
        void CancelTransaction();
    }

    public interface IComboSelection
    {
        void RefreshAllSelection();
    }

    public interface IRowCountUpdater
    {
        void UpdateRowCount(int rowCount);
    }

    public static class SessionUtil
    {
        /// <summary>
        /// The signed-in user.
        /// </summary>
        public static User mUser { get; set; }

        /// <summary>
        /// Sets the ten rights from the signed-in user's rights record for the module; all false when
        /// there is none.
        /// </summary>
        public static void UserValidate(ref bool allow_select, ref bool allow_insert, ref bool allow_update, ref bool allow_delete, ref bool allow_print,
                                        ref bool allow_approved, ref bool allow_checked, ref bool allow_noted, ref bool allow_prepared, ref bool allow_received,
                                        int moduleId)
        {
            // With no signed-in user the list is not queried. With no rights record for this user
            // and module, a new UserRights supplies the values. If several records match, the
            // first one wins.
            UserRights rights = (mUser == null ? null : UserRightsManager.GetList().FirstOrDefault(x => x.mUserId == mUser.mId && x.mModuleId == moduleId)) ?? new UserRights();
            allow_select = rights.mSelect;
            allow_insert = rights.mInsert;
            allow_update = rights.mUpdate;
            allow_delete = rights.mDelete;
            allow_print = rights.mPrint;
            allow_approved = rights.mApproved;
            allow_checked = rights.mChecked;
            allow_noted = rights.mNoted;
            allow_prepared = rights.mPrepared;
            allow_received = rights.mReceived;
        }
    }

    public static class ControlUtil
    {
        public static void ExpandPanel(SplitContainer mySplitContainer)
        {
            // Only Panel2 is shown or hidden; Panel1 takes up the space it frees.
            mySplitContainer.Panel2Collapsed = false;
        }

        public static void HidePanel(SplitContainer mySplitContainer)
        {
            mySplitContainer.Panel2Collapsed = true;
        }

        /// <summary>
        /// Clears every input inside the control and leaves "0" in the id labels.
        /// </summary>
        public static void ClearContent(Control parent)
        {
            // Only direct children are checked. Nested controls are reached only through Panel,
            // GroupBox, TabControl and SplitContainer; a split's panels and tab pages count as
            // Panel. Other containers, such as a UserControl, are left as they are.
            foreach (Control ctrl in parent.Controls)
            {
                // A label is reset only when its Name ends with "Idlabel"; unnamed labels keep
                // their text.
                if (ctrl is TextBox) ((TextBox)ctrl).Text = string.Empty;
                else if (ctrl is CheckBox) ((CheckBox)ctrl).Checked = false;
                else if (ctrl is ComboBox) ((ComboBox)ctrl).SelectedIndex = -1;
                else if (ctrl is Label && ctrl.Name.EndsWith("Idlabel")) ctrl.Text = "0";
                else if (ctrl is UltraCombo)
                {
                    ((UltraCombo)ctrl).Value = null;
                    ((UltraCombo)ctrl).Text = string.Empty;
                }
                else if (ctrl is DateTimePicker)
                {
                    ((DateTimePicker)ctrl).Value = DateTime.Now;
                    ((DateTimePicker)ctrl).Checked = false;
                }
                else if (ctrl is Panel || ctrl is GroupBox || ctrl is TabControl || ctrl is SplitContainer) ClearContent(ctrl);
            }
        }

        /// <summary>
        /// The selected int value, 0 when nothing is selected or the typed text matches no item.
        /// </summary>
        public static int UltraComboReturnValue(UltraCombo myUltraCombo)
        {
            // A value of 5 gives 5 and null gives 0; any non-null value goes through
            // Convert.ToInt32.
            return myUltraCombo.Value == null ? 0 : Convert.ToInt32(myUltraCombo.Value);
        }

        public static decimal TextBoxDecimal(TextBox myTextBox)
        {
            // When the parse fails, TryParse leaves 0, so empty or non-numeric text reads as 0.
            // With NumberStyles.Number and an en-US culture, "1,234.50" gives 1234.50.
            decimal.TryParse(myTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal value);
            return value;
        }

        public static int TextBoxInt(TextBox myTextBox)
        {
            // Same rules as TextBoxDecimal: "1,200" gives 1200 under en-US, and text that does not
            // parse gives 0.
            int.TryParse(myTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out int value);
            return value;
        }

        /// <summary>
        /// Highlights each text box inside the control while it has the focus.
        /// </summary>
        public static void TextBoxEnterLeaveEventHandler(Control parent)
        {
            // Unlike ClearContent, this recurses into every child that is not a text box. Each
            // call adds the handlers again, so it belongs in a one-time step such as Load.
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is TextBox)
                {
                    ctrl.Enter += (s, e) => ((Control)s).BackColor = Color.LightYellow;
                    ctrl.Leave += (s, e) => ((Control)s).BackColor = SystemColors.Window;
                }
                else TextBoxEnterLeaveEventHandler(ctrl);
            }
        }
    }

    public static class MessageUtil
    {
        public static void Message(string text)
        {
            MessageBox.Show(text, "Qasa", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// True when the user answers Yes.
        /// </summary>
        public static bool MessageQuestion(string text)
        {
            // Only Yes gives true; No gives false.
            return MessageBox.Show(text, "Qasa", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static bool AskDelete()
        {
            return MessageQuestion("Are you sure you want to delete this record?");
        }

        public static bool AskCancelEdit()
        {
            return MessageQuestion("Are you sure you want to cancel? Changes not saved will be lost.");
        }

        public static void NotAllowedSelectAccess() { Message("You are not allowed to view these records."); }
        public static void NotAllowedInsertAccess() { Message("You are not allowed to add a new record."); }
        public static void NotAllowedUpdateAccess() { Message("You are not allowed to update this record."); }
        public static void NotAllowedDeleteAccess() { Message("You are not allowed to delete this record."); }
        public static void NotAllowedPrintAccess() { Message("You are not allowed to print these records."); }
    }

    public static class ThemeUtil
    {
        public static void Controls(Control parent)
        {
            parent.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Attached as a grid's InitializeLayout handler, so it sets the color each time the layout
        /// is initialized.
        /// </summary>
        public static void UltraGridThemeColor(object sender, InitializeLayoutEventArgs e)
        {
            ((Control)sender).BackColor = Color.White;
        }
    }

    public static class FetchData_LoadingUtil
    {
        /// <summary>
        /// Runs the action while a small loading form is shown.
        /// </summary>
        public static void LoadDataWithLoadingForm(Action action)
        {
            // The using block disposes the form after it has been closed.
            using (var form = new Form { Text = "Loading", ClientSize = new Size(220, 50), FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, ControlBox = false })
            {
                form.Controls.Add(new Label { Text = "Loading, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                form.Show();
                // Refresh paints the message now, because the action runs on this same thread and
                // nothing repaints until it returns.
                form.Refresh();
                try
                {
                    action();
                }
                finally
                {
                    // Placed in finally, so the form closes even when the action throws; the
                    // exception still reaches the caller.
                    form.Close();
                }
            }
        }
    }
}
