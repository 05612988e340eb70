/// <summary>
/// Reports whether it can draw an Image with given properties, and draws one into a rectangle.
/// </summary>
internal interface IImageDrawer : paz
{
    bool CanDraw(IPropertyBag properties, System.Drawing.Image image);
    void Draw(IPropertyBag properties, System.Drawing.Image image, System.Drawing.Rectangle bounds);
}
