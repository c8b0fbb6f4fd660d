using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Extensibility;
using Microsoft.Office.Core;
using OutlookHost;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.WindowsHost_En;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    /// <summary>
    /// Does Outlook's part as the stand-in host does: a stand-in Outlook holding the host's sample
    /// data, with Connect loaded by OnConnection and OnStartupComplete. The settings and the empty
    /// customer file are put in place first, as the installer does, and the trial starts anew.
    /// </summary>
    public sealed class HostedAddIn : IDisposable
    {
        private static Process outlookProcess;
        private static List<Timer> expecting = new List<Timer>();

        public readonly Outlook.Application Outlook = new Outlook.Application();
        public readonly Connect Connect = new Connect();
        public readonly string BizMasterFolder;

        public HostedAddIn()
        {
            StartOutlookProcess();
            BizMasterFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SybeRex", "BizMaster");
            Directory.CreateDirectory(BizMasterFolder);
            foreach (string shipped in Directory.GetFiles(TestEnvironment.ShippedFolder))
            {
                File.Copy(shipped, Path.Combine(BizMasterFolder, Path.GetFileName(shipped)), true);
            }
            File.Delete(TestEnvironment.TrialFile);
            StandInData.Fill(Outlook, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outlook-data.xml"));
            Start(Connect);
            // The frequencies are kept for the whole process; this Outlook has other mails.
            DataService.Timeslot1Contactfreq.Clear();
            DataService.Timeslot2Contactfreq.Clear();
            DataService.Timeslot3Contactfreq.Clear();
        }

        public CommandBars CommandBars
        {
            get { return Outlook.ActiveExplorer().CommandBars; }
        }

        public IOLDataService DataService
        {
            get { return (IOLDataService)Connect.GetService(typeof(IOLDataService)); }
        }

        public string CustomerFile
        {
            get { return Path.Combine(BizMasterFolder, "customer.dat"); }
        }

        public void Start(Connect addIn)
        {
            Array custom = new object[0];
            addIn.OnConnection(Outlook, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
            addIn.OnStartupComplete(ref custom);
        }

        /// <summary>
        /// Clicks the BizMaster button, then "Try It" on the trial dialog.
        /// </summary>
        public ContactDistForm OpenMainWindow()
        {
            ((CommandBarButton)CommandBars["Standard"].FindControl(Type.Missing, Type.Missing, "OLCMSToolbtn_EN", true, true)).Execute();
            ((Button)OpenForm<TrialMessage>().Controls["buttonXPTry"]).PerformClick();
            return OpenForm<ContactDistForm>();
        }

        /// <summary>
        /// The texts of the nodes that the xpath selects in the customer file as saved.
        /// </summary>
        public string[] Saved(string xpath)
        {
            XmlDocument saved = new XmlDocument();
            saved.Load(CustomerFile);
            return saved.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.Value ?? n.InnerText).ToArray();
        }

        public static ToolStripItem Tool(ContactDistForm form, string name)
        {
            return Find<ToolStrip>(form, "OppToolStrip").Items[name];
        }

        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises a control's protected On... event method, as the user's click or drop does.
        /// </summary>
        public static void Raise(object control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Handles the dialogs that the next action opens, a step a dialog in their order, and
        /// returns the captions of those handled. A step acts on the top form when it is the one
        /// it waits for; the action runs from the message loop, so that it may open another.
        /// </summary>
        public static Func<List<string>> Expect(params Func<Form, Action>[] steps)
        {
            List<string> handled = new List<string>();
            Form last = null;
            Timer timer = new Timer();
            expecting.Add(timer);
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                Action act = top != null && top != last && handled.Count < steps.Length ? steps[handled.Count](top) : null;
                if (act != null)
                {
                    last = top;
                    handled.Add(top.Text);
                    top.BeginInvoke(act);
                }
            };
            timer.Start();
            return delegate { timer.Stop(); return handled; };
        }

        public static Func<Form, Action> Box(DialogResult answer)
        {
            return f => f.GetType().Name == "MessageBoxForm" ? (Action)(() => f.DialogResult = answer) : null;
        }

        public static Func<Form, Action> On<T>(Action<T> act) where T : Form
        {
            return f => f is T ? (Action)(() => act((T)f)) : null;
        }

        /// <summary>
        /// What the stand-in prints while the action runs: a line for each item it displays.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        public void Dispose()
        {
            expecting.ForEach(timer => timer.Stop());
            expecting.Clear();
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Application.OpenForms[i].Close();
            }
        }

        /// <summary>
        /// The add-in starts only where a process named outlook runs.
        /// </summary>
        private static void StartOutlookProcess()
        {
            if (outlookProcess == null)
            {
                string program = Path.Combine(TestEnvironment.Home, "outlook");
                File.Copy("/bin/sleep", program);
                outlookProcess = Process.Start(program, "3600");
                AppDomain.CurrentDomain.ProcessExit += delegate { outlookProcess.Kill(); };
            }
        }
    }
}
