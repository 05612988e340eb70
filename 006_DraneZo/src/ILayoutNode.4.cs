/*
 * Cloneable node, measured against a RectangleF, a Location and a flag, with a compactness query.
 */
using System.Drawing;

#nullable disable
internal interface ILayoutNode
{
  ILayoutNode Clone();

  obs Measure(RectangleF p0, Location p1, bool p2);

  bool IsCompact();
}
