// Stand-in for the host application's library Vellaza.Qasa (chart-of-account search box).
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.Bll;
using Vellaza.Qasa.BusinessEntities;

namespace Vellaza.Qasa.Controls
{
    public class SearchAccountsControl1 : UserControl
    {
        TextBox myTextBox = new TextBox { Dock = DockStyle.Top };
        public UltraGrid mUltraGrid = new UltraGrid { Dock = DockStyle.Fill, Visible = false };
        public ChartOfAccount mChartOfAccount { get; set; }
        public event EventHandler _SearchingChartOfAccount, _GetChartOfAccount;

        public SearchAccountsControl1()
        {
            Height = 25;
            Controls.Add(mUltraGrid);
            Controls.Add(myTextBox);
            myTextBox.TextChanged += (s, e) =>
            {
                string text = myTextBox.Text.Trim().ToLower();
                if (text != "") mUltraGrid.SetDataBinding(QasaData.Load<ChartOfAccount>().Where(a => (a.mCode + "\n" + a.mName).ToLower().Contains(text)).ToList(), null);
                Raise(_SearchingChartOfAccount, text != "");
            };
            mUltraGrid.DoubleClickRow += (s, e) => Pick(e.Row);
            foreach (Control c in mUltraGrid.Controls)
                c.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && mUltraGrid.ActiveRow != null) Pick(mUltraGrid.ActiveRow); };
        }

        void Pick(UltraGridRow row)
        {
            mChartOfAccount = (ChartOfAccount)row.ListObject;
            Raise(_GetChartOfAccount, false);
        }

        // The handlers dock this control to Fill while results show and back to Top after.
        void Raise(EventHandler handler, bool show)
        {
            mUltraGrid.Visible = show;
            handler?.Invoke(this, EventArgs.Empty);
            if (!show) Height = 25;
        }
    }
}
