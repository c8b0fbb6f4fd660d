/*
 * Keeps plugin entrance controls by name and also places each one on the application's entrance
 * panel when that panel exists. Removal takes the control off the panel and then drops the name.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class PluginEntranceService : IPluginEntranceService
    {
        private IApplication application;
        private Dictionary<string, Control> entrances = new Dictionary<string, Control>();

        public PluginEntranceService(IApplication application)
        {
            this.application = application;
        }

        #region IPluginEntranceService Members

        public void AddPluginEntrance(string controlName, Control pluginControl)
        {
            // The indexer overwrites an entry with the same name rather than throwing.
            entrances[controlName] = pluginControl;
            Panel panel = application.PulginEntrancePanel;
            // With no panel, the control is still recorded, so GetPluginEntrance returns it even
            // though it is shown nowhere.
            if (panel != null)
            {
                panel.Controls.Add(pluginControl);
            }
        }

        public Control GetPluginEntrance(string controlName)
        {
            Control ret = null;
            if (entrances.ContainsKey(controlName))
            {
                ret = entrances[controlName];
            }

            return ret;
        }

        public void RemovePluginEntrance(string controlName)
        {
            Panel panel = application.PulginEntrancePanel;
            // An unknown name gives null here, and Contains(null) is false, so the panel is left
            // untouched and the Remove below returns false without throwing.
            Control pluginControl = GetPluginEntrance(controlName);
            if (panel != null && panel.Controls.Contains(pluginControl))
            {
                panel.Controls.Remove(pluginControl);
            }
            entrances.Remove(controlName);
        }

        #endregion
    }
}
