/*
 * Draws a System.Drawing image using a property bag, either with no bounds or inside a given
 * rectangle.
 */
#pragma warning disable 1591

internal interface IImageRenderer : ITypeInfo
{
    bool DrawImage(IPropertyBag properties, System.Drawing.Image image);

    void DrawImageInBounds(IPropertyBag properties, System.Drawing.Image image, System.Drawing.Rectangle bounds);
}
