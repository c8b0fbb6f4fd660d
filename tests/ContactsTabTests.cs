/*
 * Opens the main window over the host's sample data and works the contacts grid. Setting the
 * current cell fills the detail labels from the Outlook contact, clicking a group cell adds or
 * removes that contact in the group, and double-clicking opens one mail for all the selected rows.
 * Each test uses its own host in a using block, and the helpers find controls by name, with labels
 * looked up in the details view.
 */
using System.Linq;
using System.Windows.Forms;
using SybeRex.OutlookPlugin.ContactManagement_En;
using Xunit;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class ContactsTabTests
    {
        private static DataGridView Grid(ContactDistForm form)
        {
            return HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
        }

        private static string Label(ContactDistForm form, string name)
        {
            // Labels are searched in the details view rather than in the whole form.
            return HostedAddIn.Find<Label>(form.userCheckView, name).Text;
        }

        [Fact]
        public void SelectingAContactFillsTheDetailsFromOutlook()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                ContactDistForm form = host.OpenMainWindow();
                DataGridView grid = Grid(form);

                // Setting CurrentCell is enough to refill the details; no click is raised.
                grid.CurrentCell = grid.Rows[2].Cells[0];

                Assert.Equal("Carol Cooper", Label(form, "labelCName"));
                // A contact with two addresses shows both, joined by '; '.
                Assert.Equal("carol@cooper.example; carol.cooper@home.example", Label(form, "labelTextEmail"));
                Assert.Equal("Cooper Logistics", Label(form, "labelTextCompany"));
                Assert.Equal("3 Harbour Lane, Shelbyville", Label(form, "labelTextAddress"));
                Assert.Equal("+1 555 0103", Label(form, "labelTextPhone"));
                Assert.Equal("+1 555 0113", Label(form, "labelTextMobile"));
                Assert.Equal("Buyer", Label(form, "labelTextTitle"));
                Assert.True(HostedAddIn.Find<PictureBox>(form.userCheckView, "CRatePictureBox").Visible);
            }
        }

        [Fact]
        public void ClickingAGroupCellAddsTheContactAndClickingItAgainRemovesIt()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                ContactDistForm form = host.OpenMainWindow();
                DataGridView grid = Grid(form);
                TreeView tree = HostedAddIn.Find<TreeView>(form, "treeViewGroupdata");

                // Column 1 is group '10' and row 2 is the third contact. One click must update the
                // cell, the saved file, the tree and the status bar.
                HostedAddIn.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(1, 2));

                Assert.Equal("P", grid.Rows[2].Cells[1].Value);
                Assert.Equal(new[] { "Carol Cooper" }, host.Saved("/OutlookData/DistributionList/Distribution[@Name='10']/Contact/CName"));
                Assert.Equal(new[] { "Carol Cooper" }, tree.Nodes["10"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Carol Cooper was added to 10", HostedAddIn.Find<StatusStrip>(form, "CMStatusStrip").Items[0].Text);

                // The same click again undoes all four changes, so a group cell works as a toggle.
                HostedAddIn.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(1, 2));

                // Removal leaves the cell null rather than an empty string.
                Assert.Null(grid.Rows[2].Cells[1].Value);
                Assert.Empty(host.Saved("/OutlookData/DistributionList/Distribution[@Name='10']/Contact"));
                Assert.Empty(tree.Nodes["10"].Nodes);
                Assert.Equal("Carol Cooper was removed from 10", HostedAddIn.Find<StatusStrip>(form, "CMStatusStrip").Items[0].Text);
            }
        }

        [Fact]
        public void DoubleClickOpensOneMailToTheSelectedContacts()
        {
            using (HostedAddIn host = new HostedAddIn())
            {
                ContactDistForm form = host.OpenMainWindow();
                DataGridView grid = Grid(form);
                // Two rows are selected, but the double-click is raised on only one of them.
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;

                string shown = HostedAddIn.Output(() => HostedAddIn.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 2)));

                Assert.StartsWith("Display mail: To: ", shown);
                Assert.Contains("Ann Archer <ann@archer.example>", shown);
                // For the contact with two addresses, both addresses appear in the recipient text.
                Assert.Contains("carol@cooper.example; carol.cooper@home.example", shown);
                // A single output line shows that one mail is opened for both contacts, not one
                // mail per row.
                Assert.Single(shown.Trim().Split('\n'));
            }
        }
    }
}
