/*
 * Keeps the plugins' entry controls under a control name so they can be added, fetched and removed
 * by that name.
 */
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public interface IPluginEntranceService
    {
        void AddPluginEntrance(string controlName, Control pluginControl);

        Control GetPluginEntrance(string controlName);

        void RemovePluginEntrance(string controlName);
    }    
}
