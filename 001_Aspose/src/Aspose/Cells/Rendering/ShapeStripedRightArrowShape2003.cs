/*
 * Draws a right-pointing block arrow whose tail is broken into two thin stripes followed by the
 * arrow body. DrawShapeGraph places the shaft from up to two adjust values or built-in constants,
 * and puts the stripes and the body's start at fixed fractions of the width. It fills all three
 * parts with one brush, outlines them with one pen, and then draws the text through the base
 * class. It paints directly rather than returning a path from GenerateRoundedGraph.
 */
using Aspose.Cells.Shapes;
using System;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeStripedRightArrowShape2003 : BaseShape
    {
        #region Constructors
        internal ShapeStripedRightArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        #endregion

        #region Override methods
        /// <summary>
        /// The direction is fixed to the right; LineDrawType is not read here.
        /// </summary>
        internal override void DrawShapeGraph()
        {

            float left = this._offsetX;
            float top = this._offsetY;

            // Uses the shape's current Width and Height rather than OriginalRect.
            float width = this._shape.Width;
            float height = this._shape.Height;

            #region Modify default shape attributes
            float arrowHeadHeight = 0;
            float arrowHeadWidth = 0;

            // This full-bounds rectangle path is only passed to GetFillBrush so the brush spans
            // the whole shape; it is never drawn.
            RectangleF rect = new RectangleF(left, top, width, height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);

            Brush fillBrush = UtilShape2003.GetFillBrush(this._shape.Fill, path);
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen(this._shape.Line);

            // arrowHeadWidth is the width minus the scaled first value, so boxWidth below comes
            // out as that scaled value, the x where the head starts. arrowHeadHeight is the height
            // minus twice the scaled gap. With one value, ID 327 sets where the head starts and
            // any other ID sets the gap.
            if (this._shape.Geometry.AdjustValues.Count == 2)
            {
                arrowHeadWidth = width - (width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion));
                arrowHeadHeight = height - 2 * (height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion);
            }
            else if (this._shape.Geometry.AdjustValues.Count == 1)
            {
                if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
                {
                    arrowHeadHeight = height - 2 * (height * (5838f / Proportion));
                    arrowHeadWidth = width - (width * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion));
                }
                else
                {
                    arrowHeadHeight = height - 2 * (height * Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    arrowHeadWidth = width - (width * (16326f / Proportion));
                }
            }
            else
            {
                arrowHeadWidth = width - (width * (16326f / Proportion));
                arrowHeadHeight = height - 2 * (height * (5838f / Proportion));
            }



            // boxHeight is the gap above and below the shaft, and defaultBoxHeight is the shaft
            // thickness. The stripes and the body share both, so their top and bottom edges line
            // up.
            float boxWidth = width - arrowHeadWidth;
            float boxHeight = (height - arrowHeadHeight) / 2;

            float defaultBoxHeight = height - 2 * boxHeight;
            float defaultWidth = width;

            // The stripe and body positions are fixed fractions of the width and do not depend on
            // the adjust values. For width 300: the first stripe runs from 0 to about 10, the
            // second from about 19.3 to 37.5, and the body starts at about 47.3.
            float defaultBoxWidth1 = 0.03333f * defaultWidth;
            float defaultBoxWidth2 = 0.06065f * defaultWidth;

            float defualtLeft = 0.06444f * defaultWidth;
            float defaultLeft = 0.15777f * defaultWidth;

            RectangleF geometry1 = new RectangleF(left, top + boxHeight, defaultBoxWidth1, defaultBoxHeight);
            RectangleF geometry2 = new RectangleF(left + defualtLeft, top + boxHeight, defaultBoxWidth2, defaultBoxHeight);

            PointF[] points = new PointF[7];

            GraphicsPath path1 = new GraphicsPath();

            points[0] = new PointF(left + defaultLeft, top + boxHeight);
            points[1] = new PointF(left + boxWidth, top + boxHeight);
            points[2] = new PointF(left + boxWidth, top);
            points[3] = new PointF(left + width, top + height / 2);
            points[4] = new PointF(left + boxWidth, top + height);
            points[5] = new PointF(left + boxWidth, top + height - boxHeight);
            points[6] = new PointF(left + defaultLeft, top + height - boxHeight);
            path1.AddPolygon(points);

            #endregion

            // Filling runs before outlining so the lines stay on top. Each part is filled and
            // outlined separately, so the stripes and the body remain distinct pieces.
            if (!this._shape.Fill.IsNoFill)
            {
                _graphics.FillRectangle(fillBrush, geometry1);
                _graphics.FillRectangle(fillBrush, geometry2);
                _graphics.FillPath(fillBrush, path1);
            }

            if (!this._shape.Line.IsNoLine)
            {
                _graphics.DrawRectangle(pen, left, top + boxHeight, defaultBoxWidth1, defaultBoxHeight);
                _graphics.DrawRectangle(pen, left + defualtLeft, top + boxHeight, defaultBoxWidth2, defaultBoxHeight);
                _graphics.DrawPath(pen, path1);
            }
            // Text is drawn last, over the fill and the outline.
            base.DrawText();
        }
        #endregion
    }
}
