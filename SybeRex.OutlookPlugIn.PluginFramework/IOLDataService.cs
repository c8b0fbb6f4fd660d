using Outlook = Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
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
        ttSendtoContact, tsSendtoContact,

        // The names the form and the views use for the operations above
        FuncSearch = bar_search, consolidationFilter = bar_search, SearchContactFromDB = bar_search,
        EditItem = bar_edit, consolidationEdit = bar_edit, Edit = bar_edit,
        DeleteItem = bar_delete, consolidationDelete = bar_delete, Delete = bar_delete,
        WSend = bar_wsend, consolidationWResponse = bar_wsend, wSendTo = bar_wsend,
        consolidationPResponse = bar_psend, pSendTo = bar_psend,
        InviteFriend = bar_tellfriend, consolidationTell = bar_tellfriend, tdSendtoContact = bar_tellfriend,
        ViewAll = bar_showall, olViewResume = bar_showall, UpdateOppdata = bar_showall,
        consolidation = intrp_add, AddConFromCVtoDRView = intrp_add,
        consolidationMove = intrp_move, MovedConFromDRViewToDRView = intrp_move,
        consolidationRemove = intrp_del, RmvConFromCVtoDRView = intrp_del,
        olDataDelete = intrp_delSource, DeleteConToDRView = intrp_delSource,
        oppCreate = ol_add, AddDist = ol_add,
        oppModify = ol_edit, EditCon = ol_edit, EditDist = ol_edit,
        oppDelete = ol_del, DeleteCon = ol_del, DeleteDist = ol_del, DeleteDistToDRView = ol_del,
        HandleFreq = setting_freqperiod, ToolstripComboboxChanged = setting_freqperiod
    };

    public delegate void OLDataContactChaging(string EntryId, Opptype oppFlag);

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
        Outlook.ContactItem ReturnContactItemByEntryID(string EntryId);        
        Outlook.DistListItem ReturnDistListItemByEntryID(string EntryId);
        OLContact ReturnOLContactItemByEntryID(string EntryId);
        OLDistribution ReturnOLDistributionByEntryID(string EntryId);
        bool AddContactObjToDistListObj(OLDistribution fartherDist, OLContact contactMember);
        bool AddDistListToDistListObj(OLDistribution fartherDist, OLDistribution subDist);
        bool RemoveContactObjFromDistListObj(OLDistribution fartherDist, OLContact contactMember);
        bool RemoveDistListFromDistListObj(OLDistribution fartherDist, OLDistribution subDist);
        bool MigrateContactObj(OLContact micontact, OLDistribution curDist, OLDistribution destDist);
        bool MigrateDistlistObj(OLDistribution midist, OLDistribution curDist, OLDistribution destDist);
        void DeleteContactObject(string itemDelEntryId);
        void DeleteDistlistObject(string itemDelEntryId);        
        void ModifyGroupOrderIndex(string itemEntryId, int orderIndex);
        bool OLPluginDataInitialization();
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
        Dictionary<string, int> Timeslot1Contactfreq
        {get;}
        Dictionary<string, int> Timeslot2Contactfreq
        { get; }
        Dictionary<string, int> Timeslot3Contactfreq
        { get; }
    }    
}
