/*
 * COM-visible image data that adds raw bytes, a float scale, float bounds and a color palette to
 * the shape-transform and brush-paint contracts.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IImageData : IShapeTransform, BrushPaint
{
    byte[] GetData();

    float GetScale();

    RectangleF GetBounds();

    Color[] GetPalette();
}
