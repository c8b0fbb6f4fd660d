using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// the main form
    /// </summary>
    public interface IContainer
    {       
       /// <summary>
       /// Lets a plugin put a message in the main form's status bar.
       /// </summary>
       void SetStatuBarText(string text);      
    }

}
