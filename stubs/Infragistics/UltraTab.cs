// Stand-ins for the commercial Infragistics tab controls, built on Windows Forms.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabControl : TabControl { }
    public class UltraTabPageControl : TabPage { }
    public class UltraTabSharedControlsPage : Panel { }
}
