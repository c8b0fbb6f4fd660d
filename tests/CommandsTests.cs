/*
 * Drives the main window's toolbar buttons and menu items by control name and checks what each
 * click produces. Results come back through the test host: text written by display calls through
 * HostedAddIn.Output, message-box captions through the list returned by HostedAddIn.Expect, opened
 * addresses through TestEnvironment.OpenedBy, and the saved customer data through host.Saved.
 * xUnit builds a new instance per test, so each test gets its own host and an open main window
 * from the constructor, and Dispose releases that host. TabPlugin is a minimal IPlugin whose Load
 * adds a tab through IMenuService and whose Unload removes it; the plugin-management test
 * registers it by type name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.Visual;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    /// <summary>
    /// The main window's toolbar and menu commands, over the host's sample data.
    /// </summary>
    public class CommandsTests : IDisposable
    {
        /// <summary>
        /// xUnit constructs the class once per test, so each test gets a new host and Dispose
        /// releases only that one.
        /// </summary>
        private readonly HostedAddIn host = new HostedAddIn();
        /// <summary>
        /// Reassigned by Open, so after a test closes the window and calls Open again, form and
        /// grid refer to the new window rather than the closed one.
        /// </summary>
        private ContactDistForm form;
        private DataGridView grid;

        public CommandsTests()
        {
            Open();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private void Open()
        {
            form = host.OpenMainWindow();
            // Found by control name, so renaming the grid breaks every test in this class that
            // uses grid or VisibleRows.
            grid = HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
        }

        private ToolStripItem Tool(string name)
        {
            return HostedAddIn.Tool(form, name);
        }

        /// <summary>
        /// Searches two levels: each top-level menu's direct items, then one level of submenus
        /// under them. The top-level menus themselves and deeper items are never matched, and an
        /// unknown name returns null, so the caller's PerformClick throws NullReferenceException.
        /// </summary>
        private ToolStripItem Menu(string name)
        {
            foreach (ToolStripMenuItem menu in HostedAddIn.Find<MenuStrip>(form, "MainMenuStrip").Items)
            {
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    // The as-cast leaves sub null for separators and other non-menu items, which
                    // is why the submenu check tests it before reading DropDownItems.
                    ToolStripMenuItem sub = item as ToolStripMenuItem;
                    // An item's own name is checked before its children, so a direct match wins
                    // over a child with the same name.
                    if (item.Name == name)
                    {
                        return item;
                    }
                    if (sub != null && sub.DropDownItems.ContainsKey(name))
                    {
                        return sub.DropDownItems[name];
                    }
                }
            }
            return null;
        }

        private string[] VisibleRows()
        {
            // Search hides rows rather than removing them, so only Visible rows count. The cast
            // assumes the first cell holds a string; a null cell stays null in the result.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[0].Value).ToArray();
        }

        [Fact]
        public void NewContactAndNewGroupOpenNewOutlookItems()
        {
            // Both commands write through the same capture, so their two lines arrive in click
            // order: an empty contact first, then a group with no members.
            string shown = HostedAddIn.Output(() =>
            {
                Menu("NewContactToolStripMenuItem").PerformClick();
                ((ToolStripButton)Tool("NewGroupToolStripButton")).PerformClick();
            });

            // Trim, Split on '\n' and TrimEnd on each line make the comparison ignore \r\n line
            // endings and trailing spaces.
            Assert.Equal(new[] { "Display contact:  <>", "Display group:  (0 members)" }, shown.Trim().Split('\n').Select(l => l.TrimEnd()));
        }

        [Fact]
        public void SendMailOpensOneMailToTheSelectedContactsAsToCcOrBcc()
        {
            // Setting CurrentCell selects the second row, the contact that all three send commands
            // address.
            grid.CurrentCell = grid.Rows[1].Cells[0];
            UserCheckView view = form.userCheckView;
            // The To, CC and BCC choices live in the context menu of the send picture box inside
            // the details view, not on the toolbar.
            ContextMenuStrip sendType = HostedAddIn.Find<PictureBox>(view, "pictureBoxWSend").ContextMenuStrip;

            string shown = HostedAddIn.Output(() =>
            {
                ((ToolStripButton)Tool("WSendToolStripButton")).PerformClick();
                // Each of the three clicks opens its own mail, so the capture holds three lines,
                // one per recipient field.
                sendType.Items["ccToolStripMenuItem"].PerformClick();
                sendType.Items["bccToolStripMenuItem"].PerformClick();
            });

            // The To field shows the recipient as 'Name <address>', while CC and BCC show
            // 'Name(address);'. The empty fields still appear in each line.
            Assert.Equal(new[]
            {
                "Display mail: To: Bob Baker <bob@baker.example> | CC:  | BCC:",
                "Display mail: To:  | CC: Bob Baker(bob@baker.example);  | BCC:",
                "Display mail: To:  | CC:  | BCC: Bob Baker(bob@baker.example);",
            }, shown.Trim().Split('\n').Select(l => l.TrimEnd()));
        }

        [Fact]
        public void TellAFriendOpensAMailWithTheLanguagePacksText()
        {
            grid.CurrentCell = grid.Rows[0].Cells[0];

            ((ToolStripButton)Tool("TellFriendToolStripButton")).PerformClick();

            // This mail is not written to the capture; the test takes the last open form whose
            // type is named Inspector and reads the item from its only PropertyGrid, so it relies
            // on the newest inspector being this mail.
            Outlook.MailItem mail = (Outlook.MailItem)Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "Inspector").Controls.OfType<PropertyGrid>().Single().SelectedObject;
            Assert.Equal(Outlook.OlBodyFormat.olFormatHTML, mail.BodyFormat);
            // The body must equal the language pack entry exactly, so a change to the localization
            // text cannot break this test while a change to how the body is built can.
            Assert.Equal(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_TellFrendContent"], mail.HTMLBody);
            Assert.StartsWith("<html>", mail.HTMLBody);
            Assert.Equal("Ann Archer <ann@archer.example>", mail.Recipients.ToString());
        }

        [Fact]
        public void EditOpensTheSelectedContactAndDeleteAsksThenDeletesItInOutlook()
        {
            // Setting CurrentCell selects the fourth row, the contact that both Edit and Delete
            // act on.
            grid.CurrentCell = grid.Rows[3].Cells[0];

            string shown = HostedAddIn.Output(() => ((ToolStripButton)Tool("EditToolStripButton")).PerformClick());

            Assert.Equal("Display contact: Dan Dyer <dan@dyer.example>", shown.Trim());

            // Expect queues the answer for the next message box and returns a function that lists
            // the captions of the boxes shown. Calling it after the click checks that exactly one
            // box appeared.
            Func<List<string>> asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.No));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Contact" }, asked());
            // Answering No must leave the row visible in the grid.
            Assert.Contains("Dan Dyer", VisibleRows());

            asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.Yes));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Contact" }, asked());
            Assert.DoesNotContain("Dan Dyer", VisibleRows());
            // One item in Deleted Items shows that the Yes answer deleted the contact in Outlook
            // itself, not just its grid row.
            Assert.Equal(1, host.Outlook.GetNamespace("MAPI").GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems).Items.Count);

            // With no row selected, both do nothing.
            grid.ClearSelection();
            shown = HostedAddIn.Output(() =>
            {
                ((ToolStripButton)Tool("EditToolStripButton")).PerformClick();
                ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();
            });

            // Comparing with an empty string, not a trimmed one, shows that neither command wrote
            // anything, not even a blank line.
            Assert.Equal("", shown);
        }

        [Fact]
        public void SearchFiltersTheContactsItsButtonThenClearsTheFilterAndEnterSearches()
        {
            ToolStripItem box = Tool("SearchToolStripTextBox");
            // The filter ignores case: 'An' matches all three expected names, including the two
            // where it appears only in lower case.
            box.Text = "An";
            // Clearing the selection first lets the next assertion show that the search itself
            // selects the first match.
            grid.ClearSelection();

            ((ToolStripButton)Tool("toolStripButtonSearch")).PerformClick();

            Assert.Equal(new[] { "Ann Archer", "Dan Dyer", "Eve Evans" }, VisibleRows());
            Assert.Equal("Ann Archer", grid.SelectedRows.Cast<DataGridViewRow>().Single().Cells[0].Value);

            ((ToolStripButton)Tool("toolStripButtonSearch")).PerformClick();

            // A second click on the same button empties the box and shows all five rows again, so
            // the button switches between searching and resetting.
            Assert.Equal("", box.Text);
            Assert.Equal(5, VisibleRows().Length);

            box.Text = "baker";
            // Raise calls the named protected method, so this presses Return in the search box and
            // searches without touching the button.
            HostedAddIn.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));

            Assert.Equal(new[] { "Bob Baker" }, VisibleRows());
        }

        [Fact]
        public void HelpFeedbackAndSupportOpenTheirAddressesAndExitCloses()
        {
            // OpenedBy returns every address a click opened, so each assertion also checks that
            // exactly one address was opened.
            Assert.Equal(new[] { "http://syberex.example/" }, TestEnvironment.OpenedBy(() => ((ToolStripButton)Tool("helpToolStripButton")).PerformClick()));
            Assert.Equal(new[] { "http://syberex.example/Contact/contactus.aspx" }, TestEnvironment.OpenedBy(() => ((ToolStripButton)Tool("FeedBackToolStripButton")).PerformClick()));
            Assert.Equal(new[] { "http://syberex.example/BizMaster/support.aspx" }, TestEnvironment.OpenedBy(() => Menu("SupportToolStripMenuItem").PerformClick()));
            // The feedback menu item opens the same address as the feedback toolbar button.
            Assert.Equal(new[] { "http://syberex.example/Contact/contactus.aspx" }, TestEnvironment.OpenedBy(() => Menu("FeedbackToolStripMenuItem").PerformClick()));

            ((ToolStripButton)Tool("ExitToolStripButton")).PerformClick();

            // Exit closes the main window.
            Assert.Empty(Application.OpenForms.OfType<ContactDistForm>());
        }

        [Fact]
        public void ExportCopiesTheCustomerFileAndReportsABadPath()
        {
            // A random file name in the test home keeps the copies made by different runs apart.
            string copy = Path.Combine(TestEnvironment.Home, Guid.NewGuid().ToString("N") + ".dat");
            string report = null;
            Control onTop = null;
            // The handler runs once the export dialog opens. It first tries a path whose folder
            // doesn't exist, records the message and the control found at the label's corner, and
            // then retries with a writable path.
            HostedAddIn.Expect(
                HostedAddIn.On<ExportFile>(export =>
                {
                    export.Controls.Find("textBoxFilexport", true)[0].Text = Path.Combine(TestEnvironment.Home, "missing", "customer.dat");
                    ((Button)export.Controls["buttonOK"]).PerformClick();
                    Control info = export.Controls.Find("labelExportInfo", true)[0];
                    report = info.Text;
                    // GetChildAtPoint one pixel inside the label's corner returns the topmost
                    // control there, so a match by name shows the message isn't covered by another
                    // control.
                    onTop = info.Parent.GetChildAtPoint(new System.Drawing.Point(info.Left + 1, info.Top + 1));
                    export.Controls.Find("textBoxFilexport", true)[0].Text = copy;
                    ((Button)export.Controls["buttonOK"]).PerformClick();
                }));

            Menu("ExportToolStripMenuItem").PerformClick();

            Assert.Equal("Note: Export path is not valid", report);
            Assert.Equal("labelExportInfo", onTop.Name);
            // The exported file must match the customer file character for character.
            Assert.Equal(File.ReadAllText(host.CustomerFile), File.ReadAllText(copy));
        }

        [Fact]
        public void ImportComparesTheChosenFileWithOutlookAndSavesItAsTheCustomerData()
        {
            string copy = Path.Combine(TestEnvironment.Home, Guid.NewGuid().ToString("N") + ".dat");
            // This copy is taken before the Outlook changes below, so it still lists the contact
            // that is deleted and lacks the contact that is created.
            File.Copy(host.CustomerFile, copy);
            Outlook.NameSpace session = host.Outlook.GetNamespace("MAPI");
            Outlook.ContactItem fay = (Outlook.ContactItem)host.Outlook.CreateItem(Outlook.OlItemType.olContactItem);
            fay.FullName = "Fay Fisher";
            fay.Save();
            // The contact to delete is found through the OLContact in the row's Tag, which holds
            // the Outlook entry ID.
            string eve = grid.Rows.Cast<DataGridViewRow>().Select(r => (OLContact)r.Tag).Single(c => c.CName == "Eve Evans").CEntryID;
            Outlook.ContactItem deleted = (Outlook.ContactItem)session.GetItemFromID(eve, null);
            deleted.Delete();
            deleted.Delete();
            // Puts the copy back as the customer file, so both the customer file and the import
            // file hold the same data before only the import file is edited.
            File.Copy(copy, host.CustomerFile, true);
            XmlDocument edited = new XmlDocument();
            edited.Load(copy);
            // The import file alone gets a copy of another contact's entry under Suppliers, so the
            // Suppliers checks after reopening show that the imported groups were used.
            edited.SelectSingleNode("/OutlookData/DistributionList/Distribution[@Name='Suppliers']").AppendChild(edited.SelectSingleNode("/OutlookData/LocalContactList/Contact[CName='Carol Cooper']").Clone());
            edited.Save(copy);
            HostedAddIn.Expect(HostedAddIn.On<ImportFile>(import =>
            {
                import.Controls.Find("textBoxFileImport", true)[0].Text = copy;
                ((Button)import.Controls["buttonOK"]).PerformClick();
            }));

            Menu("ImportToolStripMenuItem").PerformClick();

            // The saved contacts follow Outlook rather than the file: the contact created in
            // Outlook is added and the one deleted there is gone.
            Assert.Equal(new[] { "Ann Archer", "Bob Baker", "Carol Cooper", "Dan Dyer", "Fay Fisher" }, host.Saved("/OutlookData/LocalContactList/Contact/CName"));
            Assert.Empty(Application.OpenForms.OfType<ImportFile>());
            // The window closes, as after Initial Data, and opens again with the imported groups.
            Assert.Empty(Application.OpenForms.OfType<ContactDistForm>());
            // Open fetches the window that reopened after the import; the old form and grid fields
            // belong to the closed window.
            Open();
            // The column is found by header text rather than by position, because the group
            // columns follow the group names.
            Assert.Equal("P", grid.Rows[2].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Suppliers").Index].Value);
            Assert.Equal(new[] { "Bob Baker", "Carol Cooper" }, HostedAddIn.Find<TreeView>(form, "treeViewGroupdata").Nodes["Suppliers"].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void TheViewMenuSwitchesTabsAndTheFrequencyPeriodSwitchesTheGroupsBars()
        {
            // Index 2 is the Groups tab, after Guide and Contacts, as ConnectTests checks.
            Menu("GroupViewToolStripMenuItem").PerformClick();
            Assert.Equal(2, ContactDistForm.tabContainerControl.SelectedIndex);
            // The field is private and static, so it is read by reflection, and whatever it holds
            // persists across test instances in the same process.
            FieldInfo bars = typeof(TreeViewColumns).GetField("curFrequencyDic", BindingFlags.Static | BindingFlags.NonPublic);

            Menu("Freq_1ToolStripMenuItem").PerformClick();
            // Assert.Same checks that the field refers to the data service's own dictionary, not a
            // copy of it.
            Assert.Same(host.DataService.Timeslot1Contactfreq, bars.GetValue(null));
            Menu("Freq_3ToolStripMenuItem").PerformClick();
            Assert.Same(host.DataService.Timeslot3Contactfreq, bars.GetValue(null));
            // The three period items act as a radio group: after the third is chosen, only it is
            // checked.
            Assert.Equal(new[] { false, false, true }, new[] { "Freq_1ToolStripMenuItem", "Freq_2ToolStripMenuItem", "Freq_3ToolStripMenuItem" }.Select(n => ((ToolStripMenuItem)Menu(n)).Checked));

            Menu("ContactViewToolStripMenuItem").PerformClick();
            Assert.Equal(1, ContactDistForm.tabContainerControl.SelectedIndex);
        }

        [Fact]
        public void InitialDataAsksThenImportsTheCustomerDataAgainFromOutlook()
        {
            // Column 1 is group '10' and row 2 is the third contact, so this click adds that
            // contact to the group before the reset.
            HostedAddIn.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(1, 2));
            Assert.Equal(new[] { "Carol Cooper" }, host.Saved("/OutlookData/DistributionList/Distribution[@Name='10']/Contact/CName"));
            // Two boxes are answered in order, Yes to the confirmation and OK to the notice that
            // follows, and both carry the same caption.
            Func<List<string>> asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.Yes), HostedAddIn.Box(DialogResult.OK));

            Menu("InitialDataToolStripMenuItem").PerformClick();

            Assert.Equal(new[] { "Initial Data", "Initial Data" }, asked());
            Assert.Empty(Application.OpenForms.OfType<ContactDistForm>());
            // The membership added by the grid click is gone after the reset, while Customers
            // keeps its two members, so the saved groups are rebuilt from Outlook.
            Assert.Empty(host.Saved("/OutlookData/DistributionList/Distribution[@Name='10']/Contact/CName"));
            Assert.Equal(new[] { "Ann Archer", "Dan Dyer" }, host.Saved("/OutlookData/DistributionList/Distribution[@Name='Customers']/Contact/CName"));
        }

        [Fact]
        public void APluginInTheSettingsAddsItsTabAndThePlugInsDialogUnloadsAndLoadsIt()
        {
            // The window is closed first, so the plugin added to the settings takes effect when
            // the window opens again.
            form.Close();
            IPluginService plugins = (IPluginService)host.Connect.GetService(typeof(IPluginService));
            // Registers the plugin by name, type name, assembly name and description.
            // TabPlugin.Load uses the description as the tab text.
            plugins.AddPlugin("Notes", typeof(TabPlugin).FullName, typeof(TabPlugin).Assembly.GetName().Name, "Notes tab");
            Open();
            // The plugin's tab comes after the three built-in tabs, at index 3.
            Assert.Equal("Notes tab", ContactDistForm.tabContainerControl.TabPages[3].Text);
            string[] listed = null;
            HostedAddIn.Expect(HostedAddIn.On<PluginManagementForm>(dialog =>
            {
                ListView list = (ListView)dialog.Controls["listViewPlugins"];
                // Each row reads as its text plus its second column, giving the name and the load
                // state.
                listed = list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
                list.Items[0].Selected = true;
                ((Button)dialog.Controls["buttonUnload"]).PerformClick();
                dialog.Close();
            }));

            Menu("PlugInToolStripMenuItem").PerformClick();

            Assert.Equal(new[] { "Notes Loaded" }, listed);
            // Unloading removes the tab, and GetPluginInstance then returns null; LoadPlugin
            // afterwards brings the tab back, four pages in all.
            Assert.Equal(3, ContactDistForm.tabContainerControl.TabPages.Count);
            Assert.Null(plugins.GetPluginInstance("Notes"));
            Assert.True(plugins.LoadPlugin("Notes"));
            Assert.Equal(4, ContactDistForm.tabContainerControl.TabPages.Count);
        }

        [Fact]
        public void ActivateRefusesAWrongKeyAndKeepsTheTrial()
        {
            // Starts true, so the assertion fails if the handler never runs.
            bool tryEnabled = true;
            // Three expectations in order: the activation dialog, the failure box, and then the
            // activation dialog shown again, which the last handler closes.
            Func<List<string>> shown = HostedAddIn.Expect(
                HostedAddIn.On<TrialMessage>(trial =>
                {
                    tryEnabled = trial.Controls["buttonXPTry"].Enabled;
                    trial.Controls["textBoxUserName"].Text = "someone";
                    // A code of thirty-two repeated characters paired with any user name must be
                    // refused.
                    trial.Controls["textBoxActiveCode"].Text = new string('A', 32);
                    ((Button)trial.Controls["buttonXPActive"]).PerformClick();
                }),
                HostedAddIn.Box(DialogResult.OK),
                HostedAddIn.On<TrialMessage>(trial => trial.Close()));

            Menu("ActivateToolStripMenuItem").PerformClick();

            Assert.Equal(new[] { "BizMaster Activation", "Activate Failed", "BizMaster Activation" }, shown());
            // The Try button is disabled when the dialog is opened from the Activate menu, unlike
            // the startup button in ConnectTests.
            Assert.False(tryEnabled);
            // The trial still reports 14, the same count the startup dialog shows, so the failed
            // activation left the trial untouched.
            Assert.Equal(14, TrialInfoUtil.GetTrailInfo());
        }

        [Fact]
        public void ActivateReportsAnIllegalTrialFile()
        {
            // Overwriting the trial file with text the product didn't write makes Activate show a
            // single Registration box instead of the activation dialog.
            File.WriteAllText(TestEnvironment.TrialFile, "not written by the product");
            Func<List<string>> shown = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.OK));

            Menu("ActivateToolStripMenuItem").PerformClick();

            Assert.Equal(new[] { "Registration" }, shown());
        }

        [Fact]
        public void AboutShowsTheProduct()
        {
            string product = null;
            HostedAddIn.Expect(HostedAddIn.On<About>(about =>
            {
                product = about.Controls["labelProduct"].Text;
                about.Close();
            }));

            Menu("AboutToolStripMenuItem").PerformClick();

            // The About dialog's product label must match this exact text.
            Assert.Equal("Outlook2007/03 BizMaster V1.0", product);
        }
    }

    /// <summary>
    /// A plugin of a plugin author's: its tab joins the main window through the menu service.
    /// </summary>
    public class TabPlugin : IPlugin
    {
        /// <summary>
        /// Must be set before Load or Unload is called, because both ask it for IMenuService.
        /// </summary>
        public IApplication Application { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Raised at the start of Load, before the tab is built; the null check lets Load run with
        /// no handler attached.
        /// </summary>
        public event EventHandler<EventArgs> Loading;

        public void Load()
        {
            if (Loading != null)
            {
                Loading(this, EventArgs.Empty);
            }
            // AddMenuItem and RemoveMenuItem are both called with Name, so Unload removes what
            // Load added only if Name is unchanged in between.
            TabPageEx tab = new TabPageEx();
            tab.Name = Name;
            tab.Text = Description;
            ((IMenuService)Application.GetService(typeof(IMenuService))).AddMenuItem(Name, tab);
        }

        public void Unload()
        {
            ((IMenuService)Application.GetService(typeof(IMenuService))).RemoveMenuItem(Name);
        }
    }
}
