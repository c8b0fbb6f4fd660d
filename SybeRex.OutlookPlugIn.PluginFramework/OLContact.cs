/*
 * Holds one contact's values for the lists in IOLDataService, including the Outlook EntryID used
 * for lookups.
 */
namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class OLContact
    {
        public int OrderIndex { get; set; }
        public string CName { get; set; }
        public string CEmail { get; set; }
        public string CEntryID { get; set; }
        public int CHotnum { get; set; }
    }
}
