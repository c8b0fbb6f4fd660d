/*
 * Keeps a tab control's appearance settings as plain values that nothing here reads back: three
 * nested enums pick header, tab and up-down styles, and two nested holder classes carry hatch and
 * gradient settings. TabPageEx adds nothing to TabPage.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.Visual
{
    /// <summary>
    /// A TabControl that keeps the look the forms ask of it (header and tab styles, gradient,
    /// hatch, borders); it is drawn as a plain TabControl.
    /// </summary>
    public class KRBTabControl : TabControl
    {
        public enum TabHeaderStyle { Solid, Style1, Style2, Texture }

        public enum TabStyle { Normal, Chrome }

        public enum UpDown32Style { Default, OfficeBlue, Delayed }

        public class Hatcher
        {
            public string HatchStyle { get; set; }
            public HatchStyle HatchType { get; set; }
        }

        public class Gradient
        {
            public Color ColorEnd { get; set; }
            public LinearGradientMode GradientStyle { get; set; }
        }

        /// <summary>
        /// Each control owns one Hatcher and one Gradient from construction, and their properties
        /// have no setter, so callers change the members in place rather than swap the objects.
        /// </summary>
        private Hatcher backgroundHatcher = new Hatcher();
        private Gradient tabGradient = new Gradient();

        public Hatcher BackgroundHatcher
        {
            get { return backgroundHatcher; }
        }

        public Gradient TabGradient
        {
            get { return tabGradient; }
        }

        public TabHeaderStyle HeaderStyle { get; set; }
        public TabStyle TabStyles { get; set; }
        public UpDown32Style UpDownStyle { get; set; }
        public Color BorderColor { get; set; }
        public Color TabBorderColor { get; set; }
    }

    public class TabPageEx : TabPage
    {
    }
}
