/*
 * Builds an axis-aligned rectangle from any two opposite corners.
 */
using System.Drawing;

internal sealed class NormalizedRect : NameBase3
{
    private RectangleF bounds;

    public NormalizedRect(PointF p0, PointF p1)
      : base(4, 11)
    {
      double x1 = (double) p0.X;
      double y1 = (double) p0.Y;
      double x2 = (double) p1.X;
      double y2 = (double) p1.Y;
      // Swapping corners keeps width and height non-negative: p0=(5,2), p1=(1,8) gives x 1..5, y
      // 2..8, so the bounds are (1,2,4,6).
      if (x1 > x2)
      {
        double num = x1;
        x1 = x2;
        x2 = num;
      }
      if (y1 > y2)
      {
        double num = y1;
        y1 = y2;
        y2 = num;
      }
      this.bounds = new RectangleF((float) x1, (float) y1, (float) (x2 - x1), (float) (y2 - y1));
    }

    public RectangleF GetBounds() => this.bounds;
}
