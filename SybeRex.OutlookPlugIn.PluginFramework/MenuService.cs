/*
 * Keeps named tab pages and setting menu items in two dictionaries and mirrors them into the
 * host's tab container and setting menu, both taken from IApplication on each call. Adding stores
 * the item under its name, replacing any earlier entry, and attaches it to the host control when
 * that control exists. Removing detaches the item from the host control and then drops the name
 * from the dictionary on every path.
 */
using System;
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.Visual;
using System.Collections.Generic;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class MenuService : IMenuService
    {
        private IApplication application;
        private Dictionary<string, TabPageEx> tabItems = new Dictionary<string, TabPageEx>();
        private Dictionary<string, ToolStripItem> setItems = new Dictionary<string, ToolStripItem>();

        public MenuService(IApplication application)
        {
            this.application = application;
        }

        #region IMenuService Members

        public void AddMenuItem(string tabItemName,TabPageEx tabItem)
        {         
            // Assignment replaces an entry with the same name instead of throwing; the earlier
            // page is not taken off the container.
            tabItems[tabItemName] = tabItem;
            KRBTabControl krbc = application.NewTabContainer;
            // Without a tab container the page is only recorded, so GetTabItem still finds it.
            if(krbc!=null)
            {                
                krbc.Controls.Add(tabItem);
            }
            
        }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public TabPageEx GetTabItem(string tabItemName)
        {
            TabPageEx ret = null;
            if (tabItems.ContainsKey(tabItemName))
            {
                ret = tabItems[tabItemName];
            }

            return ret;
        }

        public void RemoveMenuItem(string tabItemName)
        {                        
                try
                {
                    KRBTabControl krbc = application.NewTabContainer;
                    TabPageEx tabItem = GetTabItem(tabItemName);
                    // An unknown name yields null, which the container does not contain. A null
                    // container throws, and the message is shown in a message box before the name
                    // is removed anyway.
                    if (krbc.Controls.Contains(tabItem))
                    {
                        krbc.Controls.Remove(tabItem);
                    }
                }
                catch (Exception ex) 
                {
                    MessageBox.Show(ex.Message);
                }
                
                tabItems.Remove(tabItemName);
        }

        public void AddSettingItem(string setItemName, ToolStripItem setItem)
        {
            setItems[setItemName] = setItem;
            ToolStripMenuItem tb = application.SettingEntrance;
            // Without a setting menu the item is only recorded in the dictionary.
            if (tb != null)
            {
                tb.DropDownItems.Add(setItem);                
            }
        }
        
        public void RemoveSettingItem(string setItemName)
        {            
                try 
                {
                    ToolStripMenuItem tb = application.SettingEntrance;
                    ToolStripItem setItem = GetSetItem(setItemName);
                    // A null setting menu throws; the error is shown to the user and the name is
                    // still removed below.
                    if (tb.DropDownItems.Contains(setItem))
                    {
                        tb.DropDownItems.Remove(setItem);
                    }
                }
                catch (Exception ex) 
                {
                    MessageBox.Show(ex.Message);
                }
                setItems.Remove(setItemName);
        }

        /// <summary>
        /// Returns null for an unknown name; RemoveSettingItem relies on this.
        /// </summary>
        private ToolStripItem GetSetItem(string setItemName)
        {
            ToolStripItem ret = null;
            if (setItems.ContainsKey(setItemName))
            {
                ret = setItems[setItemName];
            }

            return ret;
        }
       
        #endregion
    }
}
