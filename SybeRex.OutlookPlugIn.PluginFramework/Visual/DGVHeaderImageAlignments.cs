namespace SybeRex.OutlookPlugIn.Visual
{
    /// <summary>
    /// Where a header image goes. None is the default.
    /// </summary>
    public enum DGVHeaderImageAlignments
    {
        None, Fit, MiddleCenter, MiddleLeft, MiddleRight, Tile
    }
}
