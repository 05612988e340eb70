/// <summary>
/// Bounds that report whether they are empty and give themselves as a RectangleF.
/// </summary>
internal interface IBounds
{
    bool IsEmpty();
    System.Drawing.RectangleF GetRectangle();
}
