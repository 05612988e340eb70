/*
 * Draws a rectangle with four equally rounded corners, with an optional 3D rendering of both fill
 * and text. The radius is the first adjust value taken as a fraction of the shorter side, or 20%
 * of it when there is none; GetInnerRect repeats that calculation. CalcDiameter returns twice the
 * radius as the side of each corner's arc box. FillRoundedGraph renders through a cube model when
 * the shape's 3D settings have a bevel or a rotation, and otherwise uses the base fill. It also
 * sets isDraw3dText, which DrawText reads, so 3D text only appears on an instance whose fill has
 * already been drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.StringFormat;
using Aspose.Cells.Rendering.TextBlock;

namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// ShapeRoundedRectangleShape2007
    ///</summary>
    internal class ShapeRoundedRectangleShape2007 : BaseShape
    {
        internal ShapeRoundedRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape) { }

        /// <summary>
        /// 计算直径。
        /// </summary>
        private float CalcDiameter(RectangleF rectangle)
        {
            float diameterF, diameter;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // Example: a 100 x 50 rectangle with no adjust values gets a radius of 10, and
                    // CalcDiameter returns an arc box side of 20.
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                }
                else
                {
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
                }
            }
            else
            {
                diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
            }
            diameterF = diameter * 2;
            return diameterF;
        }

        ///<summary>
        /// 获取生成圆角的图形。
        ///</summary>
        internal override GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            // 绘制圆角矩形

            float diameterF = CalcDiameter(rectangle);
            // A non-positive size means no rounding, so a plain closed rectangle is returned.
            if (diameterF <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }
            // 左上角弧
            SizeF roundedRectSize = new SizeF(diameterF, diameterF);
            // Each arc box is square with side diameterF. Moving X and Y puts it in each corner in
            // turn, and GraphicsPath draws the straight edges between arcs. For 100 x 50, the 20 x
            // 20 boxes start at (0,0), (80,0), (80,30) and (0,30).
            RectangleF arc = new RectangleF(rectangle.Location, roundedRectSize);
            path.AddArc(arc, 180, 90);

            // 右上角弧
            arc.X = rectangle.Right - diameterF;
            path.AddArc(arc, 270, 90);

            // 右下角弧
            arc.Y = rectangle.Bottom - diameterF;
            path.AddArc(arc, 0, 90);

            // 左下角弧
            arc.X = rectangle.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// FillRoundedGraph3D
        /// </summary>
        internal override void FillRoundedGraph(AbstractGraphics graphics, float x, float y, float width, float height)
        {
            Aspose.Cells.Drawing.ThreeDFormat threeDFormat = _shape.SourceShape.InnerThreeDFormat;
            // The 3D route needs a 3D format with HasSp3d and either a bevel with positive width
            // and height or a non-zero rotation on any axis.
            if (threeDFormat != null && threeDFormat.HasSp3d)
            {
                bool while3D = !(threeDFormat.RotationX == 0d && threeDFormat.RotationY == 0d && threeDFormat.RotationZ == 0d);
                // A bevel alone still gets the 3D fill, but text stays flat; isDraw3dText is true
                // only when there is a rotation.
                isDraw3dText = while3D;
                if ((threeDFormat.BevelTWidth > 0 && threeDFormat.BevelTHeight > 0) || while3D)
                {
                    bool whileInGroup = false;
                    // If the shape's group has a 3D format with a scene, the cube uses the group's
                    // ActualRect as its reference rectangle instead of the shape's own.
                    if (_shape.IsInGroup)
                    {
                        ThreeDFormat format = _shape.SourceShape.Group.InnerThreeDFormat;
                        if (format != null && format.HasScene3D)
                        {
                            whileInGroup = true;
                        }
                    }
                    RectangleF drawingRect = new RectangleF(x, y, width, height);
                    // The fill path is built at the origin so it lines up with the mask bitmap,
                    // which is the drawing rectangle's size rounded to the nearest pixel.
                    RectangleF rectangle = new RectangleF(0f, 0f, drawingRect.Width, drawingRect.Height);
                    GraphicsPath fillPath = GenerateRoundedGraph(rectangle);
                    System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, fillPath);
                    using (Bitmap mask = new Bitmap((int)(drawingRect.Width + 0.5f), (int)(drawingRect.Height + 0.5f)))
                    {
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(mask))
                        {
                            // The whole mask is painted with a brush built from the rounded path;
                            // an IGarmenixBrush is unwrapped to its native brush before
                            // System.Drawing uses it.
                            g.FillRectangle(fillBrush is Cells.Internal.Rendering.IGarmenixBrush ? ((Cells.Internal.Rendering.IGarmenixBrush)fillBrush).GetNative() : fillBrush, rectangle);
                        }
                        fillBrush.Dispose();
                        fillPath.Dispose();
                        float diameter = CalcDiameter(drawingRect);
                        // A positive radius gives a RoundedRectangleCube; otherwise a
                        // RectangleCube built from the size and mask alone.
                        BaseCube cube = diameter > 0 ? (BaseCube)new RoundedRectangleCube(diameter, drawingRect, whileInGroup ? _shape.SourceShape.Group.ActualRect : drawingRect, mask, threeDFormat) : new RectangleCube(drawingRect.Width, drawingRect.Height, mask, threeDFormat);
                        Bitmap newBitmap = cube.ViewPort.GetBitmap();
                        // The projected bitmap can differ in size from the shape, so it is
                        // centered on it: a 120-wide result for a 100-wide shape starts 10 units
                        // left of x.
                        float left = drawingRect.X + (drawingRect.Width - newBitmap.Width) / 2;
                        float top = drawingRect.Y + (drawingRect.Height - newBitmap.Height) / 2;
                        graphics.DrawImage(newBitmap, left, top, newBitmap.Width, newBitmap.Height);
                        newBitmap.Dispose();
                        mask.Dispose();
                    }
                    return;
                }
            }
            // Shapes without qualifying 3D settings use the ordinary base fill.
            base.FillRoundedGraph(graphics, x, y, width, height);
        }

        /// <summary>
        /// Starts false and is set only by FillRoundedGraph.
        /// </summary>
        private bool isDraw3dText = false;
        internal override void DrawText()
        {
            RectangleF rectTextLayout = _shape.OriginalRect;
            // GetInnerRect is used only when SmartTextRect does not supply the text rectangle.
            if (!SmartTextRect(ref rectTextLayout))
            {
                rectTextLayout = GetInnerRect(rectTextLayout);
            }
            int nativeGraphics = GraphicsFactory.NativeGraphics;
            if (isDraw3dText)
            {
                RectangleF drawingRect = _shape.OriginalRect;
                // For 3D text, a new instance of this class first draws the text onto a separate
                // surface the size of OriginalRect. A TextCube then projects that bitmap using the
                // shape's ThreeDFormat.
                using (AbstractGraphics newGraphics = GraphicsFactory.CreateGraphics(
                    nativeGraphics, (int)(drawingRect.Width + 0.5f), (int)(drawingRect.Height + 0.5f),
                    System.Drawing.Imaging.ImageFormat.Png, _graphics.GetImageOptions(), null, null, _graphics.GetTextHandler()))
                {
                    ShapeRoundedRectangleShape2007 setting = new ShapeRoundedRectangleShape2007(newGraphics, _x, _y, (ShapeShape2007)_shape);
                    setting.DrawText(rectTextLayout);
                    BaseCube cube = new Aspose.Cells.Rendering.TextCube(rectTextLayout, drawingRect, newGraphics.GetBitmap(), _shape.SourceShape.ThreeDFormat);
                    Bitmap newBitmap = cube.ViewPort.GetBitmap();
                    // The projected text is centered against the text layout size, starting from
                    // the shape's _x and _y.
                    float left = _x + (rectTextLayout.Width - newBitmap.Width) / 2;
                    float top = _y + (rectTextLayout.Height - newBitmap.Height) / 2;
                    _graphics.DrawImage(newBitmap, left, top, newBitmap.Width, newBitmap.Height);
                    newBitmap.Dispose();
                }
            }
            else
            {
                DrawText(rectTextLayout);
            }
        }

        /// <summary>
        /// The text rectangle is returned unchanged, because DrawText applies the inset itself.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return rectText;
        }

        /// <summary>
        /// The result's origin comes from the rectangle that
        /// ShapeHelperShape2007.GetInnerRectOfEllipse derives from the top-left arc box. The same
        /// offsets are taken off the right and bottom, so the inset is symmetric.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float diameter;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                }
                else
                {
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
                }
            }
            else
            {
                diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
            }
            if (diameter <= 0)
            {
                return rectangle;
            }
            float diameterF = diameter * 2;
            SizeF roundedRectSize = new SizeF(diameterF, diameterF);
            RectangleF arc = new RectangleF(rectangle.Location, roundedRectSize);
            RectangleF arc1 = ShapeHelperShape2007.GetInnerRectOfEllipse(arc);

            float width = arc1.X - rectangle.X;
            float height = arc1.Y - rectangle.Y;
            // 为了让单行文本垂直居中，此处进行处理
            if (_shape.CharsList.Count == 0 && _shape.SourceShape.TextBody.FirstParagraph.HasLnSpc)
            {
                // The returned width shrinks by two more units and the height becomes the full
                // rectangle height, while X and Y still come from the inner rectangle.
                width += 1;
                height = 0;
            }
            float rectX = arc1.X;
            float rectY = arc1.Y;
            RectangleF rect = new RectangleF(rectX, rectY, rectangle.Width - 2 * width, rectangle.Height - 2 * height);
            return rect;
        }

    }
}
