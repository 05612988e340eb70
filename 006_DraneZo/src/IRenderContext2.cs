/*
 * Renderer exposing an optional view box, zoom-and-pan code, aspect ratio, and bounds resolved for
 * a Canvas.
 */
using System.Drawing;

#nullable disable
internal interface IRenderContext2 : IRenderer3
{
  bool HasViewBox();

  SvgRectangle GetViewBoxValue();

  ushort GetZoomAndPan();

  SvgAspectRatio GetAspectRatio();

  RectangleF ResolveBounds(Canvas p0);
}
