/*
 * Manages the plugins listed in the application's settings document. Adding or removing a listing
 * edits the XML and saves it. Loading creates an instance by reflection and keeps it in a
 * dictionary keyed by name until it is unloaded. Listing and loading are separate, so a plugin can
 * be listed but not loaded, and RemovePlugin unloads before it delists. Name lookups take the
 * first Plugin element whose name attribute matches exactly, and AddPlugin first removes any
 * element with that name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// Keeps the plugins listed under /configuration/Plugins in the settings document, each as
    /// &lt;Plugin name="" type="" assembly="" description="" /&gt;, and saves changes to the list
    /// back to the settings file.
    /// </summary>
    public class PluginService : IPluginService
    {
        private IApplication application;
        /// <summary>
        /// Instances created so far, keyed by plugin name; a name present here is what counts as
        /// loaded.
        /// </summary>
        private Dictionary<string, IPlugin> plugins = new Dictionary<string, IPlugin>();

        public PluginService(IApplication application)
        {
            this.application = application;
        }

        #region IPluginService Members

        public IApplication Application
        {
            get { return application; }
            set { application = value; }
        }

        public void AddPlugin(string pluginName, string pluginType, string Assembly, string pluginDescription)
        {
            XmlDocument settings = application.AppConfigurationFile;
            XmlNode pluginsNode = settings.SelectSingleNode("/configuration/Plugins");
            if (pluginsNode == null)
            {
                // The Plugins element is created under the document element when it is missing, so
                // the first add works on a settings file that has no plugin section.
                pluginsNode = settings.DocumentElement.AppendChild(settings.CreateElement("Plugins"));
            }
            // Removing the old element first makes a second add under the same name replace its
            // attributes instead of adding a duplicate.
            RemovePluginNode(pluginName);
            XmlElement pluginNode = settings.CreateElement("Plugin");
            pluginNode.SetAttribute("name", pluginName);
            pluginNode.SetAttribute("type", pluginType);
            pluginNode.SetAttribute("assembly", Assembly);
            pluginNode.SetAttribute("description", pluginDescription);
            pluginsNode.AppendChild(pluginNode);
            settings.Save(application.AppDllConfigFilePath);
        }

        public void RemovePlugin(string pluginName)
        {
            // A plugin that is not loaded makes UnLoadPlugin return false, which is ignored here,
            // so delisting still happens.
            UnLoadPlugin(pluginName);
            RemovePluginNode(pluginName);
            application.AppConfigurationFile.Save(application.AppDllConfigFilePath);
        }

        public string[] GetAllPluginNames()
        {
            List<string> names = new List<string>();
            foreach (XmlElement pluginNode in application.AppConfigurationFile.SelectNodes("/configuration/Plugins/Plugin"))
            {
                names.Add(pluginNode.GetAttribute("name"));
            }
            return names.ToArray();
        }

        /// <summary>
        /// Creates the plugin from its assembly (a file beside the application, or one already
        /// known by name) on the first load; every load calls Load(), so a plugin adds its
        /// entrances again to a newly opened window. False when the plugin cannot be created.
        /// </summary>
        public bool LoadPlugin(string pluginName)
        {
            XmlElement pluginNode = FindPluginNode(pluginName);
            if (pluginNode == null)
            {
                return false;
            }
            try
            {
                IPlugin plugin;
                if (!plugins.TryGetValue(pluginName, out plugin))
                {
                    string assemblyName = pluginNode.GetAttribute("assembly");
                    string assemblyPath = Path.Combine(application.ApplicationUri.LocalPath, assemblyName);
                    // For example, an assembly attribute "Contacts.dll" with a local application
                    // path "C:\App" is loaded from "C:\App\Contacts.dll" if that file exists;
                    // otherwise the attribute is passed to Assembly.Load as an assembly name.
                    Assembly assembly = File.Exists(assemblyPath) ? System.Reflection.Assembly.LoadFrom(assemblyPath) : System.Reflection.Assembly.Load(assemblyName);
                    // CreateInstance returns null for an unknown type, which makes the next line
                    // throw; that exception, and an InvalidCastException for a type that is not an
                    // IPlugin, both end in the catch and return false.
                    plugin = (IPlugin)assembly.CreateInstance(pluginNode.GetAttribute("type"));
                    plugin.Name = pluginName;
                    plugin.Description = pluginNode.GetAttribute("description");
                    plugin.Application = application;
                    // The instance is stored before Load() runs, so if Load() throws, the method
                    // returns false but the plugin stays in the dictionary and counts as loaded.
                    plugins[pluginName] = plugin;
                }
                plugin.Load();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool UnLoadPlugin(string PluginName)
        {
            IPlugin plugin = GetPluginInstance(PluginName);
            if (plugin == null)
            {
                return false;
            }
            // If Unload() throws, the removal below does not run and the instance stays
            // registered.
            plugin.Unload();
            plugins.Remove(PluginName);
            return true;
        }

        public IPlugin GetPluginInstance(string pluginName)
        {
            IPlugin plugin;
            plugins.TryGetValue(pluginName, out plugin);
            return plugin;
        }

        public void LoadAllPlugin()
        {
            foreach (string pluginName in GetAllPluginNames())
            {
                // Each failure is caught inside LoadPlugin and its result is ignored, so one bad
                // plugin does not stop the remaining plugins from loading.
                LoadPlugin(pluginName);
            }
        }

        #endregion

        private XmlElement FindPluginNode(string pluginName)
        {
            foreach (XmlElement pluginNode in application.AppConfigurationFile.SelectNodes("/configuration/Plugins/Plugin"))
            {
                // The comparison is ordinal and case-sensitive, and the first match wins.
                if (pluginNode.GetAttribute("name") == pluginName)
                {
                    return pluginNode;
                }
            }
            return null;
        }

        private void RemovePluginNode(string pluginName)
        {
            XmlElement pluginNode = FindPluginNode(pluginName);
            if (pluginNode != null)
            {
                pluginNode.ParentNode.RemoveChild(pluginNode);
            }
        }
    }
}
