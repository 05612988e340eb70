/*
 * Outlines a block arc: a band between an outer ellipse filling the shape and an inner ellipse
 * inset on every side. It also computes the shape's connection points. The constructor may flip
 * the drawing vertically, horizontally or both. GenerateRoundedGraph reads the start angle, end
 * angle and band thickness from the adjust values, traces the outer arc one way and the inner arc
 * back, then closes the figure. GetConnectionPoints uses the same adjust values to place points on
 * the mid-band ellipse at both angles, plus the centre.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 弧形块。
    /// </summary>
    internal class ShapeBlockArcShape2007 : BaseShape
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="g">图板</param>
        /// <param name="x">横向起始坐标</param>
        /// <param name="y">纵向起始坐标</param>
        /// <param name="shape">图像绘制参数封装</param>
        internal ShapeBlockArcShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Values 2, 3 and 4 flip about the actual rectangle. 1 and any other value leave the
            // transform unchanged.
            switch (_shape.LineDrawType)
            {
                case 1: // 默认，不作调整
                    break;
                case 2: //上下翻转
                    // Maps y to Height − y.
                    Matrix trans1 = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(trans1);
                    break;
                case 3: //左右，上下翻转
                    // Maps x to Width − x and y to Height − y, which is a half turn.
                    Matrix trans2 = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(trans2);
                    break;
                case 4: //左右翻转
                    Matrix trans3 = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(trans3);
                    break;
            }
        }

        /// <summary>
        /// 创建弧形的路径图
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float start = 0.0f;   //起始角 
            float swing = 0.0f;    //终结角 
            float innerRadius = 0.0f;  //内半径

            // Only the size of the rectangle argument is read, for this minimum. The path itself
            // is built from the offsets and the original rectangle.
            float min = Math.Min(rectangle.Width, rectangle.Height);
            //From the shape database to get arguments
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // Adjust values are divided by 60000 to give the angles AddArc takes in
                    // degrees. A missing second value gives 0, and a missing third gives 25000 for
                    // the thickness.
                    start = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / 60000f;
                    swing = _shape.Geometry.AdjustValues.Count > 1 ? Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / 60000f : 0f;
                    // innerRadius is the inset of the inner ellipse from each side, scaled by the
                    // shorter side over Proportion.
                    innerRadius = min * (_shape.Geometry.AdjustValues.Count > 2 ? Convert.ToSingle(_shape.Geometry.AdjustValues[2]) : 25000f) / Proportion;
                }
                else
                {
                    // With no adjust values the defaults are start 180, end 0 and the same 25000
                    // thickness.
                    start = 180f;
                    swing = 0f;
                    innerRadius = min * 25000f / Proportion;
                }
            }
            else
            {
                start = 180f;
                swing = 0f;
                innerRadius = min * 25000f / Proportion;
            }

            GraphicsPath path = new GraphicsPath();
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            // The outer sweep runs clockwise from start to swing: swing - start when swing is
            // greater than start, otherwise 360 - start + swing. The defaults 180 and 0 give a
            // sweep of 180, the upper half.
            if (swing > start)
            {
                path.AddArc(rect, start, swing - start);
            }
            else
                path.AddArc(rect, start, 360 - start + swing);

            // The inner arc starts at swing and runs back by the same sweep to start, so the
            // outline goes out along the outer edge and returns along the inner one. When start
            // equals swing, the else branch runs and both arcs sweep a full 360 degrees.
            if (swing > start)
            {
                path.AddArc(x + innerRadius,
                    y + innerRadius,
                    width - 2.0f * innerRadius,
                    height - 2.0f * innerRadius, swing,
                    -(swing - start));
            }
            else
                path.AddArc(x + innerRadius,
                    y + innerRadius,
                    width - 2.0f * innerRadius,
                    height - 2.0f * innerRadius, swing,
                    -(360 - start + swing));

            // Closing joins the inner arc's end, at the start angle, to the outer arc's first
            // point.
            path.CloseFigure();
            return path;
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

            float min = Math.Min(width, height);

            float startAngle = 180;
            float swingAngle = 0;
            // The default band width is a quarter of the shorter side. A third adjust value
            // replaces it with min × its Value.
            float center = min * 0.25f;

            //get arguments of the default adj value
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    startAngle = (float)geometry.ShapeAdjustValues[0].OriginalValue / 60000f;
                    if (geometry.ShapeAdjustValues.Count > 1)
                    {
                        swingAngle = (float)geometry.ShapeAdjustValues[1].OriginalValue / 60000f;
                    }
                    if (geometry.ShapeAdjustValues.Count > 2)
                    {
                        center = min * (float)geometry.ShapeAdjustValues[2].Value;
                    }

                    // Angles are brought into the range 0 to 360. C# % keeps the sign, so -90
                    // stays -90 here and then becomes 270.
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

            float tangent1 = (float)ShapeMath.ToRadians(startAngle);

            float tangent2 = (float)ShapeMath.ToRadians(swingAngle);

            // These are the squared half-axes of an ellipse shrunk by center in each dimension. It
            // lies halfway between the outer ellipse and the inner one, which is inset by center
            // on each side.
            float a2 = ((width - center) * (width - center)) / 4;

            float b2 = ((height - center) * (height - center)) / 4;

            // This is the horizontal distance from the centre to where a ray at angle tangent1
            // meets that ellipse, from x²/a2 + y²/b2 = 1 with y = x·tan. For a 100 × 60 shape with
            // center 15, a2 = 1806.25 and b2 = 506.25, so at 0 degrees it is 42.5.
            float a3 = (float)Math.Sqrt(a2 * b2 / (b2 + a2 * ((float)Math.Pow(Math.Tan(tangent1), 2))));

            //Point of start arc

            points[0] = new PointF(gx + (Math.Cos(tangent1) > 0 ? 1 : -1) * a3, gy + (startAngle < 180 ? 1 : -1) * a3 * (float)Math.Abs(Math.Tan(tangent1)));

            // The same intersection is computed for the end angle. The sign of x comes from the
            // cosine, and the sign of y from whether the angle is below 180, since y grows
            // downward.
            a3 = (float)Math.Sqrt(a2 * b2 / (b2 + a2 * ((float)Math.Pow(Math.Tan(tangent2), 2))));

            //Point of end arc
            points[1] = new PointF(gx + (Math.Cos(tangent2) > 0 ? 1 : -1) * a3, gy + (swingAngle < 180 ? 1 : -1) * a3 * (float)Math.Abs(Math.Tan(tangent2)));

            //Center of arc
            points[2] = new PointF(gx, gy);

            // The order is start point, end point, then centre.
            return points;
        }
    }
}
