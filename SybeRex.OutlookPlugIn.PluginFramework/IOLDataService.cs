/*
 * Declares the service that holds the plugin's view of Outlook contacts and distribution lists,
 * both as interop items and as OLContact/OLDistribution entities. Callers use it to look these up
 * by Outlook EntryID, move members between lists, delete items and keep per-contact counts in
 * three time-slot dictionaries. Changes are announced through the two change events, which carry
 * an EntryID and an Opptype, and text messages go out through AppMessageEvent.
 */
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// Shared by the change events and IOwnerControlsBehavior, so that one value names an operation
    /// on both the data side and the UI side.
    /// </summary>
    public enum Opptype
    {
        // 按钮操作类型
        bar_search, bar_edit,
        bar_delete, bar_move,
        bar_add,
        bar_wsend, bar_psend,
        bar_tellfriend, bar_showall, intrp_add,
        intrp_move, intrp_del,
        intrp_delSource,

        // Internal operation
        ol_add, ol_edit, ol_del,
        statu_tip, statu_suces, statu_failed,
		setting_freqperiod,
        ttSendtoContact, tsSendtoContact
    };

    /// <summary>
    /// Signature of OLDataContactChanged and OLDataDistChanged: the EntryID of the affected item
    /// and the operation applied to it.
    /// </summary>
    public delegate void OLDataContactChaging(string EntryId, Opptype oppFlag);

    /// <summary>
    /// Signature of AppMessageEvent, which carries one text message.
    /// </summary>
    public delegate void OLDataServiceAppMessage(string appMessage);
    
    public interface IOLDataService
    {
        Outlook._Application GlobalOutlookApp { get; }
        Outlook.MAPIFolder folderAllContacts { get; }
        List<Outlook.ContactItem> ContactItemList { get; }
        List<Outlook.DistListItem> DistlistItemList { get; }
        List<OLContact> ContactItemEntitiesList { get; }
        List<OLDistribution> DistlistItemEntitiesList { get; }
        List<OLDistribution> DistlistRLEntitiesList { get; }
        /// <summary>
        /// The four lookups find a raw interop item or an entity by the same Outlook EntryID
        /// string.
        /// </summary>
        Outlook.ContactItem ReturnContactItemByEntryID(string EntryId);        
        Outlook.DistListItem ReturnDistListItemByEntryID(string EntryId);
        OLContact ReturnOLContactItemByEntryID(string EntryId);
        OLDistribution ReturnOLDistributionByEntryID(string EntryId);
        bool AddContactObjToDistListObj(OLDistribution fartherDist, OLContact contactMember);
        bool AddDistListToDistListObj(OLDistribution fartherDist, OLDistribution subDist);
        bool RemoveContactObjFromDistListObj(OLDistribution fartherDist, OLContact contactMember);
        bool RemoveDistListFromDistListObj(OLDistribution fartherDist, OLDistribution subDist);
        /// <summary>
        /// Moving takes the item, the list it is in now and the list it should go to.
        /// </summary>
        bool MigrateContactObj(OLContact micontact, OLDistribution curDist, OLDistribution destDist);
        bool MigrateDistlistObj(OLDistribution midist, OLDistribution curDist, OLDistribution destDist);
        void DeleteContactObject(string itemDelEntryId);
        void DeleteDistlistObject(string itemDelEntryId);        
        void ModifyGroupOrderIndex(string itemEntryId, int orderIndex);
        bool OLPluginDataInitialization();
        /// <summary>
        /// Each overload pair identifies the contact either by an interop ContactItem or by its
        /// email, with a name also needed when adding.
        /// </summary>
        bool RemoveContactFromDistList(Outlook.DistListItem distList, string ContactEmail);
        bool RemoveContactFromDistList(Outlook.DistListItem distList, Outlook.ContactItem contact);
        bool AddContactToDistList(Outlook.DistListItem distList, Outlook.ContactItem contact);
        bool AddContactToDistList(Outlook.DistListItem distList, string ContactName, string ContactEmail);
        void InitialOLData(string oldataFilePath);
        void InitialOlDataFromOriDatasource(string oldataSource,string oldataFilePath);
        
        event OLDataContactChaging OLDataContactChanged;
        event OLDataContactChaging OLDataDistChanged;
        event OLDataServiceAppMessage AppMessageEvent;
		List<string> Get10_30_60GroupIds();
        void InitialPeriodContactFrequencyByContact(List<string> conIds);

        void AddContactFrequencyToPeriod(string conid,bool isInitial);
        void RemoveContactFrequencyFromPeriod(string conid);
        /// <summary>
        /// Each time slot maps a string key to an int count, the same shape that
        /// Calc.CalcMaxValueInDictionary scans.
        /// </summary>
        Dictionary<string, int> Timeslot1Contactfreq
        {get;}
        Dictionary<string, int> Timeslot2Contactfreq
        { get; }
        Dictionary<string, int> Timeslot3Contactfreq
        { get; }
    }    
}
