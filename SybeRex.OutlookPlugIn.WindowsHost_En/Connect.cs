/*
 * Makes an Outlook COM add-in that keeps the host's application object from OnConnection and does
 * its setup in OnStartupComplete. Setup runs only when a process named "outlook" is found. It then
 * replaces the tagged menu and toolbar button in the active explorer and prepares per-user setting
 * and data files under roaming Application Data. Next it loads the XML settings, builds the
 * services, loads customer data behind a wait window, and registers the services. The same object
 * hands the services, paths and settings to them as IApplication and as a service container that
 * forwards to a private ServiceContainer. OnConnection must run first, since the menu calls go
 * through the stored application.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.Visual;
using SybeRex.OutlookPlugIn.WindowsHost_EN.Properties;
using Extensibility;
using stdole;

using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.WindowsHost_En
{
    [Guid("BEC2D267-C6DC-4f9a-982D-17327BF76E90")]
    [ProgId("BelvoLia")]
    [ComVisible(true)]
    public partial class Connect : IDTExtensibility2, IApplication, IServiceContainer, IServiceProvider
    {
        private const string OUTLOOK_PROCESS_NAME = "outlook";
        private const string SIBLING_WINDOW_CLASS = "rctrl_renwnd32";
        /// <summary>
        /// Tag that FindControl matches to find an earlier menu popup so it can be deleted before a
        /// new one is added.
        /// </summary>
        private string menuTag = "OLCMSBar_EN";
        /// <summary>
        /// Tag used the same way for the toolbar button on the "Standard" command bar.
        /// </summary>
        private string toolbtnTag = "OLCMSToolbtn_EN";
        /// <summary>
        /// Set by OnConnection; the `as` cast leaves it null when the host object is not
        /// Outlook._Application.
        /// </summary>
        private Outlook._Application _outlookApplication;
        private Outlook.Explorer _outlookExplorer;
        /// <summary>
        /// Created with no parent, so every lookup and registration through this class stays in
        /// this one container.
        /// </summary>
        private ServiceContainer serviceContainer = new ServiceContainer();
        private Office.CommandBar menuBar;
        private Office.CommandBarPopup newMenuBar;
        private Office.CommandBarButton toolbarButton;
        private Office.CommandBarButton buttonBizmaster1;
        private PluginService pluginService;
        private MenuService menuService;
        private PluginEntranceService pluginEntranceService;
        private LocalizationService localizationService;
        private OLDataService olDataService;

        /// <summary>
        /// This field and the two below stay null until InitialGlobalParameters runs, and the
        /// matching IApplication properties return null until then.
        /// </summary>
        private Uri applicationUri;
        private string appDllConfigFilePath;
        private string olDataFilePath;
        private XmlDocument appConfigurationFile = new XmlDocument();  //xml文档对象  
        private CMSPlugin cmsPluginForm;
        public static ContactDistForm formObj;
        #region IDTExtensibility2 成员

        /// <summary>
        /// 作为加载项的用户界面进行更新时进行实现。
        /// </summary>
        /// <param name="custom">
        /// 作为为主机项特有的参数集的 Array.
        /// </param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// 当宿主应用程序完成卸载时进行实现。
        /// </summary>
        /// <param name="custom">
        /// 作为为主机项特有的参数集的 Array.
        /// </param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// 当加载作为加载项的用户界面会话开始时进行实现。
        /// </summary>
        /// <param name="application">
        /// 启动了作为外接程序的用户界面会话的主应用程序。
        /// </param>
        /// <param name="connectMode">
        /// 作为加载项的用户界面如何被加载的方式。
        /// </param>
        /// <param name="addInInst">
        /// 对作为外接程序的用户界面对象的引用。
        /// </param>
        /// <param name="custom">
        /// 作为为主机项特有的参数集的 Array。
        /// </param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            this._outlookApplication = application as Outlook._Application;
        }

        /// <summary>
        /// 作为使用 IDTExtensibility2 的 SetParentWindow 实现向应用程序设置父窗口的中加载项将单个元素传递到 OnDisconnection。
        /// </summary>
        /// <param name="disconnectMode">
        /// 主机卸载加载项的方式。
        /// </param>
        /// <param name="custom">
        /// 作为为主机项特有的参数集的 Array。
        /// </param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        /// <summary>
        /// 作为为主机项特有的参数集的 Array。
        /// </summary>
        /// <param name="custom">
        /// 作为为主机项特有的参数集的 Array。
        /// </param>
        public void OnStartupComplete(ref Array custom)
        {
            // Called before any form is created, so forms shown afterwards use visual styles.
            Application.EnableVisualStyles();
            IntPtr windowHandle = FindOutlookWindow();
            // With no Outlook process found, startup stops here: no menu, no files, and every
            // GetService call returns null.
            if (windowHandle == IntPtr.Zero)
            {
                return;
            }
            // Deleting the tagged controls before adding new ones keeps a reload from leaving two
            // menus or two buttons.
            RemoveMenubar();
            AddMenuBar();
            AddToolbarBtn();

            InitialGlobalParameters();
        }

        private void InitialGlobalParameters()
        {
            // GetCallingAssembly returns the assembly of the method that called this one, and the
            // attribute on this method does not stop it being inlined, so the assembly found can
            // change with JIT inlining. CodeBase is a file URI, whose local path GetDirectoryName
            // turns into a directory string before it is parsed back into a Uri (the URI itself
            // gives "file:/dir" under Mono, which is no URI there).
            Assembly assembly = Assembly.GetCallingAssembly();
            this.applicationUri = new Uri(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath));
            // 创建文件目录标准的字符串表示形式。表示当前用户的 Application Data 目录。
            // 这是一个漫游目录，它是用户配置文件的一部分..
            string userAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            this.appDllConfigFilePath = userAppDataPath + @"\SybeRex\BizMaster\config_en.setting";
            this.olDataFilePath = userAppDataPath + @"\SybeRex\BizMaster\customer.dat";
            // A user's first run finds neither file there yet: the add-in puts those shipped
            // beside it in place, as the installer does for the user who installs it.
            string shippedFolder = Path.Combine(this.applicationUri.LocalPath, "BizMaster");
            // Creates any missing parent folders and does nothing when the folder already exists,
            // so the copies below have a target.
            Directory.CreateDirectory(userAppDataPath + @"\SybeRex\BizMaster");
            // Copies only when absent, so a user's edited file is never overwritten; File.Copy
            // throws if the shipped file is missing, and nothing here catches that.
            if (!File.Exists(this.appDllConfigFilePath))
            {
                File.Copy(Path.Combine(shippedFolder, "config_en.setting"), this.appDllConfigFilePath);
            }
            if (!File.Exists(this.olDataFilePath))
            {
                File.Copy(Path.Combine(shippedFolder, "customer.dat"), this.olDataFilePath);
            }
            // With no resolver, Load does not fetch external DTDs or entities that the settings
            // file names.
            this.appConfigurationFile.XmlResolver = null;
            // A settings file that is not well-formed XML gives way to the shipped one, so that
            // the services below are still created and registered.
            try
            {
                this.appConfigurationFile.Load(this.appDllConfigFilePath);
            }
            catch (XmlException)
            {
                // Only XmlException is caught; if the shipped file is malformed too, or a read
                // fails for another reason, the exception leaves this method.
                this.appConfigurationFile.Load(Path.Combine(shippedFolder, "config_en.setting"));
            }
            // Each service gets this object as its IApplication, so it can read the paths and
            // settings that were set above.
            this.pluginService = new PluginService(this);
            this.menuService = new MenuService(this);
            this.pluginEntranceService = new PluginEntranceService(this);
            localizationService = new LocalizationService(this);
            this.olDataService = new OLDataService(this);
            // The customer data is loaded through WorkerMethod before the services are added to
            // the container below.
            WaitWindow.Show(WorkerMethod, "Loading data,  this will take several minutes...");
            // Each service is keyed by its interface; ServiceContainer throws ArgumentException if
            // a type is already registered, so these calls can succeed only once per instance.
            this.serviceContainer.AddService(typeof(IPluginService), this.pluginService);
            this.serviceContainer.AddService(typeof(IMenuService), this.menuService);
            this.serviceContainer.AddService(typeof(IPluginEntranceService), this.pluginEntranceService);
            this.serviceContainer.AddService(typeof(ILocalizationService), this.localizationService);
            this.serviceContainer.AddService(typeof(IOLDataService), this.olDataService);

            // Created after registration, so it can obtain the services through this object's
            // GetService.
            cmsPluginForm = new CMSPlugin(this);
        }

        /// <summary>
        /// Callback for WaitWindow.Show; it hands the roaming customer.dat path set in
        /// InitialGlobalParameters to the data service.
        /// </summary>
        private void WorkerMethod(object sender, WaitWindowEventArgs e)
        {
            this.olDataService.InitialOLData(this.olDataFilePath);
        }

        /// <summary>
        /// 删除现有的菜单
        /// </summary>
        private void RemoveMenubar()
        {
            try
            {
                //删除菜单项
                //修正错误：只给Outlook.Explorer加菜单项，在其它文件夹下打开Outlook.Explorer会找不到菜单项。
                Office.CommandBarPopup oldMenuBar = (Office.CommandBarPopup)_outlookApplication.ActiveExplorer().CommandBars.ActiveMenuBar.FindControl(Office.MsoControlType.msoControlPopup, Type.Missing, menuTag, true, true);
                if (oldMenuBar != null)
                {
                    // Delete(true) removes the control for the current session only.
                    oldMenuBar.Delete(true);
                }

                //删除按钮
                //修正错误：只给Outlook.Explorer加菜单项，在其它文件夹下打开Outlook.Explorer会找不到菜单项。
                Office.CommandBarButton oldToolbarButton = (Office.CommandBarButton)_outlookApplication.ActiveExplorer().CommandBars["Standard"].FindControl(Office.MsoControlType.msoControlButton, Type.Missing, toolbtnTag, true, true);
                if (oldToolbarButton != null)
                {
                    oldToolbarButton.Delete(true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private IPictureDisp getIconImage()
        {
            IPictureDisp btnImage = null;
            try
            {
                ImageList imageList = new ImageList();
                // The resource goes through an ImageList, which scales it to its ImageSize (16x16
                // by default) before conversion to IPictureDisp.
                imageList.Images.Add(Resources.icon);
                btnImage = ImageConverter.Convert(imageList.Images[0]);
            }
            catch (Exception ex)
            {
                // On failure the user sees the message and the method returns null.
                MessageBox.Show(ex.Message);
            }
            return btnImage;
        }

        private IPictureDisp getMaskImage()
        {
            IPictureDisp btnImage = null;
            try
            {
                ImageList imageList = new ImageList();
                // Same path as getIconImage, for the mask bitmap; returns null on failure.
                imageList.Images.Add(Resources.icon_tr);
                btnImage = ImageConverter.Convert(imageList.Images[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return btnImage;
        }

        /// <summary>
        /// Matches the CommandBarButton Click signature; CancelDefault is left as passed.
        /// </summary>
        private void buttonContainer_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TrialValidator();
        }

        private void TrialValidator()
        {
            // Only int.MaxValue leads to the activation lookup; any other value, including
            // negative ones, is passed to TrialMessage as is.
            int trialRemainDays = TrialInfoUtil.GetTrailInfo();
            if (trialRemainDays == int.MaxValue)
            {
                string uName = TrialInfoUtil.GetActivetedUName();
                if (!string.IsNullOrEmpty(uName))
                {
                    // A non-empty activated user name opens the contact form for that name.
                    ContactDistForm.ActiveContactFormObject(uName);
                }
                else
                {
                    // With int.MaxValue but no user name, the message form gets -2 instead of a
                    // day count.
                    TrialMessage trialMessage = new TrialMessage(-2, 0);
                    trialMessage.StartPosition = FormStartPosition.CenterScreen;
                    trialMessage.Show();
                }
            }
            else
            {
                TrialMessage msgForm = new TrialMessage(trialRemainDays, 0);
                msgForm.StartPosition = FormStartPosition.CenterScreen;
                msgForm.Show();
            }
        }

        private void Application_Startup()
        {
        }

        /// <summary>
        /// 获取当前打开的Outlook主窗口
        /// </summary>
        /// <returns>找到窗口的句柄，如果没有找到，则为IntPtr.Zero</returns>
        private static IntPtr FindOutlookWindow()
        {
            // The name is given without ".exe"; the call returns an empty array, not null, when no
            // process matches.
            Process[] processes = Process.GetProcessesByName(OUTLOOK_PROCESS_NAME);
            if (processes == null || processes.Length == 0)
            {
                return IntPtr.Zero;
            }
            // Takes the first process named "outlook". If several are running, the handle may
            // belong to another instance, and MainWindowHandle is zero when that process has no
            // main window yet. Mono always leaves MainWindowHandle at zero, so there the process
            // id stands in for it. The processes' handles are released once it is read.
            try
            {
                // Mono is detected by the presence of the Mono.Runtime type.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    return new IntPtr(processes[0].Id);
                }
                return processes[0].MainWindowHandle;
            }
            finally
            {
                foreach (Process process in processes)
                {
                    process.Dispose();
                }
            }
        }

        #endregion
        #region ImplementationOf-IApplication

        public System.Windows.Forms.Panel PulginEntrancePanel
        {
            // Always null; no entrance panel is supplied to the services.
            get { return null; }
        }

        public KRBTabControl NewTabContainer
        {
            // This and the next two properties read static members of ContactDistForm, so they
            // show that form's current state and not this instance's.
            get { return ContactDistForm.tabContainerControl; }
        }

        public ToolStripMenuItem SettingEntrance
        {
            get { return ContactDistForm.SettingToolStripMenuItem; }
        }

        public IContainer ContainerForm
        {
            get { return ContactDistForm.CurContainerForm(); }
        }

        public Uri ApplicationUri
        {
            get { return this.applicationUri; }
        }

        public string AppDllConfigFilePath
        {
            get { return this.appDllConfigFilePath; }
        }

        public string OlDataFilePath
        {
            get { return this.olDataFilePath; }
        }

        public XmlDocument AppConfigurationFile
        {
            get { return this.appConfigurationFile; }
        }

        public Outlook._Application OutlookApplication
        {
            get { return this._outlookApplication; }
        }

        #endregion
        #region ImplementationOf-IServiceContainer

        /// <summary>
        /// Since the inner container has no parent, promote=true still registers the service here.
        /// </summary>
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            this.serviceContainer.AddService(serviceType, callback, promote);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            this.serviceContainer.AddService(serviceType, callback);
        }

        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            this.serviceContainer.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService(Type serviceType, object serviceInstance)
        {
            this.serviceContainer.AddService(serviceType, serviceInstance);
        }

        public void RemoveService(Type serviceType, bool promote)
        {
            this.serviceContainer.RemoveService(serviceType, promote);
        }

        /// <summary>
        /// Removing a type that was never added does nothing.
        /// </summary>
        public void RemoveService(Type serviceType)
        {
            this.serviceContainer.RemoveService(serviceType);
        }

        #endregion
        #region ImplementationOf-IServiceProvider

        public object GetService(Type serviceType)
        {
            // Unregistered types give null; asking for IServiceContainer returns the inner
            // ServiceContainer itself, not this object.
            return this.serviceContainer.GetService(serviceType);
        }

        #endregion
    }
}
