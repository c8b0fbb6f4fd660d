using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.Visual;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

// The add-in keeps its state in static fields, as one add-in does in one Outlook process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SybeRex.OutlookPlugIn.Tests
{
    /// <summary>
    /// Points the user's data folders at a fresh temporary home, before any code reads them, and
    /// creates Outlook's own folder there as Outlook does.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "syberex-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ShippedFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BizMaster");

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Outlook"));
            // The desktop's handler for web addresses notes each address it is given.
            string bin = Directory.CreateDirectory(Path.Combine(Home, "bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + Opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public static readonly string Opened = Path.Combine(Home, "opened.txt");

        /// <summary>
        /// The addresses that the desktop's handler is given while the action runs.
        /// </summary>
        public static string[] OpenedBy(Action action)
        {
            File.Delete(Opened);
            action();
            for (int wait = 0; wait < 50 && !File.Exists(Opened); wait++)
            {
                System.Threading.Thread.Sleep(100);
            }
            System.Threading.Thread.Sleep(100);
            return File.Exists(Opened) ? File.ReadAllLines(Opened) : new string[0];
        }

        public static string TrialFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Outlook", "ollegal.dat"); }
        }

        /// <summary>
        /// A copy of the shipped empty customer file, in a folder of its own.
        /// </summary>
        public static string FreshCustomerFile()
        {
            string folder = Path.Combine(Home, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "customer.dat");
            File.Copy(Path.Combine(ShippedFolder, "customer.dat"), path);
            return path;
        }
    }

    /// <summary>
    /// The part of the add-in's host object that the framework's services read.
    /// </summary>
    public class FrameworkHost : ServiceContainer, IApplication
    {
        public FrameworkHost(Outlook._Application outlook)
        {
            OutlookApplication = outlook;
        }

        public Panel PulginEntrancePanel { get { return null; } }
        public IContainer ContainerForm { get { return null; } }
        public KRBTabControl NewTabContainer { get { return null; } }
        public ToolStripMenuItem SettingEntrance { get { return null; } }
        public Uri ApplicationUri { get { return new Uri(AppDomain.CurrentDomain.BaseDirectory); } }
        public string AppDllConfigFilePath { get; set; }
        public string OlDataFilePath { get; set; }
        public XmlDocument AppConfigurationFile { get; set; }
        public Outlook._Application OutlookApplication { get; private set; }
    }
}
