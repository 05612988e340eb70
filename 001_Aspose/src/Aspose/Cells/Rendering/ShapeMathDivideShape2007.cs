/*
 * Draws the divide sign as a horizontal bar with a dot centered above it and another below it, and
 * computes where connectors attach. DrawShapeGraph paints straight onto the shared graphics
 * between Save and Restore, sizing the parts from Geometry.AdjustValues divided by the base
 * Proportion. The static GetConnectionPoints works from a bare rectangle and
 * Geometry.ShapeAdjustValues instead. Both place the bar from 13.5% to 86.5% of the width and
 * stack dot, gap, bar, gap, dot around the vertical center, so a layout change to one needs the
 * same change in the other for connectors to stay on the outline.
 */
using System;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Imaging;


using Aspose.Cells;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// represents the math divide shape
    /// </summary>
    internal class ShapeMathDivideShape2007 : BaseShape
    {
        /// <summary>
        ///  Construct
        /// </summary>
        internal ShapeMathDivideShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Restoring this state at the end undoes the anti-aliasing switch for whatever draws
            // next on the same graphics.
            GraphicsState gstate = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            float width = 0f;
            float space = 0f;
            float radius = 0f;
            // Always 1, so multiplying the space by it leaves the space unchanged.
            float spaceRatioWhenPercentageNotSpecified = 1f;
            if (_shape.Geometry != null)
            {
                // Indexes 0 to 2 are all read, so adjust values are used only when at least three
                // exist.
                if (_shape.Geometry.AdjustValues.Count > 2)
                {
                    // Sizes are shares of the shorter of the shape's Width and Height, while the
                    // positions below use OriginalRect.
                    width = Math.Min(_shape.Width, _shape.Height) *
                              Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    space = Math.Min(_shape.Width, _shape.Height) *
                              Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion * spaceRatioWhenPercentageNotSpecified;
                    radius = Math.Min(_shape.Width, _shape.Height) *
                              Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion;
                }
                else
                {
                    width = Math.Min(_shape.Width, _shape.Height) *
                             23520f / Proportion;
                    space = Math.Min(_shape.Width, _shape.Height) *
                              2930f / Proportion;
                    radius = Math.Min(_shape.Width, _shape.Height) *
                              11760f / Proportion;
                }
            }
            else
            {
                width = Math.Min(_shape.Width, _shape.Height) *
                             23520f / Proportion;
                space = Math.Min(_shape.Width, _shape.Height) *
                          2930f / Proportion;
                radius = Math.Min(_shape.Width, _shape.Height) *
                          11760f / Proportion;
            }
            // center is the dot diameter, not a coordinate.
            float center = 2 * radius;
            float barWidth = width;
            float spacePoint = space;
            float pointsRadius = radius;
            // The bar starts 13.5% in and is 73% wide, so it ends at 86.5%; its height barWidth is
            // centered vertically.
            RectangleF bar = new RectangleF(_offsetX + 0.135f * _shape.OriginalRect.Width, _offsetY + (_shape.OriginalRect.Height - barWidth) / 2, 0.73f * _shape.OriginalRect.Width, barWidth);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(bar);
            // One brush, built from the bar's path, fills the bar and both dots.
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill,  path);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            _graphics.FillRectangle(brush, bar);
            _graphics.DrawRectangle(pen, _offsetX + 0.135f * _shape.OriginalRect.Width, _offsetY + (_shape.OriginalRect.Height - barWidth) / 2, 0.73f * _shape.OriginalRect.Width, barWidth);
            // The top dot sits at half the height left over by the stack of bar, two diameters and
            // two gaps. Height 100, bar 24, gap 3 and radius 12 give (100 - 78) / 2 = 11, so this
            // dot spans 11 to 35, the bar 38 to 62 and the lower dot 65 to 89.
            _graphics.FillEllipse(brush, _offsetX + _shape.OriginalRect.Width / 2 - pointsRadius, _offsetY + (_shape.OriginalRect.Height - (barWidth + center * 2 + (spacePoint) * 2)) / 2, center, center);
            _graphics.DrawEllipse(pen, _offsetX + _shape.OriginalRect.Width / 2 - pointsRadius, _offsetY + (_shape.OriginalRect.Height - (barWidth + center * 2 + (spacePoint) * 2)) / 2, center, center);
            // The lower dot mirrors the upper one: the same margin is measured up from the bottom,
            // less one diameter.
            _graphics.FillEllipse(brush, _offsetX + _shape.OriginalRect.Width / 2 - pointsRadius, _offsetY + _shape.OriginalRect.Height - center - (_shape.OriginalRect.Height - (barWidth + center * 2 + (spacePoint) * 2)) / 2, center, center);
            _graphics.DrawEllipse(pen, _offsetX + _shape.OriginalRect.Width / 2 - pointsRadius, _offsetY + _shape.OriginalRect.Height - center - (_shape.OriginalRect.Height - (barWidth + center * 2 + (spacePoint) * 2)) / 2, center, center);
            DrawText(bar);
            brush.Dispose();
            path.Dispose();
            _graphics.Restore(gstate);
        }

        /// <summary>
        /// The order is the bar's right end, the bottom of the lower dot, the bar's left end, then
        /// the top of the upper dot. For r = (0, 0, 200, 100) and no geometry: min 100, bar 23.52,
        /// gap 2.93, radius 11.76 and half stack 38.21 give (173, 50), (100, 88.21), (27, 50) and
        /// (100, 11.79).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            float x = x1 + r.Width / 2;
            float y = y1 + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            float min = Math.Min(width, height);
            float barWidth = min * 23520f / 100000f;
            float spaceOfTwoPoints = min * 2930f / 100000f;
            float radiusOfEveryPoint = min * 11760f / 100000f; ;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 2)
                {
                    // These values multiply min directly, with no division by 100000 as in the
                    // defaults above.
                    barWidth = min * (float)geometry.ShapeAdjustValues[0].Value;
                    spaceOfTwoPoints = min * (float)geometry.ShapeAdjustValues[1].Value;
                    radiusOfEveryPoint = min * (float)geometry.ShapeAdjustValues[2].Value;
                }
            }
            float marginSpace = width * 0.135f;
            float pointDiameter = 2 * radiusOfEveryPoint;
            float tempBarWidth = barWidth;
            float spacePoint = spaceOfTwoPoints;
            float tempPointsRadius = radiusOfEveryPoint;
            PointF[] result = new PointF[4];
            result[0] = new PointF(x2 - marginSpace, y);
            result[1] = new PointF(x, y + (tempBarWidth + pointDiameter * 2 + spacePoint * 2) / 2);
            result[2] = new PointF(x1 + marginSpace, y);
            result[3] = new PointF(x, y - (tempBarWidth + pointDiameter * 2 + spacePoint * 2) / 2);
            return result;
        }
    }
}
