using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.Visual
{
    /// <summary>
    /// The renderer the main window gives its tool strips; it draws them in the professional style.
    /// </summary>
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
    }

    /// <summary>
    /// Where a header image goes. None is the default; the other names are the same alignments
    /// under the names the tree view uses.
    /// </summary>
    public enum DGVHeaderImageAlignments
    {
        None, Fit, MiddleCenter, MiddleLeft, MiddleRight, Tile,
        TopLeft = Fit, Center = MiddleCenter, CenterLeft = MiddleLeft, CenterRight = MiddleRight, Fill = Tile
    }
}
