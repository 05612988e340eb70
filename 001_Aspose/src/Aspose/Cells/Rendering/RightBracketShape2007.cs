/*
 * Draws a right-bracket shape from a fixed custom geometry. The constructor may mirror the drawing
 * horizontally. DrawShapeGraph reads one adjust value, builds a Geometry2D from preset guide, path
 * and handle tables, then fills and strokes the second element it produces and draws the text, all
 * inside a saved graphics state. GetConnectionPoints returns three points computed from the
 * rectangle alone.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 右大括号。
    /// </summary>
    internal class RightBracketShape2007 : BaseShape
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="g">图板</param>
        /// <param name="x">横向起始坐标</param>
        /// <param name="y">纵向起始坐标</param>
        /// <param name="shape">图像绘制参数封装</param>
        internal RightBracketShape2007(AbstractGraphics g, float x, float y,
            ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Only 1 and 4 are handled; any other value leaves the current transform as it is.
            switch (_shape.LineDrawType)
            {
                case 1: // 默认，不作调整
                    break;
                case 4: //左右翻转
                    // This maps x to Width − x and keeps y, a horizontal flip within the shape's
                    // actual rectangle.
                    Matrix trans = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    // The root transform is restored before multiplying, so the flip is applied to
                    // that root rather than to whatever transform was current.
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(trans);
                    break;
            }
        }

        /// <summary>
        /// 绘制图像
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // adj comes from the first adjust value, and a zero there becomes 1. A missing
            // geometry or an empty list gives 8333.
            long adj = 0;

            // 获取图像库中的参数
            // Get the arguments in shape database.
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    adj = Convert.ToInt64(_shape.Geometry.AdjustValues[0]);

                    if (adj == 0)
                    {
                        adj = 1;
                    }
                }
                else
                {
                    adj = 8333;
                }
            }
            else
            {
                adj = 8333;
            }

            // The guide, connection-site, handle, path and adjustment-point tables hold constants
            // that are passed to Geometry2D as they stand. Only the av entry varies, carrying adj.
            GeometryGuideEx[] gg = new GeometryGuideEx[]
            {
				new GeometryGuideEx("maxAdj",GeometryGuideOperationEx.Value,50000,-27273042329603,-27273042329604,false),
				new GeometryGuideEx("a",GeometryGuideOperationEx.Subtraction,0,27273042316901,-27273042329612,false),
				new GeometryGuideEx("y1",GeometryGuideOperationEx.Value,-27273042329604,-27273042329613,100000,false),
				new GeometryGuideEx("y2",GeometryGuideOperationEx.Division,-27273042329611,0,-27273042329614,false),
				new GeometryGuideEx("dx1",GeometryGuideOperationEx.Cosine,-27273042329602,2700000,0,false),
				new GeometryGuideEx("dy1",GeometryGuideOperationEx.Sine,-27273042329614,2700000,0,false),
				new GeometryGuideEx("ir",GeometryGuideOperationEx.Division,-27273042329608,-27273042329616,0,false),
				new GeometryGuideEx("it",GeometryGuideOperationEx.Division,-27273042329614,0,-27273042329617,false),
				new GeometryGuideEx("ib",GeometryGuideOperationEx.Division,-27273042329611,-27273042329617,-27273042329614,false),
				new GeometryGuideEx("cd4",GeometryGuideOperationEx.Value,-27273042329601,1,4,true),
				new GeometryGuideEx("3cd4",GeometryGuideOperationEx.Value,-27273042329601,3,4,true),
				new GeometryGuideEx("cd2",GeometryGuideOperationEx.Value,-27273042329601,1,2,true)
            };
            ConnectionSite[] cs = new ConnectionSite[3]
            {
				new ConnectionSite(-27273042329608,-27273042329609,-27273042329621),
				new ConnectionSite(-27273042329608,-27273042329611,-27273042329622),
				new ConnectionSite(-27273042329610,-27273042329607,-27273042329623)
            };
            AdjustValueEx[] av = new AdjustValueEx[1]
            {
				new AdjustValueEx("adj",adj)
            };
            AdjustHandle[] ah = new AdjustHandle[1]
            {
                new AdjustHandle(false,long.MaxValue,long.MaxValue,long.MaxValue,27273042316901,0,-27273042329612,-27273042329610,-27273042329614)
            };
            // Both paths use the same points. The first is closed with normal fill; the second is
            // open, has no fill, and sets its last two flags to true.
            PathEx[] pe = new PathEx[2]
            {
			    new PathEx(new PathCommandEx[5]
				{
					PathCommandEx.MoveTo,
					PathCommandEx.ArcTo,
					PathCommandEx.LineTo,
					PathCommandEx.ArcTo,
					PathCommandEx.Close
				}, new long[12]
				{
                    -27273042329608, -27273042329609,
                    -27273042329602, -27273042329614,
                    -27273042329622, -27273042329621,
                    -27273042329610, -27273042329615,
                    -27273042329602, -27273042329614,
                    0, -27273042329621
                }, 0, 0, PathFillModeEx.Normal, false,
                    false),
                new PathEx(new PathCommandEx[4]
                {
                    PathCommandEx.MoveTo,
                    PathCommandEx.ArcTo,
                    PathCommandEx.LineTo,
                    PathCommandEx.ArcTo
                }, new long[12]
                {
                    -27273042329608,-27273042329609,
			        -27273042329602,-27273042329614,
			        -27273042329622,-27273042329621,
            	    -27273042329610,-27273042329615,
                    -27273042329602,-27273042329614,
                    0,-27273042329621
                },
                0, 0, PathFillModeEx.None, true, true)
            };
            AdjustmentPoint[] a2 = new AdjustmentPoint[2]
            {
				new AdjustmentPoint(-27273042329608,-27273042329619),
				new AdjustmentPoint(-27273042329618,-27273042329620)
            };

            Geometry2D geometry = new Geometry2D(av, gg, cs, ah, pe, a2);
            geometry.Preset = ShapeTypeEx.Custom;

            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;

            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState state = _graphics.Save();

            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // Builds the path elements at the shape's offset and original size.
            GraphicsPath[] shapePath = geometry.CreateShapeElements(rect.X, rect.Y, rect.Width, rect.Height);

            int length = shapePath.Length;
            // An empty result restores the saved state before returning, which keeps Save and
            // Restore paired.
            if (length == 0)
            {
                _graphics.Restore(state);
                return;
            }
            // Both the fill and the outline use element 1. The brush is created from that path
            // even when no fill is drawn.
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, shapePath[1]);

            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillPath(brush, shapePath[1]);
            }

            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawPath(pen, shapePath[1]);
            }

            // 绘制文字
            DrawText();

            // Pairs with the Save taken before anti-aliasing was set.
            _graphics.Restore(state);
        }

        /// <summary>
        /// 获取所有连接点位置。超类提供scope的具体维度
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            // The points are the top-left corner, the middle of the right edge and the bottom-left
            // corner. For a rectangle at (10, 20) sized 40 × 100 they are (10, 20), (50, 70) and
            // (10, 120).
            float x = r.X;
            float y = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            // gx holds the vertical midpoint and serves as the y of the right-edge point.
            float gx = y + r.Height / 2;

            PointF[] points = new PointF[3];

            points[0] = new PointF(x, y);

            points[1] = new PointF(x2, gx);

            points[2] = new PointF(x, y2);

            return points;
        }
    }
}
