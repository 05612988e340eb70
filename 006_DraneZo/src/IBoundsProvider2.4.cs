/// <summary>
/// HasBounds reports whether bounds exist, and GetBounds returns them as a RectangleF.
/// </summary>
internal interface IBoundsProvider2
{
    bool HasBounds();
    System.Drawing.RectangleF GetBounds();
}
