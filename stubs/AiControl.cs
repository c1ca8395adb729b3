// Stand-in for the Ai.Control library (not served by any package registry here):
// its ToolTip shows the title as the control's tooltip.
using System.Windows.Forms;

namespace Ai.Control
{
    public class ToolTip : System.Windows.Forms.ToolTip
    {
        public void SetToolTipTitle(System.Windows.Forms.Control control, string title)
        {
            SetToolTip(control, title);
        }
    }
}
