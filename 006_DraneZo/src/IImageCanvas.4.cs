/*
 * Disposable raster surface that reports size, opacity, scale, brush, palette and clip. It draws
 * images, fills and paths, and can open a new layer.
 */
using System;
using System.Drawing;

#nullable disable
#pragma warning disable CS1591
internal interface IImageCanvas : IDisposable
{
  int GetWidth();

  int GetHeight();

  float GetOpacity();

  float GetScale();

  Header GetBrush();

  Color[] GetPalette();

  ClipRegion GetClip();

  void SetBackground(Color color);

  /// <summary>
  /// Takes a source rectangle on another IImageCanvas and a destination rectangle on this one.
  /// </summary>
  void DrawImage(
    Rectangle destination,
    Rectangle source,
    IImageCanvas image);

  void FillRectangle(Rectangle bounds, Glyph fill);

  void DrawPath(PathData path);

  IBinaryHolder CreateLayer(bool transparent, bool isolated);
}
