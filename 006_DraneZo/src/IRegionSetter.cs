/// <summary>
/// Places an IRegion at integer x and y coordinates.
/// </summary>
internal interface IRegionSetter
{
    void SetRegion(int x, int y, IRegion region);
}
