/*
 * Drives the groups tab of the main window: the tree of groups, the side search lists of contacts
 * and groups, drag and drop onto tree nodes, and the remove, edit and delete commands. xUnit
 * builds a new instance per test, so each test gets its own host and window; the constructor
 * selects tab index 2 before finding the tree. The helpers read the tree, the status bar and the
 * contacts grid, so one action can be checked in the tree, the grid cell, the saved customer file
 * and Outlook. Drop raises a drag-over and then a drop at a point just inside the target node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    /// <summary>
    /// The groups tab of the main window, opened over the host's sample data: Customers holds
    /// Ann and Dan, Suppliers holds Bob, and 10, 30 and 60 are empty.
    /// </summary>
    public class GroupsTabTests : IDisposable
    {
        private readonly HostedAddIn host = new HostedAddIn();
        private readonly ContactDistForm form;
        private readonly TreeView tree;

        public GroupsTabTests()
        {
            form = host.OpenMainWindow();
            // Index 2 is the Groups tab; the search lists and tree used below belong to it.
            ContactDistForm.tabContainerControl.SelectedIndex = 2;
            tree = HostedAddIn.Find<TreeView>(form, "treeViewGroupdata");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private ToolStripItem Tool(string name)
        {
            return HostedAddIn.Tool(form, name);
        }

        private void Search(string text)
        {
            // The same toolbar box and button fill both side lists; which one fills depends on the
            // selected page of krbTabControl1.
            Tool("SearchToolStripTextBox").Text = text;
            ((ToolStripButton)Tool("toolStripButtonSearch")).PerformClick();
        }

        private DataGridView List(string name)
        {
            return HostedAddIn.Find<DataGridView>(form, name);
        }

        private string[] Children(string group)
        {
            return tree.Nodes[group].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        private string Status()
        {
            return HostedAddIn.Find<StatusStrip>(form, "CMStatusStrip").Items[0].Text;
        }

        /// <summary>
        /// Finds the contact's row by name and the group's column by header text; Single throws if
        /// either is missing or appears twice.
        /// </summary>
        private object GridCell(string contact, string group)
        {
            DataGridView grid = HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == contact);
            return row.Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == group).Index].Value;
        }

        private void Drop(object data, TreeNode target)
        {
            // Five pixels inside the node's top-left corner, converted to screen coordinates,
            // because DragEventArgs carries its X and Y in screen coordinates.
            Point screen = tree.PointToScreen(new Point(target.Bounds.X + 5, target.Bounds.Y + 5));
            // Drag-over is raised before the drop, the same order a real drag follows. The allowed
            // effects are All and the current effect is Copy, and the dragged object, a list row
            // or a tree node, is wrapped in a DataObject.
            HostedAddIn.Raise(tree, "OnDragOver", new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.Copy));
            HostedAddIn.Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.Copy));
        }

        [Fact]
        public void TheTreeShowsTheGroupsWithTheirContactsAndEachContactsMailsInTheThreeWindows()
        {
            Assert.Equal(new[] { "Ann Archer", "Dan Dyer" }, Children("Customers"));
            Assert.Equal(new[] { "Bob Baker" }, Children("Suppliers"));
            IOLDataService data = host.DataService;
            // The first Customers contact is fetched again from the data service by its entry ID,
            // while the other two come straight from their node tags.
            OLContact ann = data.ReturnOLContactItemByEntryID(((OLContact)tree.Nodes["Customers"].Nodes[0].Tag).CEntryID);
            OLContact dan = (OLContact)tree.Nodes["Customers"].Nodes[1].Tag;
            OLContact bob = (OLContact)tree.Nodes["Suppliers"].Nodes[0].Tag;
            // Sent 2, 10 and 25 days ago to Ann, 20 to Dan, 10 and 80 to Bob.
            Assert.Equal(new[] { 2, 3, 3 }, new[] { data.Timeslot1Contactfreq[ann.CEntryID], data.Timeslot2Contactfreq[ann.CEntryID], data.Timeslot3Contactfreq[ann.CEntryID] });
            // The counts are cumulative. The first contact's sends at 2 and 10 days give 2 in the
            // first window, and the 25-day send raises the second window to 3. The single send at
            // 20 days falls outside the first window, and the send at 80 days counts only in the
            // third.
            Assert.Equal(new[] { 0, 1, 1 }, new[] { data.Timeslot1Contactfreq[dan.CEntryID], data.Timeslot2Contactfreq[dan.CEntryID], data.Timeslot3Contactfreq[dan.CEntryID] });
            Assert.Equal(new[] { 1, 1, 2 }, new[] { data.Timeslot1Contactfreq[bob.CEntryID], data.Timeslot2Contactfreq[bob.CEntryID], data.Timeslot3Contactfreq[bob.CEntryID] });
        }

        [Fact]
        public void TheSearchListsFilterOnTheTypedTextAndCountTheResults()
        {
            // The lower-case 'an' still finds a name where the text appears capitalised, so the
            // contact search ignores case.
            Search("an");

            Assert.Equal(new[] { "Ann Archer", "Dan Dyer", "Eve Evans" }, List("dataGridViewContact").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Assert.Equal("Contacts found: 3", HostedAddIn.Find<Label>(form, "labelSearchCount").Text);

            // Selecting page 1 of the side tab control sends the same search to the group list.
            HostedAddIn.Find<TabControl>(form, "krbTabControl1").SelectedIndex = 1;
            Tool("SearchToolStripTextBox").Text = "s";
            HostedAddIn.Raise(Tool("SearchToolStripTextBox"), "OnKeyDown", new KeyEventArgs(Keys.Return));

            // 's' matches the two named groups and none of the numbered ones.
            Assert.Equal(new[] { "Customers", "Suppliers" }, List("dataGridViewSearchGroup").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Assert.Equal("Groups found: 2", HostedAddIn.Find<Label>(form, "labelSearchCount").Text);
        }

        [Fact]
        public void AContactFromTheListJoinsTheCurrentGroupByItsAddCellOrByDragAndDrop()
        {
            // An empty search lists every contact, so the row indexes below follow the full list:
            // row 4 is the fifth contact and row 2 the third.
            Search("");
            DataGridView contacts = List("dataGridViewContact");

            // Column 2 is the list's add cell. With no tree node chosen by the test, the contact
            // goes into group 10.
            HostedAddIn.Raise(contacts, "OnCellClick", new DataGridViewCellEventArgs(2, 4));

            Assert.Equal(new[] { "Eve Evans" }, Children("10"));
            Assert.Equal("P", GridCell("Eve Evans", "10"));
            Assert.Equal("Eve Evans was added to 10", Status());

            // Dropping the third list row on group 30 adds that contact there, and exactly one
            // saved entry results.
            Drop(contacts.Rows[2], tree.Nodes["30"]);

            Assert.Equal(new[] { "Carol Cooper" }, Children("30"));
            Assert.Equal(1, host.Saved("/OutlookData/DistributionList/Distribution[@Name='30']/Contact[CName='Carol Cooper']").Length);

            // Adding the same contact again fails with a status message and no duplicate, and the
            // message shows that the drop made 30 the current group.
            HostedAddIn.Raise(contacts, "OnCellClick", new DataGridViewCellEventArgs(2, 2));

            Assert.Equal("The contact could not be added to 30", Status());
            Assert.Equal(new[] { "Carol Cooper" }, Children("30"));
        }

        [Fact]
        public void AGroupFromTheListBecomesASubGroupButNeverOfItself()
        {
            // The group list fills only when its page is selected before the search.
            HostedAddIn.Find<TabControl>(form, "krbTabControl1").SelectedIndex = 1;
            Search("");
            DataGridView groups = List("dataGridViewSearchGroup");
            // The selected tree node is the group that receives the next add.
            tree.SelectedNode = tree.Nodes["Customers"];

            // The rows are ordered 10, 30, 60, Customers, Suppliers, so row 4 is Suppliers. It
            // becomes a child node listed before the contacts and brings its own member with it.
            HostedAddIn.Raise(groups, "OnCellClick", new DataGridViewCellEventArgs(2, 4));

            Assert.Equal(new[] { "Suppliers", "Ann Archer", "Dan Dyer" }, Children("Customers"));
            Assert.Equal(new[] { "Bob Baker" }, tree.Nodes["Customers"].Nodes["Suppliers"].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Suppliers was added to Customers", Status());

            // Row 3 is Customers itself, which is refused with a status message.
            HostedAddIn.Raise(groups, "OnCellClick", new DataGridViewCellEventArgs(2, 3));

            Assert.Equal("The group could not be added to Customers", Status());
        }

        [Fact]
        public void AGroupDeletedInOutlookLeavesEveryNodeThatShowsIt()
        {
            // Customers into 30 ahead of Suppliers, into Suppliers ahead of 60, and into 60: every
            // group that holds Customers follows one of its copies.
            HostedAddIn.Find<TabControl>(form, "krbTabControl1").SelectedIndex = 1;
            Search("");
            // Each pair is a target group and a group-list row: row 2 is 60, row 3 Customers and
            // row 4 Suppliers. The result is seven Customers nodes: one at the top level, one in
            // 60, two in Suppliers (direct and inside 60), and three under 30, one direct and two
            // in 30's Suppliers copy, which picks up the later nestings.
            foreach (string[] nest in new[] { new[] { "30", "3" }, new[] { "30", "4" }, new[] { "Suppliers", "3" }, new[] { "Suppliers", "2" }, new[] { "60", "3" } })
            {
                tree.SelectedNode = tree.Nodes[nest[0]];
                HostedAddIn.Raise(List("dataGridViewSearchGroup"), "OnCellClick", new DataGridViewCellEventArgs(2, int.Parse(nest[1])));
            }
            Assert.Equal(7, tree.Nodes.Find("Customers", true).Length);
            // The group's Outlook entry ID comes from the tag of the top-level node.
            string customers = ((OLDistribution)tree.Nodes["Customers"].Tag).DistEntryID;

            ((Outlook.DistListItem)host.Outlook.GetNamespace("MAPI").GetItemFromID(customers, null)).Delete();

            // Deleting the list in Outlook alone removes all seven nodes, nested copies included.
            Assert.Empty(tree.Nodes.Find("Customers", true));
        }

        [Fact]
        public void AContactMovesToAnotherGroupByDragAndLeavesAGroupByRemove()
        {
            tree.Nodes["Customers"].Expand();

            // Dragging a tree node, not a list row, onto another group moves the contact: it
            // leaves Customers, joins 10, and both grid cells follow.
            Drop(tree.Nodes["Customers"].Nodes[0], tree.Nodes["10"]);

            Assert.Equal(new[] { "Ann Archer" }, Children("10"));
            Assert.Equal(new[] { "Dan Dyer" }, Children("Customers"));
            Assert.Equal("Ann Archer was moved to 10", Status());
            Assert.Equal("P", GridCell("Ann Archer", "10"));
            Assert.Null(GridCell("Ann Archer", "Customers"));

            // With the remaining child selected, the remove picture box takes it out of its parent
            // group, in the tree, the grid and the saved file.
            tree.SelectedNode = tree.Nodes["Customers"].Nodes[0];
            HostedAddIn.Raise(HostedAddIn.Find<PictureBox>(form.treeViewColumns1, "pictureBoxRemove"), "OnClick", EventArgs.Empty);

            Assert.Empty(Children("Customers"));
            Assert.Null(GridCell("Dan Dyer", "Customers"));
            Assert.Equal("Dan Dyer was removed from Customers", Status());
            Assert.Empty(host.Saved("/OutlookData/DistributionList/Distribution[@Name='Customers']/Contact"));

            tree.SelectedNode = tree.Nodes["Suppliers"];
            HostedAddIn.Raise(HostedAddIn.Find<PictureBox>(form.treeViewColumns1, "pictureBoxRemove"), "OnClick", EventArgs.Empty);

            // A top-level group has no parent group, so remove refuses it and reports this in the
            // status bar.
            Assert.Equal("The item could not be removed from its group", Status());

            // The cell that Ann's move emptied takes her back with a click.
            DataGridView grid = HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
            // Row 0 is the contact that was moved away, and clicking its emptied Customers cell
            // adds it back.
            HostedAddIn.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Customers").Index, 0));

            Assert.Equal("Ann Archer was added to Customers", Status());
        }

        [Fact]
        public void TheSelectedGroupIsOpenedInOutlookAndTheSelectedContactAndGroupDeletedThere()
        {
            // Bob, then Suppliers (with Bob) into 30: both deletes must also reach 30's copies.
            Search("");
            // Row 1 of the full contact list is dropped on 30, and Suppliers, row 4 of the group
            // list, is then nested into 30. The saved 30 group then holds that contact twice,
            // directly and under the nested Suppliers, and the '//' descendant step counts both.
            Drop(List("dataGridViewContact").Rows[1], tree.Nodes["30"]);
            HostedAddIn.Find<TabControl>(form, "krbTabControl1").SelectedIndex = 1;
            Search("");
            tree.SelectedNode = tree.Nodes["30"];
            HostedAddIn.Raise(List("dataGridViewSearchGroup"), "OnCellClick", new DataGridViewCellEventArgs(2, 4));
            Assert.Equal(2, host.Saved("/OutlookData/DistributionList/Distribution[@Name='30']//Contact[CName='Bob Baker']").Length);
            tree.SelectedNode = tree.Nodes["Suppliers"];

            string shown = HostedAddIn.Output(() => ((ToolStripButton)Tool("EditToolStripButton")).PerformClick());

            // Edit on a group node opens the Outlook distribution list and reports its member
            // count.
            Assert.Equal("Display group: Suppliers (1 members)", shown.Trim());

            // No leaves the contact's frequencies and the group's row in the side list.
            tree.SelectedNode = tree.Nodes["Suppliers"].Nodes[0];
            // The entry ID is kept so the frequency check after the declined delete can find the
            // contact.
            string bob = ((OLContact)tree.SelectedNode.Tag).CEntryID;
            Func<List<string>> asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.No));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Contact" }, asked());
            // After No, the contact's frequency count is unchanged.
            Assert.Equal(1, host.DataService.Timeslot1Contactfreq[bob]);

            tree.SelectedNode = tree.Nodes["Suppliers"];
            asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.No));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Group" }, asked());
            // After No, the group still appears in the side list.
            Assert.Contains("Suppliers", List("dataGridViewSearchGroup").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

            tree.SelectedNode = tree.Nodes["Suppliers"].Nodes[0];
            asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.Yes));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Contact" }, asked());
            // Yes removes the contact from the tree, the contacts grid and every saved group, the
            // copies under 30 included.
            Assert.Empty(Children("Suppliers"));
            Assert.DoesNotContain("Bob Baker", HostedAddIn.Find<DataGridView>(form, "DataGridContractView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Assert.Empty(host.Saved("//Contact[CName='Bob Baker']"));

            tree.SelectedNode = tree.Nodes["Suppliers"];
            asked = HostedAddIn.Expect(HostedAddIn.Box(DialogResult.Yes));
            ((ToolStripButton)Tool("DeleteToolStripButton")).PerformClick();

            Assert.Equal(new[] { "Delete Group" }, asked());
            // Deleting the group removes its top-level node, its grid column and every saved
            // Distribution with that name, nested ones included.
            Assert.Null(tree.Nodes["Suppliers"]);
            Assert.DoesNotContain("Suppliers", HostedAddIn.Find<DataGridView>(form, "DataGridContractView").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Empty(host.Saved("//Distribution[@Name='Suppliers']"));
        }
    }
}
