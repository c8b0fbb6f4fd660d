// Stand-in for Microsoft Outlook's object model (Outlook is the host and is not rebuilt here).
// An in-memory Outlook with only the members this project calls: one store with the Contacts,
// Deleted Items and Sent Mail folders, whose Items raise ItemAdd and ItemChange as Outlook does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;

// The stand-in's host fills the store with items whose EntryIDs stay the same at every start.
[assembly: InternalsVisibleTo("outlook")]

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olContactItem = 2, olDistributionListItem = 7 }

    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderSentMail = 5, olFolderContacts = 10 }

    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2 }

    public enum OlGender { olFemale = 0, olMale = 1, olUnspecified = 2 }

    public delegate void ItemsEvents_ItemAddEventHandler(object Item);

    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);

    public interface _Application
    {
        object CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
        NameSpace GetNamespace(string Type);
    }

    public class Application : _Application
    {
        private readonly Explorer explorer = new Explorer();

        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olContactItem:
                    return new ContactItem(explorer.Session);
                case OlItemType.olDistributionListItem:
                    return new DistListItem(explorer.Session);
                default:
                    return new MailItem(explorer.Session);
            }
        }

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        /// <summary>
        /// Any Type gives the one session in this stub; Outlook supports only "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type)
        {
            return explorer.Session;
        }
    }

    public interface _Explorer
    {
        CommandBars CommandBars { get; }
        NameSpace Session { get; }
    }

    public class Explorer : _Explorer
    {
        private readonly CommandBars commandBars = new CommandBars();
        private readonly NameSpace session = new NameSpace();

        public CommandBars CommandBars
        {
            get { return commandBars; }
        }

        public NameSpace Session
        {
            get { return session; }
        }
    }

    public class NameSpace
    {
        /// <summary>
        /// A new store ID at each start, unlike Outlook, whose StoreID stays with its store.
        /// </summary>
        private readonly string storeId = Guid.NewGuid().ToString("N").ToUpper();
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal NameSpace()
        {
            folders[OlDefaultFolders.olFolderContacts] = new MAPIFolder("Contacts", storeId);
            folders[OlDefaultFolders.olFolderDeletedItems] = new MAPIFolder("Deleted Items", storeId);
            folders[OlDefaultFolders.olFolderSentMail] = new MAPIFolder("Sent Items", storeId);
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Only these three folders exist; any other folder type throws KeyNotFoundException
            // here, where Outlook returns that default folder.
            return folders[FolderType];
        }

        /// <summary>
        /// Finds a saved item in any folder of the store; like Outlook, throws when there is none.
        /// </summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore)
        {
            if (EntryIDStore == null || EntryIDStore as string == storeId)
            {
                foreach (MAPIFolder folder in folders.Values)
                {
                    object item = folder.Find(EntryIDItem);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            throw new COMException("The operation failed. An object could not be found.");
        }
    }

    public class MAPIFolder
    {
        private readonly Items items = new Items();
        /// <summary>
        /// This stub's Folders has no Add, unlike Outlook's, which creates sub-folders.
        /// </summary>
        private readonly Folders folders = new Folders();

        internal MAPIFolder(string name, string storeId)
        {
            Name = name;
            StoreID = storeId;
        }

        public string Name { get; private set; }

        public string StoreID { get; private set; }

        public Items Items
        {
            get { return items; }
        }

        public Folders Folders
        {
            get { return folders; }
        }

        internal object Find(string entryId)
        {
            foreach (OutlookItem item in items.List)
            {
                if (item.EntryID == entryId)
                {
                    return item;
                }
            }
            for (int i = 1; i <= folders.Count; i++)
            {
                object item = folders[i].Find(entryId);
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Sub-folders, indexed from 1 as in Outlook.
    /// </summary>
    public class Folders
    {
        internal readonly List<MAPIFolder> List = new List<MAPIFolder>();

        public int Count
        {
            get { return List.Count; }
        }

        public MAPIFolder this[int Index]
        {
            get { return List[Index - 1]; }
        }
    }

    /// <summary>
    /// The items of a folder, indexed from 1 as in Outlook.
    /// </summary>
    public class Items : IEnumerable
    {
        internal readonly List<OutlookItem> List = new List<OutlookItem>();

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public event ItemsEvents_ItemChangeEventHandler ItemChange;

        public int Count
        {
            get { return List.Count; }
        }

        public object this[int Index]
        {
            get { return List[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToArray().GetEnumerator();
        }

        internal void Add(OutlookItem item)
        {
            List.Add(item);
            if (ItemAdd != null)
            {
                ItemAdd(item);
            }
        }

        internal void Change(OutlookItem item)
        {
            if (ItemChange != null)
            {
                ItemChange(item);
            }
        }
    }
}
