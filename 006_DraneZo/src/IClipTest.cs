/// <summary>
/// Reports whether clipping applies and returns the clip region as a RectangleF.
/// </summary>
internal interface IClipTest
{
    bool IsClipped();
    System.Drawing.RectangleF GetClipRegion();
}
