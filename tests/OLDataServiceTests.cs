using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SybeRex.OutlookPlugIn.PluginFramework;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class OLDataServiceTests
    {
        /// <summary>
        /// The item is saved before it is returned, so it already exists in Outlook when
        /// InitialOLData reads it.
        /// </summary>
        private static Outlook.ContactItem NewContact(Outlook.Application outlook, string name, string email)
        {
            Outlook.ContactItem contact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
            contact.FullName = name;
            contact.Email1Address = email;
            contact.Save();
            return contact;
        }

        private static List<string> Values(XmlDocument document, string xpath)
        {
            List<string> values = new List<string>();
            foreach (XmlNode node in document.SelectNodes(xpath))
            {
                values.Add(node.Value ?? node.InnerText);
            }
            return values;
        }

        private static Outlook.DistListItem NewGroup(Outlook.Application outlook, string name)
        {
            Outlook.DistListItem group = (Outlook.DistListItem)outlook.CreateItem(Outlook.OlItemType.olDistributionListItem);
            group.DLName = name;
            group.Save();
            return group;
        }

        /// <summary>
        /// Each call gets a new customer file in a folder of its own, and path hands it back so the
        /// test can read what InitialOLData saved.
        /// </summary>
        private static OLDataService Load(Outlook.Application outlook, out string path)
        {
            path = TestEnvironment.FreshCustomerFile();
            OLDataService service = new OLDataService(new FrameworkHost(outlook));
            service.InitialOLData(path);
            return service;
        }

        [Fact]
        public void FirstLoadWithNoGroupsInOutlookCreatesEveryDefaultGroup()
        {
            Outlook.Application outlook = new Outlook.Application();
            NewContact(outlook, "Ann Archer", "ann@example.com");
            string path;

            OLDataService service = Load(outlook, out path);

            XmlDocument saved = new XmlDocument();
            saved.Load(path);
            Assert.Equal(new[] { "10", "30", "60" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@Name"));
            Assert.DoesNotContain(string.Empty, service.Get10_30_60GroupIds());
        }

        [Fact]
        public void AGroupIsNeverNestedInItselfNorInOneOfItsSubGroups()
        {
            Outlook.Application outlook = new Outlook.Application();
            NewGroup(outlook, "Friends");
            NewGroup(outlook, "Work");
            string path;
            OLDataService service = Load(outlook, out path);
            OLDistribution friends = service.DistlistRLEntitiesList.Single(d => d.DistName == "Friends");
            OLDistribution work = service.DistlistRLEntitiesList.Single(d => d.DistName == "Work");

            // Nesting a group in itself is refused. The first nesting of one group in the other
            // succeeds, a repeat of it is refused, and so is the reverse. Removal succeeds only
            // while the nesting exists.
            Assert.False(service.AddDistListToDistListObj(friends, friends));
            Assert.True(service.AddDistListToDistListObj(friends, work));
            Assert.False(service.AddDistListToDistListObj(friends, work));
            Assert.False(service.AddDistListToDistListObj(work, friends));
            Assert.True(service.RemoveDistListFromDistListObj(friends, work));
            Assert.False(service.RemoveDistListFromDistListObj(friends, work));
        }

        [Fact]
        public void AGroupDeletedInOutlookLeavesTheFileAndTheLaterGroupsMoveUp()
        {
            Outlook.Application outlook = new Outlook.Application();
            NewGroup(outlook, "Friends");
            NewGroup(outlook, "Work");
            string path;
            OLDataService service = Load(outlook, out path);
            string deleted = null;
            // The handler keeps the id only for an ol_del change, and any change of another kind
            // clears it, so the assertion sees a deletion only if it was the last event.
            service.OLDataDistChanged += (id, change) => deleted = change == Opptype.ol_del ? id : null;
            // Index 1 is the 30 group, since the recorded ids run 10, 30, 60.
            Outlook.DistListItem thirty = service.ReturnDistListItemByEntryID(service.Get10_30_60GroupIds()[1]);

            thirty.Delete();

            XmlDocument saved = new XmlDocument();
            saved.Load(path);
            Assert.Equal(thirty.EntryID, deleted);
            Assert.Equal(new[] { "Friends", "Work", "10", "60" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@Name"));
            // The defaults take 1 to 3, Friends 4 and Work 5, so 30 held 2. Removing it moves each
            // later group up by one, giving 60=2, Friends=3 and Work=4.
            Assert.Equal(new[] { "3", "4", "1", "2" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@OrderIndex"));
            // The group's own member list goes as well, not just its entry in the local list.
            Assert.Empty(Values(saved, "/OutlookData/DistributionList/Distribution[@Name='30']"));

            // The next start: a group saved while the add-in was not running is not in the file.
            Outlook.Application next = new Outlook.Application();
            // Suppliers exists before InitialOLData runs on a file that the first load already
            // initialised, so it is not imported and its deletion must leave the file untouched.
            Outlook.DistListItem unknown = NewGroup(next, "Suppliers");
            new OLDataService(new FrameworkHost(next)).InitialOLData(path);
            string before = System.IO.File.ReadAllText(path);

            unknown.Delete();

            Assert.Equal(before, System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void FirstLoadImportsOutlookIntoTheEmptyCustomerFileAndCreatesTheDefaultGroups()
        {
            Outlook.Application outlook = new Outlook.Application();
            Outlook.ContactItem ann = NewContact(outlook, "Ann Archer", "ann@example.com");
            NewContact(outlook, "Bob Baker", "bob@example.com");
            // Built by hand rather than with NewGroup because the members must be added before the
            // first Save.
            Outlook.DistListItem friends = (Outlook.DistListItem)outlook.CreateItem(Outlook.OlItemType.olDistributionListItem);
            friends.DLName = "Friends";
            Outlook.MailItem mail = (Outlook.MailItem)outlook.CreateItem(Outlook.OlItemType.olMailItem);
            mail.Recipients.Add("Ann Archer<ann@example.com>");
            friends.AddMembers(mail.Recipients);
            friends.Save();
            string path = TestEnvironment.FreshCustomerFile();

            OLDataService service = new OLDataService(new FrameworkHost(outlook));
            service.InitialOLData(path);

            XmlDocument saved = new XmlDocument();
            saved.Load(path);
            Assert.Equal("done", saved.DocumentElement.GetAttribute("Initialed"));
            Assert.Equal(new[] { "Ann Archer", "Bob Baker" }, Values(saved, "/OutlookData/LocalContactList/Contact/CName"));
            Assert.Equal(new[] { "Friends", "10", "30", "60" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@Name"));
            // The imported group comes first in the file but takes index 4, after the defaults
            // with 1, 2 and 3.
            Assert.Equal(new[] { "4", "1", "2", "3" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@OrderIndex"));
            Assert.Equal(new[] { ann.EntryID }, Values(saved, "/OutlookData/DistributionList/Distribution[@Name='Friends']/Contact/CEntryID"));

            // The SettingRecord entries hold the default group ids in the order 10, 30, 60, the
            // same list that Get10_30_60GroupIds returns, and each one resolves to the Outlook
            // group of that name.
            List<string> recorded = Values(saved, "/OutlookData/SettingRecord/Record/@strValue");
            Assert.Equal(recorded, service.Get10_30_60GroupIds());
            for (int i = 0; i < 3; i++)
            {
                Outlook.DistListItem group = service.ReturnDistListItemByEntryID(recorded[i]);
                Assert.Equal(new[] { "10", "30", "60" }[i], group.DLName);
            }
        }
    }
}
