/*
 * Sets up the plugin's shared state. The constructor stores the host in static fields and fetches
 * the plugin, data and localization services from it, so other code reads them through these
 * statics once a CMSPlugin has been built. With a localization service, it registers one form,
 * three user controls and the form's tool strip controls, then reads the language resource.
 * OpenAddress starts a process for a web address.
 */
using System.Windows.Forms;
using System.Text;
using SybeRex.OutlookPlugIn.PluginFramework;
using System.ComponentModel;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    [Description("Outlook2007/03 BizMaster V1.0")]
    public class CMSPlugin
    {

        public static IApplication application = null;

        public static IPluginService pluginService;
        public static ILocalizationService localizationService;
        public static IOLDataService olDataService;
        public static Microsoft.Office.Interop.Outlook._Application GlobalOutlookApp;
        
        private string xmlLangResource;
        public CMSPlugin(IApplication app)
        {
            // Assigned before the null check, so a null app clears application but leaves the
            // other statics as they were.
            application = app;
            if (app != null)
            {
                CMSPlugin.GlobalOutlookApp = app.OutlookApplication;
                CMSPlugin.pluginService = (IPluginService)app.GetService(typeof(IPluginService));
                CMSPlugin.olDataService = (IOLDataService)app.GetService(typeof(IOLDataService));
                //获取语言资源文件
                xmlLangResource = OutlookPlugin.ContactManagement_En.Properties.Resources.ResourceManager.GetString("lang_cn");
                //添加多语言支持
                CMSPlugin.localizationService = (ILocalizationService)app.GetService(typeof(ILocalizationService));
                if (CMSPlugin.localizationService != null)
                {
                    CMSPlugin.localizationService.AddForm("ContactDistForm");
                    CMSPlugin.localizationService.AddUserControl("Guide");
                    CMSPlugin.localizationService.AddUserControl("UserCheckView");
                    CMSPlugin.localizationService.AddUserControl("TreeViewColumns");

                    // Each tool strip control name that the form reports is registered on its own.
                    foreach (string ctrlName in ContactDistForm.GetCurrentFormToolStripControls())
                    {
                        CMSPlugin.localizationService.AddToolStrip(ctrlName);
                    }

                    // Runs after every Add call, so the language text is read with all those names
                    // already registered.
                    CMSPlugin.localizationService.ReadLanguage(xmlLangResource);
                }
            }
        }

        /// <summary>
        /// Opens a web address with the desktop's handler. Mono's Process.Start can't hand an
        /// address to it, so there xdg-open gets the address.
        /// </summary>
        public static void OpenAddress(string address)
        {
            // The Mono.Runtime type resolves only when running on Mono, and that decides the
            // branch.
            if (System.Type.GetType("Mono.Runtime") != null)
            {
                System.Diagnostics.Process.Start("xdg-open", address);
            }
            else
            {
                System.Diagnostics.Process.Start(address);
            }
        }


    }
}
