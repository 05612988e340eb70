/*
 * Draws strings at points and collects rectangles grouped by integer key.
 */
using System.Collections.Generic;
using System.Drawing;
internal interface ITextMeasurer
{
  void DrawString(string text, PointF point2);

  void AddRegion(int num, RectangleF rect);

  IDictionary<int, List<RectangleF>> GetRegions();
}
