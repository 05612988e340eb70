/*
 * Base for text layout nodes that shrinks a rectangle by the extents of two optional child boxes.
 */
#nullable disable
using System.Drawing;

#nullable disable

internal abstract class TextLayoutBase4 : ExtentAwareNode
{
  public override void ReadIdentity(ParseContext g) => base.ReadIdentity(g);

  /// <summary>
  /// Each of the two children counts only when it is present and its precedence equals 149; the
  /// first one also moves Y down by its slot and keeps the height. The summed slot is taken from
  /// the height for Middle or Center and from the width otherwise. With slots 4 and 6 and direction
  /// Middle, Y moves down by 4 and the height shrinks by 10.
  /// </summary>
  protected void ApplyInsets(RectangleF rectangle, Alignment direction, Argument2 g)
  {
    int num1 = 0;
    LayoutBoxNode box = (LayoutBoxNode) this.GetChild(57);
    if (box != null && box.GetPrecedence() == 149)
    {
      int num2 = ((ITimingValues) box.GetExtent()).GetSlot(g);
      num1 += num2;
      float height = rectangle.Height;
      rectangle.Y += (float) num2;
      rectangle.Height = height;
    }
    CellBoxLayout cell = (CellBoxLayout) this.GetChild(56);
    if (cell != null && cell.GetPrecedence() == 149)
      num1 += ((ITimingValues) cell.GetExtent()).GetSlot(g);
    // A zero or negative total leaves the width and height alone.
    if (num1 <= 0)
      return;
    if (direction == Alignment.Middle || direction == Alignment.Center)
      rectangle.Height -= (float) num1;
    else
      rectangle.Width -= (float) num1;
  }
}
