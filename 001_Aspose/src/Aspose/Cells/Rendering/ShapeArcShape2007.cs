using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 弧形。
    /// </summary>
    internal class ShapeArcShape2007 : BaseShape
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="g">图板</param>
        /// <param name="x">横向起始坐标</param>
        /// <param name="y">纵向起始坐标</param>
        /// <param name="shape">图像绘制参数封装</param>

        internal ShapeArcShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// 绘制弧线，调用FillAndDrawShape算法对弧进行填充画线
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // State is saved so the smoothing change ends at Restore.
            GraphicsState state = _graphics.Save();
            // Allow low-level mechanisms to smooth out the edge of objects.
            // Usually, graphics are antialiased at the expense of processing power,
            // but only when the graphics have been rendered. 
            // AntiAlias Draws lines and curves using antialiasing.
            // 允许底层机制平滑对象的边缘。
            // 通常情况下，平滑图形以牺牲处理效能为代价，但只有在图形呈现的时候才会这样。
            // 抗混叠（AntiAlias）项使直线及曲线进行抗混叠处理。
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            //  Gets the bounding Rectangle structure that contains the figure.
            // 获取包含图像的限定范围的矩形结构。
            RectangleF arcRect = new RectangleF(_offsetX, _offsetY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);

            // Gets the value that indicates whether this shape has any lines. 
            // 获取指示此形状是否有任何行的值。
            // When not has any lines, the shape will be Transparent;
            // 当没有任何线条的时候，此形状将是透明的
            GarmenixPen linePen = UtilShape2007.GetPen(_shape.Line);

            // Adjust values are angles in 60000ths of a degree. The fill and the outline each read
            // them separately.
            float adj01 = 0f;
            float adj02 = 0f;
            float swingAngle = 0f;
            float startAngle = 0f;
            float constAngle = 0f;
            float endAngle = 0f;

            if (!_shape.Fill.IsNoFill)
            {
                GraphicsPath fillPath = new GraphicsPath();

                // Get the adjust values in shape database or ActualShape.
                // 获取图像库中的参数
                if (_shape.Geometry != null)
                {
                    if (_shape.Geometry.AdjustValues.Count > 1)
                    {
                        adj01 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]);
                        adj02 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]);
                    }
                    // Not defined in shape database, Use default
                    // 图像库中没有定义,使用默认参数
                    else
                        adj01 = -1f;
                }
                else
                {
                    // With no geometry this is set to -1, which selects the default quarter arc
                    // below.
                    adj01 = -1f;
                }

                //Start and end arc for a sample dingit.
                // 弧线的起始角和终止角取值范围任意值
                if (adj01 < 0)
                {
                    // The default quarter is the arc from 270 to 360 degrees plus two lines to the
                    // centre and back up, closing a quarter pie on the upper right.
                    fillPath.AddArc(arcRect, 270f, 90f);
                    fillPath.AddLine(_offsetX + arcRect.Width, _offsetY + arcRect.Height / 2, _offsetX + arcRect.Width / 2, _offsetY + arcRect.Height / 2);
                    fillPath.AddLine(_offsetX + arcRect.Width / 2, _offsetY + arcRect.Height / 2, _offsetX + arcRect.Width / 2, _offsetY);
                }
                else
                {
                    // Calculate the drawing angle for Graph
                    // 计算画线的角度以及角度范围
                    constAngle = adj02 / 2.16E+07f * 360f % 360f;// angle to plus
                    // Dividing by 2.16E+07 and multiplying by 360 equals dividing by 60000, so
                    // 16200000 gives 270. The C# % keeps the sign, so negative values stay
                    // negative.
                    swingAngle = adj01 / 2.16E+07f * 360f % 360f;// angle to subtract

                    startAngle = swingAngle;//To obtain the arguments for graph drawing.
                    // endAngle is a sweep, not an angle: the clockwise distance from start to end,
                    // wrapped into 0..360. A start of 270 and an end of 0 give -270, which becomes
                    // 90.
                    if (constAngle - swingAngle < 0)
                    {
                        endAngle = 360f - Math.Abs(constAngle - swingAngle);
                    }
                    else
                        endAngle = constAngle - swingAngle;

                    // Rectangle truncates each field toward zero.
                    Rectangle rect = new Rectangle((int)arcRect.X, (int)arcRect.Y, (int)arcRect.Width, (int)arcRect.Height);

                    fillPath.AddPie(rect, startAngle, endAngle);

                }

                Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, fillPath);

                // Draws the fill element

                _graphics.FillPath(fillBrush, fillPath);
            }

            if (!_shape.Line.IsNoLine)
            {
                GraphicsPath linePath = new GraphicsPath();

                // Get the adjust values in shape database or ActualShape.
                // 获取图像库中的参数
                if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 1)
                {

                    adj01 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]);
                    adj02 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]);
                }
                else
                    adj01 = -1f;


                //Start and end arc for a normal dingit.
                // 弧线的起始角和终止角取值范围任意值
                if (adj01 < 0)
                {
                    // Any negative first value, not only the -1 set above, selects the default
                    // arc.
                    linePath.AddArc(arcRect, 270f, 90f);
                }
                else
                {
                    // Calculate the drawing angle for Graph
                    // 计算画线的角度以及角度范围
                    constAngle = adj02 / 2.16E+07f * 360f % 360f;// angle to plus
                    swingAngle = adj01 / 2.16E+07f * 360f % 360f;// angle to subtract

                    startAngle = swingAngle;//To obtain the arguments for graph drawing.
                    if (constAngle - swingAngle < 0)
                    {
                        endAngle = 360f - Math.Abs(constAngle - swingAngle);
                    }
                    else
                        endAngle = constAngle - swingAngle;

                    linePath.AddArc(arcRect, startAngle, endAngle);
                }

                // Draws the line element
                _graphics.DrawPath(linePen, linePath);
            }

            // Draw the text of the shape
            DrawText();

            _graphics.Restore(state);

        }

        /// <summary>
        /// 获取所有连接点位置。超类提供scope的具体维度
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float x = r.X;
            float y = r.Y;
            float width = r.Width;
            float height = r.Height;
            float gx = x + width / 2;
            float gy = y + height / 2;

            float startAngle = 270;
            float swingAngle = 0;

            //get arguments of the default adj value
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    // Angles are normalized into [0, 360) so the later sign tests against 180
                    // hold. The defaults are 270 and 0.
                    startAngle = (float)geometry.ShapeAdjustValues[0].OriginalValue / 60000f;
                    swingAngle = (float)geometry.ShapeAdjustValues[1].OriginalValue / 60000f;

                    startAngle %= 360;
                    swingAngle %= 360;

                    if (startAngle < 0)
                    {
                        startAngle += 360;
                    }
                    if (swingAngle < 0)
                    {
                        swingAngle += 360;
                    }
                }
            }

            PointF[] points = new PointF[3];

            // Signs come from the angle: x follows cos, and y is positive below 180 because y
            // grows downward and angles run clockwise.
            float target = (float)ShapeMath.ToRadians(startAngle);

            float temp = (float)ShapeMath.ToRadians(swingAngle);

            float a2 = (width * width) / 4;

            float b2 = (height * height) / 4;

            // With semi-axes a and b, this is the horizontal distance from the centre to the
            // ellipse point on the ray at that angle; the vertical distance is that times |tan|.
            // Near 90 or 270 the tangent is huge but finite, so the x offset goes to about 0 and
            // the y offset to b. A 100 x 100 circle at the origin with start 270 yields (50, 0),
            // the top point.
            float linePara = (float)Math.Sqrt(a2 * b2 / (b2 + a2 * ((float)Math.Pow(Math.Tan(target), 2))));

            //Point of start arc

            points[0] = new PointF(gx + (Math.Cos(target) > 0 ? 1 : -1) * linePara, gy + (startAngle < 180 ? 1 : -1) * linePara * (float)Math.Abs(Math.Tan(target)));

            //Center of arc
            points[1] = new PointF(gx, gy);

            linePara = (float)Math.Sqrt(a2 * b2 / (b2 + a2 * ((float)Math.Pow(Math.Tan(temp), 2))));

            //Point of end arc
            points[2] = new PointF(gx + (Math.Cos(temp) > 0 ? 1 : -1) * linePara, gy + (swingAngle < 180 ? 1 : -1) * linePara * (float)Math.Abs(Math.Tan(temp)));

            return points;
        }
    }
}
