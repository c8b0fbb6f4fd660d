// Stand-in for the Outlook program (the host, not rebuilt here): creates the stand-in Outlook,
// fills its store, loads the add-in as Outlook does (OnConnection, then OnStartupComplete) and
// shows an "Outlook" window whose menu and Standard toolbar carry the command bar controls.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using SybeRex.OutlookPlugIn.WindowsHost_En;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Outlook keeps its own folder, with its store, under the user's local application data;
            // the first start fills the store from the stand-in's sample data.
            string outlookFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Outlook");
            Directory.CreateDirectory(outlookFolder);
            string storePath = Path.Combine(outlookFolder, "outlook-store.xml");
            Outlook.Application outlook = new Outlook.Application();
            StandInData.Fill(outlook, File.Exists(storePath) ? storePath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outlook-data.xml"));

            Connect addIn = new Connect();
            Array custom = new object[0];
            addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
            addIn.OnStartupComplete(ref custom);

            System.Windows.Forms.Application.Run(new OutlookWindow(outlook.ActiveExplorer().CommandBars));

            addIn.OnBeginShutdown(ref custom);
            addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            StandInData.Save(outlook, storePath);
            // Outlook's windows, the add-in's among them, end with it: under Mono a form left
            // undisposed is finalized as the process ends and laid out with fonts already gone.
            // Those still open are disposed, and the dialogs closed before finalized, while the
            // fonts are there.
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// The explorer window: File > Exit closes Outlook; its menu bar and Standard toolbar show the
    /// command bar controls as menu items and buttons that call Execute().
    /// </summary>
    public class OutlookWindow : Form
    {
        public OutlookWindow(CommandBars commandBars)
        {
            Text = "Outlook";
            Width = 640;
            Height = 400;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Exit", null, delegate { Close(); });
            menu.Items.Add(file);
            AddControls(menu.Items, commandBars.ActiveMenuBar.Controls, true);
            ToolStrip standard = new ToolStrip();
            AddControls(standard.Items, commandBars["Standard"].Controls, false);
            Controls.Add(standard);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private static void AddControls(ToolStripItemCollection items, CommandBarControls controls, bool asMenu)
        {
            foreach (CommandBarControl control in controls)
            {
                CommandBarPopup popup = control as CommandBarPopup;
                CommandBarButton button = control as CommandBarButton;
                ToolStripItem item = asMenu ? (ToolStripItem)new ToolStripMenuItem(control.Caption) : new ToolStripButton(control.Caption);
                item.Name = control.Tag;
                item.Visible = control.Visible;
                if (popup != null)
                {
                    AddControls(((ToolStripMenuItem)item).DropDownItems, popup.Controls, true);
                }
                else if (button != null)
                {
                    item.Click += delegate { button.Execute(); };
                }
                items.Add(item);
            }
        }
    }
}
