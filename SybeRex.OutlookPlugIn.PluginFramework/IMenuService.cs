/*
 * Contract for registering named tab pages and setting menu items with the host UI, and for
 * removing them again by the same name.
 */
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.Visual;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public interface IMenuService
    {
        void AddMenuItem(string tabItemName, TabPageEx tabItem);
        TabPageEx GetTabItem(string tabItemName);
        void RemoveMenuItem(string tabItemName);

        void AddSettingItem(string setItemName, ToolStripItem setItem);
        void RemoveSettingItem(string setItemName);
    }
}
