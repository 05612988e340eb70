/*
 * Turns a shape's stored geometry paths (GeoPath) into GraphicsPaths and draws them.
 * GenerateGraphs scales each geometry path from its own width and height to the shape's
 * OriginalRect and moves it to the rectangle's origin. It also tracks the extreme coordinates, and
 * it appends one extra rectangle path that bounds every point and the rectangle itself.
 * DrawShapeGraph fills and strokes all paths except that last rectangle, draws the text in
 * OriginalRect, then disposes every path. DrawText builds a flip matrix about the rectangle's
 * centre, plus an optional 3D-to-2D matrix, before handing off to the base text drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ods.DataInfo;
namespace Aspose.Cells.Rendering
{
    using GraphicsState = System.Drawing.Drawing2D.GraphicsState;
    using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;
    using RectangleF = System.Drawing.RectangleF;
    using Graphics = System.Drawing.Graphics;
    using Aspose.Cells.Internal.Rendering;

    /// <summary>
    /// Renderer for freeform shapes, built from the path commands stored in the shape's GeoPath.
    /// </summary>
    internal class ShapeFreeformShape2007 : BaseShape
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="shape">ShapeShape2007</param>
		internal ShapeFreeformShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) 
            : base(g, x, y, shape)
		{
		}

        /// <summary>
        /// Returns null when the shape has no GeoPath; otherwise it returns count+1 paths, the last
        /// being the bounding rectangle.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing shape)
        {
            RectangleF rectangle = new RectangleF(shape.OriginalRect.X, shape.OriginalRect.Y,shape.OriginalRect.Width, shape.OriginalRect.Height);
            if (shape.GeoPath == null)
            {
                return null;
            }
            GeomPathsInfo info = shape.GeoPath;
            int count = info.GeomPathInfos.Count;
            // The extra slot at index count holds the bounding rectangle built after the loop.
            GraphicsPath[] pathArray = new GraphicsPath[count+1];
            float right = 0.0f;
            float bottom = 0.0f;
            float x = 0.0f;
            float y = 0.0f;
            float endX = 0.0f;
            float endY = 0.0f;
            float leftBottomX = 0.0f;
            float leftBottomY = 0.0f;
            float rightTopX = 0.0f;
            float rightTopY = 0.0f;
            // The origin and size are truncated to whole numbers; for example, a width of 100.7
            // scales against 100.
            int offsetX = (int)rectangle.X;
            int offsetY = (int)rectangle.Y;
            int width = (int)rectangle.Width;
            int height = (int)rectangle.Height;
            float scaleX = 0.0f;
            float scaleY = 0.0f;
            // The bounds start as OriginalRect itself, so the final rectangle always contains it
            // even when every point lies inside.
            float minX = rectangle.X;
            float minY = rectangle.Y;
            float maxX = rectangle.Right;
            float maxY = rectangle.Bottom;
            for (int i = 0; i < count; i++)
            {
                // Each geometry path has its own coordinate space; its width and height are
                // truncated to integers before use as divisors.
                right = (int)((GeomPathInfo)info.GeomPathInfos[i]).Width;
                bottom = (int)((GeomPathInfo)info.GeomPathInfos[i]).Height;
                // A zero-width path would divide by zero, so a fixed factor built from DPI and
                // EMUsPerPt is used instead.
                if (right == 0)
                {
                    scaleX = 0.013888889f * UnitHelper.DPI / (float)UnitHelper.EMUsPerPt;
                }
                else
                {
                    // Integer width divided by a float gives a float scale; for example, width 200
                    // over a path width of 21600 gives about 0.00926, so X 10800 maps to 100 plus
                    // offsetX.
                    scaleX = width / right;
                }
                if (bottom == 0)
                {
                    scaleY = 0.013888889f * UnitHelper.DPI / (float)UnitHelper.EMUsPerPt;
                }
                else
                {
                    scaleY = height / bottom;
                }
                GraphicsPath path = new GraphicsPath();
                foreach(PathInfo info2 in ((GeomPathInfo)info.GeomPathInfos[i]).PathList)
                {
                    // Up to four stored points are copied; unused slots stay at (0,0), and a list
                    // of any other length leaves all four at (0,0).
                    PointF[] pts = new PointF[4];
                    if (info2.PointList.Count == 1)
                    {
                        pts[0] = (PointF)info2.PointList[0];
                    }
                    else if (info2.PointList.Count == 2)
                    {
                        pts[0] = (PointF)info2.PointList[0];
                        pts[1] = (PointF)info2.PointList[1];
                    }
                    else if (info2.PointList.Count == 3)
                    {
                        pts[0] = (PointF)info2.PointList[0];
                        pts[1] = (PointF)info2.PointList[1];
                        pts[2] = (PointF)info2.PointList[2];
                    }
                    else if (info2.PointList.Count == 4)
                    {
                        pts[0] = (PointF)info2.PointList[0];
                        pts[1] = (PointF)info2.PointList[1];
                        pts[2] = (PointF)info2.PointList[2];
                        pts[3] = (PointF)info2.PointList[3];
                    }
                    // The current point x,y carries over from command to command and from one
                    // geometry path to the next, because it is declared outside the loop.
                    switch (info2.Type)
                    {
                        case MsoPathType.MsopathClose:
                            path.CloseFigure();
                            break;

                        case MsoPathType.MsopathMoveTo:
                            {
                                path.StartFigure();
                                // MoveTo reads the first point, while LineTo and CurveTo take
                                // their coordinates from the second slot onward.
                                x = GetScaleValue(pts[0].X, scaleX) + offsetX;
                                y = GetScaleValue(pts[0].Y, scaleY) + offsetY;
                                minX = Math.Min(minX, x);
                                minY = Math.Min(minY, y);
                                maxX = Math.Max(maxX, x);
                                maxY = Math.Max(maxY, y);
                                break;
                            }
                        case MsoPathType.MsopathLineTo:
                            {
                                endX = GetScaleValue(pts[1].X, scaleX) + offsetX;
                                endY = GetScaleValue(pts[1].Y, scaleY) + offsetY;
                                path.AddLine(x, y, endX, endY);
                                x = endX;
                                y = endY;
                                minX = Math.Min(minX, x);
                                minY = Math.Min(minY, y);
                                maxX = Math.Max(maxX, x);
                                maxY = Math.Max(maxY, y);
                                break;
                            }
                        case MsoPathType.MsopathCurveTo:
                            {
                                endX = GetScaleValue(pts[1].X, scaleX) + offsetX;
                                endY = GetScaleValue(pts[1].Y, scaleY) + offsetY;
                                leftBottomX = GetScaleValue(pts[2].X, scaleX) + offsetX;
                                leftBottomY = GetScaleValue(pts[2].Y, scaleY) + offsetY;
                                rightTopX = GetScaleValue(pts[3].X, scaleX) + offsetX;
                                rightTopY = GetScaleValue(pts[3].Y, scaleY) + offsetY;
                                // GDI+ takes the start, two control points and the end, so
                                // endX/endY and leftBottomX/leftBottomY act as controls and
                                // rightTopX/rightTopY is the curve's end.
                                path.AddBezier(x, y, endX, endY, leftBottomX, leftBottomY, rightTopX, rightTopY);
                                minX = Math.Min(Math.Min(minX, x), rightTopX);
                                minY = Math.Min(Math.Min(minY, y), rightTopY);
                                maxX = Math.Max(Math.Max(maxX, x), rightTopX);
                                maxY = Math.Max(Math.Max(maxY, y), rightTopY);

                                // A cubic curve can bulge past its end points, so it is sampled at
                                // steps of 0.01 to widen the bounds; the control points themselves
                                // are not added.
                                for (float t = 0; t <= 1; t += 0.01f)
                                {
                                    PointF pointos = ShapeHelper.CalculateBezierPoint(t, new PointF(x, y),
                                        new PointF(endX, endY), new PointF(leftBottomX, leftBottomY), new PointF(rightTopX, rightTopY));
                                    minX = Math.Min(minX, pointos.X);
                                    minY = Math.Min(minY, pointos.Y);
                                    maxX = Math.Max(maxX, pointos.X);
                                    maxY = Math.Max(maxY, pointos.Y);
                                }
                                x = rightTopX;
                                y = rightTopY;
                                break;
                            }
                        case MsoPathType.MsopathArcTo:
                            {
                                // For arcs, the second point is scaled without the offset and
                                // serves as the radii. The third point is used unscaled as the
                                // start angle and sweep, and a zero sweep becomes 0.1.
                                endX = GetScaleValue(pts[1].X,scaleX);
                                endY = GetScaleValue(pts[1].Y,scaleY);
                                leftBottomX = (float)pts[2].X;
                                leftBottomY = (float)pts[2].Y;
                                if (0 == leftBottomY)
                                {
                                    leftBottomY = 0.1f;
                                }

                                // The ellipse's bounding square starts at the centre minus the
                                // radii and is twice the radii in each direction.
                                PointF center = ShapeHelper.GetCenterOfEllipse(x,y,endX,endY,leftBottomX);
                                PointF ponit1 = new PointF();
                                ponit1.X = center.X - endX;
                                ponit1.Y = center.Y - endY;
                                path.AddArc(ponit1.X, ponit1.Y, endX * 2, endY * 2, leftBottomX, leftBottomY);
                                // After the arc, the current point becomes wherever GDI+ ended the
                                // arc.
                                PointF point = path.GetLastPoint();
                                x = point.X;
                                y = point.Y;
                                // Both corners of the arc's bounding box are merged into the
                                // running bounds.
                                RectangleF boundingBox = ShapeHelper.GetEllipseArcBoundingBox(center, endX, endY, leftBottomX, leftBottomY);
                                minX = Math.Min(minX, boundingBox.X);
                                minY = Math.Min(minY, boundingBox.Y);
                                maxX = Math.Max(maxX, boundingBox.X);
                                maxY = Math.Max(maxY, boundingBox.Y);
                                minX = Math.Min(minX, boundingBox.Right);
                                minY = Math.Min(minY, boundingBox.Bottom);
                                maxX = Math.Max(maxX, boundingBox.Right);
                                maxY = Math.Max(maxY, boundingBox.Bottom);
                                break;
                            }
                    } 
                }
                pathArray[i] = path; 
            }
            // The final path is a plain rectangle from the merged minimum and maximum coordinates.
            pathArray[count] = new GraphicsPath();
            {
                pathArray[count].AddRectangle(RectangleF.FromLTRB(minX, minY, maxX, maxY));
            }
            return pathArray;
        }

        private static float GetScaleValue(float val, float scale)
        {
            return val * scale;
        }

        private bool NeedMultiplyScaleXY(float w, float h, int width, int height, Point pt, float scaleX, float scaleY)
        {
            if (pt.X > UnitHelper.EMUsPerPt || pt.Y > UnitHelper.EMUsPerPt)
            {
                return true;
            }
            if (pt.X > width || pt.Y > height)
            {
                return true;
            }
            if ((w > UnitHelper.EMUsPerPt || h > UnitHelper.EMUsPerPt) && width < UnitHelper.EMUsPerPt && height < UnitHelper.EMUsPerPt)
            {
                return true;
            }
            int xTmp = (int)(pt.X * scaleX);
            int yTmp = (int)(pt.Y * scaleY);
            if ((scaleX != 1 || scaleY != 1) && xTmp <= width && yTmp <= height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
		/// Draw shape graph.
		/// </summary>
		internal override void DrawShapeGraph()
		{
            // A null result means there is no geometry, so nothing is drawn.
            GraphicsPath[] paths = GenerateGraphs(_shape);
            if (paths == null)
            {
                return;
            }
            // A non-null result holds at least the bounding rectangle, so more than one entry
            // means there is at least one real figure; the paths are disposed at the end either
            // way.
            int numFigures = paths.Length;
            if (numFigures > 1)
            {
                float x = _shape.OriginalRect.X;
                float y = _shape.OriginalRect.Y;
                float width = _shape.OriginalRect.Width;
                float height = _shape.OriginalRect.Height;
                RectangleF rect = new RectangleF(x, y, width, height);

                GraphicsState gs = _graphics.Save();
                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
                GraphicsPath path = new GraphicsPath();
                // One brush over OriginalRect is shared by every figure, so a gradient or texture
                // continues across them.
                path.AddRectangle(rect);
                System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
                // The last entry is the bounding rectangle and is neither filled nor stroked.
                for (int i = 0; i < numFigures - 1; i++)
                {
                    if (!_shape.Fill.IsNoFill)
                    {
                        ShapeTextureFill textureFill = _shape.Fill.FillFormat.TextureFill;
                        // A texture that must not rotate with the shape is handled here. The
                        // figure's points are mapped to device space with the current transform
                        // and filled under an identity transform, so the texture keeps the page
                        // orientation.
                        if (textureFill != null && !textureFill.RotWithShape)
                        {
                            GraphicsState state = _graphics.Save();
                            PointF[] pfs = paths[i].PathPoints;
                            byte[] bs = paths[i].PathTypes;
                            _graphics.Transform.TransformPoints(pfs);
                            GraphicsPath gp = new GraphicsPath(pfs, bs);
                            System.Drawing.Drawing2D.Matrix identity = new System.Drawing.Drawing2D.Matrix();
                            _graphics.Transform = identity;
                            _graphics.FillPath(fillBrush, gp);
                            _graphics.Restore(state);
                            gp.Dispose();
                            identity.Dispose();
                        }
                        else
                        {
                            _graphics.FillPath(fillBrush, paths[i]);
                        }
                    }
                    // The outline is drawn after the fill so it sits on top of it.
                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawPath(pen, paths[i]);
                    }
                }
                // Text is drawn once, after all figures, while the antialiased state is still
                // active.
                DrawText(_shape.OriginalRect);
                _graphics.Restore(gs);
                path.Dispose();
                if (fillBrush != null)
                {
                    fillBrush.Dispose();
                }
                pen.Dispose();
            }
            // Every path, including the bounding rectangle, is disposed whether or not anything
            // was drawn.
            foreach (GraphicsPath p in paths)
            {
                p.Dispose();
            }
        }

        /// <summary>
        /// add combine rection and text 
        /// </summary>
        /// <param name="rectText"></param>
        internal override void DrawText(RectangleF rectText)
        {
            // Builds a matrix around the rectangle's centre, applies it and any 3D text rotation,
            // draws the base text, then restores the previous transform.
            GraphicsState gs = _graphics.Save();
            float cx = rectText.X + rectText.Width / 2;
            float cy = rectText.Y + rectText.Height / 2;

            float flipH = 1;
            float flipV = 1;
            double angle = 0;
            if (_hasFlip)
            {
                if (_shape.SourceShape.IsFlippedHorizontally)
                {
                    flipH = -flipH;
                }
                if (_shape.SourceShape.IsFlippedVertically)
                {
                    flipV = -flipV;
                    flipH = -flipH;
                    flipV = -flipV;
                }
            }
            angle = angle % 360;
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            // Translate defaults to Prepend, so points are moved to the origin, flipped, rotated,
            // then moved back: the flip happens about the centre.
            matrix.Translate(UtilDrawing.ToPointNetNoChange(cx), UtilDrawing.ToPointNetNoChange(cy));
            matrix.Rotate(-(float)angle);
            System.Drawing.Drawing2D.Matrix mtFlip = new System.Drawing.Drawing2D.Matrix(flipH, 0, 0, flipV, 0, 0);
            matrix.Multiply(mtFlip, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            matrix.Translate(-UtilDrawing.ToPointNetNoChange(cx), -UtilDrawing.ToPointNetNoChange(cy));
            _graphics.MultiplyTransform(matrix);

            // A 3D text scene is flattened into a 2D matrix about the same centre and applied on
            // top of the flip.
            if (_shape.SourceShape.TextAlignment.ThreeDFormat.HasScene3D)
            {
                System.Drawing.Drawing2D.Matrix mx = CommonMathFunction.Convert3DTransformsTo2D(
                    _shape.SourceShape.TextAlignment.ThreeDFormat.RotationX,
                    _shape.SourceShape.TextAlignment.ThreeDFormat.RotationY,
                    _shape.SourceShape.TextAlignment.ThreeDFormat.RotationZ,
                    new PointF(cx, cy));
                _graphics.MultiplyTransform(mx);
            }
            // The base text drawing runs under the combined transform; the Restore after it
            // removes that transform.
            base.DrawText(rectText);

            _graphics.Restore(gs);
        }
    }
}
