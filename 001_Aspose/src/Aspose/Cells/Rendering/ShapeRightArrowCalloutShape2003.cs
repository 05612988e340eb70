/*
 * Builds the outline of an arrow callout: a box joined to a shaft and an arrowhead that points
 * right or, for the mirrored types, left. GenerateRoundedGraph reads up to four adjust values from
 * the shape geometry and matches them by ID to four dimensions. Any dimension without a value
 * takes a built-in constant, and the polygon corners are derived from those dimensions. It also
 * stores the box area in mTextRect, which DrawText later hands to the base class. The text
 * therefore lands in the area set by the latest GenerateRoundedGraph call, or in the constructor's
 * area if none has run yet.
 */
using Aspose.Cells.Shapes;
using System;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRightArrowCalloutShape2003 : BaseShape
    {
        /// <summary>
        /// Area that DrawText passes to the base text drawing. The constructor sets it, and each
        /// GenerateRoundedGraph call replaces it.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();

        #region Constructors
        internal ShapeRightArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
            // Starting text area: the shape's original size placed at the given offset. It is used
            // until GenerateRoundedGraph replaces it.
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Returns the callout polygon for LineDrawType 1 or 2 (box on the left, tip on the right)
        /// or 3 or 4 (mirrored); for any other type the path comes back empty. The corners come
        /// from _offsetX/_offsetY and OriginalRect, not from the rectangle argument, which only
        /// supplies the fallback text area.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // Fallback text area, kept for the mirrored and unmatched line draw types; the
            // right-pointing branch narrows it to the box.
            mTextRect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            float left = this._offsetX;
            float top = this._offsetY;

            // Sizes come from OriginalRect rather than the passed rectangle, so every adjust value
            // is scaled against the shape's original size.
            float width = this._shape.OriginalRect.Width;
            float height = this._shape.OriginalRect.Height;

            #region Modify default shape attributes

            float arrowHeadWidth = 0f;
            float arrowHeadHeight = 0f;
            float boxWidth = 0f;
            float boxHeight = 0f;

            float arrowheadX = 0f;
            float arrowheadBoxEnd = 0f;
            float arrowheadBottomEnd = 0f;
            float arrowheadBottomY = 0f;

            float defaultValue_width = 0f;
            float defaultValue_height = 0f;
            float defaultValue_arrowWidth = 0f;
            float defaultValue_arrowHeight = 0f;

            // Each adjust value is matched by ID to one dimension: 327 feeds defaultValue_width,
            // 328 defaultValue_height, 329 defaultValue_arrowWidth and 330
            // defaultValue_arrowHeight. Each value is divided by Proportion and multiplied by the
            // width or height. A dimension with no adjust value uses its built-in constant instead
            // (14294, 5233, 18106 and 7905 respectively). A count of 0 or above 4 uses all four
            // constants.
            switch (this._shape.Geometry.AdjustValues.Count)
            {
                // With four values the IDs are not checked; the values are taken by position, in
                // the order 327 to 330.
                case 4:
                    defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[3]).Value) / Proportion;
                    break;
                case 3:
                    // With three values only the four ascending ID combinations below are matched.
                    // Any other combination leaves all four dimensions at 0.
                    if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 329)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }

                    break;
                // With two values, six ascending ID pairs are recognised. An unrecognised pair
                // leaves every dimension at 0.
                case 2:
                    if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    break;
                // With one value, its ID picks the single dimension it sets. An ID outside 327 to
                // 330 leaves all four dimensions at 0.
                case 1:
                    if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
                    {
                        defaultValue_width = width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        defaultValue_arrowHeight = height * 7905f / Proportion;
                    }
                    else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 330)
                    {
                        defaultValue_width = width * 14294f / Proportion;
                        defaultValue_height = height * 5233f / Proportion;
                        defaultValue_arrowWidth = width * 18106f / Proportion;
                        defaultValue_arrowHeight = height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
                    }
                    break;
                default:
                    defaultValue_width = width * 14294f / Proportion;
                    defaultValue_height = height * 5233f / Proportion;
                    defaultValue_arrowWidth = width * 18106f / Proportion;
                    defaultValue_arrowHeight = height * 7905f / Proportion;
                    break;
            }

            // These steps reduce to simpler values used below: arrowheadBottomY ends up equal to
            // defaultValue_arrowHeight, arrowheadBottomEnd to defaultValue_height and
            // arrowheadBoxEnd to defaultValue_arrowWidth. Take width 100, height 60 and dimensions
            // 40, 10, 70, 20 (width, height, arrowWidth, arrowHeight): arrowHeadHeight is 20,
            // arrowHeadWidth 20 and boxWidth 30.
            arrowHeadHeight = height - 2 * defaultValue_arrowHeight;
            arrowHeadWidth = height / 2 - defaultValue_height;
            boxWidth = width - defaultValue_arrowWidth;
            // boxHeight, and through it arrowheadX, take defaultValue_width, so the 327 value sets
            // how far the box reaches horizontally.
            boxHeight = defaultValue_width;

            arrowheadX = boxHeight;
            // With the example numbers: arrowheadX is 40, arrowheadBoxEnd 70, arrowheadBottomEnd
            // 10 and arrowheadBottomY 20.
            arrowheadBoxEnd = width - boxWidth;
            arrowheadBottomEnd = height / 2 - arrowHeadWidth;
            arrowheadBottomY = height / 2 - arrowHeadHeight / 2;

            #endregion

            GraphicsPath path = new GraphicsPath();
            // Both branches use eleven corners: the box, the shaft shoulders, the two arrowhead
            // barbs and the tip.
            PointF[] points = new PointF[11];

            switch (this._shape.LineDrawType)
            {
                // Right-pointing: the box runs from the left edge to arrowheadX and the shaft runs
                // to arrowheadBoxEnd. The tip sits at the right edge's midpoint. With the example
                // numbers, relative to the offsets: (0,0), (40,0), (40,20), (70,20), (70,10),
                // (100,30), (70,50), (70,40), (40,40), (40,60), (0,60).
                case 1:
                case 2:
                    points[0] = new PointF(left, top);
                    points[1] = new PointF(left + arrowheadX, top);
                    points[2] = new PointF(left + arrowheadX, top + arrowheadBottomY);
                    points[3] = new PointF(left + arrowheadBoxEnd, top + arrowheadBottomY);
                    points[4] = new PointF(left + arrowheadBoxEnd, top + arrowheadBottomEnd);
                    points[5] = new PointF(left + width, top + height / 2);
                    points[6] = new PointF(left + arrowheadBoxEnd, top + height - arrowheadBottomEnd);
                    points[7] = new PointF(left + arrowheadBoxEnd, top + height - arrowheadBottomY);
                    points[8] = new PointF(left + arrowheadX, top + height - arrowheadBottomY);
                    points[9] = new PointF(left + arrowheadX, top + height);
                    points[10] = new PointF(left, top + height);
                    path.AddPolygon(points);
                    // The text area becomes the box alone: it starts at the first corner, is
                    // arrowheadX wide and full height. In the example that is (0,0,40,60) relative
                    // to the offsets.
                    mTextRect = new RectangleF(points[0], new SizeF(points[1].X - points[0].X, height));
                    break;
                // Mirrored: the box, arrowheadX wide, sits against the right edge, the barbs stand
                // at boxWidth and the tip sits at the left edge's midpoint. With the same numbers:
                // (60,0), (100,0), (100,60), (60,60), (60,40), (30,40), (30,50), (0,30), (30,10),
                // (30,20), (60,20). The text area is not narrowed here and stays the full
                // rectangle argument.
                case 3:
                case 4:
                    points[0] = new PointF(left + width - arrowheadX, top);
                    points[1] = new PointF(left + width, top);
                    points[2] = new PointF(left + width, top + height);
                    points[3] = new PointF(left + width - arrowheadX, top + height);
                    points[4] = new PointF(left + width - arrowheadX, top + height - arrowheadBottomY);
                    points[5] = new PointF(left + boxWidth, top + height - arrowheadBottomY);
                    points[6] = new PointF(left + boxWidth, top + height - arrowheadBottomEnd);
                    points[7] = new PointF(left, top + height / 2);
                    points[8] = new PointF(left + boxWidth, top + arrowheadBottomEnd);
                    points[9] = new PointF(left + boxWidth, top + arrowheadBottomY);
                    points[10] = new PointF(left + width - arrowheadX, top + arrowheadBottomY);
                    path.AddPolygon(points);
                    break;
            }
            return path;
        }

        /// <summary>
        /// Draws text into mTextRect. GenerateRoundedGraph must run first for the text to land in
        /// the box.
        /// </summary>
        internal override void DrawText()
        {
            base.DrawText(mTextRect);
        }
        #endregion
    }
}
