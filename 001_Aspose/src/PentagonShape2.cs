/*
 * Builds the closed five-point path of a pentagon sized by the given rectangle and oriented up or
 * down by buci.xau.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
#nullable disable
internal sealed class PentagonShape2 : ShapeBase
{
  internal PentagonShape2(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, (ShapeObject) renderer)
  {
  }

  /// <summary>
  /// Only the width and height of rect are used; bucl and bucm shift every point, and any other xau
  /// value leaves all five points at (0,0).
  /// </summary>
  internal override GraphicsPath CreatePentagonPath(RectangleF rect)
  {
    GraphicsPath path = new GraphicsPath();
    PointF[] points = new PointF[5];
    // Values 1 and 4 put the apex at the top: a 100 by 100 rect with zero shifts gives (50,0),
    // (100,38), (81,100), (19,100), (0,38).
    switch (this.buci.xau)
    {
      case 1:
      case 4:
        points[0] = new PointF(rect.Width / 2f + this.bucl, this.bucm);
        points[1] = new PointF(rect.Width + this.bucl, rect.Height / 2f - rect.Height / 2f * 0.24f + this.bucm);
        points[2] = new PointF(rect.Width / 2f + rect.Width / 2f * 0.62f + this.bucl, rect.Height + this.bucm);
        points[3] = new PointF(rect.Width / 2f - rect.Width / 2f * 0.62f + this.bucl, rect.Height + this.bucm);
        points[4] = new PointF(this.bucl, rect.Height / 2f - rect.Height / 2f * 0.24f + this.bucm);
        break;
      // Values 2 and 3 mirror this vertically: (19,0), (81,0), (100,62), (50,100), (0,62).
      case 2:
      case 3:
        points[0] = new PointF(this.bucl + rect.Width / 2f * 0.38f, this.bucm);
        points[1] = new PointF(rect.Width / 2f + rect.Width / 2f * 0.62f + this.bucl, this.bucm);
        points[2] = new PointF(rect.Width + this.bucl, rect.Height / 2f + rect.Height / 2f * 0.24f + this.bucm);
        points[3] = new PointF(rect.Width / 2f + this.bucl, this.bucm + rect.Height);
        points[4] = new PointF(this.bucl, rect.Height / 2f + rect.Height / 2f * 0.24f + this.bucm);
        break;
    }
    path.AddLine(points[0], points[1]);
    path.AddLine(points[1], points[2]);
    path.AddLine(points[2], points[3]);
    path.AddLine(points[3], points[4]);
    path.AddLine(points[4], points[0]);
    path.CloseFigure();
    return path;
  }
}
