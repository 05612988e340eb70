/*
 * Draws using two lpu values, an eye, and a position and size.
 */
#nullable disable
using System.Drawing;

namespace DraneZo;

internal interface IShapeDrawer
{
  void Draw(
    lpu arg0,
    lpu arg1,
    eye arg2,
    PointF arg3,
    SizeF arg4);
}
