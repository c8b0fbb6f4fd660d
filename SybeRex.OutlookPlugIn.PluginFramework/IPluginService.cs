/*
 * Contract for a registry of plugins, each described by name, type, assembly and description. Each
 * plugin can be loaded, unloaded or returned as an IPlugin by name, and the registry can list all
 * names or load every plugin.
 */
using System.Reflection;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public interface IPluginService
    {
        IApplication Application { get; set; }

        void AddPlugin(string pluginName, string pluginType,string Assembly,string pluginDescription);

        void RemovePlugin(string pluginName);

        string[] GetAllPluginNames();

        bool LoadPlugin(string pluginName);

        bool UnLoadPlugin(string PluginName);

        IPlugin GetPluginInstance(string pluginName);

        void LoadAllPlugin(); 
    }
}
