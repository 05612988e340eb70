/*
 * COM-visible raster image giving raw bytes, an opacity it can read and set, RectangleF bounds and
 * a Color palette; disposable.
 */
using System.Drawing;

[System.Runtime.InteropServices.ComVisible (true)]
[Scope (ElementKind.All)]
internal interface IRasterImage : IDocumentState, IPaint, System.IDisposable
{
  byte[] GetData();

  float GetOpacity();

  void SetOpacity(float opacity);

  RectangleF GetBounds();

  Color[] GetPalette();
}
