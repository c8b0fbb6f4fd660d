// Part of the stand-in Outlook host (Outlook is not rebuilt here): fills the stand-in's store from
// a small data file, as a user's Outlook would already hold these items, and writes the store back
// in the same form when the host closes, as Outlook keeps its store between starts.
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class StandInData
    {
        public static void Fill(Application outlook, string dataPath)
        {
            XmlDocument data = new XmlDocument();
            data.Load(dataPath);
            foreach (XmlElement entry in data.SelectNodes("/OutlookStore/Contact"))
            {
                ContactItem contact = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
                contact.EntryID = entry.GetAttribute("id");
                contact.FullName = entry.GetAttribute("name");
                contact.FileAs = entry.GetAttribute("fileas");
                contact.CompanyName = entry.GetAttribute("company");
                contact.JobTitle = entry.GetAttribute("title");
                contact.Gender = (OlGender)Enum.Parse(typeof(OlGender), entry.GetAttribute("gender"));
                contact.Email1Address = entry.GetAttribute("email");
                contact.Email2Address = entry.GetAttribute("email2");
                contact.Email3Address = entry.GetAttribute("email3");
                contact.BusinessTelephoneNumber = entry.GetAttribute("phone");
                contact.MobileTelephoneNumber = entry.GetAttribute("mobile");
                contact.BusinessAddress = entry.GetAttribute("address");
                contact.Save();
            }
            foreach (XmlElement entry in data.SelectNodes("/OutlookStore/Group"))
            {
                DistListItem group = (DistListItem)outlook.CreateItem(OlItemType.olDistributionListItem);
                group.EntryID = entry.GetAttribute("id");
                group.DLName = entry.GetAttribute("name");
                MailItem members = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
                foreach (XmlElement member in entry.SelectNodes("Member"))
                {
                    members.Recipients.Add(member.InnerText);
                }
                group.AddMembers(members.Recipients);
                group.Save();
            }
            foreach (XmlElement entry in data.SelectNodes("/OutlookStore/SentMail"))
            {
                MailItem mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
                foreach (string address in entry.GetAttribute("to").Split(';'))
                {
                    mail.Recipients.Add(address.Trim());
                }
                mail.Send();
                mail.LastModificationTime = DateTime.Now.AddDays(-int.Parse(entry.GetAttribute("days")));
            }
        }

        public static void Save(Application outlook, string dataPath)
        {
            XmlDocument data = new XmlDocument();
            XmlElement store = (XmlElement)data.AppendChild(data.CreateElement("OutlookStore"));
            NameSpace session = outlook.GetNamespace("MAPI");
            foreach (object item in session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items)
            {
                ContactItem contact = item as ContactItem;
                DistListItem group = item as DistListItem;
                if (contact != null)
                {
                    Add(store, "Contact", "id", contact.EntryID, "name", contact.FullName, "fileas", contact.FileAs,
                        "company", contact.CompanyName, "title", contact.JobTitle, "gender", contact.Gender.ToString(),
                        "email", contact.Email1Address, "email2", contact.Email2Address, "email3", contact.Email3Address,
                        "phone", contact.BusinessTelephoneNumber, "mobile", contact.MobileTelephoneNumber, "address", contact.BusinessAddress);
                }
                else if (group != null)
                {
                    XmlElement entry = Add(store, "Group", "id", group.EntryID, "name", group.DLName);
                    for (int i = 1; i <= group.MemberCount; i++)
                    {
                        Add(entry, "Member").InnerText = group.GetMember(i).Address;
                    }
                }
            }
            foreach (MailItem mail in session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items)
            {
                List<string> to = new List<string>();
                foreach (Recipient recipient in mail.Recipients)
                {
                    to.Add(recipient.Address ?? recipient.Name);
                }
                Add(store, "SentMail", "to", string.Join("; ", to.ToArray()), "days", (DateTime.Now - mail.LastModificationTime).Days.ToString());
            }
            data.Save(dataPath);
        }

        private static XmlElement Add(XmlElement parent, string name, params string[] attributes)
        {
            XmlElement element = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            for (int i = 0; i < attributes.Length; i += 2)
            {
                element.SetAttribute(attributes[i], attributes[i + 1] ?? string.Empty);
            }
            return element;
        }
    }
}
