// Stand-in for Microsoft Outlook's items (Outlook is the host and is not rebuilt here): contacts,
// groups and mails held in memory. Saving, deleting and sending move them between the folders of
// the stand-in store and raise the folders' events, as Outlook does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// What the stand-in's contacts, groups and mails share: an EntryID once saved, the folder
    /// that holds them, Save, Delete and Display.
    /// </summary>
    public abstract class OutlookItem
    {
        internal readonly NameSpace Session;
        private MAPIFolder folder;

        internal OutlookItem(NameSpace session)
        {
            Session = session;
        }

        /// <summary>
        /// Given when the item is first saved; the stand-in's host gives the items of its data
        /// file the same EntryID at every start, as Outlook's store keeps them.
        /// </summary>
        [ReadOnly(true)]
        public string EntryID { get; internal set; }

        /// <summary>
        /// A new contact or group goes into Contacts (ItemAdd); a saved one raises ItemChange.
        /// A mail only gets its EntryID: the stand-in has no Drafts folder.
        /// </summary>
        public void Save()
        {
            if (folder != null)
            {
                folder.Items.Change(this);
                return;
            }
            if (EntryID == null)
            {
                EntryID = Guid.NewGuid().ToString("N").ToUpper();
            }
            if (!(this is MailItem))
            {
                MoveTo(Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts));
            }
        }

        /// <summary>
        /// Moves the item into Deleted Items, whose ItemAdd fires; an item already there is
        /// deleted for good.
        /// </summary>
        public void Delete()
        {
            MAPIFolder deletedItems = Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (folder == deletedItems)
            {
                folder.Items.List.Remove(this);
                folder = null;
                return;
            }
            MoveTo(deletedItems);
        }

        /// <summary>
        /// Prints one line naming the item and opens a plain inspector over it.
        /// </summary>
        public void Display(bool Modal)
        {
            Console.WriteLine("Display " + Describe());
            Inspector inspector = new Inspector(this);
            if (Modal)
            {
                inspector.ShowDialog();
            }
            else
            {
                inspector.Show();
            }
        }

        internal abstract string Describe();

        internal void MoveTo(MAPIFolder destination)
        {
            if (EntryID == null)
            {
                EntryID = Guid.NewGuid().ToString("N").ToUpper();
            }
            if (folder != null)
            {
                folder.Items.List.Remove(this);
            }
            folder = destination;
            destination.Items.Add(this);
        }
    }

    public class ContactItem : OutlookItem
    {
        private string fileAs;

        internal ContactItem(NameSpace session) : base(session)
        {
            Gender = OlGender.olUnspecified;
        }

        public string FullName { get; set; }

        /// <summary>
        /// As in Outlook, a contact is filed under its full name unless told otherwise.
        /// </summary>
        public string FileAs
        {
            get { return string.IsNullOrEmpty(fileAs) ? FullName : fileAs; }
            set { fileAs = value; }
        }

        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public OlGender Gender { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string BusinessAddress { get; set; }

        internal override string Describe()
        {
            return "contact: " + FileAs + " <" + Email1Address + ">";
        }
    }

    public class DistListItem : OutlookItem
    {
        private readonly List<Recipient> members = new List<Recipient>();

        internal DistListItem(NameSpace session) : base(session)
        {
        }

        public string DLName { get; set; }

        public int MemberCount
        {
            get { return members.Count; }
        }

        /// <summary>
        /// Members are indexed from 1, as in Outlook.
        /// </summary>
        public Recipient GetMember(int Index)
        {
            return members[Index - 1];
        }

        public void AddMembers(Recipients Recipients)
        {
            foreach (Recipient recipient in Recipients)
            {
                members.Add(new Recipient(recipient.Name, recipient.Address));
            }
        }

        public void RemoveMember(Recipient Recipient)
        {
            members.RemoveAll(m => m.Address == Recipient.Address && m.Name == Recipient.Name);
        }

        internal override string Describe()
        {
            return "group: " + DLName + " (" + members.Count + " members)";
        }
    }

    public interface _MailItem
    {
        Recipients Recipients { get; }
        DateTime LastModificationTime { get; }
    }

    public class MailItem : OutlookItem, _MailItem
    {
        private readonly Recipients recipients;

        internal MailItem(NameSpace session) : base(session)
        {
            recipients = new Recipients(session);
            LastModificationTime = DateTime.Now;
        }

        public Recipients Recipients
        {
            get { return recipients; }
        }

        public string CC { get; set; }
        public string BCC { get; set; }
        public OlBodyFormat BodyFormat { get; set; }
        public string HTMLBody { get; set; }

        /// <summary>
        /// Read-only in Outlook; the stand-in's host sets it to give its sample mails an age.
        /// </summary>
        public DateTime LastModificationTime { get; set; }

        /// <summary>
        /// Moves the mail into Sent Mail, whose ItemAdd fires.
        /// </summary>
        public void Send()
        {
            recipients.ResolveAll();
            LastModificationTime = DateTime.Now;
            MoveTo(Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        internal override string Describe()
        {
            return "mail: To: " + recipients + " | CC: " + CC + " | BCC: " + BCC;
        }
    }

    public class Recipient
    {
        internal Recipient(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; internal set; }

        public string Address { get; internal set; }

        public override string ToString()
        {
            return Address == null || Address == Name ? Name : Name + " <" + Address + ">";
        }
    }

    /// <summary>
    /// A mail's recipients, indexed from 1 as in Outlook.
    /// </summary>
    public class Recipients : IEnumerable
    {
        private readonly NameSpace session;
        private readonly List<Recipient> list = new List<Recipient>();

        internal Recipients(NameSpace session)
        {
            this.session = session;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public Recipient this[int Index]
        {
            get { return list[Index - 1]; }
        }

        /// <summary>
        /// Takes "Name&lt;address&gt;", a bare address, or a name that ResolveAll looks up.
        /// </summary>
        public Recipient Add(string Name)
        {
            string text = Name.Trim();
            Recipient recipient;
            int open = text.IndexOf('<');
            if (open >= 0 && text.EndsWith(">"))
            {
                recipient = new Recipient(text.Substring(0, open).Trim(), text.Substring(open + 1, text.Length - open - 2).Trim());
            }
            else if (text.Contains("@"))
            {
                recipient = new Recipient(text, text);
            }
            else
            {
                recipient = new Recipient(text, null);
            }
            list.Add(recipient);
            return recipient;
        }

        /// <summary>
        /// Gives each recipient without an address the first e-mail of the contact filed under
        /// its name; true when every recipient has an address.
        /// </summary>
        public bool ResolveAll()
        {
            bool all = true;
            foreach (Recipient recipient in list)
            {
                if (recipient.Address == null)
                {
                    foreach (object item in session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items)
                    {
                        ContactItem contact = item as ContactItem;
                        if (contact != null && (contact.FileAs == recipient.Name || contact.FullName == recipient.Name))
                        {
                            recipient.Address = contact.Email1Address;
                            break;
                        }
                    }
                }
                all = all && recipient.Address != null;
            }
            return all;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join("; ", list.ConvertAll(r => r.ToString()).ToArray());
        }
    }

    /// <summary>
    /// A plain inspector: the item's fields in a PropertyGrid, with Save (and Send for a mail),
    /// so that a new contact or group can be completed as in Outlook.
    /// </summary>
    internal class Inspector : Form
    {
        internal Inspector(OutlookItem item)
        {
            Text = item.Describe();
            Width = 420;
            Height = 480;
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = item;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            MailItem mail = item as MailItem;
            Button action = new Button();
            action.Name = mail != null ? "Send" : "Save";
            action.Text = action.Name;
            action.Click += delegate
            {
                if (mail != null)
                {
                    mail.Send();
                }
                else
                {
                    item.Save();
                }
                Close();
            };
            buttons.Controls.Add(action);
            Controls.Add(grid);
            Controls.Add(buttons);
        }
    }
}
