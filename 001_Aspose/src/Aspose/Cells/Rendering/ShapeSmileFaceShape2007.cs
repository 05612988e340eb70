/*
 * Draws a smiley. It fills and outlines an ellipse that fills the shape box, draws two eyes filled
 * with a brush converted from the face brush, and draws a mouth whose curve comes from the shape's
 * first adjust value. Text is then placed in the rectangle inside the ellipse, and the graphics
 * state is restored at the end so the anti-aliasing setting stays local.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    //笑脸
    internal class ShapeSmileFaceShape2007 : BaseShape
    {
        internal ShapeSmileFaceShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

        }
        internal override void DrawShapeGraph()
        {

            GraphicsState gstate = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
            RectangleF rect = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);

            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            _graphics.FillEllipse(brush, rect);
            _graphics.DrawEllipse(pen, rect);

            // The eyes sit 30% and 60% across and 30% down, each a tenth of the box in size. They
            // are positioned from the shape's X and Y plus _offset rather than from _x and _y.
            Brush tempBrush = UtilShape2007.ConvertBrush(brush, new ShadingColorConvert());
            //左眼睛（实心）
            _graphics.FillEllipse(tempBrush, _shape.X + _shape.OriginalRect.Width * 0.3f + _offset, _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset, _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            _graphics.DrawEllipse(pen, _shape.X + _shape.OriginalRect.Width * 0.3f + _offset, _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset, _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            //右眼睛（心）
            _graphics.FillEllipse(tempBrush, _shape.X + _shape.OriginalRect.Width * 0.6f + _offset, _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset, _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            _graphics.DrawEllipse(pen, _shape.X + _shape.OriginalRect.Width * 0.6f + _offset, _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset, _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);


            // The mouth box spans from 2/9 to 7/9 of the width and from 7/10 to 8/10 of the
            // height; a 90 × 100 shape gives x 20, width 50, y 70 and height 10.
            float x = 2 * _shape.OriginalRect.Width / 9;
            float y = 7 * _shape.OriginalRect.Height / 10;
            float width = 5 * _shape.OriginalRect.Width / 9;
            float height = 1 * _shape.OriginalRect.Height / 10;
            float adj = 0;
            float rr = 0;
            float ww = 0;

            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // The adjust value is scaled by 1/10000 of the mouth box height, so 4653 with
                    // a height of 10 gives about 4.65. Without a value, half the height is used.
                    adj = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / 10000 * height;
                }
                else adj = 0.5f * height;
            }
            else adj = 0.5f * height;
            float aabs = Math.Abs(adj);
            if (aabs != 0)
            {
                // rr is the radius of a circle whose chord is the mouth width and whose arc depth
                // is 2 × aabs, and ww is half the arc's angle in degrees. A width of 50 and aabs
                // of 5 give rr = 36.25 and ww of about 43.6.
                rr = (16 * aabs * aabs + width * width) / 16 / aabs;
                ww = Convert.ToSingle(180 * Math.Asin(width / 2 / rr) / Math.PI);
            }
            if (adj < 0)
            {
                // A negative value draws the arc around the top of that circle (270 degrees), with
                // its highest point aabs above the middle of the box.
                _graphics.DrawArc(pen, x + width / 2 - rr + _offset + this._shape.X, y + height / 2 - aabs + _offset + this._shape.Y, 2 * rr, 2 * rr, 270 - ww, 2 * ww);
            }
            else if (adj > 0)
            {
                // A positive value draws the arc around the bottom of the circle (90 degrees),
                // with its lowest point aabs below the middle of the box.
                _graphics.DrawArc(pen, x + width / 2 - rr + _offset + this._shape.X, y + height / 2 + aabs - 2 * rr + _offset + this._shape.Y, 2 * rr, 2 * rr, 90 - ww, 2 * ww);
            }
            else
            {
                // A zero value gives a straight line across the middle of the box.
                _graphics.DrawLine(pen, x + _offset + this._shape.X, y + height / 2 + _offset + this._shape.Y, x + width + _offset + this._shape.X, y + height / 2 + _offset + this._shape.Y);
            }
            RectangleF innerRect = ShapeHelperShape2007.GetInnerRectOfEllipse(rect);

            this.DrawText(innerRect);
            path.Dispose();
            _graphics.Restore(gstate);
        }
    }
}
