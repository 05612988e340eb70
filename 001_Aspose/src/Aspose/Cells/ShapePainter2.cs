/*
 * Builds GDI+ paths from a shape's fill path data and draws them onto the render canvas.
 * BuildPaths scales each path's points from its own coordinate space into the shape rectangle.
 * While doing so it grows a bounding box that starts as the shape rectangle, and appends that box
 * as one extra rectangle path after the shape paths. DrawShape saves the canvas state and applies
 * ApplyTransform. It then fills and strokes every path except that last bounding rectangle,
 * disposes all paths and restores the state.
 */
namespace Aspose.Cells;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapePainter2 : ShapeBase
{
    internal ShapePainter2(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, (ShapeObject)options)
    {
    }

    internal static GraphicsPath[] BuildPaths(ShapeObject shape)
    {
        // The rectangle is fetched once per coordinate. The four values form the shape bounds used
        // for offsets, scale factors and the initial bounding box.
        RectangleF rectangleF = shape.GetRectangle();
        float xc = rectangleF.X;
        rectangleF = shape.GetRectangle();
        float yc = rectangleF.Y;
        rectangleF = shape.GetRectangle();
        float width = rectangleF.Width;
        rectangleF = shape.GetRectangle();
        RectangleF bounds = new RectangleF(xc, yc, width, rectangleF.Height);
        // Without fill path data there is nothing to build, and the caller gets null.
        if (shape.GetFill() == null)
        {
            return null;
        }
        PathCollectionRecord pathCollection = shape.GetFill();
        int count = pathCollection.Items().Count;
        // One extra slot holds the bounding rectangle built after the loop.
        GraphicsPath[] paths = new GraphicsPath[count + 1];
        float pathWidth = 0f;
        float pathHeight = 0f;
        float currentX = 0f;
        float currentY = 0f;
        float x1 = 0f;
        float y1 = 0f;
        float x2 = 0f;
        float y2 = 0f;
        // The bounds are truncated to int for the offsets and box size, while the bounding box
        // starts from the float values.
        int left = (int)bounds.X;
        int top = (int)bounds.Y;
        int boxWidth = (int)bounds.Width;
        int boxHeight = (int)bounds.Height;
        float scaleX = 0f;
        float scaleY = 0f;
        float minX = bounds.X;
        float minY = bounds.Y;
        float maxX = bounds.Right;
        float maxY = bounds.Bottom;
        for (int i = 0; i < count; i++)
        {
            pathWidth = (int)((PathData)pathCollection.Items()[i]).bxfc();
            pathHeight = (int)((PathData)pathCollection.Items()[i]).bxfb();
            // A path with zero width falls back to a fixed factor from the DPI and EMU per point.
            // Otherwise the path is stretched to the box: a 100-wide path in a 200-wide box gives
            // scaleX 2, so point x 10 lands at left + 20.
            if (pathWidth == 0f)
            {
                scaleX = 1f / 72f * UnitConverter3.GetDpi() / (float)UnitConverter3.EmuPerPoint;
            }
            else
            {
                scaleX = (float)boxWidth / pathWidth;
            }
            if (pathHeight == 0f)
            {
                scaleY = 1f / 72f * UnitConverter3.GetDpi() / (float)UnitConverter3.EmuPerPoint;
            }
            else
            {
                scaleY = (float)boxHeight / pathHeight;
            }
            GraphicsPath graphicsPath = new GraphicsPath();
            foreach (PathCommand4 item in ((PathData)pathCollection.Items()[i]).bxfa())
            {
                // Slots beyond the command's point count stay at (0,0).
                PointF[] points = new PointF[4];
                if (item.btnz().Count == 1)
                {
                    points[0] = (PointF)item.btnz()[0];
                }
                if (item.btnz().Count == 2)
                {
                    points[0] = (PointF)item.btnz()[0];
                    points[1] = (PointF)item.btnz()[1];
                }
                if (item.btnz().Count == 3)
                {
                    points[0] = (PointF)item.btnz()[0];
                    points[1] = (PointF)item.btnz()[1];
                    points[2] = (PointF)item.btnz()[2];
                }
                if (item.btnz().Count == 4)
                {
                    points[0] = (PointF)item.btnz()[0];
                    points[1] = (PointF)item.btnz()[1];
                    points[2] = (PointF)item.btnz()[2];
                    points[3] = (PointF)item.btnz()[3];
                }
                PathCommand command = item.btny();
                switch (command)
                {
                    // Command 3 closes the current figure without moving the current point.
                    case (PathCommand)3:
                        graphicsPath.CloseFigure();
                        break;
                    // Command 2 starts a figure and moves the current point to the scaled
                    // points[0]. Nothing is drawn.
                    case (PathCommand)2:
                        {
                            graphicsPath.StartFigure();
                            currentX = Scale(points[0].X, scaleX) + (float)left;
                            currentY = Scale(points[0].Y, scaleY) + (float)top;
                            minX = Math.Min(minX, currentX);
                            minY = Math.Min(minY, currentY);
                            maxX = Math.Max(maxX, currentX);
                            maxY = Math.Max(maxY, currentY);
                            break;
                        }

                    // Command 0 draws a line from the current point to the scaled points[1], and
                    // points[0] is not used.
                    case (PathCommand)0:
                        x1 = Scale(points[1].X, scaleX) + (float)left;
                        y1 = Scale(points[1].Y, scaleY) + (float)top;
                        graphicsPath.AddLine(currentX, currentY, x1, y1);
                        currentX = x1;
                        currentY = y1;
                        minX = Math.Min(minX, currentX);
                        minY = Math.Min(minY, currentY);
                        maxX = Math.Max(maxX, currentX);
                        maxY = Math.Max(maxY, currentY);
                        break;
                    // Command 1 draws a cubic Bezier from the current point, with the scaled
                    // points[1] and points[2] as controls and points[3] as the end.
                    case (PathCommand)1:
                        {
                            x1 = Scale(points[1].X, scaleX) + (float)left;
                            y1 = Scale(points[1].Y, scaleY) + (float)top;
                            x2 = Scale(points[2].X, scaleX) + (float)left;
                            y2 = Scale(points[2].Y, scaleY) + (float)top;
                            float x3 = Scale(points[3].X, scaleX) + (float)left;
                            float y3 = Scale(points[3].Y, scaleY) + (float)top;
                            graphicsPath.AddBezier(currentX, currentY, x1, y1, x2, y2, x3, y3);
                            minX = Math.Min(Math.Min(minX, currentX), x3);
                            minY = Math.Min(Math.Min(minY, currentY), y3);
                            maxX = Math.Max(Math.Max(maxX, currentX), x3);
                            maxY = Math.Max(Math.Max(maxY, currentY), y3);
                            // Control points can lie off the curve, so the curve itself is sampled
                            // at steps of 0.01 in t. The box then widens only by points the curve
                            // actually passes through.
                            for (float t = 0f; t <= 1f; t += 0.01f)
                            {
                                PointF pointF = ArcMath.apfe(t, new PointF(currentX, currentY), new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3));
                                minX = Math.Min(minX, pointF.X);
                                minY = Math.Min(minY, pointF.Y);
                                maxX = Math.Max(maxX, pointF.X);
                                maxY = Math.Max(maxY, pointF.Y);
                            }
                            currentX = x3;
                            currentY = y3;
                            break;
                        }

                    // Command 5 adds an arc. points[1] gives radii that are scaled but not offset
                    // by left/top, and points[2] gives the start and sweep angles unscaled.
                    case (PathCommand)5:
                        {
                            x1 = Scale(points[1].X, scaleX);
                            y1 = Scale(points[1].Y, scaleY);
                            x2 = points[2].X;
                            y2 = points[2].Y;
                            // Only the sweep is adjusted, and a zero start angle is passed on as
                            // it is.
                            if (y2 == 0f)
                            {
                                y2 = 0.1f;
                            }
                            // ArcMath.apfe derives the ellipse center from the current point, the
                            // radii and the start angle. The GDI+ arc rectangle starts at that
                            // center minus the radii, with width and height twice the radii.
                            PointF center = ArcMath.apfe(currentX, currentY, x1, y1, x2);
                            PointF origin = default(PointF);
                            origin.X = center.X - x1;
                            origin.Y = center.Y - y1;
                            graphicsPath.AddArc(origin.X, origin.Y, x1 * 2f, y1 * 2f, x2, y2);
                            // The current point moves to the arc's actual end, read back from the
                            // path.
                            PointF lastPoint = graphicsPath.GetLastPoint();
                            currentX = lastPoint.X;
                            currentY = lastPoint.Y;
                            RectangleF arcBounds = ArcMath.apfe(center, x1, y1, x2, y2);
                            // Both corners of the arc bounds are merged into the running min and
                            // max.
                            minX = Math.Min(minX, arcBounds.X);
                            minY = Math.Min(minY, arcBounds.Y);
                            maxX = Math.Max(maxX, arcBounds.X);
                            maxY = Math.Max(maxY, arcBounds.Y);
                            minX = Math.Min(minX, arcBounds.Right);
                            minY = Math.Min(minY, arcBounds.Bottom);
                            maxX = Math.Max(maxX, arcBounds.Right);
                            maxY = Math.Max(maxY, arcBounds.Bottom);
                            break;
                        }
                }
            }

            paths[i] = graphicsPath;
        }

        // The final path is the rectangle spanning the smallest and largest coordinates seen, and
        // it is never smaller than the shape rectangle.
        paths[count] = new GraphicsPath();
        paths[count].AddRectangle(RectangleF.FromLTRB(minX, minY, maxX, maxY));
        return paths;
    }

    private static float Scale(float value, float factor)
    {
        return value * factor;
    }

    internal override void DrawShape()
    {
        GraphicsPath[] paths = BuildPaths(RenderContext2);
        if (paths == null)
        {
            return;
        }
        int count = paths.Length;
        // A single path means there are no fill paths, only the bounding rectangle, so it is
        // disposed and nothing is drawn.
        if (count <= 1)
        {
            paths[0].Dispose();
            return;
        }
        GraphicsState state = GraphicsCanvas.Save();
        // The transform is applied before drawing, inside the saved state that is restored after
        // drawing.
        ApplyTransform(RenderContext2.GetRectangle());
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        // The loop stops before the last path, so the bounding rectangle is neither filled nor
        // stroked. Fill is skipped when the left handle's aqmb() is true, and the stroke is
        // skipped when the right handle's bera() is true.
        for (int i = 0; i < count - 1; i++)
        {
            if (!RenderContext2.GetLeftHandle().aqmb())
            {
                CellGeometryHelpers.FillPath(GraphicsCanvas, RenderContext2.GetLeftHandle(), paths[i]);
            }
            if (!RenderContext2.GetRightHandle().bera())
            {
                GraphicsCanvas.DrawPath(pen, paths[i]);
            }
        }
        foreach (GraphicsPath path in paths)
        {
            path.Dispose();
        }
        GraphicsCanvas.RestoreState(state);
    }

    internal override void ApplyTransform(RectangleF bounds)
    {
        // All transforms pivot on the rectangle's center.
        float centerX = bounds.X + bounds.Width / 2f;
        float centerY = bounds.Y + bounds.Height / 2f;
        float scaleX = 1f;
        float scaleY = 1f;
        double rotation = 0.0;
        // Flips are applied only when buco is true.
        if (buco)
        {
            if (RenderContext2.shape.IsFlippedHorizontally)
            {
                scaleX = 0f - scaleX;
            }
            // A vertical flip negates scaleY.
            if (RenderContext2.shape.IsFlippedVertically)
            {
                scaleY = 0f - scaleY;
            }
        }
        rotation = (float)(rotation % 360.0);
        Matrix matrix = new Matrix();
        matrix.Translate(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY));
        matrix.Rotate(0f - (float)rotation);
        // The flip is prepended, and the final translate moves the center to the origin first, so
        // points are flipped about the center. With a horizontal flip, a point 10 right of center
        // ends up 10 left of it.
        Matrix flipMatrix = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f);
        matrix.Multiply(flipMatrix, MatrixOrder.Prepend);
        matrix.Translate(0f - DrawingUtils.KeepSize(centerX), 0f - DrawingUtils.KeepSize(centerY));
        GraphicsCanvas.MultiplyTransform(matrix);
        flipMatrix.Dispose();
        matrix.Dispose();
        // When cews() is true, an extra matrix built from the three rotation angles about the same
        // center is multiplied in after the flip.
        if (RenderContext2.shape.cejz().cesp().cews())
        {
            Matrix rotationMatrix = kkl.bywx(RenderContext2.shape.cejz().cesp().RotationX, RenderContext2.shape.cejz().cesp().RotationY, RenderContext2.shape.cejz().cesp().RotationZ, new PointF(centerX, centerY));
            GraphicsCanvas.MultiplyTransform(rotationMatrix);
            rotationMatrix.Dispose();
        }
        // The base transform is applied last.
        base.ApplyTransform(bounds);
    }
}
