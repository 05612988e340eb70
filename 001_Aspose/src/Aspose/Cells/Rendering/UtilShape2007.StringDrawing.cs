/*
 * Measures and draws text for 2007-style shapes, and computes the drawn extent of line shapes.
 * GetStringSize measures text inside a layout box and grows the result to the axis-aligned box of
 * that size rotated. DrawString builds a StringFormat from the shape's overflow, wrapping and
 * transform settings, stretches fade-style text, rotates the graphics around the target
 * rectangle's center, and passes the text to DrawPathString. DrawPathString either draws ordinary
 * text, with optional shadow and double strikethrough, or fills and strokes the glyph outlines as
 * a path. GetLineActualRange collects line endpoints and arrowhead points, rotates them about the
 * shape center when needed, and returns their bounding rectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    using Font = System.Drawing.Font;

    internal partial struct UtilShape2007
    {
        /// <summary>
        /// Returns the pixel size that rotated text occupies. The measured width and height are
        /// rounded up, then expanded to the bounding box of a w-by-h rectangle turned by rotation
        /// degrees. For example, 100x20 at 30 degrees gives w1 = (int)(86.6 + 10 + 0.5) = 97 and h1
        /// = (int)(50 + 17.3 + 0.5) = 67.
        /// </summary>
        private static Size GetStringSize(AbstractGraphics g, BaseShapeDrawing shape, SizeF layoutArea, string text, int rotation, Font font, Color fontColor, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment)
        {
            // Only exactly 90 swaps the layout box so text is measured along the rotated axis.
            // Other angles, including -90, measure against the unswapped box.
            if (rotation == 90)
            {
                layoutArea = new SizeF(layoutArea.Height, layoutArea.Width);
            }
            StringFormat format = new StringFormat();
            // Uses the same alignment mapping as DrawString, so the measured layout matches the
            // drawn one.
            format.Alignment = GetStringAlignment(horizontalAlignment);
            format.LineAlignment = GetStringAlignment(verticalAlignment);
            SizeF size = g.MeasureString(text, font, layoutArea, format);
            int w = UtilDrawing.ToCeilingInt(size.Width);
            int h = UtilDrawing.ToCeilingInt(size.Height);


            SizeF gSize = new SizeF(w, h);
            double angle = rotation * Math.PI / 180;
            // The absolute values keep both sizes non-negative for any quadrant. Adding 0.5 before
            // the int cast rounds to the nearest pixel.
            int w1 = ((int)((gSize.Width) * Math.Abs(Math.Cos(angle)) + gSize.Height * Math.Abs(Math.Sin(angle)) + 0.5));
            int h1 = ((int)((gSize.Width) * Math.Abs(Math.Sin(angle)) + gSize.Height * Math.Abs(Math.Cos(angle)) + 0.5));

            return new Size(w1, h1);
        }


        /// <summary>
        /// Draws text in rect at the given rotation. Every branch saves the graphics state before
        /// changing transforms and restores it after drawing, so later drawing on g is not rotated
        /// or scaled.
        /// </summary>
        private static void DrawString(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, string text, int rotation, Font font, Color fontColor, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment)
        {
            // GenericTypographic starts with LineLimit and NoClip set. The branches below only
            // remove flags from, or add flags to, that base.
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            if (shape.SourceShape.TextHorizontalOverflow == TextOverflowType.Overflow && shape.SourceShape.TextVerticalOverflow == TextOverflowType.Overflow)
            {
                // When text overflows in both directions, clearing LineLimit lets a partly visible
                // last line be drawn. Clearing FitBlackBox lets glyph overhang extend past the
                // layout box.
                format.FormatFlags = format.FormatFlags & ~StringFormatFlags.LineLimit & ~StringFormatFlags.FitBlackBox;
            }
            else if (shape.SourceShape.TextHorizontalOverflow == 0 && shape.SourceShape.TextVerticalOverflow == TextOverflowType.Clip)
            {
                // Only for PDF output, clearing NoClip makes the text clip to the layout rectangle
                // when vertical overflow is Clip.
                if (shape.IsCallByPdf)
                {
                    format.FormatFlags = format.FormatFlags & ~StringFormatFlags.NoClip;
                }
            }
            if (!shape.IsTextWrapped)
            {
                // Unwrapped shapes lay out each line at full length instead of breaking at the
                // rectangle width.
                format.FormatFlags = format.FormatFlags | StringFormatFlags.NoWrap;
            }

            // A single-character text keeps the requested alignment even on a transformable shape.
            // Only longer text is forced to top-left.
            if (shape.IsSupportedTransform && shape.Text.Length > 1)
            {
                //旋转文字使用左上对齐重新计算坐标（需要缩小矩形）。
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
            }
            else
            {
                format.Alignment = GetStringAlignment(horizontalAlignment);
                format.LineAlignment = GetStringAlignment(verticalAlignment);
            }
            if (shape.IsSupportedTransform)
            {
                // Transformable shapes also drop LineLimit, whatever overflow settings applied
                // above.
                format.FormatFlags = format.FormatFlags & ~StringFormatFlags.LineLimit;
            }

            RectangleF textRect = RectangleF.Empty;
            // These scale factors stay at 1 unless the shape is one of the fade text types.
            float x = 1;
            float y = 1;
            bool isFadeText = false;
            // For fade text shapes, the text is laid out at its natural measured size at rect's
            // origin. x and y are the factors that stretch that size to fill rect. For example, a
            // 200x50 rect with text measuring 100x25 gives x = 2 and y = 2.
            switch (shape.SourceShape.TextBody.TextAlignment.TextShapeType)
            {
                case AutoShapeType.TextFadeUp:
                case AutoShapeType.TextFadeDown:
                case AutoShapeType.TextFadeLeft:
                case AutoShapeType.TextFadeRight:
                    isFadeText = true;
                    SizeF graphSize = UtilDrawing.MeasureString(g, shape.IsCallByPdf, shape.Text, font);
                    textRect = new RectangleF(rect.X, rect.Y, graphSize.Width, graphSize.Height);
                    x = rect.Width / graphSize.Width;
                    y = rect.Height / graphSize.Height;
                    break;
            }
            GraphicsState gState = null;
            // Created once and disposed together with format after the switch, whichever branch
            // ran.
            Brush fontBrush = new SolidBrush(fontColor);




            // The case is chosen by the absolute angle, but the rotation applied inside uses the
            // signed value. So -90 goes through the 90 branch and turns the opposite way.
            switch (Math.Abs(rotation))
            {
                case 0:
                    gState = g.Save();
                    if (isFadeText)
                    {
                        // Scaling is applied before any translate or rotate, so the rotation
                        // happens in the stretched coordinate space.
                        g.ScaleTransform(x, y);
                        rect = textRect;
                    }

                    DrawPathString(g, shape.TextOptions, text, font, fontBrush, rect, format);
                    g.Restore(gState);

                    break;
                case 90:
                    gState = g.Save();
                    if (isFadeText)
                    {
                        g.ScaleTransform(x, y);
                        rect = textRect;
                    }
                    // Moves the origin to the rectangle center and rotates there, so the text
                    // turns in place.
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);
                    // After a quarter turn, the layout box swaps width and height and is centered
                    // on the new origin. A 200x50 rect becomes (-25, -100, 50, 200), so lines run
                    // along the box's long side.
                    rect = new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                    DrawPathString(g, shape.TextOptions, text, font, fontBrush, rect, format);
                    g.Restore(gState);
                    break;
                case 180:
                    gState = g.Save();
                    if (isFadeText)
                    {
                        g.ScaleTransform(x, y);
                        rect = textRect;
                    }


                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);

                    // A half turn keeps the box dimensions; it is only re-centered on the origin.
                    rect = new RectangleF(-rect.Width / 2, -rect.Height / 2, rect.Width, rect.Height);
                    DrawPathString(g, shape.TextOptions, text, font, fontBrush, rect, format);

                    g.Restore(gState);
                    break;
                default:


                    gState = g.Save();
                    if (isFadeText)
                    {
                        g.ScaleTransform(x, y);
                        rect = textRect;
                    }

                    // For arbitrary angles, the diagonal of rect bounds the line length. For
                    // example, a 30x40 rect gives radius 50.
                    double radius = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    //取到固定的旋转矩形，调到水平角度,这样做可以使旋转后的文字不变形
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    // The int overload limits width to the truncated diagonal. Since FormatFlags
                    // was just replaced by NoWrap alone, all earlier flags are dropped and the
                    // text is measured as a single line.
                    SizeF size = g.MeasureString(text, font, (int)radius, format);

                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

                    g.RotateTransform(-rotation);
                    // The layout box is exactly the measured text size, centered on the rotation
                    // origin, so the text keeps its shape rather than being fitted to rect.
                    RectangleF textRect1 = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
                    DrawPathString(g, shape.TextOptions, text, font, fontBrush, textRect1, format);


                    g.Restore(gState);
                    break;
            }
            fontBrush.Dispose();
            format.Dispose();
        }

        /// <summary>
        /// Passes a null font effect, so the double strikethrough decision falls back to the shape
        /// font's StrikeType.
        /// </summary>
        internal static void DrawPathString(AbstractGraphics g, TextOptions2007 textOptions, string text, Font font, Brush brush, RectangleF textRect, StringFormat sf)
        {
            DrawPathString(g, textOptions, text, font, null, brush, textRect, sf);
        }

        /// <summary>
        /// Ordinary text goes through g.DrawString with optional shadow and double strikethrough.
        /// Text whose options have a non-solid fill or a visible outline is turned into a
        /// GraphicsPath and filled and stroked instead.
        /// </summary>
        internal static void DrawPathString(AbstractGraphics g, TextOptions2007 textOptions, string text, Font font, IFontEffect fontEffect, Brush brush, RectangleF textRect, StringFormat sf)
        {
            // IsNormalText returns true for null options. The else branch can therefore assume
            // textOptions is not null.
            if (IsNormalText(textOptions))
            {
                if (textOptions != null)
                {
                    // In black-and-white mode, the brush is converted unless it is a solid white
                    // brush on a shape with no fill. That one case keeps its original brush.
                    if (textOptions.Fill.IsWhiteBlack)
                    {
                        //这里要判断刷子类型是否为SolidBrush.Color是否为透明白色(是可以显示的)
                        //但只有文本或按钮才需要置灰处理.
                        if (brush is SolidBrush)
                        {
                            SolidBrush s = ((SolidBrush)brush);
                            if (!textOptions.Shape.Fill.IsNoFill ||
                                (!(s.Color.ToArgb() == Color.White.ToArgb())
                                ))
                            {
                                brush = ConvertBrushToBlackWhite(brush, false);
                            }
                        }
                        else
                        {
                            brush = ConvertBrushToBlackWhite(brush, false);
                        }
                    }
                    // A supplied font effect takes priority over the shape font's strike type.
                    bool isDoubleStrikethrough = fontEffect != null ? fontEffect.IsDoubleStrikethrough : textOptions.Shape.SourceShape.Font.StrikeType == TextStrikeType.Double;
                    ShadowEffect shapeShadow = null;
                    bool shapeFillNoFill = false;
                    // Chart text options have no source shape, so shape shadow and fill are left
                    // unset and only the text shadow can apply.
                    if (!textOptions.IsChartTextOptions())
                    {
                        shapeShadow = textOptions.Shape.SourceShape.ShadowEffect;
                        shapeFillNoFill = textOptions.Shape.Fill.IsNoFill;
                    }
                    ShadowEffect txShadow = textOptions.ShadowEffect;
                    bool fontShadow = txShadow != null && txShadow.Type != ShadowEffectType.None;
                    bool shapeShadowHas = shapeShadow != null && shapeShadow.Type != ShadowEffectType.None;
                    // Shadow choice: with a text shadow and a shape shadow on an unfilled shape,
                    // neither is drawn. With only the shape shadow on an unfilled shape, the shape
                    // shadow is drawn as a shape effect. Otherwise the text shadow is drawn if
                    // present. A shape shadow on a filled shape is not drawn here.
                    if (fontShadow && shapeShadowHas && shapeFillNoFill)
                    {
                    }
                    else if (shapeFillNoFill && shapeShadowHas)
                    {
                        DrawPathStringShandow(g, text, font, textRect, sf, shapeShadow, true);
                    }
                    else if (fontShadow)
                    {
                        DrawPathStringShandow(g, text, font, textRect, sf, txShadow, false);
                    }
                    if (isDoubleStrikethrough)
                    {
                        // The strike lines and any shadow are drawn before the text, so the glyphs
                        // end up on top.
                        DrawDoubleStrikeThrough(g, text, font, brush, textRect, sf);
                    }
                }
                // Runs both for null options and for options that passed the checks above.
                g.DrawString(text, font, brush, textRect, sf);
            }
            else
            {
                if (text.Trim().Length == 0)
                {
                    return;//如果不是空格，文本为空什么事这里不画
                }
                // Path text ignores brush. Its fill and outline come from textOptions.Fill and
                // textOptions.Line.
                GraphicsPath path = new GraphicsPath();
                if (textOptions.IsChartTextOptions())
                {
                    //这里做一个特殊处理只能是隔行取缩放比例取经验值了
                    textRect = new RectangleF(textRect.X, textRect.Y, textRect.Width, textRect.Height * 1.05f);
                }
                //这种文本效果由于有特性参数（路径，加粗、斜体参数）所以比一般的文本资料多，包含文本体Text、字体名.Font、文本框布局范围.textRect、旋转所需要的矩形.sf
                path.AddString(text, font.FontFamily, (int)font.Style, (float)font.Size * UnitHelper.DPI / 72, textRect, sf);
                // bounds is the region the fill brush is built over, such as a gradient's extent.
                // Shapes use their original rectangle, transformable shapes use the text
                // rectangle, and NoClip layouts use the actual glyph bounds. Charts use the text
                // rectangle.
                RectangleF bounds;
                if (!textOptions.IsChartTextOptions())
                {
                    bounds = textOptions.Shape.OriginalRect;
                    if (textOptions != null && textOptions.Shape.IsSupportedTransform)
                    {
                        bounds = textRect;
                        if ((sf.FormatFlags & StringFormatFlags.NoClip)
                            == StringFormatFlags.NoClip)
                        {
                            //修复带换行的但是高度超出范围的文本的边界
                            bounds = path.GetBounds();
                        }
                    }
                }
                else
                {
                    bounds = textRect;
                }

                //这里进行颜色填充
                ShapeFill fill = textOptions.Fill;
                // The brush is sized over bounds, but only the glyph path is filled with it.
                if (!fill.IsNoFill)
                {
                    GraphicsPath fillPath = new GraphicsPath();
                    fillPath.AddRectangle(bounds);
                    Brush fontBrush = GetFillBrush(fill, fillPath);
                    g.FillPath(fontBrush, path);
                }
                //这里填充边框
                ShapeLineFormat shapeLineFormat = textOptions.Line;
                // The shared line format's arrowheads are cleared only for this stroke and
                // restored right after. Other users of the same ShapeLineFormat still see the
                // original head styles.
                if (!shapeLineFormat.IsNoLine)
                {
                    ArrowheadStyleType b = shapeLineFormat.BeginheadStyle;
                    ArrowheadStyleType e = shapeLineFormat.EndheadStyle;

                    //字体的描边还不支持头部有箭头的情况
                    shapeLineFormat.BeginheadStyle = ArrowheadStyleType.None;
                    shapeLineFormat.EndheadStyle = ArrowheadStyleType.None;
                    GraphicsPath linePath = new GraphicsPath();
                    // The pen is built over the shape's original rectangle, or over the text
                    // rectangle for charts, so line fill geometry covers the whole text area.
                    if (!textOptions.IsChartTextOptions())
                    {
                        linePath.AddRectangle(textOptions.Shape.OriginalRect);
                    }
                    else
                    {
                        linePath.AddRectangle(textRect);
                    }
                    GarmenixPen pen = GetPen(shapeLineFormat, linePath);
                    g.DrawPath(pen, path);
                    shapeLineFormat.BeginheadStyle = b;
                    shapeLineFormat.EndheadStyle = e;
                }
            }
        }



        /// <summary>
        /// Draws a blurred, offset copy of the text for outer shadows. Null effects, inner shadows
        /// and preset shadows draw nothing.
        /// </summary>
        internal static void DrawPathStringShandow(AbstractGraphics g, string text, Font font, RectangleF textRect, StringFormat sf, ShadowEffect shadowEffect, bool isShapeEft)
        {
            if (shadowEffect != null)
            {
                switch (shadowEffect.Type)
                {
                    case ShadowEffectType.OuterShadow:
                        //现将shape中阴影设置为外部阴影的情况绘制shape阴影，如果shape本身是无色的，恰恰text的阴影属性为外部阴影的情况下仍然绘制外部阴影
                        OuterShadowEffect outerShadowEffect = shadowEffect.OuterShadowEffect;
                        double distance;
                        double radians;
                        double size;
                        float xmove;
                        float ymove;
                        int radius;
                        // Distances and blur are converted from points to pixels via DPI/72. A
                        // shape effect is drawn only when Size is exactly 1; any other size breaks
                        // out with no shadow. Text effects use half the distance and a smaller
                        // blur divisor.
                        if (isShapeEft)
                        {
                            distance = UnitHelper.DPI * outerShadowEffect.Distance / 72;
                            radians = Math.PI * outerShadowEffect.Angle / 180;
                            size = outerShadowEffect.Size;
                            if (size == 1)
                            {
                                // At 96 DPI, a 4pt distance is 5.33 px. At 45 degrees, that gives
                                // an offset of about 3.77 + 0.5 = 4.27 px on each axis.
                                xmove = (float)(Math.Cos(radians) * distance + 0.5);
                                ymove = (float)(Math.Sin(radians) * distance + 0.5);
                                // At 96 DPI, a 6pt blur gives (int)(8 / 3 + 0.5) = 3 px as the
                                // blur radius.
                                radius = (int)(UnitHelper.DPI * outerShadowEffect.Blur / 72 / 3 + 0.5);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            distance = UnitHelper.DPI * outerShadowEffect.Distance / 72 / 2;
                            radians = Math.PI * outerShadowEffect.Angle / 180;
                            size = outerShadowEffect.Size;
                            xmove = (float)(Math.Cos(radians) * distance + 0.5);
                            ymove = (float)(Math.Sin(radians) * distance + 0.5);
                            radius = (int)(UnitHelper.DPI * outerShadowEffect.Blur / 72 / 5 + 0.5);
                        }

                        SolidBrush sb = new SolidBrush(outerShadowEffect.Color.Color);
                        int width = 0;
                        int height = 0;
                        // An unbounded layout rectangle cannot size a bitmap, so twice the
                        // measured single-line text size is used instead.
                        if (textRect.Width == float.PositiveInfinity || textRect.Height == float.PositiveInfinity)
                        {
                            SizeF size1 = g.MeasureString(text, font);
                            width = (int)(size1.Width * 2.0f);
                            height = (int)(size1.Height * 2.0f);
                        }
                        else
                        {
                            width = (int)textRect.Width;
                            height = (int)textRect.Height;
                        }
                        // The int casts make any dimension under 1 px zero, and no shadow bitmap
                        // is made then.
                        if (width != 0 && height != 0)
                        {
                            int ng = GraphicsFactory.NativeGraphics;
                            // An offscreen surface of the same native kind, with g's image options
                            // and text handler, so the shadow text renders like the main text.
                            AbstractGraphics shadowDrawer = GraphicsFactory.CreateGraphics(ng, width, height, System.Drawing.Imaging.ImageFormat.Png, g.GetImageOptions(), null, null, g.GetTextHandler());
                            System.Drawing.Color whiteColor = Color.White;

                            // The text is drawn in the shadow color on white, and then white is
                            // made transparent. This leaves only the glyph pixels for the blur.
                            shadowDrawer.FillRectangle(new SolidBrush(whiteColor), 0, 0, width, height);
                            shadowDrawer.DrawString(text, font, sb, new RectangleF(0, 0, width, height), sf);
                            Bitmap bmp = shadowDrawer.GetBitmap();
                            bmp.MakeTransparent(whiteColor);
                            GaussianBlur gauBlur = new GaussianBlur(bmp);
                            bmp = gauBlur.Process(radius);
                            // The blurred bitmap is placed at the text position shifted by the
                            // offsets. The source region is reduced by the same offsets, so the
                            // shadow does not extend beyond the bitmap's far edges.
                            g.DrawImage(bmp, new RectangleF(textRect.X + xmove, textRect.Y + ymove, bmp.Width - xmove, bmp.Height - ymove), new RectangleF(0, 0, bmp.Width - xmove, bmp.Height - ymove), GraphicsUnit.Pixel);
                            bmp.Dispose();

                        }

                        break;
                    case ShadowEffectType.InnerShadow:

                        break;
                    case ShadowEffectType.MsoPresetShadow:

                        break;
                }
            }
        }

        /// <summary>
        /// Draws two horizontal lines through the text. Their width is the unwrapped single-line
        /// measured width, and their thickness is 1/20 of the text height.
        /// </summary>
        internal static void DrawDoubleStrikeThrough(AbstractGraphics g, string text, Font font, Brush brush, RectangleF textRect, StringFormat sf)
        {
            SizeF size = UtilDrawing.MeasureString(g, false, text, font);
            float strikeWidth = size.Height / 20;
            float x = textRect.X;
            // The first line sits 55% down the line height. The second is two stroke widths lower.
            float y = textRect.Y + size.Height * 0.55f;
            if (sf != null)
            {
                // Alignment shifts the lines the same way the text is shifted within textRect. For
                // example, 100x20 text centered in a 200x40 rect gives thickness 1, x offset 50,
                // and lines at Y+21 and Y+23.
                if (sf.Alignment == StringAlignment.Center)
                {
                    x += (textRect.Width - size.Width) / 2f;
                }
                else if (sf.Alignment == StringAlignment.Far)
                {
                    x += textRect.Width - size.Width;
                }

                if (sf.LineAlignment == StringAlignment.Center)
                {
                    y += (textRect.Height - size.Height) / 2f;
                }
                else if (sf.LineAlignment == StringAlignment.Far)
                {
                    y += textRect.Height - size.Height;
                }
            }
            g.DrawLine(new GarmenixPen(brush, strikeWidth), x, y, x + size.Width, y);
            g.DrawLine(new GarmenixPen(brush, strikeWidth), x, y + 2 * strikeWidth, x + size.Width, y + 2 * strikeWidth);
        }

        /// <summary>
        /// True when options are null, or when the fill is none or solid and there is no outline.
        /// Such text can go through plain DrawString; anything else needs path rendering.
        /// </summary>
        internal static bool IsNormalText(TextOptions2007 textOptions)
        {
            if (textOptions == null)
            {
                return true;
            }
            else if ((textOptions.Fill.IsNoFill || textOptions.Fill.FillType == FillType.Solid) && textOptions.Line.IsNoLine)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Points to pixels; for example, 12pt at 96 DPI gives 16 px.
        /// </summary>
        private static double CoventToPx(ShapeShape2007 shape, double pt)
        {
            return pt * (UnitHelper.DPI / 72.0);
        }

        /// <summary>
        /// Maps both horizontal and vertical alignment to GDI alignment: Center to Center, Left/Top
        /// to Near, Right/Bottom to Far. Any other value falls back to Near.
        /// </summary>
        public static StringAlignment GetStringAlignment(TextAlignmentType alignment)
        {
            if (alignment == TextAlignmentType.Center)
            {
                return StringAlignment.Center;
            }
            else if (alignment == TextAlignmentType.Left || alignment == TextAlignmentType.Top)
            {
                return StringAlignment.Near;
            }
            else if (alignment == TextAlignmentType.Bottom || alignment == TextAlignmentType.Right)
            {
                return StringAlignment.Far;
            }
            else
            {
                return StringAlignment.Near;
            }
        }

        internal static int ToCeilingInt(double val)
        {
            // Rounds toward positive infinity: 2.1 gives 3, and -2.1 gives -2.
            return (int)Math.Ceiling(val);
        }

        internal static int ToFloorInt(double val)
        {
            // Rounds toward negative infinity: 2.9 gives 2, and -2.1 gives -3.
            return (int)Math.Floor(val);
        }

        internal static int ToGeneralInt(double val)
        {
            // Adds 0.5 and truncates toward zero. So 2.5 gives 3, but -2.5 gives -2 and -2.6 gives
            // -2.
            return (int)(val + 0.5);
        }

        internal static float GetTextOffSetWidth(Font font)
        {
            // A quarter of the font size, in the font's own size unit.
            return (float)(font.Size / 4f);
        }

        /// <summary>
        /// Returns the rectangle covering a line shape's two endpoints and, when the line is
        /// visible, the outer points of its arrowheads. The points are rotated about the shape
        /// center first if needed. LineDrawType picks which rectangle corners are the start and
        /// end.
        /// </summary>
        internal static RectangleF GetLineActualRange(ShapeShape2007 shape)
        {
            ShapeLineFormat line = shape.Line;
            ArrayList pts = new ArrayList();
            // Types 1 and 4 run along the top-left to bottom-right diagonal. All other types use
            // the bottom-left to top-right diagonal.
            if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
            {
                pts.Add(new PointF(shape.X, shape.Y));//(x,y)
                pts.Add(new PointF(shape.OriginalRect.Right, shape.OriginalRect.Bottom));//(Right,Bottom)
            }
            else
            {
                pts.Add(new PointF(shape.X, shape.OriginalRect.Bottom));
                pts.Add(new PointF(shape.OriginalRect.Right, shape.Y));
            }
            // Without a visible line, only the two diagonal endpoints count toward the range.
            if (!line.IsNoLine)
            {
                float lineWidth = (float)line.Weight;
                float beiginHeadWidth = 0;
                float beginHeadLength = 0;
                if (line.BeginheadStyle != ArrowheadStyleType.None)
                {
                    SizeF size = GetLineCapHeadSize(line.BeginheadStyle, line.BeginheadWidth, line.BeginheadLength, line);
                    // Lines thinner than 2 with these four head styles scale the head by 2 instead
                    // of by the weight. For example, a 3x3 head on a weight 1 line becomes 6x6
                    // rather than 3x3, so small lines keep a visible head.
                    if (lineWidth < 2 && (line.BeginheadStyle == ArrowheadStyleType.ArrowOval || line.BeginheadStyle == ArrowheadStyleType.ArrowDiamond || line.BeginheadStyle == ArrowheadStyleType.Arrow || line.BeginheadStyle == ArrowheadStyleType.ArrowStealth))
                    {
                        beiginHeadWidth = size.Width * 2;
                        beginHeadLength = size.Height * 2;
                    }
                    else
                    {
                        beiginHeadWidth = size.Width * lineWidth;
                        beginHeadLength = size.Height * lineWidth;
                    }
                }

                double xChangeValue = 0;
                double yChangeValue = 0;
                double xx, yy;
                // The change values are zero, so the begin tip is a rectangle corner: X for types
                // 1 and 2 or Right otherwise, and Y for types 1 and 4 or Bottom otherwise.
                if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                {
                    xx = shape.X + xChangeValue;
                }
                else
                {
                    xx = shape.OriginalRect.Right - xChangeValue;
                }
                if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                {
                    yy = shape.Y + yChangeValue;
                }
                else
                {
                    yy = shape.OriginalRect.Bottom - yChangeValue;
                }
                double xA, yA, xB, yB;

                // A is the begin corner and B the opposite corner for each type. Any unlisted type
                // uses the same corners as type 1.
                switch (shape.LineDrawType)
                {
                    case 1://(Right,Bottom)
                        xA = shape.OriginalRect.X;
                        yA = shape.OriginalRect.Y;
                        xB = shape.OriginalRect.Right;
                        yB = shape.OriginalRect.Bottom;
                        break;
                    case 2://(Right,Y)
                        xA = shape.OriginalRect.X;
                        yA = shape.OriginalRect.Bottom;
                        xB = shape.OriginalRect.Right;
                        yB = shape.OriginalRect.Y;
                        break;
                    case 3://(X,Y)
                        xA = shape.OriginalRect.Right;
                        yA = shape.OriginalRect.Bottom;
                        xB = shape.OriginalRect.X;
                        yB = shape.OriginalRect.Y;
                        break;
                    case 4://(X,Bottom)
                        xA = shape.OriginalRect.Right;
                        yA = shape.OriginalRect.Y;
                        xB = shape.OriginalRect.X;
                        yB = shape.OriginalRect.Bottom;
                        break;
                    default:
                        xA = shape.OriginalRect.X;
                        yA = shape.OriginalRect.Y;
                        xB = shape.OriginalRect.Right;
                        yB = shape.OriginalRect.Bottom;
                        break;
                }
                // Connector lines start at the shape origin with a horizontal begin head, so B is
                // placed beginHeadLength to the right.
                if (IsConnectorLines(shape))
                {
                    xA = shape.X;
                    yA = shape.Y;
                    xx = shape.X;
                    yy = shape.Y;
                    xB = shape.X + beginHeadLength;
                    yB = shape.Y;
                }


                float hx = beiginHeadWidth;

                PointF[] ps = null;
                if (line.BeginheadStyle == ArrowheadStyleType.None)
                {
                    // With no begin head, the points are computed with zero head length and the
                    // line weight as width, giving only the line's own thickness at the start.
                    ps = GetArrowTopPoint(xA, yA, xA, yA, lineWidth, xB, yB, 0);
                }
                else
                {
                    ps = GetArrowTopPoint(xA, yA, xx, yy, hx, xB, yB, beginHeadLength);
                }
                pts.AddRange(ps);
                if (line.BeginheadStyle == ArrowheadStyleType.ArrowDiamond || line.BeginheadStyle == ArrowheadStyleType.ArrowOval)
                {
                    // Diamond and oval heads also add points half the head width left and right of
                    // the tip, covering their side extent.
                    pts.Add(new PointF((float)(xx - hx / 2.0), (float)yy));
                    pts.Add(new PointF((float)(xx + hx / 2.0), (float)yy));
                }


                float headEndWidth = 0, headEndLength = 0;
                if (line.EndheadStyle != ArrowheadStyleType.None)
                {
                    SizeF size = GetLineCapHeadSize(line.EndheadStyle, line.EndheadWidth, line.EndheadLength, line);
                    if (lineWidth < 2 && (line.EndheadStyle == ArrowheadStyleType.ArrowOval || line.EndheadStyle == ArrowheadStyleType.ArrowDiamond || line.EndheadStyle == ArrowheadStyleType.Arrow || line.EndheadStyle == ArrowheadStyleType.ArrowStealth))
                    {
                        headEndWidth = size.Width * 2;
                        headEndLength = size.Height * 2;
                    }
                    else
                    {
                        headEndWidth = size.Width * lineWidth;
                        headEndLength = size.Height * lineWidth;
                    }
                }
                //起点cx,cy=end

                double xChangeValueEnd = 0;
                double yChangeValueEnd = 0;
                double xxEnd, yyEnd;
                // The end tip is mirrored from the begin tip: X for types 3 and 4 or Right
                // otherwise, and Y for types 2 and 3 or Bottom otherwise.
                if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                {
                    xxEnd = shape.X + xChangeValueEnd;
                }
                else
                {
                    xxEnd = shape.OriginalRect.Right - xChangeValueEnd;
                }

                if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                {
                    yyEnd = shape.Y + yChangeValueEnd;
                }
                else
                {
                    yyEnd = shape.OriginalRect.Bottom - yChangeValueEnd;
                }
                double cx, cy, ex, ey;
                switch (shape.LineDrawType)
                {
                    case 3:
                        cx = shape.X;
                        cy = shape.Y;
                        ex = shape.OriginalRect.Right;
                        ey = shape.OriginalRect.Bottom;
                        break;
                    case 4:
                        cx = shape.X;
                        cy = shape.OriginalRect.Bottom;
                        ex = shape.OriginalRect.Right;
                        ey = shape.Y;
                        break;
                    case 1:
                        cx = shape.OriginalRect.Right;
                        cy = shape.OriginalRect.Bottom;
                        ex = shape.X;
                        ey = shape.Y;
                        break;
                    case 2:
                        cx = shape.OriginalRect.Right;
                        cy = shape.Y;
                        ex = shape.X;
                        ey = shape.OriginalRect.Bottom;
                        break;
                    default:
                        cx = shape.X;
                        cy = shape.Y;
                        ex = shape.OriginalRect.Right;
                        ey = shape.OriginalRect.Bottom;
                        break;
                }
                // Connectors always end at the bottom-right corner. When the first adjust value
                // lies in 99800 to 100200, the end head approaches from above along the right
                // edge; otherwise it approaches from the left along the bottom edge.
                if (IsConnectorLines(shape))
                {
                    long adjustValue = 0;
                    if (shape.Geometry != null)
                    {
                        adjustValue = Convert.ToInt64(shape.Geometry.AdjustValues[0]);
                    }
                    if (adjustValue >= 99800 && adjustValue <= 100200)
                    {
                        cx = shape.OriginalRect.Right;
                        cy = shape.Y;
                        xxEnd = shape.OriginalRect.Right;
                        yyEnd = shape.OriginalRect.Bottom - headEndLength;
                        ex = shape.OriginalRect.Right;
                        ey = shape.OriginalRect.Bottom;
                    }
                    else
                    {
                        cx = shape.X;
                        cy = shape.OriginalRect.Bottom;
                        xxEnd = shape.OriginalRect.Right - headEndLength;
                        yyEnd = shape.OriginalRect.Bottom;
                        ex = shape.OriginalRect.Right;
                        ey = shape.OriginalRect.Bottom;
                    }
                }

                float _hx = headEndWidth;
                PointF[] _ps = null;
                // Diamond and oval end heads are computed with zero length; their width is added
                // separately below.
                if (line.EndheadStyle == ArrowheadStyleType.ArrowDiamond || line.EndheadStyle == ArrowheadStyleType.ArrowOval)
                {
                    headEndLength = 0;
                }
                _ps = GetArrowTopPoint(cx, cy, xxEnd, yyEnd, _hx, ex, ey, headEndLength);
                if (line.EndheadStyle == ArrowheadStyleType.None)
                {
                    // With no end head, this replaces the points computed just above with plain
                    // line-width points at the end.
                    _ps = GetArrowTopPoint(cx, cy, cx, cy, lineWidth, ex, ey, 0);
                }
                pts.AddRange(_ps);
                if (line.EndheadStyle == ArrowheadStyleType.ArrowDiamond || line.EndheadStyle == ArrowheadStyleType.ArrowOval)
                {
                    pts.Add(new PointF((float)(xxEnd - _hx / 2.0), (float)yyEnd));
                    pts.Add(new PointF((float)(xxEnd + _hx / 2.0), (float)yyEnd));
                }


            }

            PointF[] po = ArrayListToArray(pts);
            // Only standalone, rotated, non-connector lines are rotated here. The points turn
            // about the original rectangle's center, and TransformPoints changes the array in
            // place.
            if (!shape.IsInGroup && shape.Rotation != 0 && !IsConnectorLines(shape))
            {
                Matrix myMatrix = new Matrix();// Set up the transformation to be applied to the points.
                PointF rotatePoint = new PointF(shape.OriginalRect.X + shape.OriginalRect.Width / 2, shape.OriginalRect.Y + shape.OriginalRect.Height / 2);

                myMatrix.RotateAt((float)shape.Rotation, rotatePoint);
                myMatrix.TransformPoints(po);
            }
            // The result is the bounding rectangle of all collected points, so arrowheads and line
            // weight enlarge it beyond the shape rectangle.
            RectangleF rf = GetRectFromPoints(po);
            return rf;
        }

    }
}
