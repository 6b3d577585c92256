using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace olTemplatePhrases
{
    /// <summary>
    /// The control the task pane form sits in inside its region (FormOutlookInspectorRegion
    /// names it in GetContainerControlType). The region is painted in the pane's own background
    /// colour, not in the host's theme.
    /// </summary>
    [ComVisible(false)]
    public class CustomRegionPainter : Panel
    {
        public CustomRegionPainter()
        {
            BackColor = Styles.DefaultBackColor;
        }
    }
}
