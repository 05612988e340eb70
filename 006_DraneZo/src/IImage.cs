/*
 * Combines disposal, a stroke surface and Glyph with bitmap bytes, a settable resolution, bounds
 * and a color palette.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level3)]
internal interface IImage : IDisposable, IStrokeSurface, Glyph
{
    byte[] GetBitmapData();

    float GetResolution();

    void SetResolution(float value);

    RectangleF GetBounds();

    Color[] GetPalette();
}
