using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.Visual
{
    /// <summary>
    /// A Button with a colour scheme; its Hint is shown as a tooltip.
    /// </summary>
    public class ButtonXP : Button
    {
        public enum Schemes { Blue, OliveGreen, Silver }

        private ToolTip hintTip = new ToolTip();
        private string hint = string.Empty;

        public Schemes Scheme { get; set; }

        public bool DefaultScheme { get; set; }

        public string Hint
        {
            get { return hint; }
            set
            {
                hint = value;
                hintTip.SetToolTip(this, value);
            }
        }
    }
}
