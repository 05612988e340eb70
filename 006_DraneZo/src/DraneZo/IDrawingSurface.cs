/*
 * Drawing surface contract covering point transformation, length measurement, translation, origin,
 * clip region, brush creation, separate X and Y scales and a flip flag.
 */
#nullable disable
using System.Drawing;

namespace DraneZo;

internal interface IDrawingSurface
{
  PointF TransformPoint(kxq arg0);

  double MeasureLength(zsa arg0, bool arg1);

  void Translate(double arg0, double arg1);

  PointF GetOrigin();

  void SetOrigin(PointF arg0);

  ypm GetClipRegion();

  [dvp(true)]
  trr GetAlignment();

  [dvp(true)]
  hne CreateBrush(bei arg0, fbz arg1);

  double GetScaleX();

  double GetScaleY();

  bool IsFlipped();

  void SetFlipped(bool arg0);
}
