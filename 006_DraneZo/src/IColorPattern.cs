/*
 * Disposable pattern with size, scale, palette and colors. It can set a fill color, draw tiles
 * from another pattern, fill a region, apply an ezb filter and compose into IStreamData.
 */
using System;
using System.Drawing;

internal interface IColorPattern : IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetScaleX();
    float GetScaleY();
    syr GetPalette();
    Color[] GetColors();
    asg GetBuffer();
    void SetFillColor(Color p0);
    void DrawTile(Rectangle p0, Rectangle p1, IColorPattern p2);
    void FillRegion(Rectangle p0, IResourceHandle p1);
    void ApplyFilter(ezb p0);
    IStreamData Compose(bool p0, bool p1);
}
