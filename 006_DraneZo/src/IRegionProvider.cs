/// <summary>
/// Returns an IStateSet for a region.
/// </summary>
internal interface IRegionProvider
{
    IStateSet GetRegion();
}
