using System;
using SybeRex.OutlookPlugIn.Visual;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Outlook;
using _Application = Microsoft.Office.Interop.Outlook._Application;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// Host services given to plugins. LocalizationService reads the host language from
    /// /configuration/HostSettings in AppConfigurationFile.
    /// </summary>
    public interface IApplication : System.ComponentModel.Design.IServiceContainer, IServiceProvider
    {
        /// <summary>
        /// plugin entrance 
        /// </summary>
        Panel PulginEntrancePanel { get; }

        /// <summary>
        /// the outlook related tab container
        /// </summary>
        IContainer ContainerForm { get; }

        /// <summary>
        /// a new tab container
        /// </summary>
        KRBTabControl NewTabContainer { get; }
        
        ToolStripMenuItem SettingEntrance { get; }

      
        /// <summary>
        /// the uri of this application to refresh the page
        /// </summary>
        Uri ApplicationUri { get; }
        
        string AppDllConfigFilePath { get; }

        string OlDataFilePath { get; }
        
        /// <summary>
        /// the configuration file
        /// </summary>
        XmlDocument AppConfigurationFile { get; }

        /// <summary>
        /// The running Outlook application, for plugins that use its object model.
        /// </summary>
        _Application OutlookApplication { get; }
    }    
}
