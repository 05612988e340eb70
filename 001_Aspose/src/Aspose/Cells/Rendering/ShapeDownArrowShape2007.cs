/*
 * Builds and paints a down-arrow shape inside a shape's rectangle, and works out its text box and
 * glue points. GenerateGraphs turns the shape's two adjust values into a shaft width and a shaft
 * length. It then lays out a seven-point polygon whose direction is picked by LineDrawType, or a
 * triangle or bare lines when the sizes collapse. DrawShapeGraph calls it once for the fill path
 * and once for the outline, then draws text. TextRect repeats the same sizing to fit text inside
 * the shaft, the margin and font-height helpers shrink or recentre that rectangle, and
 * GetConnectionPoints returns four glue points from the same proportions.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System;
using System.Linq;
using System.Drawing;

using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Renders the down arrow; GenerateGraphs and GetConnectionPoints are static, so the geometry
    /// can be built without an instance.
    /// </summary>
    internal class ShapeDownArrowShape2007 : BaseShape
    {
        internal ShapeDownArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }
        /// <summary>
        /// Generate shape graphic
        /// </summary>
        /// <param name="drawingShape"></param>
        /// <param name="rectangle"></param>
        /// <param name="isGetFillPath"></param>
        /// <returns></returns>
        internal static GraphicsPath GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle, bool isGetFillPath)
        {
            // offset is the scale that turns a stored adjust value into a fraction; every adjust
            // value below is divided by it.
            float offset = ShapeUtil.GetProportion(drawingShape.Is03);
            float fWidthArrowLength = 1;
            float fArrowHeadWidth = 1;
            PointF[] vertexPoinfts = new PointF[7];
            GraphicsPath graphicsPath = new GraphicsPath();
            if (drawingShape.Geometry != null)
            {
                // With exactly two adjust values, the first gives the shaft width as a fraction of
                // Width and the second gives the head length as a fraction of the shorter side.
                // Dividing by Height/Width when the shape is taller than wide makes
                // fArrowHeadWidth equal Height minus min(Width, Height) times that fraction, so it
                // is the shaft's length, not the head's. Example: Width 100, Height 200, both
                // fractions 0.5: shaft 50, factor 2, fArrowHeadWidth = 200 × (1 − 0.25) = 150,
                // leaving a 50-unit head.
                if (drawingShape.Geometry.AdjustValues.Count == 2)
                {
                    fWidthArrowLength = rectangle.Width * Convert.ToSingle(drawingShape.Geometry.AdjustValues[0]) / offset;
                    fArrowHeadWidth = rectangle.Height * (1 - Convert.ToSingle(drawingShape.Geometry.AdjustValues[1]) / (offset * (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1)));
                }
                else
                {
                    // Any other count of adjust values uses the default 50000 for both, through
                    // the same formulas.
                    fWidthArrowLength = rectangle.Width * (50000 / offset);
                    fArrowHeadWidth = rectangle.Height * (1 - (50000 / offset) / (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1));
                }
            }
            else
            {
                // With no geometry the same defaults apply.
                fWidthArrowLength = rectangle.Width * (50000 / offset);
                fArrowHeadWidth = rectangle.Height * (1 - (50000 / offset) / (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1));
            }
            // Zero shaft width with zero head length leaves no area. The fill request gets null,
            // which DrawShapeGraph checks before filling. The outline is drawn as the top edge
            // plus a line from top centre down to bottom centre.
            if (fWidthArrowLength <= 0 && fArrowHeadWidth == rectangle.Height)
            {
                if (isGetFillPath)
                {
                    return null;
                }
                else
                {
                    vertexPoinfts[0] = new PointF(rectangle.X, rectangle.Y);
                    vertexPoinfts[1] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);
                    vertexPoinfts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                    vertexPoinfts[3] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    graphicsPath.AddLine(vertexPoinfts[0], vertexPoinfts[1]);
                    graphicsPath.AddLine(vertexPoinfts[1], vertexPoinfts[2]);
                    graphicsPath.AddLine(vertexPoinfts[1], vertexPoinfts[3]);
                    return graphicsPath;
                }
            }
            // When the head length reaches the full height, the shape becomes one triangle. Cases
            // 1 and 4 put its apex at bottom centre with the base along the top edge; otherwise
            // the apex is at top centre and the base along the bottom edge.
            if (fArrowHeadWidth <= 0)
            {
                // The triangle is chosen whenever fArrowHeadWidth is zero or less, whatever the
                // shaft width.
                bool tipDown = drawingShape.LineDrawType == 1 || drawingShape.LineDrawType == 4;
                vertexPoinfts[0] = new PointF(rectangle.Width / 2 + rectangle.X, tipDown ? rectangle.Height + rectangle.Y : rectangle.Y);
                vertexPoinfts[1] = new PointF(rectangle.Width + rectangle.X, tipDown ? rectangle.Y : rectangle.Height + rectangle.Y);
                vertexPoinfts[2] = new PointF(rectangle.X, tipDown ? rectangle.Y : rectangle.Height + rectangle.Y);
                graphicsPath.AddLine(vertexPoinfts[0], vertexPoinfts[1]);
                graphicsPath.AddLine(vertexPoinfts[1], vertexPoinfts[2]);
                graphicsPath.AddLine(vertexPoinfts[2], vertexPoinfts[0]);
                return graphicsPath;
            }
            // The shaft is centred, with its left edge at (Width − shaft width) / 2, so Width 100
            // and shaft 50 give x = 25 to 75. Cases 1 and 4 produce identical points, as do cases
            // 2 and 3.
            switch (drawingShape.LineDrawType)
            {
                // Flipped layout: left wing, tip at top centre, right wing, then the shaft from
                // the head base at Height − fArrowHeadWidth down to the bottom edge and back.
                case 2:
                    vertexPoinfts[0] = new PointF(rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[1] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    break;
                // Tip-down layout, clockwise from the shaft's top-left corner: shaft top-right,
                // shaft right at the head base, right wing, tip at bottom centre, left wing, shaft
                // left at the head base.
                case 1:
                    vertexPoinfts[0] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[1] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF(rectangle.Width + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF(rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    break;
                case 4:
                    vertexPoinfts[0] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[1] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF(rectangle.Width + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF(rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    break;
                case 3:
                    vertexPoinfts[0] = new PointF(rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[1] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    break;
            }
            // The seven segments join end to end and the last one returns to the first point;
            // CloseFigure then marks the figure closed.
            graphicsPath.AddLine(vertexPoinfts[0], vertexPoinfts[1]);
            graphicsPath.AddLine(vertexPoinfts[1], vertexPoinfts[2]);
            graphicsPath.AddLine(vertexPoinfts[2], vertexPoinfts[3]);
            graphicsPath.AddLine(vertexPoinfts[3], vertexPoinfts[4]);
            graphicsPath.AddLine(vertexPoinfts[4], vertexPoinfts[5]);
            graphicsPath.AddLine(vertexPoinfts[5], vertexPoinfts[6]);
            graphicsPath.AddLine(vertexPoinfts[6], vertexPoinfts[0]);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }
        /// <summary>
        /// Repeats GenerateGraphs' sizing on a rectangle built from _x, _y and OriginalRect, with
        /// Proportion as the scale. It returns RectangleF.Empty when the shaft width is zero or
        /// less and the head length is zero or the full height. Otherwise only case 1 replaces
        /// rectText; for any other LineDrawType the rectangle passed in comes back unchanged.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            float fWidthArrowLength = 1;
            float fArrowHeadWidth = 1;
            RectangleF rectangle = new RectangleF(_x, _y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
            PointF[] vertexPoinfts = new PointF[7];
            GraphicsPath graphicsPath = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count == 2)
                {
                    fWidthArrowLength = rectangle.Width * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    fArrowHeadWidth = rectangle.Height * (1 - Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / (Proportion * (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1)));
                }
                else
                {
                    fWidthArrowLength = rectangle.Width * (50000 / Proportion);
                    fArrowHeadWidth = rectangle.Height * (1 - (50000 / Proportion) / (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1));
                }
            }
            else
            {
                fWidthArrowLength = rectangle.Width * (50000 / Proportion);
                fArrowHeadWidth = rectangle.Height * (1 - (50000 / Proportion) / (rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1));
            }
            if (fWidthArrowLength <= 0 && fArrowHeadWidth == rectangle.Height)
            {
                return RectangleF.Empty;
            }
            if (fWidthArrowLength <= 0 && fArrowHeadWidth <= 0)
            {
                return RectangleF.Empty;
            }
            switch (this._shape.LineDrawType)
            {
                case 2:
                    vertexPoinfts[0] = new PointF(rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[1] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    break;
                case 3:
                    vertexPoinfts[0] = new PointF(rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[1] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Height - fArrowHeadWidth + rectangle.Y);

                    break;
                case 1:
                    vertexPoinfts[0] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[1] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF(rectangle.Width + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF(rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, fArrowHeadWidth + rectangle.Y);

                    // rectHeigth1 is how far below the head base the left wing's slanted edge
                    // crosses the shaft's left edge: the gap (Width − shaft) / 2 times the head
                    // length, over half the Width. With Width 100, shaft 50 and head 50 this is 25
                    // × 50 / 50 = 25. The text rect is then 50 wide and 150 + 25 = 175 tall,
                    // reaching into the head.
                    float rectHeigth1 = ((vertexPoinfts[6].X - vertexPoinfts[5].X) * (vertexPoinfts[4].Y - vertexPoinfts[6].Y) / (vertexPoinfts[4].X - vertexPoinfts[5].X));
                    rectText.X = vertexPoinfts[0].X;
                    rectText.Y = vertexPoinfts[0].Y;
                    rectText.Width = vertexPoinfts[1].X - vertexPoinfts[0].X;
                    rectText.Height = vertexPoinfts[6].Y - vertexPoinfts[0].Y + rectHeigth1;
                    break;
                case 4:
                    vertexPoinfts[0] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, rectangle.Y);
                    vertexPoinfts[1] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, rectangle.Y);
                    vertexPoinfts[2] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + fWidthArrowLength + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[3] = new PointF(rectangle.Width + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[4] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
                    vertexPoinfts[5] = new PointF(rectangle.X, fArrowHeadWidth + rectangle.Y);
                    vertexPoinfts[6] = new PointF((rectangle.Width - fWidthArrowLength) / 2 + rectangle.X, fArrowHeadWidth + rectangle.Y);
                    break;
            }
            return rectText;
        }

        /// <summary>
        /// Draws the shape and its text.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // This is the same rectangle TextRect builds, so the text box and the drawn arrow line
            // up.
            RectangleF rect = new RectangleF(_x, _y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
            // Saving first lets Restore at the end undo the smoothing change, and anything else
            // set while drawing.
            GraphicsState state = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            if (!this._shape.Fill.IsNoFill)
            {
                GraphicsPath fillGP = GenerateGraphs(_shape, rect, true);
                // Null only in the zero-area case, so no fill is painted then.
                if (fillGP != null)
                {
                    bool needChangeAngle = false;
                    if (!this._shape.Fill.IsNoFill)
                    {
                        if (_shape.Fill.FillFormat.FillFormatType == ShapeFillFormatType.Gradient && !_shape.Fill.FillFormat.GradientFill.RotWithShape)
                        {
                            needChangeAngle = true;
                        }
                    }
                    float oldAngle = _shape.Fill.FillFormat.GradientFill.Angle;
                    // For a gradient that does not turn with the shape, the shape's rotation is
                    // taken off its angle while the brush is built. The stored angle is put back
                    // right after FillPath, so the shape's own settings are left as they were.
                    if (_hasRotation && needChangeAngle)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle -= _shape.Rotation;
                    }
                    Brush brush = UtilShape2007.GetFillBrush(this._shape.Fill, fillGP);
                    this._graphics.FillPath(brush, fillGP);
                    if (_hasRotation && needChangeAngle)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle = oldAngle;
                    }
                }

            }
            if (!this._shape.Line.IsNoLine)
            {
                // The outline request never returns null, so the path is drawn directly.
                GraphicsPath gp = GenerateGraphs(_shape, rect, false);
                GarmenixPen pen = UtilShape2007.GetPen(this._shape.Line);
                this._graphics.DrawPath(pen, gp);
            }
            // Text is drawn after fill and outline so it sits on top, and before Restore so it
            // shares the same graphics state.
            DrawText();
            this._graphics.Restore(state);
        }
        /// <summary>
        /// Calculates actual shape text available rect.
        /// </summary>
        internal override RectangleF CalculateActualAvailableRect(RectangleF rectText)
        {
            // Insets the rectangle by the four text-frame margins. Example: width 50 with left and
            // right margins of 7.2 each leaves 35.6.
            rectText.X += (float)_shape.TextFrame.LeftMargin;
            rectText.Width -= (float)(_shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin);
            rectText.Y += (float)_shape.TextFrame.TopMargin;
            rectText.Height -= (float)(_shape.TextFrame.TopMargin + _shape.TextFrame.BottomMargin);
            // Margins larger than the rectangle would give a negative size, so it is clamped to
            // 0.001.
            if (rectText.Width < 0) rectText.Width = 0.001f;
            if (rectText.Height < 0) rectText.Height = 0.001f;

            return rectText;
        }
        internal override RectangleF AdjustTextRect(RectangleF rectText, int maxFontHeight)
        {
            // With no characters, ellipsis overflow and a vertical alignment other than centre,
            // only negative sizes are clamped. Otherwise the rectangle is resized to maxFontHeight
            // tall about its own vertical centre.
            if (this._shape.CharsList.Count == 0
                && this._shape.SourceShape.TextVerticalOverflow == ShapeTextVerticalOverflowType.Ellipsis
                && this._shape.TextVerticalAlignment != TextAlignmentType.Center)
            {
                if (rectText.Width < 0) rectText.Width = 0.001f;
                if (rectText.Height < 0) rectText.Height = 0.001f;
            }
            else
            {
                // Example: Y 10, Height 20, maxFontHeight 30 gives fDisHeight 5, so the rect
                // becomes Y 5, Height 30 and keeps its centre at 20. A smaller font height makes
                // fDisHeight negative and shrinks it the same way.
                float fDisHeight = ((float)maxFontHeight - rectText.Height) / 2;
                rectText = new RectangleF(rectText.X, rectText.Y - fDisHeight, rectText.Width, (float)maxFontHeight);
            }
            return rectText;
        }
        /// <summary>
        /// Returns glue points in the order top centre, left wing, bottom centre (the tip), right
        /// wing, always for the tip-down layout. ShapeAdjustValues are read here as plain
        /// fractions. The second one, used only when exactly two are present, times the shorter
        /// side gives the head length adj2, and the wings sit adj2 above the bottom. With the
        /// default 0.5 on a 100 by 200 rectangle they sit 50 above it.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float midX = r.X + r.Width / 2.0f;
            float midY = r.Y + r.Height / 2.0f;
            float w = r.Width;
            float h = r.Height;
            var adj2 = Math.Min(w, h) * 0.5f;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count == 2)
                    adj2 = Math.Min(w, h) * (float)geometry.ShapeAdjustValues[1].Value;
            }



            PointF[] pathPoints = new PointF[]{
                                new PointF(midX,y),
new PointF(x,bottom-adj2),
new PointF(midX,bottom),
new PointF(right,bottom-adj2)
};

            return pathPoints;
        }
    }
}
