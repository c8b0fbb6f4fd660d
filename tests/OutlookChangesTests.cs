/*
 * Drives the add-in through its main window while items change on Outlook's side. Each test gets a
 * new HostedAddIn holding the sample data, with the main window open and its grid and tree found
 * by name. Dispose stops any pending dialog timers and closes every form. Changes go either
 * through an inspector opened from the toolbar or straight to an Outlook item. The tests then
 * check the grid's rows and columns, the tree and the saved customer file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SybeRex.OutlookPlugin.ContactManagement_En;
using SybeRex.OutlookPlugIn.PluginFramework;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    /// <summary>
    /// Contacts, groups and mails changed on Outlook's side while the main window is open.
    /// </summary>
    public class OutlookChangesTests : IDisposable
    {
        private readonly HostedAddIn host = new HostedAddIn();
        private readonly ContactDistForm form;
        private readonly DataGridView grid;
        private readonly TreeView tree;

        public OutlookChangesTests()
        {
            form = host.OpenMainWindow();
            grid = HostedAddIn.Find<DataGridView>(form, "DataGridContractView");
            tree = HostedAddIn.Find<TreeView>(form, "treeViewGroupdata");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Clicks a toolbar button that opens a new Outlook item, and returns the item's inspector.
        /// </summary>
        private Form OpenNew(string button)
        {
            ((ToolStripButton)HostedAddIn.Tool(form, button)).PerformClick();
            // Last picks the most recently opened inspector, which is the one the click just
            // opened.
            return Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "Inspector");
        }

        private static void Press(Form inspector, string button)
        {
            ((Button)inspector.Controls.Find(button, true).Single()).PerformClick();
        }

        /// <summary>
        /// The inspector shows its Outlook item in a PropertyGrid, and the selected object is the
        /// item itself, which the test then edits directly.
        /// </summary>
        private static T Item<T>(Form inspector)
        {
            return (T)inspector.Controls.OfType<PropertyGrid>().Single().SelectedObject;
        }

        /// <summary>
        /// The first cell of each row holds the contact's name.
        /// </summary>
        private string[] Rows()
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        /// <summary>
        /// Column 0 is skipped, and the remaining columns are headed by group names.
        /// </summary>
        private string[] Columns()
        {
            return grid.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText).ToArray();
        }

        [Fact]
        public void AContactSavedFromItsInspectorJoinsTheFileAndTheContactsTab()
        {
            Form inspector = OpenNew("NewContactToolStripButton");
            Outlook.ContactItem contact = Item<Outlook.ContactItem>(inspector);
            contact.FullName = "Fay Fisher";
            contact.Email1Address = "fay@fisher.example";

            Press(inspector, "Save");

            // The new contact is appended after the five sample contacts.
            Assert.Equal(new[] { "Ann Archer", "Bob Baker", "Carol Cooper", "Dan Dyer", "Eve Evans", "Fay Fisher" }, Rows());
            Assert.Contains("Fay Fisher", host.Saved("/OutlookData/LocalContactList/Contact/CName"));
        }

        [Fact]
        public void AContactChangedAndThenDeletedInOutlookChangesAndLeavesBothTabs()
        {
            // Bob is reached through the first member of the Suppliers node, whose Tag holds his
            // EntryID.
            Outlook.ContactItem bob = (Outlook.ContactItem)host.Outlook.GetNamespace("MAPI").GetItemFromID(((SybeRex.OutlookPlugIn.PluginFramework.OLContact)tree.Nodes["Suppliers"].Nodes[0].Tag).CEntryID, null);

            bob.FullName = "Robert Baker";
            bob.Save();

            Assert.Contains("Robert Baker", Rows());
            Assert.Equal("Robert Baker", tree.Nodes["Suppliers"].Nodes[0].Text);
            // Two Contact elements carry the new name, so the rename reaches each saved copy and
            // not only the first.
            Assert.Equal(2, host.Saved("//Contact[CName='Robert Baker']").Length);

            bob.Delete();

            Assert.DoesNotContain("Robert Baker", Rows());
            Assert.Empty(tree.Nodes["Suppliers"].Nodes);
            Assert.Empty(host.Saved("//Contact[CName='Robert Baker']"));
        }

        [Fact]
        public void AGroupSavedChangedAndDeletedInOutlookComesChangesAndGoesInBothTabs()
        {
            Outlook.DistListItem customers = (Outlook.DistListItem)host.Outlook.GetNamespace("MAPI").GetItemFromID(((OLDistribution)tree.Nodes["Customers"].Tag).DistEntryID, null);
            customers.DLName = "Clients";
            customers.Save();

            // The renamed node keeps the members that its count is drawn from.
            Assert.Equal(new[] { "Ann Archer", "Dan Dyer" }, ((OLDistribution)tree.Nodes["Clients"].Tag).ContactMembers.Select(c => c.CName));

            Form inspector = OpenNew("NewGroupToolStripButton");
            Outlook.DistListItem group = Item<Outlook.DistListItem>(inspector);
            group.DLName = "Partners";

            Press(inspector, "Save");

            // The new group's column follows the three defaults and the two sample groups.
            Assert.Equal(new[] { "10", "30", "60", "Clients", "Suppliers", "Partners" }, Columns());
            Assert.NotNull(tree.Nodes["Partners"]);

            group.DLName = "Key Partners";
            group.Save();

            Assert.Equal("Key Partners", Columns().Last());
            Assert.NotNull(tree.Nodes["Key Partners"]);
            // The five earlier groups hold indexes 1 to 5, so the new group holds 6, and the
            // rename keeps that index.
            Assert.Equal(new[] { "Key Partners" }, host.Saved("/OutlookData/LocalDistributionList/Distribution[@OrderIndex='6']/@Name"));

            group.Delete();

            Assert.Equal(new[] { "10", "30", "60", "Clients", "Suppliers" }, Columns());
            Assert.Null(tree.Nodes["Key Partners"]);
            Assert.Empty(host.Saved("//Distribution[@Name='Key Partners']"));
        }

        [Fact]
        public void AMailSentToAContactRaisesItsCount()
        {
            // Selecting Ann's row decides the recipient of the mail that the send button opens.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Form inspector = OpenNew("WSendToolStripButton");

            Press(inspector, "Send");

            // The count rises to 1 for Ann alone.
            Assert.Equal(new[] { "1" }, host.Saved("/OutlookData/LocalContactList/Contact[CName='Ann Archer']/CHotnum"));
            Assert.Equal(new[] { "0" }, host.Saved("/OutlookData/LocalContactList/Contact[CName='Bob Baker']/CHotnum"));
        }
    }
}
