/// <summary>
/// Reports whether something is visible and gives its bounds as a floating-point System.Drawing
/// rectangle.
/// </summary>
internal interface IBoundsProvider3
{
    bool IsVisible();
    System.Drawing.RectangleF GetBounds();
}
