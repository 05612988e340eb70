/*
 * Renders an Image with options, either whole or limited to one region.
 */
using System.Drawing;
internal interface IImageRenderer : ITypedValue {
    bool Render(IPropertyBag3 options, Image image);
    void RenderRegion(IPropertyBag3 options, Image image, Rectangle region);
}
