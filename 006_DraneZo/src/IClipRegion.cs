/*
 * Clip region that can be copied, tested for emptiness and applied to a rectangle under a
 * transform.
 */
using System.Drawing;


internal interface IClipRegion
{
  IClipRegion Clone();

  ClipResult Clip(RectangleF p0, TransformInfo p1, bool p2);

  bool IsEmpty();
}
