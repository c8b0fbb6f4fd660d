/*
 * Declares four void callback delegate signatures that carry string entry ids, or Opptype values
 * with OLDistribution and OLContact objects.
 */
using SybeRex.OutlookPlugIn.PluginFramework;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    public delegate void CalcFreqcyDelegate(string calcEntryId);
    public delegate void TreeViewColumnsDlgt(Opptype oppType, OLDistribution distFarther, OLDistribution desFarther, OLContact con);
    public delegate void UserCheckViewDlgt(Opptype oppType, OLDistribution distFarther, OLContact conAdd);
    /// <summary>
    /// Passes the object as a string id rather than as an instance.
    /// </summary>
    public delegate void UserCheckViewOLDataChangeDlgt(string objEntryId, Opptype oppFlag, bool isConOpp);
}
