/*
 * Builds a rectangle outline with one rounded corner, chosen by xau: 1 top-right, 2 bottom-right,
 * 3 bottom-left, 4 top-left. The radius comes from the frame's first buyr value scaled against the
 * shorter side, or is 16% of the shorter side when there is no frame or no value. A radius of zero
 * or less gives a plain rectangle. GetInnerRect insets the two sides that meet the rounded corner
 * by a third of the radius.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

sealed class RoundedCornerPath : ShapeBase
{
 internal RoundedCornerPath(RenderContext context, float width, float height, ShapeOptions2 options) : base(context, width, height, options)
 {
 }
 override internal GraphicsPath GetPath(RectangleF bounds)
 {
  return CreateCornerPath(RenderContext2, bounds)[0];
 }
 internal static GraphicsPath[] CreateCornerPath(ShapeObject shape, RectangleF bounds)
 {
  float diameter=0;
  float radius=0;
  float divisor = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
  GraphicsPath path = new GraphicsPath();
  if (shape.GetFrame()!=null)
  {
  if (shape.GetFrame().buyr.Count > 0)
   radius = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(shape.GetFrame().buyr[0])
   / divisor;
  else
   radius = Math.Min(bounds.Width, bounds.Height) * 0.16f;
  } else radius = Math.Min(bounds.Width, bounds.Height) * 0.16f;
  // Example: a 100×60 box with no frame gets radius 60 × 0.16 = 9.6 and arc squares of 19.2; a
  // zero or negative frame value falls back to the plain rectangle here.
  if (radius <= 0)
  {
   path.AddRectangle(bounds);
  }
  else
  {
   diameter = radius * 2;
   SizeF size = new SizeF(diameter, diameter);
   // arc starts at the top-left corner; cases 1 to 3 move it to their corner before AddArc.
   RectangleF arc = new RectangleF(bounds.Location, size);
   PointF[] points = new PointF[5];
   if (radius != 0)
   {
  // Each case draws its arc and the straight sides it needs, and CloseFigure then adds the last
  // edge back to the figure's start. Values of xau outside 1 to 4 add no figure.
  switch (shape.xau)
   {
    case 1:
     points[0] = new PointF(bounds.X, bounds.Y);
     points[1] = new PointF(bounds.Right - radius, bounds.Y);
     points[2] = new PointF(bounds.Right, radius + bounds.Y);
     points[3] = new PointF(bounds.Right, bounds.Bottom);
     points[4] = new PointF(bounds.X, bounds.Bottom);
     arc.X = bounds.Right - diameter;
     path.AddArc(arc, 270, 90);
     path.AddLine(points[3], points[4]);
     path.AddLine(points[4], points[0]);
     break;
    case 2:
     points[0] = new PointF(bounds.X, bounds.Y);
     points[1] = new PointF(bounds.Right, bounds.Y);
     points[2] = new PointF(bounds.Right, bounds.Bottom - radius);
     points[3] = new PointF(bounds.Right - radius, bounds.Bottom);
     points[4] = new PointF(bounds.X, bounds.Bottom);
     path.AddLine(points[0], points[1]);
     arc.X = bounds.Right - diameter;
     arc.Y = bounds.Bottom - diameter;
     path.AddArc(arc, 0, 90);
     path.AddLine(points[4], points[0]);
     break;
    case 3:
     points[0] = new PointF(bounds.X, bounds.Y);
     points[1] = new PointF(bounds.Right, bounds.Y);
     points[2] = new PointF(bounds.Right, bounds.Bottom);
     points[3] = new PointF(bounds.Right - radius, bounds.Bottom);
     points[4] = new PointF(bounds.X, bounds.Bottom - radius);
     path.AddLine(points[0], points[1]);
     path.AddLine(points[1], points[2]);
     arc.X = bounds.Right - diameter;
     arc.Y = bounds.Bottom - diameter;
     arc.X = bounds.Left;
     path.AddArc(arc, 90, 90);
     break;
    case 4:
     points[0] = new PointF(radius + bounds.X, bounds.Y);
     points[1] = new PointF(bounds.Right, bounds.Y);
     points[2] = new PointF(bounds.Right, bounds.Bottom);
     points[3] = new PointF(bounds.X, bounds.Bottom);
     points[4] = new PointF(bounds.X, radius + bounds.Y);
     path.AddArc(arc, 180, 90);
     path.AddLine(points[1], points[2]);
     path.AddLine(points[2], points[3]);
     break;
   }
   }
  }

  path.CloseFigure();
  return new GraphicsPath[]
{
 path
};
 }
 override internal RectangleF GetInnerRect(RectangleF bounds)
 {
  // The bounds argument is replaced by the context's own rectangle before insetting.
  bounds = InsetRectangle(RenderContext2.GetRectangle());
  return bounds;
 }
 RectangleF InsetRectangle(RectangleF bounds)
 {
  float bottom;
  float radius = 0;
  bottom = 0;
  if (RenderContext2.GetFrame()!=null)
  {
  // Same radius rule as CreateCornerPath, except that a frame value is divided by ShapeScale.
  if (RenderContext2.GetFrame().buyr.Count > 0)
   radius = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0])
   / ShapeScale;
  else
   radius = Math.Min(bounds.Width, bounds.Height) * 0.16f;
  } else radius = Math.Min(bounds.Width, bounds.Height) * 0.16f;
  if (radius <= 0)
   return bounds;
  float inset, left, top, right;
  int corner;
  RectangleF inner = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
  // Continuing the 100×60 example: the inset is 3.2, and for xau 1 the result is Y + 3.2, width
  // 96.8, height 56.8; other xau values return the rectangle unchanged.
  inset = radius / 3;
  left = 0;
  top = 0;
  right = 0;
  corner = RenderContext2.xau;
  switch (corner)
  {
    case 1:
     top = inset;
     right = inset;
     break;
    case 2:
     right = inset;
     bottom = inset;
     break;
    case 3:
     left = inset;
     bottom = inset;
     break;
    case 4:
     left = inset;
     top = inset;
     break;
   }
  inner.X += left;
  inner.Width -= left;
  inner.Width -= right;
  inner.Y += top;
  inner.Height -= top;
  inner.Height -= bottom;
  return inner;
 }
}
