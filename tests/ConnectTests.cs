/*
 * Starts the add-in in a HostedAddIn and checks what startup leaves: the five services Connect
 * registers, one tagged menu, one tagged toolbar button, the trial dialog that the button opens,
 * and the contacts and groups that the main window loads. Each test builds and disposes its own
 * host in a using block. A second Connect on the same host must not add another menu or button.
 * Startup must still provide a data service when the settings folder is gone or the settings file
 * is malformed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.WindowsHost_En;
using Xunit;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class ConnectTests
    {
        /// <summary>
        /// Counts the controls whose Tag equals the given tag; asserting a count of exactly one
        /// catches both a missing control and a duplicated one.
        /// </summary>
        private static int Tagged(CommandBar bar, string tag)
        {
            return bar.Controls.Cast<CommandBarControl>().Count(c => c.Tag == tag);
        }

        [Fact]
        public void StartupRegistersTheServicesAndAddsAMenuAndAButtonThatOpensTheTrialDialog()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                foreach (Type service in new[] { typeof(IPluginService), typeof(IMenuService), typeof(IPluginEntranceService), typeof(ILocalizationService), typeof(IOLDataService) })
                {
                    Assert.NotNull(host.Connect.GetService(service));
                }
                // Startup adds its menu to the active menu bar and its button to the Standard bar,
                // each found by its own tag.
                Assert.Equal(1, Tagged(host.CommandBars.ActiveMenuBar, "OLCMSBar_EN"));
                Assert.Equal(1, Tagged(host.CommandBars["Standard"], "OLCMSToolbtn_EN"));

                ((CommandBarButton)host.CommandBars["Standard"].Controls[1]).Execute();

                // OpenForm returns the trial dialog that the button opened, ready for its labels
                // and buttons to be checked.
                TrialMessage trial = HostedAddIn.OpenForm<TrialMessage>();
                Assert.Contains("14 days", trial.Controls["labelTrialInfo"].Text);
                Assert.True(trial.Controls["buttonXPTry"].Enabled);

                // A user's first run, with no settings or customer file yet, then a broken settings file.
                Directory.Delete(host.BizMasterFolder, true);
                // With the folder deleted, this start has no settings and no customer file; it
                // must still create the data service and save data marked as initialised.
                Connect first = new Connect();
                host.Start(first);
                Assert.NotNull(first.GetService(typeof(IOLDataService)));
                Assert.Equal("done", host.Saved("/OutlookData/@Initialed").Single());
                // A lone opening tag is malformed XML, so this start must cope with an unreadable
                // settings file.
                File.WriteAllText(Path.Combine(host.BizMasterFolder, "config_en.setting"), "<configuration>");
                Connect broken = new Connect();
                host.Start(broken);
                Assert.NotNull(broken.GetService(typeof(IOLDataService)));
            }
        }

        [Fact]
        public void ASecondStartLeavesOneMenuAndOneButton()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                // The host has already started one Connect, so this is a second start on the same
                // command bars; the counts must stay at one each.
                host.Start(new Connect());

                Assert.Equal(1, Tagged(host.CommandBars.ActiveMenuBar, "OLCMSBar_EN"));
                Assert.Equal(1, Tagged(host.CommandBars["Standard"], "OLCMSToolbtn_EN"));
            }
        }

        [Fact]
        public void TryItOpensTheMainWindowWithTheContactsAndGroupsImportedFromOutlook()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                ContactDistForm form = host.OpenMainWindow();

                Assert.Equal("BizMaster (Trial Version)", form.Text);
                Assert.Equal(new[] { "Guide", "Contacts", "Groups" }, ContactDistForm.tabContainerControl.TabPages.Cast<TabPage>().Select(p => p.Text));
                DataGridView grid = HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
                Assert.Equal(new[] { "Ann Archer", "Bob Baker", "Carol Cooper", "Dan Dyer", "Eve Evans" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Skip(1) drops the name column; the remaining headers are the groups, in the same
                // order as the tree's top-level nodes.
                Assert.Equal(new[] { "10", "30", "60", "Customers", "Suppliers" }, grid.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText));
                // The first contact's details are shown before the test selects anything.
                Assert.Equal("Ann Archer", HostedAddIn.Find<Label>(form.userCheckView, "labelCName").Text);
                TreeView tree = HostedAddIn.Find<TreeView>(form, "treeViewGroupdata");
                Assert.Equal(new[] { "10", "30", "60", "Customers", "Suppliers" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Ann Archer", "Dan Dyer" }, tree.Nodes["Customers"].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }
    }
}
