using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.Visual
{
    /// <summary>
    /// The renderer the main window gives its tool strips; it draws them in the professional style.
    /// </summary>
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
    }
}
