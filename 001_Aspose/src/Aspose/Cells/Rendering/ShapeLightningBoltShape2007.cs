/*
 * Outlines an eleven-point zigzag bolt from corner to corner of the bounding box, as a closed
 * polygon built from fixed fractions of the width and height. GenerateRoundedGraph picks one of
 * four mirror images by LineDrawType and places the points from _offsetX/_offsetY, ignoring the
 * rectangle's own X and Y. The static GetConnectionPoints returns seven of the LineDrawType 1
 * vertices in the given rectangle's absolute coordinates, whatever the orientation.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
  internal class ShapeLightningBoltShape2007 : BaseShape
  {
    internal ShapeLightningBoltShape2007(
      AbstractGraphics g,
      float x,
      float y,
      ShapeShape2007 shape)
      : base(g, x, y, (Drawing.BaseShapeDrawing) shape)
    {
    }

    internal override GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      float x = (float) this._offsetX;
      float y = (float) this._offsetY;
      float width = rectangle.Width;
      float height = rectangle.Height;
      PointF[] points = new PointF[11];
      // Case 1 runs to the bottom-right corner. Case 2 is case 1 flipped vertically (y becomes
      // height minus y), case 4 is case 1 flipped horizontally, and case 3 is case 1 flipped both
      // ways. Case 1's (0.77w, 0.56h) becomes (0.77w, 0.44h) in case 2, (0.23w, 0.56h) in case 4
      // and (0.23w, 0.44h) in case 3.
      switch (this._shape.LineDrawType)
      {
        case 1:
          // For a 100×50 box at zero offset, case 1 starts at (0, 9) and reaches its far point
          // (100, 50) at index 6.
          points[0] = new PointF(x, y + 0.18f * height);
          points[1] = new PointF(x + 0.4f * width, y);
          points[2] = new PointF(x + 0.6f * width, y + 0.28f * height);
          points[3] = new PointF(x + 0.51f * width, y + 0.32f * height);
          points[4] = new PointF(x + 0.77f * width, y + 0.56f * height);
          points[5] = new PointF(x + 0.7f * width, y + 0.6f * height);
          points[6] = new PointF(x + width, y + height);
          points[7] = new PointF(x + 0.47f * width, y + 0.7f * height);
          points[8] = new PointF(x + 0.59f * width, y + 0.65f * height);
          points[9] = new PointF(x + 0.24f * width, y + 0.46f * height);
          points[10] = new PointF(x + 0.35f * width, y + 0.4f * height);
          break;
        case 2:
          points[0] = new PointF(x + width, y);
          points[1] = new PointF(x + 0.7f * width, y + 0.4f * height);
          points[2] = new PointF(x + 0.77f * width, y + 0.44f * height);
          points[3] = new PointF(x + 0.51f * width, y + 0.68f * height);
          points[4] = new PointF(x + 0.6f * width, y + 0.72f * height);
          points[5] = new PointF(x + 0.4f * width, y + height);
          points[6] = new PointF(x, y + 0.82f * height);
          points[7] = new PointF(x + 0.35f * width, y + 0.6f * height);
          points[8] = new PointF(x + 0.24f * width, y + 0.54f * height);
          points[9] = new PointF(x + 0.59f * width, y + 0.35f * height);
          points[10] = new PointF(x + 0.47f * width, y + 0.3f * height);
          break;
        case 3:
          points[0] = new PointF(x, y);
          points[1] = new PointF(x + 0.3f * width, y + 0.4f * height);
          points[2] = new PointF(x + 0.23f * width, y + 0.44f * height);
          points[3] = new PointF(x + 0.49f * width, y + 0.68f * height);
          points[4] = new PointF(x + 0.4f * width, y + 0.72f * height);
          points[5] = new PointF(x + 0.6f * width, y + height);
          points[6] = new PointF(x + width, y + 0.82f * height);
          points[7] = new PointF(x + 0.65f * width, y + 0.6f * height);
          points[8] = new PointF(x + 0.76f * width, y + 0.54f * height);
          points[9] = new PointF(x + 0.41f * width, y + 0.35f * height);
          points[10] = new PointF(x + 0.53f * width, y + 0.3f * height);
          break;
        case 4:
          points[0] = new PointF(x + width, y + 0.18f * height);
          points[1] = new PointF(x + 0.6f * width, y);
          points[2] = new PointF(x + 0.4f * width, y + 0.28f * height);
          points[3] = new PointF(x + 0.49f * width, y + 0.32f * height);
          points[4] = new PointF(x + 0.23f * width, y + 0.56f * height);
          points[5] = new PointF(x + 0.3f * width, y + 0.6f * height);
          points[6] = new PointF(x, y + height);
          points[7] = new PointF(x + 0.53f * width, y + 0.7f * height);
          points[8] = new PointF(x + 0.41f * width, y + 0.65f * height);
          points[9] = new PointF(x + 0.76f * width, y + 0.46f * height);
          points[10] = new PointF(x + 0.65f * width, y + 0.4f * height);
          break;
      }
      // Vertices are joined in array order, and the last is joined back to the first.
      graphicsPath.AddPolygon(points);
      graphicsPath.CloseFigure();
      return graphicsPath;
    }

    /// <summary>
    /// The points are case 1 vertices 1, 0, 9, 7, 6, 4 and 2 in that order, taken from r's own X
    /// and Y rather than offsets. For r at (0,0) sized 100×50: (40,0), (0,9), (24,23), (47,35),
    /// (100,50), (77,28), (60,14).
    /// </summary>
    internal static PointF[] GetConnectionPoints(RectangleF r)
    {
      float x = r.X;
      float y = r.Y;
      float right = r.X + r.Width;
      float bottom = r.Y + r.Height;
      float width = r.Width;
      float height = r.Height;
      return new PointF[7]
      {
        new PointF(x + 0.4f * width, y),
        new PointF(x, y + 0.18f * height),
        new PointF(x + 0.24f * width, y + 0.46f * height),
        new PointF(x + 0.47f * width, y + 0.7f * height),
        new PointF(right, bottom),
        new PointF(x + 0.77f * width, y + 0.56f * height),
        new PointF(x + 0.6f * width, y + 0.28f * height)
      };
    }
  }
}
