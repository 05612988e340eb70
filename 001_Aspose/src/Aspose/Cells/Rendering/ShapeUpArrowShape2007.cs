/*
 * Draws an up arrow shape. GetGraphs turns the box and the geometry's adjust values into a
 * seven-point outline and a rectangle for the text. GenerateRoundedGraph keeps that rectangle's
 * bounds in mTextRect and hands back the outline. DrawShapeGraph fills and strokes the outline,
 * then DrawText lays the text into mTextRect. LineDrawType picks the variant: with 1 and 4 the
 * head points up, while with 2 and 3 it sits at the bottom, and the text and gradient angle are
 * turned by 180 degrees to match. GetConnectionPoints works out four glue points from a box on its
 * own.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Charts;
using Aspose.Cells.Geometry;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeUpArrowShape2007.
    /// </summary>
    internal class ShapeUpArrowShape2007 : BaseShape
    {
        /// <summary>
        /// Text box for the arrow. It starts as the whole shape box from the constructor and is
        /// replaced by the shaft-fitted bounds each time GenerateRoundedGraph runs. DrawText reads
        /// it, so when neither fill nor line is drawn the constructor's box is used.
        /// </summary>
        private System.Drawing.RectangleF mTextRect = new RectangleF();

        internal ShapeUpArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// Builds both paths, keeps only the text path's bounds and disposes that path; the caller
        /// owns the returned outline. isGetFillPath is false here, so the zero-size case gives open
        /// lines instead of null.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            //fill
            GraphicsPath[] graphs = GetGraphs(_shape, rectangle, false);
            this.mTextRect = graphs[1].GetBounds();
            graphs[1].Dispose();
            return graphs[0];
        }

        /// <summary>
        /// Returns two paths, [0] the arrow outline and [1] the text box, both owned by the caller.
        /// The head length is min(W, H) times adj1 over proportion, because heightProp equals H / W
        /// only when the box is taller. shapeAdjHeight is the rest of the height, the shaft length
        /// below the head. Example: a 100 x 200 box with adj1 at half of proportion gives
        /// heightProp 2 and shapeAdjHeight 200 * (1 - 1/4) = 150, which leaves a 50-long head. With
        /// no geometry or fewer than two adjust values, 50000 takes the place of both adjust
        /// values.
        /// </summary>
        internal static GraphicsPath[] GetGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle, bool isGetFillPath)
        {            
            float proportion = ShapeUtil.GetProportion(drawingShape.Is03);//OA-49178, Drawing: Shape should be proportionally upscaled
            float shapeAdjWidth = 1;
            float shapeAdjHeight = 1;

            PointF[] points = new PointF[7];
            GraphicsPath bodyPath = new GraphicsPath();
            GraphicsPath textPath = new GraphicsPath();

            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 1)
                {
                    // Shaft width, e.g. adj0 = proportion / 2 on a 100 wide box gives 50. Once two
                    // adjust values exist, both [0] and [1] are read.
                    shapeAdjWidth = rectangle.Width * Convert.ToSingle(drawingShape.Geometry.AdjustValues[0]) / proportion;
                    float heightProp;
                    if (rectangle.Height > rectangle.Width)
                    {
                        heightProp = rectangle.Height / rectangle.Width;
                    }
                    else
                    {
                        heightProp = 1.0f;
                    }
                    shapeAdjHeight = rectangle.Height * (1 - Convert.ToSingle(drawingShape.Geometry.AdjustValues[1]) / (proportion * heightProp));
                }
                else
                {
                    shapeAdjWidth = rectangle.Width * (50000 / proportion);

                    float heightProp;
                    if (rectangle.Height > rectangle.Width)
                    {
                        heightProp = rectangle.Height / rectangle.Width;
                    }
                    else
                    {
                        heightProp = 1.0f;
                    }
                    shapeAdjHeight = rectangle.Height * (1 - 50000 / (proportion * heightProp));
                }

            }
            else
            {
                shapeAdjWidth = rectangle.Width * (50000 / proportion);
                float heightProp;
                if (rectangle.Height > rectangle.Width)
                {
                    heightProp = rectangle.Height / rectangle.Width;
                }
                else
                {
                    heightProp = 1.0f;
                }
                shapeAdjHeight = rectangle.Height * (1 - 50000 / (proportion * heightProp));                
            }

            // A zero-width shaft and a zero-length head leave no area. A fill request then gets
            // null, and an outline request gets open strokes: a top edge across the box and a
            // vertical line from its top middle to the bottom.
            if (shapeAdjWidth <= 0 && shapeAdjHeight == rectangle.Height)
            {
                if (isGetFillPath)
                {
                    return null;
                }
                else
                {

                    points[0] = new PointF(rectangle.X, rectangle.Y);
                    points[1] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);
                    points[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                    points[3] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Height + rectangle.Y);
                    bodyPath.AddLine(points[0], points[1]);
                    bodyPath.AddLine(points[1], points[2]);
                    bodyPath.AddLine(points[1], points[3]);
                }
            }
            else if (shapeAdjHeight <= 0)
            {
                // The head takes the whole height when shapeAdjHeight is at or below zero. The
                // outline becomes a triangle from the top middle to the two bottom corners, and
                // the text path stays empty.
                points[0] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);
                points[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Height + rectangle.Y);
                points[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);

                bodyPath.AddLine(points[0], points[1]);
                bodyPath.AddLine(points[1], points[2]);
                bodyPath.AddLine(points[2], points[0]);
            }
            else
            {
                // In every variant the shaft is centered, with its sides (W - shapeAdjWidth) / 2
                // in from each edge of the box.
                switch (drawingShape.LineDrawType)
                {
                    //box up
                    case 1:
                        // Head up: the head base sits at Y + H - shapeAdjHeight and the apex at
                        // the top middle. Example: a 100 x 200 box at the origin with shaft 50 and
                        // shapeAdjHeight 150 gives (0,50), (50,0), (100,50), (75,50), (75,200),
                        // (25,200), (25,50).
                        points[0] = new PointF(rectangle.X, rectangle.Height - shapeAdjHeight + rectangle.Y);
                        points[1] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
                        points[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - shapeAdjHeight + rectangle.Y);//with no second dot
                        points[3] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + rectangle.X, rectangle.Height - shapeAdjHeight + rectangle.Y);
                        points[4] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + rectangle.X, rectangle.Height + rectangle.Y);
                        points[5] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                        points[6] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + rectangle.X, rectangle.Height - shapeAdjHeight + rectangle.Y);

                        PointF textRectPointNop = new PointF();

                        PointF[] line1WithNoP3 = new PointF[] { points[0], points[1] };
                        PointF[] line2WithP6P7 = new PointF[] { points[5], points[6] };

                        // The text box's top-left corner is where the head's left slope, extended,
                        // meets the line of the shaft's left side, so the text area reaches up
                        // into the head. Its bottom-right corner is the shaft's bottom-right. If
                        // the helper reports no crossing, the shaft's top-left corner is used
                        // instead.
                        if (!UtilShape2007.GetIntersectionPointOfTowLines(line1WithNoP3, line2WithP6P7, out textRectPointNop))
                        {
                            textRectPointNop = points[6];
                        }

                        RectangleF rectangleTextWithNop = new RectangleF(textRectPointNop, new SizeF(points[4].X - textRectPointNop.X, points[4].Y - textRectPointNop.Y));
                        textPath.AddRectangle(rectangleTextWithNop);

                        break;

                    //up and down
                    case 2:
                    case 3:
                        // Head down: the shaft runs from the top to Y + shapeAdjHeight, and the
                        // apex is the bottom middle.
                        points[0] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2, rectangle.Y);
                        points[1] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth, rectangle.Y);
                        points[2] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth, shapeAdjHeight + rectangle.Y);
                        points[3] = new PointF(rectangle.X + rectangle.Width, shapeAdjHeight + rectangle.Y);
                        points[4] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Height + rectangle.Y);
                        points[5] = new PointF(rectangle.X, shapeAdjHeight + rectangle.Y);
                        points[6] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2, shapeAdjHeight + rectangle.Y);

                        PointF textRectPointNop2 = new PointF();

                        PointF[] line1WithNoP12 = new PointF[] { points[1], points[2] };
                        PointF[] line2WithP34 = new PointF[] { points[3], points[4] };

                        // The text box spans from the shaft's top-left corner to where the shaft's
                        // right side meets the head's right slope, so it reaches down into the
                        // head. Without a crossing, it stops at the shaft's lower-right corner,
                        // points[2].
                        if (!UtilShape2007.GetIntersectionPointOfTowLines(line1WithNoP12, line2WithP34, out textRectPointNop2))
                        {
                            textRectPointNop2 = points[2];
                        }
                        RectangleF rectangleTextWithNop2 = new RectangleF(points[0], new SizeF(textRectPointNop2.X - points[0].X, textRectPointNop2.Y - points[0].Y));
                        textPath.AddRectangle(rectangleTextWithNop2);
                        break;
                    //down
                    case 4:
                        // Builds the same points and text box as case 1.
                        points[0] = new PointF(rectangle.X, rectangle.Height - shapeAdjHeight + rectangle.Y);
                        points[1] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);
                        points[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Height - shapeAdjHeight + rectangle.Y);
                        points[3] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth, rectangle.Height - shapeAdjHeight + rectangle.Y);
                        points[4] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth, rectangle.Height + rectangle.Y);
                        points[5] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2, rectangle.Height + rectangle.Y);
                        points[6] = new PointF(rectangle.X + (rectangle.Width - shapeAdjWidth) / 2, rectangle.Height - shapeAdjHeight + rectangle.Y);

                        PointF textRectPointNop3 = new PointF();

                        PointF[] line1WithNoP3Down = new PointF[] { points[0], points[1] };
                        PointF[] line2WithP6P7Down = new PointF[] { points[5], points[6] };

                        if (!UtilShape2007.GetIntersectionPointOfTowLines(line1WithNoP3Down, line2WithP6P7Down, out textRectPointNop3))
                        {
                            textRectPointNop3 = points[6];
                        }

                        RectangleF rectangleTextWithNopDown = new RectangleF(textRectPointNop3, new SizeF(points[4].X - textRectPointNop3.X, points[4].Y - textRectPointNop3.Y));
                        textPath.AddRectangle(rectangleTextWithNopDown);

                        break;

                }
                bodyPath.AddLine(points[0], points[1]);
                bodyPath.AddLine(points[1], points[2]);
                bodyPath.AddLine(points[2], points[3]);
                bodyPath.AddLine(points[3], points[4]);
                bodyPath.AddLine(points[4], points[5]);
                bodyPath.AddLine(points[5], points[6]);
                bodyPath.AddLine(points[6], points[0]);
                bodyPath.CloseFigure();
            }

            // GenerateRoundedGraph relies on this order: index 0 is the outline and index 1 is the
            // text box.
            GraphicsPath[] paths = new GraphicsPath[2];
            paths[0] = bodyPath;
            paths[1] = textPath;
            return paths;

        }

        /// <summary>
        /// For LineDrawType 2 and 3, the matrix (-1, 0, 0, -1, 2x, 2y) is a half turn about the
        /// text box center (x, y), added onto the current transform, so text in the downward arrow
        /// is drawn turned by 180 degrees. Other types draw straight into mTextRect.
        /// </summary>
        internal override void DrawText()
        {

            float x, y;
            Matrix m;
            switch (_shape.LineDrawType)
            {

                //up and down
                case 2:
                case 3:

                    x = mTextRect.X + mTextRect.Width / 2;
                    y = mTextRect.Y + mTextRect.Height / 2;
                    m = new Matrix(-1, 0, 0, -1, x * 2, y * 2);
                    _graphics.MultiplyTransform(m);
                    m.Dispose();
                    break;
            }
            base.DrawText(this.mTextRect);
        }

        /// <summary>
        /// Passes the rectangle through unchanged, since GetGraphs has already fitted mTextRect to
        /// the arrow.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return rectText;
        }

        /// <summary>
        /// Works inside a saved graphics state with anti-aliasing on, and restores it before
        /// drawing the text. The outline is built once for the fill and again for the stroke,
        /// because the fill path is disposed after filling. Each build also refreshes mTextRect.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            RectangleF rectangle = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);

            GraphicsState gfxState = _graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            //fill

            if (_shape.Fill.IsNoFill == false)
            {
                GraphicsPath path = this.GenerateRoundedGraph(rectangle);
                if (path != null)
                {
                    bool rotateGradient = false;
                    if (!_shape.Fill.IsNoFill)
                    {
                        if (_shape.Fill.FillFormat.FillFormatType == ShapeFillFormatType.Gradient)
                        {
                            rotateGradient = (!_shape.Fill.FillFormat.GradientFill.RotWithShape);
                        }
                    }
                    // The gradient angle lives on the shape's own fill format, so it is saved
                    // here, shifted for drawing, and put back after the fill. A gradient that does
                    // not rotate with the shape has the shape's rotation taken off. The downward
                    // variants (2 and 3) lose a further 180 degrees to match their flipped
                    // geometry.
                    float backAngle = _shape.Fill.FillFormat.GradientFill.Angle;
                    if (this._hasRotation & rotateGradient)
                        _shape.Fill.FillFormat.GradientFill.Angle -= this._shape.Rotation;

                    if (_shape.LineDrawType == 2 || _shape.LineDrawType == 3)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle -= 180;
                    }
                    Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                    _graphics.FillPath(fillBrush, path);
                    fillBrush.Dispose();
                    path.Dispose();
                    _shape.Fill.FillFormat.GradientFill.Angle = backAngle;
                }
            }

            //draw line
            if (_shape.Line.IsNoLine == false)
            {
                GraphicsPath pathLine = this.GenerateRoundedGraph(rectangle);
                Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
                _graphics.DrawPath(pen, pathLine);
                pen.Dispose();
                pathLine.Dispose();
            }

            _graphics.Restore(gfxState);
            this.DrawText();
        }

        /// <summary>
        /// Returns four glue points in this order: top apex, left head base, bottom middle, right
        /// head base. The head length adjustX is min(w, h) times one half, or times the second
        /// shape adjust value used as a plain factor with no division by proportion. Example: a 100
        /// x 200 box at the origin with no geometry gives adjustX 50 and the points (50, 0), (0,
        /// 50), (50, 200), (100, 50).
        /// </summary>
        internal static PointF[] GetConnectionPoints(System.Drawing.RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            float cx = x1 + r.Width / 2;
            float cy = y1 + r.Height / 2;
            float w = r.Width;
            float h = r.Height;
            float adjustX = Math.Min(w, h) * 0.5F;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    adjustX = Math.Min(w, h) * (float)geometry.ShapeAdjustValues[1].Value;
                }
            }
            PointF[] pts = new PointF[4];
            pts[0] = new PointF(cx, y1);
            pts[1] = new PointF(x1, y1 + adjustX);
            pts[2] = new PointF(cx, y2);
            pts[3] = new PointF(x2, y1 + adjustX);
            return pts;
        }
    }
}
