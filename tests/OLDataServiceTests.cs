using System.Collections.Generic;
using System.Xml;
using SybeRex.OutlookPlugIn.PluginFramework;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class OLDataServiceTests
    {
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

        [Fact]
        public void FirstLoadImportsOutlookIntoTheEmptyCustomerFileAndCreatesTheDefaultGroups()
        {
            Outlook.Application outlook = new Outlook.Application();
            Outlook.ContactItem ann = NewContact(outlook, "Ann Archer", "ann@example.com");
            NewContact(outlook, "Bob Baker", "bob@example.com");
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
            Assert.Equal(new[] { "4", "1", "2", "3" }, Values(saved, "/OutlookData/LocalDistributionList/Distribution/@OrderIndex"));
            Assert.Equal(new[] { ann.EntryID }, Values(saved, "/OutlookData/DistributionList/Distribution[@Name='Friends']/Contact/CEntryID"));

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
