/*
 * Holds one distribution list: its name, entry ID and order index, plus a list of contact members
 * and a list of nested lists. Both lists are created with the object and are not reassigned here,
 * so adding through the properties or through the Add methods changes the same lists.
 */
using System.Collections.Generic;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class OLDistribution
    {
        private List<OLContact> contactMembers = new List<OLContact>();
        private List<OLDistribution> subDistributions = new List<OLDistribution>();

        public int OrderIndex { get; set; }
        public string DistName { get; set; }
        public string DistEntryID { get; set; }
        public List<OLContact> ContactMembers { get { return contactMembers; } }
        public List<OLDistribution> SubDistributions { get { return subDistributions; } }

        public void AddContactMember(OLContact contact)
        {
            contactMembers.Add(contact);
        }

        public void AddSubDistlist(OLDistribution subDist)
        {
            subDistributions.Add(subDist);
        }
    }
}
