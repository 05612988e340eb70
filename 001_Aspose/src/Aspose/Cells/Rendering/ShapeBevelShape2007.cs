using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 棱台。
    /// </summary>
    internal class ShapeBevelShape2007 : BaseShape
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="g">图板</param>
        /// <param name="x">横向起始坐标</param>
        /// <param name="y">纵向起始坐标</param>
        /// <param name="shape">图像绘制参数封装</param>
        internal ShapeBevelShape2007(AbstractGraphics g, float x, float y,
            ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }

        /// <summary>
        /// 绘制图像
        /// </summary>
        internal override void DrawShapeGraph()
        {
            GraphicsState state = _graphics.Save();

            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            // adj is the inset as a fraction of the shorter side. It is 0.125 when there is no
            // geometry or no adjust values.
            float adj = 0;

            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsPath path = new GraphicsPath();
            // Appends a rectangle to the current figure.
            // 将矩形附加到当前图像。
            path.AddRectangle(rect);

            // Gets a pen object that is set to the outline of this shape.
            // 获取一种笔对象，配置到该形状的轮廓。
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // Gets the adjust values in shape database or ActualShape.
            // 在数据库或实际形状中获取调整值
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                    adj = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;

                // Not defined in shape database, Use default
                // 图像库中没有定义,使用默认参数
                else
                    adj = 0.125f;
            }

            // Not defined in shape database, Use default
            // 图像库中没有定义,使用默认参数
            else
                adj = 0.125f;

            // Measurement shortest edge.
            // 测定最短的边缘。
            float min = width > height ? height : width;

            // Calculate the width of inside rectangle.
            // 计算矩形的宽度
            float center = min * adj;

            // outside
            // top
            // 顶部
            PointF p0 = new PointF(x, y);
            PointF p3 = new PointF(x + width, y);
            // With 200 x 100 and adj 0.125, center = 12.5, so the inner face runs from (x + 12.5,
            // y + 12.5) to (x + 187.5, y + 87.5).
            PointF p5 = new PointF(x + center, y + center);
            PointF p6 = new PointF(x + width - center, y + center);

            // right
            // 右
            PointF p4 = new PointF(x + width, y + height);
            PointF p8 = new PointF(x + width - center, y + height - center);

            // bottom
            // 底部
            PointF p10 = new PointF(x, y + height);
            PointF p11 = new PointF(x + center, y + height - center);

            // inside
            PointF[] topMass = { p0, p3, p6, p5 };
            // The four trapezoids share the outer corners and the inner rectangle's corners; the
            // centre face is the inner rectangle itself.
            PointF[] rightMass = { p3, p4, p8, p6 };
            PointF[] bottomMass = { p4, p10, p11, p8 };
            PointF[] leftMass = { p10, p0, p5, p11 };
            PointF[] centerMass = { p5, p6, p8, p11 };

            #region Convert the Color

            // A separate brush is fetched for each side and for the centre, all from the same
            // outer path. Each side's brush then goes through its own converter.
            Brush brash1 = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush topBrush = UtilShape2007.ConvertBrush(brash1, new BevelShapeColorConvert1());
            Brush brash2 = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush rightBrush = UtilShape2007.ConvertBrush(brash2, new BevelShapeColorConvert2());
            Brush brash3 = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush bottomBrush = UtilShape2007.ConvertBrush(brash3, new BevelShapeColorConvert3());
            Brush brash4 = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush leftBrush = UtilShape2007.ConvertBrush(brash4, new BevelShapeColorConvert4());

            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            #endregion

            // Sides are filled before the centre, and all fills come before the outlines, so the
            // outlines stay on top.
            if (!_shape.Fill.IsNoFill)
            {
                // Fills the interior of trapezium defined by an array of points specified by topMass[].
                // 按数组topMass中指定的点定义的上四边形填充内部
                _graphics.FillPolygon(topBrush, topMass);
                _graphics.FillPolygon(rightBrush, rightMass);
                _graphics.FillPolygon(bottomBrush, bottomMass);
                _graphics.FillPolygon(leftBrush, leftMass);
                _graphics.FillPolygon(fillBrush, centerMass);
            }

            if (!_shape.Line.IsNoLine)
            {
                // Draws a polygon defined by an array of points specified by topMass[].

                // 按数组topMass中指定的点定义的绘制一个多边形
                _graphics.DrawPolygon(pen, topMass);
                _graphics.DrawPolygon(pen, rightMass);
                _graphics.DrawPolygon(pen, bottomMass);
                _graphics.DrawPolygon(pen, leftMass);
                _graphics.DrawPolygon(pen, centerMass);
            }

            // Draw the text of the shape
            // 绘制形状的文本
            RectangleF strRect = new RectangleF(p5.X, p5.Y, p6.X - p5.X, p11.Y - p5.Y);
            // Text goes in the inner rectangle, which measures width - 2 * center by height - 2 *
            // center.
            DrawText(strRect);

            brash1.Dispose();
            brash2.Dispose();
            brash3.Dispose();
            brash4.Dispose();
            fillBrush.Dispose();
            path.Dispose();

            _graphics.Restore(state);
        }

        /// <summary>
        /// 获取所有连接点位置。超类提供scope的具体维度
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float x = r.X;
            float y = r.Y;

            float x2 = r.X + width;
            float y2 = r.Y + height;

            float gx = x + width / 2;
            float gy = y + height / 2;

            // Here the inset is scaled by the shorter side and used for both the horizontal and the
            // vertical points. A shorter side of 80 gives 10 by default.
            float center = Math.Min(width, height) * 0.125f;

            //get arguments of the default adj value
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    center = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
                }
            }

            // The points come in pairs, an outer edge midpoint and its matching inner edge
            // midpoint, in the order right, bottom, left, top.
            PointF[] points = new PointF[8];

            points[0] = new PointF(x2, gy);

            points[1] = new PointF(x2 - center, gy);

            points[2] = new PointF(gx, y2);

            points[3] = new PointF(gx, y2 - center);

            points[4] = new PointF(x, gy);

            points[5] = new PointF(x + center, gy);

            points[6] = new PointF(gx, y);

            points[7] = new PointF(gx, y + center);

            return points;
        }
    }
}
