/*
 * Draws text at a point and records rectangles per integer key, exposed as a dictionary of
 * rectangle lists.
 */
using System.Collections.Generic;
using System.Drawing;

#nullable disable
internal interface IRectangleRegistry
{
  void DrawTextAt(string p0, PointF p1);

  void AddRegion(int p0, RectangleF p1);

  IDictionary<int, List<RectangleF>> PageRegions();
}
