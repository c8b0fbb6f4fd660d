/*
 * Keeps an XML data file in step with the Outlook Contacts folder. The file holds a flat contact
 * list (LocalContactList), a flat group list (LocalDistributionList) and a tree of groups that
 * holds copies of contact and group nodes (DistributionList). The constructor hooks the Items
 * events of the Contacts, Deleted Items and Sent Mail folders, and the handlers edit the loaded
 * XmlDocument, set change flags, save it to oldataFilePath and raise OLDataContactChanged or
 * OLDataDistChanged when there is a subscriber. The root node fields stay null until InitialOLData
 * or InitialOlDataFromOriDatasource loads a document, so one of those calls has to come before any
 * handler work or list operation. The entity list properties parse the XML again only when their
 * flag is 1 or their list is empty, and each parse sets the flag back to 0. Contact counts for 14,
 * 30 and 90 days are taken from sent mails and stored in static dictionaries that all instances
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Office.Interop.Outlook;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// OL数据管理模块实现代码
    /// 监控所连接数据源查询监视器的监视数据通知内存数据刷新数据文件
    /// 输出经过优化的页面数据
    /// </summary>
    public class OLDataService : IOLDataService
    {
        // 操作Outlook应用类
        #region 字段区，本类所有成员对象的定义

        private IApplication application;               // 应用程序实例对象

        #region OLdata对象 XML对象及节点对象
        /// <summary>
        /// Set only by InitialOLData. Every later save, including those made by event handlers and
        /// the public list operations, writes to this path. InitialOlDataFromOriDatasource saves to
        /// its own path argument and leaves this field as it is.
        /// </summary>
        private string oldataFilePath;                  // xml文件路径
        /// <summary>
        /// Created empty in the constructor and filled by Load in InitialOLData or
        /// InitialOlDataFromOriDatasource. Each node field below points into this document, so
        /// reloading it means selecting those nodes again.
        /// </summary>
        private XmlDocument oldataFile;                 // 内存数据

        /// <summary>
        /// XML文件的Root节点
        /// </summary>
        private XmlNode oldataRoot;
        /// <summary>
        /// Contact节点
        /// </summary>
        private XmlNode contactRoot;
        /// <summary>
        /// DistributionList节点
        /// </summary>
        private XmlNode distlistRLRoot;
        /// <summary>
        /// LocalDistributionList节点
        /// </summary>
        private XmlNode distlistRoot;
        /// <summary>
        /// DefaultInitGroups节点
        /// </summary>
        private XmlNode defaultSetRoot;
        /// <summary>
        /// RecordRoot节点
        /// </summary>
        private XmlNode recordRoot;

        // 以下是outlook操作接口
        /// <summary>
        /// OutLook中联系人的文件夹
        /// </summary>
        private MAPIFolder folderContacts;
        /// <summary>
        /// OutLook中已删除文件夹
        /// </summary>
        private MAPIFolder folderDeleted;
        /// <summary>
        /// OutLook中已发送邮件文件夹
        /// </summary>
        private MAPIFolder folderMailSend;
        /// <summary>
        /// 监控outlook文件夹联系人项的搜索
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Items searchFolder;
        /// <summary>
        /// 监控outlook文件夹联系人项的删除
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Items removedFolder;
        /// <summary>
        /// 监控outlook文件夹联系人已发送邮件的操作
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Items sendmailFolder; 
        #endregion OLdata对象

        #region 数据界面所需数据容器
        /// <summary>
        /// 获取近期（30天）直接联系人的联系频率（地址簿）
        /// </summary>
        private static Dictionary<string, int> othertimeContactfreq = null;

        /// <summary>
        /// 获取分组名对应ID的Dictionary，用于分组初始化后更新数据源
        /// </summary>
        private static Dictionary<string, string> groupDic = null;

        /// <summary>
        /// 近期（14天）直接联系人的联系频率
        /// </summary>
        private static Dictionary<string, int> timeslot1Contactfreq = new Dictionary<string, int>();

        /// <summary>
        /// 近月（30天）直接联系人的联系频率
        /// </summary>
        private static Dictionary<string, int> timeslot2Contactfreq = new Dictionary<string, int>();

        /// <summary>
        /// 近期（90天）直接联系人的联系频率
        /// </summary>
        private static Dictionary<string, int> timeslot3Contactfreq = new Dictionary<string, int>();

        /// <summary>
        /// 90天内的已发送邮件列表
        /// </summary>
        private static List<_MailItem> sendMailsList = new List<_MailItem>();

        /// <summary>
        /// 获取outlook联系人项的列表
        /// </summary>
        private List<ContactItem> contactItemList;

        /// <summary>
        /// 获取outlook分组项的列表
        /// </summary>
        private List<DistListItem> distlistItemList;

        /// <summary>
        /// 获取原联系人项的实体列表
        /// </summary>
        private List<OLContact> contactItemEntitiesList;

        /// <summary>
        /// 获取原分组项的实体列表
        /// </summary>
        private List<OLDistribution> distlistItemEntitiesList;

        /// <summary>
        /// 获取新分组项的实体列表
        /// </summary>
        private List<OLDistribution> distlistRLEntitiesList;
        #endregion 数据界面所需数据容器

        // 操作联系人对象
        private int contactChangedFlat;                 // 联系人改变标识，1-数据源改变需更新实体类，0-数据源未改变无需更新实体类
        /// <summary>
        /// Each flag guards one cached entity list: contactChangedFlat guards
        /// ContactItemEntitiesList, groupChangedFlat guards DistlistItemEntitiesList (the flat
        /// LocalDistributionList), and distlistChangedFlat guards DistlistRLEntitiesList (the
        /// DistributionList tree). As int fields they start at 0, so the first read of each list is
        /// decided by its empty check.
        /// </summary>
        private int groupChangedFlat;                   // 分组改变标识，1-数据源改变需更新实体类，0-数据源未改变无需更新实体类

        // 操作原分组对象
        private int distlistChangedFlat;                // 分组改变标识，1-数据源改变需更新实体类，0-数据源未改变无需更新实体类

        #endregion 字段区

        #region 构造函数
        /// <summary>
        /// Takes the Contacts, Deleted Items and Sent Mail folders from the Outlook session and
        /// hooks their Items events. The customer file itself is read later, by InitialOLData.
        /// </summary>
        public OLDataService(IApplication application)
        {
            // The Outlook session is read straight away below, so the application instance must
            // already expose a running OutlookApplication.
            this.application = application;
            // The entity and item lists are created empty. Their properties fill them on first
            // read, because an empty list always forces a rebuild.
            this.oldataFile = new XmlDocument();
            this.contactItemList = new List<ContactItem>();
            this.distlistItemList = new List<DistListItem>();
            this.contactItemEntitiesList = new List<OLContact>();
            this.distlistItemEntitiesList = new List<OLDistribution>();
            this.distlistRLEntitiesList = new List<OLDistribution>();

            // The three default folders of the MAPI session are taken once. The contacts folder's
            // StoreID is used later to limit every EntryID lookup to that store.
            NameSpace session = application.OutlookApplication.GetNamespace("MAPI");
            this.folderContacts = session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            this.folderDeleted = session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            this.folderMailSend = session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);

            // The Items objects are kept in fields so that their event hooks stay alive.
            this.searchFolder = this.folderContacts.Items;
            // Outlook keeps contacts and distribution lists together in the Contacts folder.
            // ItemAdd and ItemChange therefore fire for both kinds, and the handlers tell them
            // apart by casting.
            this.searchFolder.ItemAdd += new ItemsEvents_ItemAddEventHandler(searchFolder_ItemAdd);
            this.searchFolder.ItemChange += new ItemsEvents_ItemChangeEventHandler(searchFolder_ItemChange);
            this.removedFolder = this.folderDeleted.Items;
            // In Outlook, deleting a contact or group moves it into Deleted Items. This ItemAdd is
            // therefore how deletions of either kind reach the data file.
            this.removedFolder.ItemAdd += new ItemsEvents_ItemAddEventHandler(removedFolder_ItemAdd);
            this.sendmailFolder = this.folderMailSend.Items;
            // A new item in Sent Mail raises the stored CHotnum count of every contact whose
            // address matches a recipient.
            this.sendmailFolder.ItemAdd += new ItemsEvents_ItemAddEventHandler(sendmailFolder_ItemAdd);

            // The group names and sent mails kept from an earlier session are this store's no longer.
            groupDic = null;
            // sendMailsList is static, so clearing it here also discards a list built by an
            // earlier instance.
            sendMailsList.Clear();
            // Walks Sent Mail and all its subfolders once. Mails sent afterwards reach only the
            // CHotnum counts through sendmailFolder_ItemAdd and are not added to this list.
            this.InitialSendMailList(this.folderMailSend);
        }
        #endregion 构造函数

        #region 属性区
        /// <summary>
        /// application.OutlookApplication的属性
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application GlobalOutlookApp
        {
            // AddContactToDistList uses this to create a throwaway mail whose Recipients
            // collection resolves addresses.
            get { return this.application.OutlookApplication; }
        }

        /// <summary>
        /// Outlook联系人的文件夹
        /// </summary>
        public MAPIFolder folderAllContacts
        {
            get { return this.folderContacts; }
        }

        /// <summary>
        /// 获取Outlook联系人项的列表
        /// </summary>
        public List<ContactItem> ContactItemList
        {
            // Scans the contacts folder again on every read, unlike CurrentOutlookContacts, which
            // reuses a non-empty cached list.
            get { return InitOutlookContacts(); }
        }

        /// <summary>
        /// 获取Outlook分组项的列表
        /// </summary>
        public List<DistListItem> DistlistItemList
        {
            // Scans the folder again on every read and also refreshes groupDic, which maps each
            // group name to its EntryID.
            get { return InitOutlookGroups(); }
        }

        /// <summary>
        /// 获取原联系人项的实体列表
        /// </summary>
        public List<OLContact> ContactItemEntitiesList
        {
            get
            {
                // Returns the cached list unless a change set the flag to 1 or the list is empty.
                // For example, after searchFolder_ItemAdd sets the flag, the next read parses
                // LocalContactList again and InitOutlookContactsEntities resets the flag to 0.
                // With no contacts in the file, every read parses again.
                if (contactChangedFlat == 1)
                {
                    return InitOutlookContactsEntities();
                }
                else
                {
                    if (contactItemEntitiesList.Count == 0)
                    {
                        return InitOutlookContactsEntities();
                    }
                    else
                    {
                        return contactItemEntitiesList;
                    }
                }              
            }
        }

        /// <summary>
        /// 获取原分组项的实体列表
        /// </summary>
        public List<OLDistribution> DistlistItemEntitiesList
        {
            get
            {
                // Same caching rule, over the flat LocalDistributionList. This list carries each
                // group's OrderIndex.
                if (groupChangedFlat == 1)
                {
                    return InitOutlookGroupsEntities();
                }
                else
                {
                    if (distlistItemEntitiesList.Count == 0)
                    {
                        return InitOutlookGroupsEntities();
                    }
                    else
                    {
                        return distlistItemEntitiesList;
                    }
                }                
            }
        }

        /// <summary>
        /// 获取新分组项的实体列表
        /// </summary>
        public List<OLDistribution> DistlistRLEntitiesList
        {
            get
            {
                // Same caching rule, over the DistributionList tree. Each top-level group comes
                // back with its nested contacts and subgroups.
                if (distlistChangedFlat == 1)
                {
                    return InitOutlookDistlistsEntities();
                }
                else
                {
                    if (distlistRLEntitiesList.Count == 0)
                    {
                        return InitOutlookDistlistsEntities();
                    }
                    else
                    {
                        return distlistRLEntitiesList;
                    }
                }
            }
        }
        #endregion 属性区

        #region  事件区
        /// <summary>
        /// 如果Outlook下的联系人项有变化(修改删除增加）触发这个事件
        /// </summary>
        public event OLDataContactChaging OLDataContactChanged;

        /// <summary>
        /// 如果Outlook下的分组项有变化(修改删除增加）触发这个事件
        /// </summary>
        public event OLDataContactChaging OLDataDistChanged;

        /// <summary>
        /// 事件：消息，通知查询器当前搜索数据再次发生了变化
        /// </summary>
        public event OLDataServiceAppMessage AppMessageEvent;


        #endregion 事件区

        #region 数据初始化及Outlook事件处理
        /// <summary>
        /// 加载数据文件，未初始化时导入Outlook数据
        /// </summary>
        /// <param name="oldataFilePath"></param>
        public void InitialOLData(string oldataFilePath)
        {
            // Load throws on a missing or malformed file, and nothing here catches it.
            this.oldataFilePath = oldataFilePath;
            this.oldataFile.Load(oldataFilePath);
            // SelectSingleNode returns null for a missing element, so the file must contain all
            // six sections for later walks to work.
            this.oldataRoot = this.oldataFile.SelectSingleNode("OutlookData");
            this.contactRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalContactList");
            this.distlistRLRoot = this.oldataFile.SelectSingleNode("OutlookData/DistributionList");
            this.distlistRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalDistributionList");
            this.defaultSetRoot = this.oldataFile.SelectSingleNode("OutlookData/DefaultInitGroups");
            this.recordRoot = this.oldataFile.SelectSingleNode("OutlookData/SettingRecord");

            // The root element must carry an Initialed attribute. "none" starts a full import from
            // Outlook, which sets it to "done". OLPluginDataInitialization puts it back to "none",
            // so the next call imports again.
            string initialed = this.oldataFile["OutlookData"].Attributes["Initialed"].Value;
            if (initialed == "none")
            {
                this.FirstTimeImportData();
            }
        }

        /// <summary>
        /// 从原数据源加载数据，与Outlook比较后保存到数据文件
        /// </summary>
        /// <param name="oldataSource"></param>
        /// <param name="oldataFilePath"></param>
        public void InitialOlDataFromOriDatasource(string oldataSource, string oldataFilePath)
        {
            // Only the four list roots are selected again after this load. defaultSetRoot and
            // recordRoot are not reassigned here.
            this.oldataFile.Load(oldataSource);
            this.oldataRoot = this.oldataFile.SelectSingleNode("OutlookData");
            this.contactRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalContactList");
            this.distlistRLRoot = this.oldataFile.SelectSingleNode("OutlookData/DistributionList");
            this.distlistRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalDistributionList");

            // Stale and deleted entries are first corrected or removed against Outlook. Only after
            // that are missing Outlook items inserted, so a freshly inserted item is never
            // compared again in the same pass. The Outlook item lists are read afresh for it, so
            // that items added to Outlook since they were last read are inserted too.
            this.contactItemList.Clear();
            this.distlistItemList.Clear();
            this.BizMasterCompareLocalOutlookDatas();
            this.LocalCompareBizMasterOutlookDatas();

            // All three flags are set so the next property reads parse the merged document instead
            // of returning lists built during the comparison.
            this.contactChangedFlat = 1;
            this.groupChangedFlat = 1;
            this.distlistChangedFlat = 1;
            // The Outlook item lists are cleared again, so the next CurrentOutlookContacts or
            // CurrentOutlookGroups call scans Outlook afresh.
            this.contactItemList.Clear();
            this.distlistItemList.Clear();

            // Saved to the path argument. The oldataFilePath field, used by later saves, is not
            // changed here.
            this.oldataFile.Save(oldataFilePath);
        }

        /// <summary>
        /// 以数据文件为准与Outlook比较，修改或删除数据文件中的联系人和分组
        /// </summary>
        private void BizMasterCompareLocalOutlookDatas()
        {
            // Setting the flags makes the first ContactItemEntitiesList and
            // DistlistItemEntitiesList reads below parse the file, which resets the flags to 0.
            // ModifyContactObject and the private delete helpers do not set them, so the lists
            // stay as first parsed for the whole loop. That keeps contactIds[i] and
            // ContactItemEntitiesList[i] pointing at the same contact.
            this.contactChangedFlat = 1;
            this.groupChangedFlat = 1;
            this.distlistChangedFlat = 1;

            string[] contactIds = this.GetContactEntryIDArray();
            for (int i = 0; i < contactIds.Length; i++)
            {
                ContactItem contact = this.ReturnContactItemByEntryID(contactIds[i]);
                if (contact != null)
                {
                    // The addresses are joined in the same way as InsertContactObject does it, so
                    // an unchanged contact compares equal. For example, Email1 "a@x" with Email3
                    // "c@x" gives "a@x; c@x", and only Email2 "b@x" gives "; b@x" in both places.
                    string email = string.Empty;
                    if (!string.IsNullOrEmpty(contact.Email1Address))
                    {
                        email = contact.Email1Address;
                    }
                    if (!string.IsNullOrEmpty(contact.Email2Address))
                    {
                        email = email + "; " + contact.Email2Address;
                    }
                    if (!string.IsNullOrEmpty(contact.Email3Address))
                    {
                        email = email + "; " + contact.Email3Address;
                    }

                    // A changed FileAs or address set rewrites every copy of the contact under
                    // oldataRoot, including copies inside the group tree. The CHotnum count is
                    // kept.
                    if (this.ContactItemEntitiesList[i].CName != contact.FileAs || this.ContactItemEntitiesList[i].CEmail != email)
                    {
                        this.ModifyContactObject(contact, this.oldataRoot);
                    }
                }
                else
                {
                    // A null result covers an EntryID that no longer exists, an item that is not a
                    // contact, and a lookup that threw. In each case every Contact node with that
                    // EntryID is removed from the file.
                    this.DeleteContactObject(contactIds[i], this.oldataRoot);
                }
            }

            string[] distlistIds = this.GetDistlistEntryIDArray();
            for (int j = 0; j < distlistIds.Length; j++)
            {
                DistListItem distlist = this.ReturnDistListItemByEntryID(distlistIds[j]);
                if (distlist != null)
                {
                    // Only the name is compared. A rename is written to the flat list and to every
                    // copy in the tree.
                    if (this.DistlistItemEntitiesList[j].DistName != distlist.DLName)
                    {
                        this.ModifyDistlistObject(distlist, this.oldataRoot);
                    }
                }
                else
                {
                    // Removes the group from the flat list and from every place in the tree.
                    // Unlike removedFolder_ItemAdd, this does not renumber the OrderIndex values
                    // of the remaining groups.
                    this.DeleteDistlistObject(distlistIds[j], this.oldataRoot);
                }
            }
        }

        /// <summary>
        /// 以Outlook为准与数据文件比较，插入数据文件中没有的联系人和分组
        /// </summary>
        private void LocalCompareBizMasterOutlookDatas()
        {
            // The caller cleared both Outlook lists, so the calls below scan Outlook once.
            // GetOLContactItemEntryIDArray and CurrentOutlookContacts then return arrays built
            // from the same list, so index i names the same contact in both.
            this.contactChangedFlat = 1;
            this.groupChangedFlat = 1;

            string[] contactIds = this.GetOLContactItemEntryIDArray();
            List<ContactItem> contacts = this.CurrentOutlookContacts();
            for (int i = 0; i < contactIds.Length; i++)
            {
                // A substring test on the concatenated text of LocalContactList. An EntryID found
                // anywhere in that text counts as already stored, and only contacts not found are
                // inserted.
                if (!this.contactRoot.InnerText.Contains(contactIds[i]))
                {
                    this.InsertContactObject(contacts[i]);
                }
            }

            string[] distlistIds = this.GetOLDistlistItemEntryIDArray();
            List<DistListItem> distlists = this.CurrentOutlookGroups();
            for (int j = 0; j < distlistIds.Length; j++)
            {
                // The same kind of substring test, on the flat group list's markup, where each
                // EntryID is an attribute. InsertDistListObject adds the missing group to both the
                // flat list and the top level of the tree.
                if (!this.distlistRoot.OuterXml.Contains(distlistIds[j]))
                {
                    this.InsertDistListObject(distlists[j]);
                }
            }
        }

        /// <summary>
        /// 收集文件夹及其子文件夹中90天内的已发送邮件
        /// </summary>
        /// <param name="folder"></param>
        private void InitialSendMailList(MAPIFolder folder)
        {
            // Age is measured from LastModificationTime, not the send time. TimeSpan.Days
            // truncates, so a mail 90 days and 23 hours old counts as 90 and is kept, and one 91
            // days old is skipped.
            foreach (object item in folder.Items)
            {
                if (item is _MailItem)
                {
                    int days = (DateTime.Now - (item as _MailItem).LastModificationTime).Days;
                    if (days <= 90)
                    {
                        sendMailsList.Add(item as _MailItem);
                    }
                }
            }
            // Outlook folder collections are 1-based. The recursion reaches subfolders at any
            // depth.
            for (int j = 1; j <= folder.Folders.Count; j++)
            {
                InitialSendMailList(folder.Folders[j]);
            }
        }

        /// <summary>
        /// 已删除文件夹中添加项时，从数据文件中删除对应的联系人或分组
        /// </summary>
        /// <param name="Item"></param>
        private void removedFolder_ItemAdd(object Item)
        {
            // Contacts and groups both end up in Deleted Items, so the item type decides the
            // branch. Other item types leave the file untouched.
            ContactItem contact = Item as ContactItem;
            if (contact != null)
            {
                // Removes every Contact node with this EntryID, from LocalContactList and from all
                // groups in the tree.
                this.DeleteContactObject(contact.EntryID, this.oldataRoot);
                this.contactChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataContactChanged != null)
                {
                    this.OLDataContactChanged(contact.EntryID, Opptype.ol_del);
                    return;
                }
            }
            else
            {
                DistListItem distlist = Item as DistListItem;
                if (distlist == null)
                {
                    return;
                }

                // The entity is read before deletion because its OrderIndex is needed afterwards
                // to close the gap in the numbering.
                OLDistribution olDist = this.ReturnOLDistributionByEntryID(distlist.EntryID);
                // A group that the file does not hold, such as one saved while the add-in was
                // not running, leaves the file and the views as they are.
                if (olDist == null)
                {
                    return;
                }
                this.DeleteDistlistObject(distlist.EntryID, this.oldataRoot);
                // Every remaining group with a larger OrderIndex moves down by one. For example,
                // deleting index 4 from groups 1 to 6 turns 5 into 4 and 6 into 5, in the flat
                // list and in the tree copies.
                this.ResetGroupOrderIndexWhenDelt(olDist.DistEntryID, olDist.OrderIndex);
                this.groupChangedFlat = 1;
                this.distlistChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataDistChanged != null)
                {
                    this.OLDataDistChanged(distlist.EntryID, Opptype.ol_del);
                }
            }
        }

        /// <summary>
        /// 联系人文件夹中的项被修改时，更新数据文件
        /// </summary>
        /// <param name="Item"></param>
        private void searchFolder_ItemChange(object Item)
        {
            // ItemChange fires for both kinds of item in the Contacts folder. Anything that is not
            // a ContactItem is handled here as a DistListItem.
            ContactItem contact = Item as ContactItem;
            if (contact != null)
            {
                // Rewrites name and addresses in every copy of the contact under oldataRoot. The
                // CHotnum count is kept.
                this.ModifyContactObject(contact, this.oldataRoot);
                this.contactChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataContactChanged != null)
                {
                    this.OLDataContactChanged(contact.EntryID, Opptype.ol_edit);
                    return;
                }
            }
            else
            {
                // Renames every Distribution node with this EntryID, in the flat list and at any
                // depth in the tree.
                this.ModifyDistlistObject(Item as DistListItem, this.oldataRoot);
                this.groupChangedFlat = 1;
                this.distlistChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataDistChanged != null)
                {
                    this.OLDataDistChanged((Item as DistListItem).EntryID, Opptype.ol_edit);
                }
            }
        }

        /// <summary>
        /// 联系人文件夹中添加项时，插入数据文件
        /// </summary>
        /// <param name="Item"></param>
        private void searchFolder_ItemAdd(object Item)
        {
            ContactItem contact = Item as ContactItem;
            if (contact != null)
            {
                // The contact goes only into LocalContactList, with CHotnum 0. Groups get copies
                // of it later through AddContactObjToDistListObj.
                this.InsertContactObject(contact);
                this.contactChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataContactChanged != null)
                {
                    this.OLDataContactChanged(contact.EntryID, Opptype.ol_add);
                    return;
                }
            }
            else
            {
                // InsertDistListObject places the group in both the flat list and at the top of
                // the tree and chooses its OrderIndex, so both flags are set.
                this.InsertDistListObject(Item as DistListItem);
                this.groupChangedFlat = 1;
                this.distlistChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
                if (this.OLDataDistChanged != null)
                {
                    this.OLDataDistChanged((Item as DistListItem).EntryID, Opptype.ol_add);
                }
            }
        }

        /// <summary>
        /// 已发送邮件文件夹中添加邮件时，增加收件人的联系次数
        /// </summary>
        /// <param name="Item"></param>
        private void sendmailFolder_ItemAdd(object Item)
        {
            // Only MailItem counts. Meeting requests and other item types added to Sent Mail are
            // ignored.
            MailItem mail = Item as MailItem;
            if (mail == null)
            {
                return;
            }

            Recipients recipients = mail.Recipients;
            bool isAdd = false;
            for (int i = 1; i <= recipients.Count; i++)
            {
                // Recipients are 1-based. Each address is lowercased to match the lowercased
                // stored e-mails in ModifyContactRate.
                if (!string.IsNullOrEmpty(recipients[i].Address))
                {
                    // isAdd becomes true if any recipient matched any contact. For example, a mail
                    // to two stored contacts raises each CHotnum by 1 and leads to a single save.
                    this.ModifyContactRate(recipients[i].Address.ToLower(), this.oldataRoot, ref isAdd);
                }
            }

            // No save happens when no stored contact matched. No change event is raised in either
            // case.
            if (isAdd)
            {
                this.contactChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);
            }
        }
        #endregion 数据初始化及Outlook事件处理

        #region IOLDataService成员
        /// <summary>
        /// 通过联系人的EntryId返回该联系人项
        /// </summary>
        /// <param name="EntryId"></param>
        public ContactItem ReturnContactItemByEntryID(string EntryId)
        {
            // A null or empty EntryID returns null without touching Outlook.
            if (string.IsNullOrEmpty(EntryId))
            {
                return null;
            }

            try
            {
                // The lookup is limited to the contacts folder's store. Any COM failure, such as
                // an EntryID that no longer exists, is turned into a null result. The session is
                // taken as the constructor takes it: Outlook has no active explorer while its
                // main window is closed, and every item would then read as gone.
                object OutlookItem = this.application.OutlookApplication.GetNamespace("MAPI").GetItemFromID(EntryId, this.folderContacts.StoreID);
                if (OutlookItem == null) return null;
                if (OutlookItem is ContactItem) return OutlookItem as ContactItem;
                else return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 通过分组项的EntryId返回该分组项
        /// </summary>
        /// <param name="EntryId"></param>
        public DistListItem ReturnDistListItemByEntryID(string EntryId)
        {
            if (string.IsNullOrEmpty(EntryId))
            {
                return null;
            }

            try
            {
                // Uses the same store-limited lookup as ReturnContactItemByEntryID. A contact, or
                // any other non-group item, found under this EntryID also gives null.
                object OutlookItem = this.application.OutlookApplication.GetNamespace("MAPI").GetItemFromID(EntryId, this.folderContacts.StoreID);
                if (OutlookItem is DistListItem) return OutlookItem as DistListItem;
                else return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

      /// <summary>
        /// 返回具体联系人实体类
      /// </summary>
      /// <param name="EntryId"></param>
      /// <returns></returns>
        public OLContact ReturnOLContactItemByEntryID(string EntryId)
        {            
            // Searches the cached entity list, which the property may parse again first. The first
            // contact with an equal CEntryID is returned, or null if none matches.
            if (string.IsNullOrEmpty(EntryId))
            {
                return null;
            }

            foreach (OLContact Item in this.ContactItemEntitiesList)
            {
                if (Item.CEntryID == EntryId)
                {
                    return Item;
                }
            }

            return null;
        }

        /// <summary>
        /// 返回具体分组实体（老版本的分组项实体）
        /// </summary>
        /// <param name="EntryId"></param>
        /// <returns></returns>
        public OLDistribution ReturnOLDistributionByEntryID(string EntryId)
        {
            if (string.IsNullOrEmpty(EntryId))
            {
                return null;
            }

            // Searches the flat group list, whose entities carry the OrderIndex values that
            // removedFolder_ItemAdd needs.
            foreach (OLDistribution Item in this.DistlistItemEntitiesList)
            {
                if (Item.DistEntryID == EntryId)
                {
                    return Item;
                }
            }

            return null;
        }

        /// <summary>
        /// 把3个根节点的子节点全部删掉，并修改Initialed属性为none
        /// </summary>
        /// <returns></returns>
        public bool OLPluginDataInitialization()
        {
            try
            {
                // XmlNode.RemoveAll removes the children and also the attributes of these three
                // elements. DefaultInitGroups and SettingRecord are left as they are.
                this.contactRoot.RemoveAll();
                this.distlistRLRoot.RemoveAll();
                this.distlistRoot.RemoveAll();
                // With Initialed set back to "none", the next InitialOLData call runs the full
                // import again.
                this.oldataFile["OutlookData"].Attributes["Initialed"].Value = "none";
                this.oldataFile.Save(this.oldataFilePath);

                return true;
            }
            catch (System.Exception)
            {
                // Any failure, including a document that was never loaded, gives false. Changes
                // made before the failure stay in memory unsaved.
                return false;
            }
        }

        /// <summary>
        /// 获取近期（14天）直接联系人的联系频率详细数据记录
        /// </summary>
        public Dictionary<string, int> Timeslot1Contactfreq
        {
            get { return timeslot1Contactfreq; }
        }

        /// <summary>
        /// 获取近月（30天）直接联系人的联系频率详细数据记录
        /// </summary>
        public Dictionary<string, int> Timeslot2Contactfreq
        {
            get { return timeslot2Contactfreq; }
        }

        /// <summary>
        /// 获取近期（至今90天）直接联系人的联系频率详细数据记录
        /// </summary>
        public Dictionary<string, int> Timeslot3Contactfreq
        {
            get { return timeslot3Contactfreq; }
        }

        /// <summary>
        /// 获取10,30,60分组ID
        /// </summary>
        /// <returns></returns>
        public List<string> Get10_30_60GroupIds()
        {
            List<string> groupIds = new List<string>();
            // Returns the strValue attribute of every SettingRecord child, in document order. The
            // values are EntryIDs that ChangeSettingRecordValue writes when the 10, 30 and 60
            // groups are set up.
            foreach (XmlNode recordNode in recordRoot)
            {
                groupIds.Add(recordNode.Attributes["strValue"].Value);
            }

            return groupIds;
        }

        /// <summary>
        /// 初始化所有联系人的3个统计时间段（14,30,90）的联系频率
        /// </summary>
        public void InitialPeriodContactFrequencyByContact(List<string> conIds)
        {
            for (int i = 0; i < conIds.Count; i++)
			{
                // Passing true counts from the sendMailsList snapshot taken in the constructor
                // instead of scanning Outlook once per contact.
                AddContactFrequencyToPeriod(conIds[i], true);
			}
        }

        /// <summary>
        /// 添加联系人频率到周期中(刷新界面的地址簿)
        /// </summary>
        public void AddContactFrequencyToPeriod(string conid, bool isInitial)
        {
            int timeslot1Count = 0;
            int timeslot2Count = 0;
            int timeslot3Count = 0;
            // The initial path reads the cached mail list. The other path walks Sent Mail and its
            // subfolders live, so it sees mails sent after start-up.
            if (isInitial)
            {
                GetFrequencyNumFromSendmailList(conid, ref timeslot1Count, ref timeslot2Count, ref timeslot3Count);
            }
            else
            {
                GetFrequencyNumByContact(folderMailSend, conid, ref timeslot1Count, ref timeslot2Count, ref timeslot3Count);
            }
            // An existing key is kept and the newly counted value is discarded. To refresh a
            // contact's counts, call RemoveContactFrequencyFromPeriod first. The dictionaries are
            // static, so the counts are shared across instances.
            if (!Timeslot1Contactfreq.ContainsKey(conid))
            {
                Timeslot1Contactfreq.Add(conid, timeslot1Count);
            }
            if (!Timeslot2Contactfreq.ContainsKey(conid))
            {
                Timeslot2Contactfreq.Add(conid, timeslot2Count);
            }
            if (!Timeslot3Contactfreq.ContainsKey(conid))
            {
                Timeslot3Contactfreq.Add(conid, timeslot3Count);
            }
        }

        /// <summary>
        /// 从已发送邮件列表中获取某个联系人的14,30,90联系频率
        /// </summary>
        /// <param name="conid"></param>
        /// <param name="timeslot1Count"></param>
        /// <param name="timeslot2Count"></param>
        /// <param name="timeslot3Count"></param>
        private void GetFrequencyNumFromSendmailList(string conid, ref int timeslot1Count, ref int timeslot2Count, ref int timeslot3Count)
        {
            foreach (_MailItem mail in sendMailsList)
            {
                // The windows are nested, so one match can add to several counters. A mail 10 days
                // old adds to all three, one 20 days old adds to timeslot2Count and timeslot3Count,
                // and one 60 days old adds only to timeslot3Count.
                int days = (DateTime.Now - mail.LastModificationTime).Days;
                // The contact is looked up again for every mail. If it is not in the file, the
                // method returns before counting anything and all three counts stay as passed in.
                OLContact olitem = this.ReturnOLContactItemByEntryID(conid);
                if (olitem == null)
                {
                    return;
                }

                string address = olitem.CEmail;
                // CEmail holds addresses joined by "; ". Splitting on ';' and trimming turns "a@x;
                // b@x" into "a@x" and "b@x".
                string[] AllEmails = address.Split(new char[] { ';' });
                foreach (Recipient recp in mail.Recipients)
                {
                    for (int i = 0; i < AllEmails.Length; i++ )
                    {
                        // An exact, case-sensitive comparison, unlike ModifyContactRate, which
                        // lowercases both sides. A mail sent to two of the contact's own addresses
                        // adds two to each window it falls in.
                        if (recp.Address == AllEmails[i].Trim())
                        {
                            if (days <= 14)
                            {
                                timeslot1Count++;
                            }
                            if (days <= 30)
                            {
                                timeslot2Count++;
                            }
                            if (days <= 90)
                            {
                                timeslot3Count++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 从Oulook中取某个联系人的14,30,90联系频率
        /// </summary>
        /// <param name="conid"></param>
        /// <param name="timeslot1Count"></param>
        /// <param name="timeslot2Count"></param>
        /// <param name="timeslot3Count"></param>
        private void GetFrequencyNumByContact(MAPIFolder folder, string conid, ref int timeslot1Count, ref int timeslot2Count, ref int timeslot3Count)
        {
            foreach (object item in folder.Items)
            {
                // 只统计邮件项
                if (item is _MailItem)
                {
                    // Age is taken from LastModificationTime, and the three windows are nested as
                    // in GetFrequencyNumFromSendmailList.
                    int days = (DateTime.Now - (item as _MailItem).LastModificationTime).Days;
                    OLContact olitem = this.ReturnOLContactItemByEntryID(conid);
                    if (olitem == null)
                    {
                        // A contact missing from the file ends the walk at the first mail found,
                        // before any subfolder is visited.
                        return;
                    }

                    string address = olitem.CEmail;
                    string[] AllEmails = address.Split(new char[] { ';' });
                    foreach (Recipient recp in (item as _MailItem).Recipients)
                    {
                        for (int i = 0; i < AllEmails.Length; i++)
                        {
                            if (recp.Address == AllEmails[i].Trim())
                            {
                                if (days <= 14)
                                {
                                    timeslot1Count++;
                                }
                                if (days <= 30)
                                {
                                    timeslot2Count++;
                                }
                                if (days <= 90)
                                {
                                    timeslot3Count++;
                                }
                            }
                        }
                    }

                }
            }
            // Counts from subfolders at any depth are added to the same ref counters.
            for (int j = 1; j <= folder.Folders.Count; j++)
            {
                GetFrequencyNumByContact(folder.Folders[j], conid, ref timeslot1Count, ref timeslot2Count, ref timeslot3Count);
            }
        }

        /// <summary>
        /// 根据contactID删除该联系人的3个频率统计字段null值
        /// </summary>
        /// <param name="conid"></param>
        public void RemoveContactFrequencyFromPeriod(string conid)
        {
            // Keys that are missing are ignored, so calling this for an unknown contact does
            // nothing.
            if (Timeslot1Contactfreq.ContainsKey(conid))
            {
                Timeslot1Contactfreq.Remove(conid);
            }
            if (Timeslot2Contactfreq.ContainsKey(conid))
            {
                Timeslot2Contactfreq.Remove(conid);
            }
            if (Timeslot3Contactfreq.ContainsKey(conid))
            {
                Timeslot3Contactfreq.Remove(conid);
            }
        }

        #endregion IOLDataService成员

        #region 公共方法区
        /// <summary>
        /// 返回当前联系人EntryID的Array
        /// </summary>
        /// <returns></returns>
        private string[] GetOLContactItemEntryIDArray()
        {
            // Uses the cached Outlook list, scanning Outlook only when that list is empty. The
            // array order matches the list order, so callers can index both together.
            List<ContactItem> contactss = this.CurrentOutlookContacts();
            string[] EntryArray = new string[contactss.Count];

            for (int i = 0; i < contactss.Count; i++)
            {
                EntryArray.SetValue(contactss[i].EntryID, i);
            }

            return EntryArray;
        }

        /// <summary>
        /// 返回当前分组EntryID的Array
        /// </summary>
        /// <returns></returns>
        private string[] GetOLDistlistItemEntryIDArray()
        {
            List<DistListItem> groups = this.CurrentOutlookGroups();
            string[] EntryArray = new string[groups.Count];

            for (int i = 0; i < groups.Count; i++)
            {
                EntryArray.SetValue(groups[i].EntryID, i);
            }

            return EntryArray;
        }

        /// <summary>
        /// 调用OLContact值填充数组
        /// </summary>
        /// <returns></returns>
        private string[] GetContactEntryIDArray()
        {
            // Reads the entity property on every pass. Once the first read has parsed the file and
            // reset the flag, the later reads return the same cached list.
            string[] EntryArray = new string[this.ContactItemEntitiesList.Count];
            for (int i = 0; i < this.ContactItemEntitiesList.Count; i++)
            {
                EntryArray[i] = this.ContactItemEntitiesList[i].CEntryID;
            }

            return EntryArray;
        }

        /// <summary>
        /// 调用OLDistribution值填充数组
        /// </summary>
        /// <returns></returns>
        private string[] GetDistlistEntryIDArray()
        {
            string[] EntryArray = new string[this.DistlistItemEntitiesList.Count];
            for (int i = 0; i < this.DistlistItemEntitiesList.Count; i++)
            {
                EntryArray[i] = this.DistlistItemEntitiesList[i].DistEntryID;
            }

            return EntryArray;
        }

        /// <summary>
        /// 填充联系人项实体数据列表
        /// </summary>
        /// <returns></returns>
        private List<OLContact> InitOutlookContactsEntities()
        {
            // 每次进去要清空实体容器，保证实体类数据及时更新
            this.contactItemEntitiesList.Clear();

            // The root is selected again because InitialOlDataFromOriDatasource may have loaded a
            // different document since the field was set.
            this.contactRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalContactList");

            foreach (XmlNode XmlContact in this.contactRoot)
            {
                // The children are read by position: CName, CEmail, CEntryID, CHotnum, the order
                // InsertContactObject writes. CHotnum goes through Convert.ToInt16, so a stored
                // count above 32767 throws OverflowException and non-numeric text throws
                // FormatException.
                this.contactItemEntitiesList.Add(new OLContact
                {
                    CName = XmlContact.ChildNodes[0].InnerText,
                    CEmail = XmlContact.ChildNodes[1].InnerText,
                    CEntryID = XmlContact.ChildNodes[2].InnerText,
                    CHotnum = Convert.ToInt16(XmlContact.ChildNodes[3].InnerText)
                });
            }
            // Resetting the flag lets the property return this list until a change sets the flag
            // again.
            this.contactChangedFlat = 0;

            return this.contactItemEntitiesList;
        }

        /// <summary>
        /// 初始化原分组表实体
        /// </summary>
        /// <returns></returns>
        private List<OLDistribution> InitOutlookGroupsEntities()
        {
            // 每次进去要清空实体容器，保证实体类数据及时更新
            this.distlistItemEntitiesList.Clear();

            this.distlistRoot = this.oldataFile.SelectSingleNode("OutlookData/LocalDistributionList");

            // Each flat Distribution needs Name, EntryID and OrderIndex attributes. A missing one
            // makes the lookup return null and the .Value read throw. The Hotnum attribute is not
            // read.
            foreach (XmlNode XmlDistist in this.distlistRoot.ChildNodes)
            {
                this.distlistItemEntitiesList.Add(new OLDistribution
                {
                    DistName = XmlDistist.Attributes["Name"].Value,
                    DistEntryID = XmlDistist.Attributes["EntryID"].Value,
                    OrderIndex = Convert.ToInt16(XmlDistist.Attributes["OrderIndex"].Value)
                });
            }
            this.groupChangedFlat = 0;

            return this.distlistItemEntitiesList;            
        }

        /// <summary>
        /// 初始化新分组表实体
        /// </summary>
        /// <returns></returns>
        private List<OLDistribution> InitOutlookDistlistsEntities()
        {
            // 每次进去要清空实体容器，保证实体类数据及时更新
            this.distlistRLEntitiesList.Clear();

            this.distlistRLRoot = this.oldataFile.SelectSingleNode("OutlookData/DistributionList");

            // Only top-level children become entries. Their nested groups and contacts are
            // attached by OrganizationDistributionList.
            foreach (XmlNode XmlDistist in this.distlistRLRoot)
            {
                OLDistribution distlist = new OLDistribution
                {
                    DistName = XmlDistist.Attributes["Name"].Value,
                    DistEntryID = XmlDistist.Attributes["EntryID"].Value,
                    OrderIndex = Convert.ToInt16(XmlDistist.Attributes["OrderIndex"].Value)
                };

                // Fills the new entity with the member contacts and subgroups found under this
                // node.
                OrganizationDistributionList(distlist, XmlDistist);

                this.distlistRLEntitiesList.Add(distlist);
            }
            this.distlistChangedFlat = 0;

            return this.distlistRLEntitiesList;
        }

        /// <summary>
        /// 组织分组列表
        /// 注：公用代码
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="fartherNode"></param>
        private void OrganizationDistributionList(OLDistribution fartherDist, XmlNode fartherNode)
        {
            if (fartherNode.HasChildNodes)
            {
                foreach (XmlNode childNode in fartherNode)
                {
                    // Contact children are read by position, as in InitOutlookContactsEntities.
                    // Child elements with other names are ignored.
                    if (childNode.Name == "Contact")
                    {
                        OLContact contact = new OLContact
                        {
                            CName = childNode.ChildNodes[0].InnerText,
                            CEmail = childNode.ChildNodes[1].InnerText,
                            CEntryID = childNode.ChildNodes[2].InnerText,
                            CHotnum = Convert.ToInt16(childNode.ChildNodes[3].InnerText)
                        };
                        fartherDist.AddContactMember(contact);
                    }
                    else if (childNode.Name == "Distribution")
                    {
                        // Nested groups get only Name and EntryID, so their OrderIndex stays at
                        // the property's default. The recursion follows nesting to any depth.
                        OLDistribution subDist = new OLDistribution
                        {
                            DistName = childNode.Attributes["Name"].Value,
                            DistEntryID = childNode.Attributes["EntryID"].Value,
                        };
                        OrganizationDistributionList(subDist, childNode);
                        fartherDist.AddSubDistlist(subDist);
                    }
                }
            }
        }

        /// <summary>
        /// 对新分组表添加联系人对象（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="contactMember"></param>
        /// <returns></returns>
        public bool AddContactObjToDistListObj(OLDistribution fartherDist, OLContact contactMember)
        {
            // A deep copy of the contact's LocalContactList node. It is null when the contact is
            // not stored there.
            XmlNode contactNode = GetContactNodeByEntity(contactMember.CEntryID);
            bool addSuced = false;
            // Walks the tree from its root, looking for groups whose EntryID equals the target's.
            IterationAddContactToDistlist(fartherDist, contactNode, this.distlistRLRoot, contactMember.CEntryID, ref addSuced);

            // The flag is set and the file saved even when nothing was added.
            this.distlistChangedFlat = 1;
            this.oldataFile.Save(this.oldataFilePath);

            if (addSuced)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 将联系人添加到分组中迭代方法
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="contactNode"></param>
        /// <param name="xnDist"></param>
        /// <param name="rmvSuced"></param>
        private void IterationAddContactToDistlist(OLDistribution fartherDist, XmlNode contactNode, XmlNode xnDist, string conEntryId, ref bool addSuced)
        {
            // Each top-level or nested Distribution is checked. A matching group gets a copy of
            // the contact appended unless a Contact with the same CEntryID is already a direct
            // child. Groups that do not match are searched recursively.
            if (xnDist.HasChildNodes)
            {
                foreach (XmlNode childNode in xnDist)
                {
                    if (childNode.Name == "Distribution")
                    {
                        // A fresh clone is taken before each group is checked, so every append
                        // inserts a separate node. One XmlNode cannot sit under two parents.
                        contactNode = GetContactNodeByEntity(conEntryId);
                        if (childNode.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                        {
                            int i = 0;
                            foreach (XmlNode node in childNode)
                            {
                                if (node.Name == "Contact" && node.ChildNodes[2].InnerText == contactNode.ChildNodes[2].InnerText)
                                {
                                    i = 1;
                                }
                            }

                            // i stays 0 when no direct Contact child carries the same EntryID. The
                            // same target group can appear more than once in the tree, and
                            // addSuced keeps the result of the last match visited.
                            if (i == 0)
                            {
                                childNode.AppendChild(contactNode);
                                addSuced = true;
                            }
                            else
                            {
                                addSuced = false;
                            }
                        }
                        else
                        {
                            IterationAddContactToDistlist(fartherDist, contactNode, childNode, conEntryId, ref addSuced);
                        }
                    }
                }
            }
            else
            {
                if (xnDist.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                {
                    xnDist.AppendChild(contactNode);
                }
            }
        }

        /// <summary>
        /// 从新分组表中删除联系人对象（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="contactMember"></param>
        /// <returns></returns>
        public bool RemoveContactObjFromDistListObj(OLDistribution fartherDist, OLContact contactMember)
        {
            try
            {
                // Removes Contact nodes with this EntryID whose parent group has the given
                // EntryID, at any depth. The method returns true unless something throws,
                // including when nothing was removed.
                DeleteContactObjectFromDistlistObject(fartherDist.DistEntryID, contactMember.CEntryID, distlistRLRoot);
                this.distlistChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 对新分组表添加子分组对象（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="subDist"></param>
        /// <returns></returns>
        public bool AddDistListToDistListObj(OLDistribution fartherDist, OLDistribution subDist)
        {
            // A group cannot be added to itself.
            if (fartherDist.DistEntryID == subDist.DistEntryID)
            {
                return false;
            }

            // A deep copy of the group's top-level tree node, carrying its whole subtree of
            // contacts and subgroups.
            XmlNode xnDistRL = GetDistlistRLCloneNodeByEntity(subDist.DistEntryID);
            // CheckIfDistNodeConflict returns true when the add may go ahead. For example, if A
            // already holds B, adding A into B is refused because A's copied subtree contains B's
            // EntryID, which would nest B inside itself.
            if (CheckIfDistNodeConflict(xnDistRL, fartherDist))
            {
                bool addSuced = false;
                IterationAddDistlistToDistlist(fartherDist, xnDistRL, this.distlistRLRoot, subDist.DistEntryID, ref addSuced);

                // The flag is set and the file saved whenever the conflict check passes, even if
                // no matching target was found.
                this.distlistChangedFlat = 1;
                this.oldataFile.Save(this.oldataFilePath);

                if (addSuced)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 检查目的节点是否子节点中包含在源节点中
        /// </summary>
        /// <param name="xnDistRL"></param>
        /// <param name="desDist"></param>
        /// <returns></returns>
        private bool CheckIfDistNodeConflict(XmlNode xnDistRL, OLDistribution desDist)
        {
            // A substring test for the target's EntryID anywhere in the copied subtree's markup. A
            // childless group cannot contain the target, so it is always allowed.
            if (xnDistRL.HasChildNodes)
            {
                return !(xnDistRL.InnerXml.Contains(desDist.DistEntryID));
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 将分组添加到分组中迭代方法
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="xnDistRL"></param>
        /// <param name="xnDist"></param>
        /// <param name="distEntryId"></param>
        /// <param name="addSuced"></param>
        private void IterationAddDistlistToDistlist(OLDistribution fartherDist, XmlNode xnDistRL, XmlNode xnDist, string distEntryId, ref bool addSuced)
        {
            if (xnDist.HasChildNodes)
            {
                foreach (XmlNode childNode in xnDist)
                {
                    if (childNode.Name == "Distribution")
                    {
                        // A fresh clone is taken before each group is checked, for the same reason
                        // as in IterationAddContactToDistlist.
                        xnDistRL = GetDistlistRLCloneNodeByEntity(distEntryId);
                        if (childNode.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                        {
                            int i = 0;
                            foreach (XmlNode node in childNode)
                            {
                                // A duplicate is a direct Distribution child with the same
                                // EntryID. Deeper nesting of the same group is not checked here.
                                if (node.Name == "Distribution" && node.Attributes["EntryID"].Value == xnDistRL.Attributes["EntryID"].Value)
                                {
                                    i = 1;
                                }
                            }

                            if (i == 0)
                            {
                                childNode.AppendChild(xnDistRL);
                                addSuced = true;
                            }
                            else
                            {
                                addSuced = false;
                            }
                        }
                        else
                        {
                            IterationAddDistlistToDistlist(fartherDist, xnDistRL, childNode, distEntryId, ref addSuced);
                        }
                    }
                }
            }
            else
            {
                if (xnDist.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                {
                    xnDist.AppendChild(xnDistRL);
                }
            }
        }

        /// <summary>
        /// 从新分组表中删除子分组对象（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="subDist"></param>
        /// <returns></returns>
        public bool RemoveDistListFromDistListObj(OLDistribution fartherDist, OLDistribution subDist)
        {
            // The clone serves only to carry the subgroup's EntryID into the walk. A subgroup that
            // is not a top-level tree node gives null here.
            XmlNode xnDistRL = GetDistlistRLCloneNodeByEntity(subDist.DistEntryID);
            bool rmvSuced = false;
            IterationRemoveDistlistFromDistlist(fartherDist, xnDistRL, this.distlistRLRoot, subDist.DistEntryID, ref rmvSuced);

            this.distlistChangedFlat = 1;
            this.oldataFile.Save(this.oldataFilePath);

            // The result is that of the last matching parent group visited. The file is saved in
            // either case.
            if (rmvSuced)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 从分组中删除分组迭代方法
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="xnDistRL"></param>
        /// <param name="xnDist"></param>
        /// <param name="distEntryId"></param>
        /// <param name="rmvSuced"></param>
        private void IterationRemoveDistlistFromDistlist(OLDistribution fartherDist, XmlNode xnDistRL, XmlNode xnDist, string distEntryId, ref bool rmvSuced)
        {
            if (xnDist.HasChildNodes)
            {
                foreach (XmlNode childNode in xnDist)
                {
                    if (childNode.Name == "Distribution")
                    {
                        xnDistRL = GetDistlistRLCloneNodeByEntity(distEntryId);
                        if (childNode.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                        {
                            XmlNode rmvNode = null;
                            // If several direct children carry the EntryID, the last one found is
                            // the one removed.
                            foreach (XmlNode node in childNode)
                            {
                                if (node.Name == "Distribution" && node.Attributes["EntryID"].Value == xnDistRL.Attributes["EntryID"].Value)
                                {
                                    rmvNode = node;
                                }
                            }

                            if (rmvNode != null)
                            {
                                childNode.RemoveChild(rmvNode);
                                rmvSuced = true;
                            }
                            else
                            {
                                rmvSuced = false;
                            }
                        }
                        else
                        {
                            IterationRemoveDistlistFromDistlist(fartherDist, xnDistRL, childNode, distEntryId, ref rmvSuced);
                        }
                    }
                }
            }
            else
            {
                if (xnDist.Attributes["EntryID"].Value == fartherDist.DistEntryID)
                {
                    xnDist.AppendChild(xnDistRL);
                }
            }
        }

        /// <summary>
        /// 迁移联系人到其父分组（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="subDist"></param>
        /// <returns></returns>
        public bool MigrateContactObj(OLContact micontact, OLDistribution curDist, OLDistribution destDist)
        {
            // Removal runs first and both steps save on their own. If the add fails after the
            // removal, the removal is not undone and false is returned. Because the removal
            // reports true unless it throws, the result mostly follows the add.
            bool rmvSuced = RemoveContactObjFromDistListObj(curDist, micontact);
            bool addSuced = AddContactObjToDistListObj(destDist, micontact);

            if (rmvSuced && addSuced)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 迁移组到兄弟组（非实体类操作）
        /// </summary>
        /// <param name="fartherDist"></param>
        /// <param name="subDist"></param>
        /// <returns></returns>
        public bool MigrateDistlistObj(OLDistribution midist, OLDistribution curDist, OLDistribution destDist)
        {
            // The same order applies: removal, then add, with separate saves. A refused add, for
            // example one that would nest the group inside itself, leaves the group removed from
            // curDist.
            bool rmvSuced = RemoveDistListFromDistListObj(curDist, midist);
            bool addSuced = AddDistListToDistListObj(destDist, midist);

            if (rmvSuced && addSuced)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 从新旧2个分组表中同时删掉联系人项接口方法
        /// </summary>
        /// <param name="itemDelEntryId"></param>
        /// <returns></returns>
        public void DeleteContactObject(string itemDelEntryId)
        {
            // Walks the whole document, so the contact disappears from LocalContactList and from
            // every group in the tree. groupChangedFlat is not set, because flat group entities
            // hold no contacts.
            DeleteContactObject(itemDelEntryId, this.oldataRoot);
            this.contactChangedFlat = 1;
            this.distlistChangedFlat = 1;

            this.oldataFile.Save(this.oldataFilePath);
        }

        /// <summary>
        /// 从新旧2个分组表中同时删掉分组什么的接口方法
        /// </summary>
        /// <param name="itemDelEntryId"></param>
        /// <returns></returns>
        public void DeleteDistlistObject(string itemDelEntryId)
        {
            // Removes the group from the flat list and from every place in the tree, together with
            // the contact and subgroup copies under it. The other groups' OrderIndex values are
            // not renumbered; ResetGroupOrderIndexWhenDelt does that separately.
            DeleteDistlistObject(itemDelEntryId, this.oldataRoot);
            this.groupChangedFlat = 1;
            this.distlistChangedFlat = 1;

            this.oldataFile.Save(this.oldataFilePath);
        }

        #endregion 公共方法区

        #region 私有方法区
        /// <summary>
        /// 用来初始化查询出来的ContactItem初值,已经通用
        /// </summary>
        /// <returns></returns>
        private List<ContactItem> InitOutlookContacts()
        {
            // 每次初始化都要清空保证及时的得到Outlook中得联系人项
            this.contactItemList.Clear();
            // Items is 1-based. Non-contact items, such as distribution lists in the same folder,
            // are skipped.
            for (int i = 1; i <= searchFolder.Count; i++)
            {
                ContactItem itemContact = searchFolder[i] as ContactItem;
                if (itemContact != null)
                {
                    this.contactItemList.Add(itemContact);
                }
            }

            return this.contactItemList;
        }

        /// <summary>
        /// 获取Outlook联系人项列表
        /// </summary>
        /// <returns></returns>
        private List<ContactItem> CurrentOutlookContacts()
        {
            // The cache is reused while it holds anything. If Outlook has no contacts, every call
            // scans the folder again.
            if (contactItemList.Count == 0)
            {
                return InitOutlookContacts();
            }
            else
            {
                return contactItemList;
            }
        }

        /// <summary>
        /// 初始化Outlook分组项列表
        /// </summary>
        /// <returns></returns>
        private List<DistListItem> InitOutlookGroups()
        {
            // 初始化以前先清空一下数据
            this.distlistItemList.Clear();

            // 第一次进入才会执行初始化，这符合筛查机制
            if (groupDic == null)
            {
                // groupDic is static and set to null only by the constructor. Names from earlier
                // scans stay in it, and a name seen twice maps to the EntryID met last.
                groupDic = new Dictionary<string, string>();
            }

            for (int i = 1; i <= searchFolder.Count; i++)
            {
                DistListItem itemContact = searchFolder[i] as DistListItem;
                if (itemContact != null)
                {
                    this.distlistItemList.Add(itemContact);
                    // Filled here for JudgeGroupHasExist, which finds the 10, 30 and 60 groups by
                    // name.
                    groupDic[itemContact.DLName] = itemContact.EntryID;
                }
            }

            return this.distlistItemList;
        }

        /// <summary>
        /// 获取Outlook分组项列表
        /// </summary>
        /// <returns></returns>
        private List<DistListItem> CurrentOutlookGroups()
        {
            if (distlistItemList.Count == 0)
            {
                // Like CurrentOutlookContacts, an empty result leads to a fresh scan on every
                // call.
                return InitOutlookGroups();
            }
            else
            {
                return distlistItemList;
            }
        }

        /// <summary>
        /// 从outlook删除分组中的联系人，这个是公共方法，以后会长期使用
        /// </summary>
        /// <param name="distList"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool RemoveContactFromDistList(DistListItem distList, ContactItem contact)
        {
            // Members are 1-based. Only Email1Address is compared, exactly. The first matching
            // member is removed and the list saved. False comes back when no member matches or
            // when removing or saving throws.
            for (int i = 1; i <= distList.MemberCount; i++)
            {
                if (contact.Email1Address == distList.GetMember(i).Address)
                {
                    try
                    {
                        distList.RemoveMember(distList.GetMember(i));
                        distList.Save();
                        return true;
                    }
                    catch (System.Exception)
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 从outlook删除分组中的联系人，此版本使用EMAIL地址
        /// </summary>
        /// <param name="distList"></param>
        /// <param name="ContactEmail"></param>
        /// <returns></returns>
        public bool RemoveContactFromDistList(DistListItem distList, string ContactEmail)
        {
            // The same removal keyed by a given address, compared exactly against each member's
            // Address.
            for (int i = 1; i <= distList.MemberCount; i++)
            {
                if (ContactEmail == distList.GetMember(i).Address)
                {
                    try
                    {
                        distList.RemoveMember(distList.GetMember(i));
                        distList.Save();
                        return true;
                    }
                    catch (System.Exception)
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 向outlook分组中添加联系人，这个是公共方法，以后会长期使用
        /// </summary>
        /// <param name="distList"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool AddContactToDistList(DistListItem distList, ContactItem contact)
        {
            // A contact without Email1Address cannot be added, and an address already present
            // among the members gives false.
            if (string.IsNullOrEmpty(contact.Email1Address))
            {
                return false;
            }

            for (int i = 1; i <= distList.MemberCount; i++)
            {
                if (contact.Email1Address == distList.GetMember(i).Address)
                {
                    return false;
                }
            }

            // AddMembers takes a Recipients collection, so a mail item is created only to build
            // and resolve one. This code neither saves nor sends that mail.
            MailItem mail = (MailItem)this.GlobalOutlookApp.CreateItem(OlItemType.olMailItem);
            mail.Recipients.Add(contact.Email1Address);
            mail.Recipients.ResolveAll();

            try
            {
                distList.AddMembers(mail.Recipients);
                distList.Save();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 向outlook分组添加联系人，此版本使用EMAIL地址
        /// </summary>
        /// <param name="distList"></param>
        /// <param name="ContactEmail"></param>
        /// <returns></returns>
        public bool AddContactToDistList(DistListItem distList, string ContactName, string ContactEmail)
        {
            if (string.IsNullOrEmpty(ContactEmail))
            {
                return false;
            }

            for (int i = 1; i <= distList.MemberCount; i++)
            {
                if (ContactEmail == distList.GetMember(i).Address)
                {
                    return false;
                }
            }

            MailItem mail = (MailItem)this.GlobalOutlookApp.CreateItem(OlItemType.olMailItem);
            // The "Name<address>" form gives Outlook a display name and address to resolve as one
            // recipient.
            mail.Recipients.Add(ContactName + "<" + ContactEmail + ">");
            mail.Recipients.ResolveAll();

            try
            {
                distList.AddMembers(mail.Recipients);
                distList.Save();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 每次初始化前清空原有数据记录，把原有记录转移到新分组表中，并导入Outlook数据
        /// </summary>
        private void FirstTimeImportData()
        {
            // 循环插入联系人节点
            List<ContactItem> contacts = this.ContactItemList;
            // ContactItemList scans Outlook afresh and each contact gets a LocalContactList node
            // with CHotnum 0.
            foreach (ContactItem contactNew in contacts)
            {
                this.InsertContactObject(contactNew);
            }
            this.contactChangedFlat = 1;

            // 循环插入分组节点
            List<DistListItem> distlists = this.DistlistItemList;
            // Reading DistlistItemList also fills groupDic, which InitialDistlistRelationShip
            // needs, so these groups must be read before that call.
            foreach (DistListItem distlistNew in distlists)
            {
                this.InsertDistListObject(distlistNew);
            }
            this.groupChangedFlat = 1;

            // May create Outlook groups for the defaults, records the 10, 30 and 60 EntryIDs in
            // SettingRecord, and copies Outlook group members into the tree.
            this.InitialDistlistRelationShip();
            this.distlistChangedFlat = 1;

            // Written only after the import, and saved once together with all inserted nodes.
            this.oldataFile["OutlookData"].Attributes["Initialed"].Value = "done";

            this.oldataFile.Save(this.oldataFilePath);
        }

        /// <summary>
        /// Matches the third child (CEntryID) of each flat contact. It returns a deep clone, so
        /// appending it to a group leaves the LocalContactList original in place, and null when
        /// nothing matches.
        /// </summary>
        private XmlNode GetContactNodeByEntity(string contactEntityID)
        {
            foreach (XmlNode XmlContact in this.contactRoot)
            {
                if (XmlContact.ChildNodes[2].InnerText == contactEntityID)
                {
                    return XmlContact.Clone();
                }
            }
            return null;
        }

        /// <summary>
        /// The name argument is not compared. A match needs the whole CEmail text to equal the
        /// address, so a contact stored as "a@x; b@x" does not match a member "a@x".
        /// </summary>
        private XmlNode GetContactNodeByNameEmail(string CName, string CEmail)
        {
            foreach (XmlNode XmlContact in this.contactRoot)
            {
                if (XmlContact.ChildNodes[1].InnerText == CEmail)
                {
                    return XmlContact.Clone();
                }
            }
            return null;
        }

        /// <summary>
        /// Only top-level groups of the tree are searched. The clone includes all nested contacts
        /// and subgroups.
        /// </summary>
        private XmlNode GetDistlistRLCloneNodeByEntity(string distEntityID)
        {
            foreach (XmlNode XmlDist in this.distlistRLRoot)
            {
                if (XmlDist.Attributes["EntryID"].Value == distEntityID)
                {
                    return XmlDist.Clone();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live tree node, so anything appended to it becomes part of the document.
        /// </summary>
        private XmlNode GetDistlistRLNodeByEntity(string distEntityID)
        {
            foreach (XmlNode XmlDist in this.distlistRLRoot)
            {
                if (XmlDist.Attributes["EntryID"].Value == distEntityID)
                {
                    return XmlDist;
                }
            }
            return null;
        }

        /// <summary>
        /// 插入联系人项XML节点
        /// </summary>
        /// <param name="contactNew"></param>
        private void InsertContactObject(ContactItem contactNew)
        {
            // The four children are written in the order that every reader indexes by position:
            // CName 0, CEmail 1, CEntryID 2, CHotnum 3.
            XmlElement xnContact = oldataFile.CreateElement("Contact");

            XmlElement nameE = oldataFile.CreateElement("CName");
            nameE.InnerText = contactNew.FileAs;
            xnContact.AppendChild(nameE);

            XmlElement emailE = oldataFile.CreateElement("CEmail");
            emailE.InnerText = string.Empty;
            // Appending a null Email1Address adds nothing. For example, Email1 "a@x" and Email2
            // "b@x" give "a@x; b@x".
            emailE.InnerText += contactNew.Email1Address;
            if (!string.IsNullOrEmpty(contactNew.Email2Address))
            {
                emailE.InnerText += "; " + contactNew.Email2Address;
            }
            if (!string.IsNullOrEmpty(contactNew.Email3Address))
            {
                emailE.InnerText += "; " + contactNew.Email3Address;
            }
            xnContact.AppendChild(emailE);

            XmlElement entryE = oldataFile.CreateElement("CEntryID");
            entryE.InnerText = contactNew.EntryID;
            xnContact.AppendChild(entryE);

            XmlElement hotnumE = oldataFile.CreateElement("CHotnum");
            hotnumE.InnerText = "0";
            xnContact.AppendChild(hotnumE);

            contactRoot.AppendChild(xnContact);
        }
        /// <summary>
        /// 插入分组项XML节点
        /// </summary>
        /// <param name="distlistNew"></param>
        private void InsertDistListObject(DistListItem distlistNew)
        {
            XmlElement xnDist = oldataFile.CreateElement("Distribution");

            xnDist.SetAttribute("Name", distlistNew.DLName);
            // The names "10", "30" and "60" take the fixed indexes 1, 2 and 3 without checking
            // whether they are already used.
            switch (distlistNew.DLName)
            {
                case "10":
                    xnDist.SetAttribute("OrderIndex", "1");
                    break;
                case "30":
                    xnDist.SetAttribute("OrderIndex", "2");
                    break;
                case "60":
                    xnDist.SetAttribute("OrderIndex", "3");
                    break;
                default:
                    // Any other group gets one more than the largest flat OrderIndex, with 3 as
                    // the floor. Existing 1, 2, 3, 5 give 6, and an empty list gives 4.
                    int index = 3;
                    // 随机区域OrderIndex从4开始选取
                    for (int i = 0; i < distlistRoot.ChildNodes.Count; i++)
                    {
                        int curIndex = int.Parse(distlistRoot.ChildNodes[i].Attributes["OrderIndex"].Value);
                        if (curIndex > index)
                        {
                            index = curIndex;
                        }
                    }
                    xnDist.SetAttribute("OrderIndex", (index + 1).ToString());
                    break;
            }

            xnDist.SetAttribute("EntryID", distlistNew.EntryID);
            xnDist.SetAttribute("Hotnum", "0");

            this.distlistRoot.AppendChild(xnDist);
            // The tree receives a clone with the same attributes, so each new group appears once
            // at the top level of both lists.
            this.distlistRLRoot.AppendChild(xnDist.Clone());
        }
        /// <summary>
        /// 插入分组项XML节点
        /// </summary>
        /// <param name="distlistNew"></param>
        private void InsertCheckDistListObject(DistListItem distlistNew)
        {
            // A substring test on the flat list's markup skips groups whose EntryID is already
            // stored. Unlike InsertDistListObject, every other name gets OrderIndex 4.
            if (this.distlistRoot.OuterXml.Contains(distlistNew.EntryID))
            {
                return;
            }
            else
            {
                XmlElement xnDist = oldataFile.CreateElement("Distribution");

                xnDist.SetAttribute("Name", distlistNew.DLName);
                switch (distlistNew.DLName)
                {
                    case "10":
                        xnDist.SetAttribute("OrderIndex", "1");
                        break;
                    case "30":
                        xnDist.SetAttribute("OrderIndex", "2");
                        break;
                    case "60":
                        xnDist.SetAttribute("OrderIndex", "3");
                        break;
                    default:
                        xnDist.SetAttribute("OrderIndex", "4");
                        break;
                }

                xnDist.SetAttribute("EntryID", distlistNew.EntryID);
                xnDist.SetAttribute("Hotnum", "0");

                this.distlistRoot.AppendChild(xnDist);
                this.distlistRLRoot.AppendChild(xnDist.Clone());
            }
        }

        /// <summary>
        /// 删除联系人项XML节点
        /// </summary>
        /// <param name="contactDelete"></param>
        private void DeleteContactObject(string itemDelEntryId, XmlNode fartherNode)
        {
            // A copy of the child list: an XmlNode enumerator stops at a removed node.
            foreach (XmlNode childNode in fartherNode.ChildNodes.Cast<XmlNode>().ToList())
            {
                XmlElement childNodeE = (XmlElement)childNode;
                // Childless elements are skipped. Contact nodes are matched by their third child.
                // Any other element with children, such as a list root or a group, is searched
                // recursively, so copies inside nested groups are removed too.
                if (childNodeE.HasChildNodes)
                {
                    if (childNodeE.Name == "Contact")
                    {
                        if (childNodeE.ChildNodes[2].InnerText == itemDelEntryId)
                        {
                            fartherNode.RemoveChild(childNode);
                        }
                    }
                    else
                    {
                        DeleteContactObject(itemDelEntryId, childNode);
                    }
                }
            }
        }

        private void DeleteContactObjectFromDistlistObject(string distEntryId, string itemDelEntryId, XmlNode fartherNode)
        {
            foreach (XmlNode childNode in fartherNode)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                if (childNodeE.HasChildNodes)
                {
                    if (childNodeE.Name == "Contact")
                    {
                        // The parent check ties the removal to one group. The same contact under a
                        // different group stays.
                        if (childNodeE.ParentNode.Attributes["EntryID"].Value == distEntryId && childNodeE.ChildNodes[2].InnerText == itemDelEntryId)
                        {
                            fartherNode.RemoveChild(childNode);
                        }
                    }
                    else
                    {
                        DeleteContactObjectFromDistlistObject(distEntryId, itemDelEntryId, childNode);
                    }
                }
            }
        }


        /// <summary>
        /// 删除分组项XML节点
        /// </summary>
        /// <param name="distlistDelete"></param>
        private void DeleteDistlistObject(string itemDelEntryId, XmlNode fartherNode)
        {
            // A copy of the child list: an XmlNode enumerator stops at a removed node.
            foreach (XmlNode childNode in fartherNode.ChildNodes.Cast<XmlNode>().ToList())
            {
                XmlElement childNodeE = (XmlElement)childNode;
                // A matching Distribution is removed together with its subtree. Contact nodes are
                // skipped without being searched. Other elements are searched recursively, so
                // nested copies of the group go as well.
                if (childNodeE.Name == "Distribution")
                {
                    if (childNodeE.Attributes["EntryID"].Value == itemDelEntryId)
                    {
                        fartherNode.RemoveChild(childNode);
                        continue;
                    }
                }
                else if (childNodeE.Name == "Contact")
                {
                    continue;
                }

                if (childNodeE.HasChildNodes)
                {
                    DeleteDistlistObject(itemDelEntryId, childNode);
                }
            }
        }

        /// <summary>
        /// 更新联系人项数据文件节点
        /// </summary>
        /// <param name="contactDelete"></param>
        private void ModifyContactObject(ContactItem itemModify, XmlNode fartherNode)
        {
            // Every Contact with this EntryID is rewritten, wherever it sits. Its name and
            // addresses are replaced and CHotnum is left unchanged.
            foreach (XmlNode childNode in fartherNode)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                if (childNodeE.HasChildNodes)
                {
                    
                    if (childNodeE.Name == "Contact")
                    {
                        if (childNodeE.ChildNodes[2].InnerText == itemModify.EntryID)
                        {
                            childNodeE.ChildNodes[0].InnerText = itemModify.FileAs;
                            childNodeE.ChildNodes[1].InnerText = string.Empty;
                            childNodeE.ChildNodes[1].InnerText += itemModify.Email1Address;
                            if (!string.IsNullOrEmpty(itemModify.Email2Address))
                            {
                                childNodeE.ChildNodes[1].InnerText += "; " + itemModify.Email2Address;
                            }
                            if (!string.IsNullOrEmpty(itemModify.Email3Address))
                            {
                                childNodeE.ChildNodes[1].InnerText += "; " + itemModify.Email3Address;
                            }
                        }
                    }           
                    else
                    {
                        ModifyContactObject(itemModify, childNode);
                    }

                }
            }
        }

        private void ModifyContactRate(string itemModifyAddress, XmlNode fartherNode, ref bool isAdd)
        {
            foreach (XmlNode childNode in fartherNode)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                if (childNodeE.HasChildNodes)
                {

                    if (childNodeE.Name == "Contact")
                    {
                        // The address must equal one of the lowercased stored e-mails, which are
                        // joined by "; ", so a part of another address does not match.
                        if (Array.IndexOf(childNodeE.ChildNodes[1].InnerText.ToLower().Split(new string[] { "; " }, StringSplitOptions.None), itemModifyAddress) >= 0)
                        {
                            // Each copy of a matching contact, flat or inside a group, is raised
                            // by 1. A stored count of 5 becomes 6.
                            childNodeE.ChildNodes[3].InnerText = (Convert.ToInt16(childNodeE.ChildNodes[3].InnerText) + 1).ToString();
                            isAdd = true;
                        }
                    }
                    else
                    {
                        ModifyContactRate(itemModifyAddress,childNode, ref isAdd);
                    }

                }
            }
        }

        /// <summary>
        /// 当删除分组时，修改以后分组的OrderIndex值
        /// 注：依赖方法ModifyGroupOrderIndexByNode
        /// </summary>
        /// <param name="deltEntryId"></param>
        /// <param name="orderIndex"></param>
        public void ResetGroupOrderIndexWhenDelt(string deltEntryId, int orderIndex)
        {
            // Walks the flat list. Each group numbered above the deleted one is lowered by one
            // across the whole document, so the tree copies follow. Flags and saving are left to
            // the caller.
            foreach (XmlNode childNode in this.distlistRoot)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                int curIndex = int.Parse(childNodeE.Attributes["OrderIndex"].Value);
                if (curIndex > orderIndex)
                {
                    this.ModifyGroupOrderIndexByNode(childNodeE.Attributes["EntryID"].Value, this.oldataRoot, curIndex - 1);
                }
            }
        }

        /// <summary>
        /// 修改分组中项数据文件节点OrderIndex值
        /// </summary>
        /// <param name="itemDelEntryId"></param>
        /// <param name="orderIndex"></param>
        public void ModifyGroupOrderIndex(string itemEntryId, int orderIndex)
        {
            // Sets one group's index to the given value everywhere it appears. The other groups
            // keep their indexes.
            this.ModifyGroupOrderIndexByNode(itemEntryId, this.oldataRoot, orderIndex);
            this.groupChangedFlat = 1;
            this.distlistChangedFlat = 1;
            this.oldataFile.Save(this.oldataFilePath);
        }
        private void ModifyGroupOrderIndexByNode(string itemEntryId, XmlNode fartherNode, int orderIndex)
        {
            foreach (XmlNode childNode in fartherNode)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                // Matching Distribution nodes are updated without being searched further. Contact
                // nodes are skipped, and other elements with children are searched recursively.
                if (childNodeE.Name == "Distribution")
                {
                    if (childNodeE.Attributes["EntryID"].Value == itemEntryId)
                    {
                        childNodeE.Attributes["OrderIndex"].Value = orderIndex.ToString();
                        continue;
                    }
                }
                else if (childNodeE.Name == "Contact")
                {
                    continue;
                }

                if (childNodeE.HasChildNodes)
                {
                    this.ModifyGroupOrderIndexByNode(itemEntryId, childNode, orderIndex);
                } 
            }
        }

        /// <summary>
        /// 更新分组项数据文件节点
        /// </summary>
        /// <param name="distlist"></param>
        private void ModifyDistlistObject(DistListItem itemModify, XmlNode fartherNode)
        {
            foreach (XmlNode childNode in fartherNode)
            {
                XmlElement childNodeE = (XmlElement)childNode;
                // Renames every Distribution node with this EntryID, flat or nested. Contact
                // subtrees are not entered.
                if (childNodeE.Name == "Distribution")
                {
                    if (childNodeE.Attributes["EntryID"].Value == itemModify.EntryID)
                    {
                        childNodeE.Attributes["Name"].Value = itemModify.DLName;
                        continue;
                    }
                }
                else if (childNodeE.Name == "Contact")
                {
                    continue;
                }

                if (childNodeE.HasChildNodes)
                {
                    ModifyDistlistObject(itemModify, childNode);
                }
            }
        }

        /// <summary>
        ///  初始化Outlook初始分组关系
        /// </summary>
        private void InitialDistlistRelationShip()
        {
            // 获取用户是否手动修改过初始化默认的10、30、60分组值
            int cusLimit = Convert.ToInt16(this.defaultSetRoot.Attributes["initConditionNum"].Value);
            // Reading DistlistItemList rescans Outlook and refreshes groupDic. With fewer groups
            // than the limit, one Outlook group is created for each DefaultInitGroups child
            // whatever groups already exist. For example, a limit of 3 with 2 existing groups
            // creates every default group. Otherwise only missing 10, 30 or 60 groups are created.
            if (this.DistlistItemList.Count < cusLimit)
            {
                foreach (XmlNode xnDefault in this.defaultSetRoot)
                {
                    DistListItem distlistNew = (DistListItem)this.application.OutlookApplication.CreateItem(OlItemType.olDistributionListItem);
                    distlistNew.DLName = xnDefault.Attributes["Name"].Value;
                    // Save gives the new item its EntryID, which the record below needs.
                    distlistNew.Save();
                    
                    if (distlistNew.DLName == "10" || distlistNew.DLName == "30" || distlistNew.DLName == "60")
                    {
                        // Only the 10, 30 and 60 groups are recorded in SettingRecord. Other
                        // default groups are created in Outlook without a record.
                        this.ChangeSettingRecordValue(distlistNew.DLName, distlistNew.EntryID);
                    }

                    distlistNew = null;
                }
             }
            else
            {
                // 判断原来Outlook下是否有10,30,60分组，没有就创建，并插入记录表，有也直接插入记录表
                string has10ID = this.JudgeGroupHasExist("10");
                // An empty string means groupDic has no group with this name, so one is created
                // and its new EntryID recorded. Otherwise the existing EntryID is recorded.
                if(has10ID == string.Empty)
                {
                    DistListItem distlistNew = (DistListItem)this.application.OutlookApplication.CreateItem(OlItemType.olDistributionListItem);
                    distlistNew.DLName = "10";
                    distlistNew.Save();
                    this.ChangeSettingRecordValue("10",distlistNew.EntryID);

                    distlistNew = null;
                }
                else
                {
                    this.ChangeSettingRecordValue("10", has10ID);
                }

                string has30ID = this.JudgeGroupHasExist("30");
                if (has30ID == string.Empty)
                {
                    DistListItem distlistNew = (DistListItem)this.application.OutlookApplication.CreateItem(OlItemType.olDistributionListItem);
                    distlistNew.DLName = "30";
                    distlistNew.Save();
                    this.ChangeSettingRecordValue("30", distlistNew.EntryID);

                    distlistNew = null;
                }
                else
                {
                    this.ChangeSettingRecordValue("30", has30ID);
                }

                string has60ID = this.JudgeGroupHasExist("60");
                if (has60ID == string.Empty)
                {
                    DistListItem distlistNew = (DistListItem)this.application.OutlookApplication.CreateItem(OlItemType.olDistributionListItem);
                    distlistNew.DLName = "60";
                    distlistNew.Save();
                    this.ChangeSettingRecordValue("60", distlistNew.EntryID);

                    distlistNew = null;
                }
                else
                {
                    this.ChangeSettingRecordValue("60", has60ID);
                }
            }

            // Runs after any new groups were saved, so their rescan below finds them too.
            InitialGroupAndDistlistData();
        }

        /// <summary>
        /// 更新异常提示记录表
        /// </summary>
        private void ChangeSettingRecordValue(string attValue, string strValue)
        {
            // Updates the first record whose Name attribute matches. A name with no record changes
            // nothing. Saving is left to FirstTimeImportData.
            foreach (XmlNode childNode in recordRoot)
            {
                if (childNode.Attributes["Name"].Value == attValue)
                {
                    childNode.Attributes["strValue"].Value = strValue;
                    break;
                }
            }
        }

        /// <summary>
        /// 判断outlook下是否有10,30,60分组存在
        /// </summary>
        /// <param name="dlName"></param>
        /// <returns></returns>
        private string JudgeGroupHasExist(string dlName)
        {
            // groupDic must already exist. The DistlistItemList read in
            // InitialDistlistRelationShip creates and fills it before this is called.
            if (groupDic.ContainsKey(dlName))
            {
                return groupDic[dlName];
            }

            return string.Empty;
        }

        /// <summary>
        /// 更新组和组下联系人的关系
        /// </summary>
        private void InitialGroupAndDistlistData()
        {
            // DistlistItemList scans Outlook again, so groups created just before this call are
            // included.
            List<DistListItem> distlists = this.DistlistItemList;
            if (distlists.Count != 0)
            {
                foreach (DistListItem distlist in distlists)
                {
                    // The live top-level tree node of the group, so the copies appended below
                    // become part of the document.
                    XmlNode xnDist = this.GetDistlistRLNodeByEntity(distlist.EntryID);
                    if (distlist.MemberCount != 0)
                    {
                        for (int i = 1; i <= distlist.MemberCount; i++)
                        {
                            // Members are 1-based. Each member's address is matched against whole
                            // CEmail values, and a deep clone of the matching flat contact is
                            // appended to the group's tree node. A group with member "a@x" and a
                            // stored contact with CEmail "a@x" gets one copy.
                            XmlNode xnCon = this.GetContactNodeByNameEmail(distlist.GetMember(i).Name, distlist.GetMember(i).Address);
                            if (xnCon != null)
                            {
                                xnDist.AppendChild(xnCon);
                            }
                        }
                    }       
                }
            }
        }
        #endregion 私有方法区


    }
}
