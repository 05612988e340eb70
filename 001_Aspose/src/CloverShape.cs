/*
 * Builds a four-pointed star outline. Four outer points lie on the ellipse that fills the bounds,
 * and four inner points lie on a smaller ellipse with the same centre, sized by an adjustment
 * value. The path zigzags between outer and inner points through all four quadrants.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CloverShape : ShapeBase
{
  internal CloverShape(RenderContext context, float width, float height, ShapeRenderer2 renderer)
    : base(context, width, height, (ShapeObject) renderer)
  {
  }

  internal override GraphicsPath CreatePath(RectangleF bounds)
  {
    float x = bounds.X;
    float y = bounds.Y;
    float width = bounds.Width;
    float height = bounds.Height;
    float inset = 0.0f;
    // The adjustment is the row of the frame's first buyr entry, or 8111 when buyr is empty. The
    // inset is height/2 times (1 - adj/(ShapeScale/2)), so innerHeight below equals twice the
    // inset. Example: height 100 and adj = ShapeScale/4 give inset 25 and innerHeight 50.
    inset = !(RenderContext2.GetFrame().buyr.Count > 0) ? height / 2f * (1f - 8111f / (ShapeScale / 2f)) : height / 2f * (1f - Convert.ToSingle(((IndexPair2) RenderContext2.GetFrame().buyr[0]).GetRow()) / (ShapeScale / 2f));
    float innerOffset = height / 2f - inset;
    float innerHeight = height - 2f * innerOffset;
    // Keeps the inner ellipse in the bounds' aspect ratio: width 200, height 100 and innerHeight
    // 50 give innerWidth 100.
    float innerWidth = innerHeight * width / height;
    GraphicsPath graphicsPath = new GraphicsPath();
    PointF[] points = new PointF[3];
    // Each pass adds two segments: from the outer point at index*90, to the inner point offset by
    // 45, to the outer point at the next multiple of 90. Sines are negated because screen y grows
    // downward.
    for (int index = 0; index < 4; ++index)
    {
      points[0] = new PointF((float) ((double) x + (double) width / 2.0 + Math.Cos(fau.avmr(index * 90)) * (double) width / 2.0), (float) ((double) y + (double) height / 2.0 + -Math.Sin(fau.avmr(index * 90)) * (double) height / 2.0));
      points[1] = new PointF((float) ((double) x + (double) width / 2.0 + Math.Cos(fau.avmr(45 + index * 90)) * (double) innerWidth / 2.0), (float) ((double) y + (double) height / 2.0 + -Math.Sin(fau.avmr(45 + index * 90)) * (double) innerHeight / 2.0));
      points[2] = new PointF((float) ((double) x + (double) width / 2.0 + Math.Cos(fau.avmr((index + 1) * 90)) * (double) width / 2.0), (float) ((double) y + (double) height / 2.0 + -Math.Sin(fau.avmr((index + 1) * 90)) * (double) height / 2.0));
      graphicsPath.AddLine(points[0], points[1]);
      graphicsPath.AddLine(points[1], points[2]);
    }
    return graphicsPath;
  }
}
