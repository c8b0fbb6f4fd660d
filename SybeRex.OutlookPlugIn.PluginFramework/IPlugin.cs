/*
 * Contract for a loadable plugin: it holds its IApplication host, a name and a description, and it
 * is started and stopped through Load and Unload.
 */
using System;
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.Visual;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// plugin interface
    /// </summary>
    public interface IPlugin
    {
        IApplication Application { get; set;}

        string Name { get; set; }

        string Description { get; set; }

        void Load();

        void Unload();

        event EventHandler<EventArgs> Loading; 
    }
}
