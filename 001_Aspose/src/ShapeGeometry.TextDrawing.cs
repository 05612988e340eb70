/*
 * Draws text for cells and shapes with GDI+, and works out the bounding box of a line shape
 * together with its arrow caps. DrawCellText picks one of two paths. If IsBackgroundHidden is
 * true, it calls DrawString, with an optional blurred shadow from DrawTextShadow and a pair of
 * lines from DrawTextUnderline drawn first. Otherwise it turns the glyphs into a GraphicsPath,
 * fills it with the mapper's fill and strokes it with the mapper's line pen. GetArrowOutline and
 * GetArrowHeadBounds collect the rectangle corners and the endpoints that CalculateLineEndpoints
 * gives for each cap, then take GetPointsBounds of all of them; GetArrowSize supplies cap sizes
 * scaled by line width.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal partial struct ShapeGeometry
{
    /// <summary>
    /// Whitespace-only text is still passed to DrawString in the plain path, but the outline path
    /// returns without drawing it.
    /// </summary>
    internal static void DrawCellText(RenderContext gr, ShapeFormatMapper mapper, string txt, Font fnt, IRenderOptions options, Brush fontBrush, RectangleF rect, StringFormat format)
    {
        // IsBackgroundHidden returns true for a null mapper, so a null mapper always takes this
        // plain-text branch. Past this branch mapper is non-null, which is why the outline code
        // below dereferences it without a check.
        if (IsBackgroundHidden(mapper))
        {
            if (mapper != null)
            {
                // When the fill state's aqlx is set, the font brush is replaced by
                // ResolveBrush(fontBrush, false). The only brush kept is a white SolidBrush on a
                // host whose left handle reports aqmb(); every non-solid brush is always replaced.
                if (mapper.GetFillState().aqlx)
                {
                    if (fontBrush is SolidBrush)
                    {
                        SolidBrush solidBrush = (SolidBrush)fontBrush;
                        // Colors are compared through ToArgb, so a named Color.White and an
                        // unnamed ARGB white count as equal; Color's own equality would also
                        // compare the names.
                        if (!mapper.GetChartHost().GetLeftHandle().aqmb() || solidBrush.Color.ToArgb() != Color.White.ToArgb())
                        {
                            fontBrush = ResolveBrush(fontBrush, false);
                        }
                    }
                    else
                    {
                        fontBrush = ResolveBrush(fontBrush, false);
                    }
                }
                // If options are given, Bordered() decides. Otherwise the chart host shape's font
                // must have a Double strike type.
                bool doubleStrike = options != null ? options.Bordered() : mapper.GetChartHost().shape.Font.StrikeType == TextStrikeType.Double;
                ShadowEffect shapeShadow = null;
                bool autoColor = false;
                // The shape shadow and autoColor are read only for hosts that are not worksheets.
                // With a worksheet host they stay null and false, so only the mapper's own shadow
                // can be drawn.
                if (!mapper.HasWorksheetHost())
                {
                    shapeShadow = mapper.GetChartHost().shape.ShadowEffect;
                    autoColor = mapper.GetChartHost().GetLeftHandle().aqmb();
                }
                ShadowEffect mapperShadow = mapper.GetShadowEffect();
                bool hasMapperShadow = mapperShadow != null && mapperShadow.cegg() != ShadowKind.None;
                bool hasShapeShadow = shapeShadow != null && shapeShadow.cegg() != ShadowKind.None;
                // If the mapper shadow, the shape shadow and autoColor are all present, no shadow
                // is drawn. Otherwise the shape shadow wins when autoColor is set, and the mapper
                // shadow is the fallback. Example: autoColor true, shape shadow present, mapper
                // shadow absent gives DrawTextShadow with the shape shadow and autoShadow true.
                if (!(hasMapperShadow & hasShapeShadow & autoColor))
                {
                    if (autoColor & hasShapeShadow)
                    {
                        DrawTextShadow(gr, txt, fnt, rect, format, shapeShadow, true);
                    }
                    else if (hasMapperShadow)
                    {
                        DrawTextShadow(gr, txt, fnt, rect, format, mapperShadow, false);
                    }
                }
                // The two lines are drawn before DrawString, so the glyphs are painted over them.
                if (doubleStrike)
                {
                    DrawTextUnderline(gr, txt, fnt, fontBrush, rect, format);
                }
            }
            // The text is drawn last, so it sits above the shadow bitmap and the double line.
            gr.DrawString(txt, fnt, fontBrush, rect, format);
            return;
        }
        if (txt.Trim().Length == 0)
        {
            return;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        // For worksheet hosts the layout height is stretched by 5% before the path is built; for
        // example, a height of 20 becomes 21.
        if (mapper.HasWorksheetHost())
        {
            rect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height * 1.05f);
        }
        // GraphicsPath.AddString takes an em size in world units, not points, so the point size is
        // scaled by dpi / 72; at 96 dpi a 12 pt font becomes 16. FontStyle is passed as its int
        // bits.
        graphicsPath.AddString(txt, fnt.FontFamily, (int)fnt.Style, fnt.Size * UnitConverter3.GetDpi() / 72f, rect, format);
        RectangleF fillRect;
        // fillRect is the area the fill brush is laid out over. It is the chart host rectangle by
        // default, rect for text shapes, and the glyph path's own bounds when the format has the
        // NoClip flag. Worksheet hosts use rect.
        if (!mapper.HasWorksheetHost())
        {
            fillRect = mapper.GetChartHost().GetRectangle();
            if (mapper != null && mapper.GetChartHost().IsTextShape())
            {
                fillRect = rect;
                if ((format.FormatFlags & StringFormatFlags.NoClip) == StringFormatFlags.NoClip)
                {
                    fillRect = graphicsPath.GetBounds();
                }
            }
        }
        else
        {
            fillRect = rect;
        }
        FillDescriptor fillState = mapper.GetFillState();
        // The fill brush is built only when fillState.aqmb() is false. It is laid out on a
        // rectangle path around fillRect but applied to the glyph path, so the brush geometry
        // follows that rectangle rather than the glyph outlines.
        if (!fillState.aqmb())
        {
            GraphicsPath graphicsPath2 = new GraphicsPath();
            graphicsPath2.AddRectangle(fillRect);
            Brush fillBrush = CreateFillBrush(fillState, graphicsPath2);
            gr.FillPath(fillBrush, graphicsPath);
            fillBrush.Dispose();
            graphicsPath2.Dispose();
        }
        LineEndSettings lineState = mapper.GetLineState();
        // Both arrow kinds are saved and set to None before the pen is created, so the stroked
        // glyph outline gets no arrow caps. They are written back afterwards, so lineState leaves
        // the method with the arrow kinds it came in with.
        if (!lineState.bera())
        {
            ArrowKind beginArrow = lineState.berk();
            ArrowKind endArrow = lineState.bern();
            lineState.bera(ArrowKind.None);
            lineState.berb(ArrowKind.None);
            GraphicsPath graphicsPath3 = new GraphicsPath();
            if (!mapper.HasWorksheetHost())
            {
                graphicsPath3.AddRectangle(mapper.GetChartHost().GetRectangle());
            }
            else
            {
                graphicsPath3.AddRectangle(rect);
            }
            // As with the fill, the pen is laid out on the host rectangle (or on rect for
            // worksheet hosts) but strokes the glyph path.
            LinePen pen = CreatePenForPath(lineState, graphicsPath3);
            gr.DrawPath(pen, graphicsPath);
            pen.Dispose();
            graphicsPath3.Dispose();
            lineState.bera(beginArrow);
            lineState.berb(endArrow);
        }
        graphicsPath.Dispose();
    }

    /// <summary>
    /// Draws a blurred copy of txt offset by an outer shadow's distance and angle. It returns
    /// without drawing for a null shadow or any kind other than ShadowKind.Outer. The text is first
    /// drawn onto a white offscreen surface, the white is made transparent, and the bitmap is
    /// blurred. The result is then drawn onto g at rect, shifted by the offset.
    /// </summary>
    internal static void DrawTextShadow(RenderContext g, string txt, Font fnt, RectangleF rect, StringFormat format, ShadowEffect shadow, bool autoShadow)
    {
        if (shadow == null)
        {
            return;
        }
        if (shadow.cegg() != ShadowKind.Outer)
        {
            return;
        }
        OuterShadowEffect outerShadow = shadow.cegi();
        outerShadow.abyx();
        double distance;
        double angle;
        float offsetX;
        float offsetY;
        int blurRadius;
        // Both branches treat awnf() and abyt() as points, converted to pixels by dpi / 72, and
        // awne() as degrees, converted to radians. The autoShadow branch uses the full distance
        // and one third of the blur value, and draws nothing unless abyv() is exactly 1.0. The
        // other branch halves the distance and uses one fifth of the blur value.
        if (autoShadow)
        {
            distance = UnitConverter3.GetDpi() * outerShadow.awnf() / 72.0;
            angle = Math.PI * outerShadow.awne() / 180.0;
            if (outerShadow.abyv() != 1.0)
            {
                return;
            }
            // The + 0.5 stays as a fraction because the offsets are float. Example at 96 dpi,
            // distance 3 pt, angle 45°: distance is 4 px, and each offset is cos(45°)·4 + 0.5,
            // about 3.33. The non-auto branch would give 2 px and about 1.91.
            offsetX = (float)(Math.Cos(angle) * distance + 0.5);
            offsetY = (float)(Math.Sin(angle) * distance + 0.5);
            // The blur radius is rounded by truncating after + 0.5. Example: abyt() of 6 pt at 96
            // dpi gives 8 px; 8 / 3 ≈ 2.67, plus 0.5 is 3.17, so the radius is 3.
            blurRadius = (int)(UnitConverter3.GetDpi() * outerShadow.abyt() / 72.0 / 3.0 + 0.5);
        }
        else
        {
            distance = UnitConverter3.GetDpi() * outerShadow.awnf() / 72.0 / 2.0;
            angle = Math.PI * outerShadow.awne() / 180.0;
            outerShadow.abyv();
            offsetX = (float)(Math.Cos(angle) * distance + 0.5);
            offsetY = (float)(Math.Sin(angle) * distance + 0.5);
            blurRadius = (int)(UnitConverter3.GetDpi() * outerShadow.abyt() / 72.0 / 5.0 + 0.5);
        }
        SolidBrush brush = new SolidBrush(outerShadow.awnc().Color);
        int width = 0;
        int height = 0;
        // An infinite layout rectangle gives no bitmap size, so twice the measured text size is
        // used instead, leaving room for the glyphs.
        if (rect.Width == float.PositiveInfinity || rect.Height == float.PositiveInfinity)
        {
            SizeF sizeF = g.MeasureString8(txt, fnt);
            width = (int)(sizeF.Width * 2f);
            height = (int)(sizeF.Height * 2f);
        }
        else
        {
            width = (int)rect.Width;
            height = (int)rect.Height;
        }
        // A zero width or height cannot make a bitmap, so the method frees the brush and returns
        // without drawing.
        if (width == 0 || height == 0)
        {
            brush.Dispose();
            return;
        }
        // The offscreen pixel format depends only on whether g is a GraphicsCanvas2.
        int pixelFormat = ImageFactory.bqts;
        if (!(g is GraphicsCanvas2))
        {
            pixelFormat = ImageFactory.bqtt;
        }
        RenderContext graphics = ImageFactory.bqtu(pixelFormat, width, height, ImageFormat.Png, g.GetPrintOptions(), null, null, g.GetContext());
        // White is the key colour. The background is filled white and later removed by
        // MakeTransparent, so any pixel of the shadow that is pure white also becomes transparent.
        Color background = Color.White;
        using (SolidBrush backgroundBrush = new SolidBrush(background))
        {
            graphics.FillRectangle(backgroundBrush, 0, 0, width, height);
        }
        // The offscreen surface copies g's smoothing and text-rendering settings, so the shadow
        // glyphs are rasterised like the main text. It draws at 0,0 in pixel units over the whole
        // bitmap.
        graphics.PageUnit(GraphicsUnit.Pixel);
        graphics.SmoothingMode(g.Smoothing());
        graphics.TextRenderingHint(g.TextHint());
        graphics.DrawString(txt, fnt, brush, new RectangleF(0f, 0f, width, height), format);
        brush.Dispose();
        Bitmap bitmap = graphics.RenderBitmap();
        bitmap.MakeTransparent(background);
        BitmapBlurrer blurrer = new BitmapBlurrer(bitmap);
        // abxn returns the blurred bitmap, which replaces the reference that is drawn and then
        // disposed.
        bitmap = blurrer.abxn(blurRadius);
        // The destination is rect moved by the offset. The width and height are cut by the offset,
        // and the source rectangle is cut the same way, so the image is drawn 1:1 with no scaling.
        // For positive offsets this trims its right and bottom edges by the offset.
        g.DrawImage(bitmap, new RectangleF(rect.X + offsetX, rect.Y + offsetY, bitmap.Width - offsetX, bitmap.Height - offsetY), new RectangleF(0f, 0f, bitmap.Width - offsetX, bitmap.Height - offsetY), GraphicsUnit.Pixel);
        bitmap.Dispose();
    }

    /// <summary>
    /// Draws two horizontal lines across the measured text width. Each is 1/20 of the text height
    /// thick; the first is 55% of the height below the text top, and the second is two thicknesses
    /// lower. The format's alignments place the measured box inside r. Example: text 100×20 in r of
    /// width 200 and height 20, centred, gives x = r.X + 50, thickness 1, and lines at r.Y + 11 and
    /// r.Y + 13.
    /// </summary>
    internal static void DrawTextUnderline(RenderContext g, string txt, Font f, Brush b, RectangleF r, StringFormat format)
    {
        SizeF sizeF = DrawingUtils.MeasureTextAntiAlias(g, false, txt, f);
        float lineWidth = sizeF.Height / 20f;
        float x = r.X;
        float y = r.Y + sizeF.Height * 0.55f;
        if (format != null)
        {
            if (format.Alignment == StringAlignment.Center)
            {
                x += (r.Width - sizeF.Width) / 2f;
            }
            else if (format.Alignment == StringAlignment.Far)
            {
                x += r.Width - sizeF.Width;
            }

            if (format.LineAlignment == StringAlignment.Center)
            {
                y += (r.Height - sizeF.Height) / 2f;
            }
            else if (format.LineAlignment == StringAlignment.Far)
            {
                y += r.Height - sizeF.Height;
            }
        }

        g.DrawLine(new LinePen(b, lineWidth), x, y, x + sizeF.Width, y);
        g.DrawLine(new LinePen(b, lineWidth), x, y + 2f * lineWidth, x + sizeF.Width, y + 2f * lineWidth);
    }

    /// <summary>
    /// Returns true for null. It also returns true when the fill is aqmb() or FillType.Solid and
    /// the line state's bera() is true. Everything else returns false, which sends DrawCellText to
    /// the outline path.
    /// </summary>
    internal static bool IsBackgroundHidden(ShapeFormatMapper p)
    {
        if (p == null)
        {
            return true;
        }

        if (p.GetFillState().aqmb() || p.GetFillState().aqlz == FillType.Solid)
        {
            if (p.GetLineState().bera())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// At 72 dpi x is returned unchanged.
    /// </summary>
    private static double ScaleToPixels(ShapeOptions2 p, double x)
    {
        // Floating-point division: a dpi of 96 gives 96 / 72.0, about 1.33.
        return x * (UnitConverter3.GetDpi() / 72.0);
    }

    /// <summary>
    /// Maps both horizontal and vertical alignment values: Left and Top give Near, Right and Bottom
    /// give Far, and Center gives Center. Any other value falls back to Near.
    /// </summary>
    public static StringAlignment ToStringAlignment(TextAlignmentType a)
    {
        if (a == TextAlignmentType.Center)
        {
            return StringAlignment.Center;
        }

        if (a == TextAlignmentType.Left || a == TextAlignmentType.Top)
        {
            return StringAlignment.Near;
        }

        if (a == TextAlignmentType.Bottom || a == TextAlignmentType.Right)
        {
            return StringAlignment.Far;
        }

        return StringAlignment.Near;
    }

    /// <summary>
    /// Rounds toward positive infinity, so 2.1 gives 3 and -2.1 gives -2.
    /// </summary>
    internal static int ToCeilingInt(double x)
    {
        return (int)Math.Ceiling(x);
    }

    /// <summary>
    /// Rounds toward negative infinity, so 2.9 gives 2 and -2.1 gives -3.
    /// </summary>
    internal static int ToFloorInt(double x)
    {
        return (int)Math.Floor(x);
    }

    /// <summary>
    /// Adds 0.5, then the cast truncates toward zero. Positive halves round up (2.5 gives 3), but
    /// negative values move toward zero: -2.5 gives -2 and -2.7 gives -2.
    /// </summary>
    internal static int RoundToInt(double x)
    {
        return (int)(x + 0.5);
    }

    /// <summary>
    /// One quarter of the font size, in the font's own unit; for example, 12 gives 3.
    /// </summary>
    internal static float GetFontMarginUnit(Font fnt)
    {
        return (float)(fnt.Size / 4f);
    }

    /// <summary>
    /// Bounding box of a line shape, including its arrow caps, in the shape's coordinates. xau
    /// picks the diagonal: 1 and 4 run from top-left to bottom-right, and other values from
    /// bottom-left to top-right. Both corners are always included. Cap endpoints are added only
    /// when bera() is false, and the points are rotated before GetPointsBounds unless xax is set or
    /// the shape is an elbow connector.
    /// </summary>
    internal static RectangleF GetArrowOutline(ShapeOptions2 shape)
    {
        LineEndSettings lineEnd = shape.GetRightHandle();
        ArrayList arrayList = new ArrayList();
        if (shape.xau == 1 || shape.xau == 4)
        {
            arrayList.Add(new PointF(shape.GetLeft(), shape.GetTop()));
            arrayList.Add(new PointF(shape.GetRectangle().Right, shape.GetRectangle().Bottom));
        }
        else
        {
            arrayList.Add(new PointF(shape.GetLeft(), shape.GetRectangle().Bottom));
            arrayList.Add(new PointF(shape.GetRectangle().Right, shape.GetTop()));
        }

        if (!lineEnd.bera())
        {
            // Cap sizes scale with the line width. For lines thinner than 2 with Oval, Diamond,
            // Triangle or Stealth caps, the factor is fixed at 2, so these caps are never smaller
            // than twice GetArrowCapSize. Example: width 1 with a 3×3 cap size gives 6×6, not 3×3.
            float lineWidth = (float)lineEnd.berj();
            float beginCapWidth = 0f;
            float beginCapHeight = 0f;
            if (lineEnd.berk() != ArrowKind.None)
            {
                SizeF sizeF = GetArrowCapSize(lineEnd.berk(), lineEnd.berl(), lineEnd.berm(), lineEnd);
                if (lineWidth < 2f && (lineEnd.berk() == ArrowKind.Oval || lineEnd.berk() == ArrowKind.Diamond || lineEnd.berk() == ArrowKind.Triangle || lineEnd.berk() == ArrowKind.Stealth))
                {
                    beginCapWidth = sizeF.Width * 2f;
                    beginCapHeight = sizeF.Height * 2f;
                }
                else
                {
                    beginCapWidth = sizeF.Width * lineWidth;
                    beginCapHeight = sizeF.Height * lineWidth;
                }
            }

            double shiftX = 0.0;
            double shiftY = 0.0;
            double tipX;
            double tipY;
            // With zero shifts the begin tip sits exactly on a corner chosen by xau: 1 gives
            // left/top, 2 left/bottom, 3 right/bottom and 4 right/top.
            if (shape.xau == 1 || shape.xau == 2)
            {
                tipX = shape.GetLeft() + shiftX;
            }
            else
            {
                tipX = shape.GetRectangle().Right - shiftX;
            }

            if (shape.xau == 1 || shape.xau == 4)
            {
                tipY = shape.GetTop() + shiftY;
            }
            else
            {
                tipY = shape.GetRectangle().Bottom - shiftY;
            }

            double left;
            double top;
            double right;
            double bottom;
            // (left, top) becomes the begin corner and (right, bottom) the opposite corner, so the
            // pair is a direction from begin to end, not a normalised rectangle. Values of xau
            // outside 1 to 4 behave like 1.
            switch (shape.xau)
            {
                case 1:
                    left = shape.GetRectangle().X;
                    top = shape.GetRectangle().Y;
                    right = shape.GetRectangle().Right;
                    bottom = shape.GetRectangle().Bottom;
                    break;
                case 2:
                    left = shape.GetRectangle().X;
                    top = shape.GetRectangle().Bottom;
                    right = shape.GetRectangle().Right;
                    bottom = shape.GetRectangle().Y;
                    break;
                case 3:
                    left = shape.GetRectangle().Right;
                    top = shape.GetRectangle().Bottom;
                    right = shape.GetRectangle().X;
                    bottom = shape.GetRectangle().Y;
                    break;
                case 4:
                    left = shape.GetRectangle().Right;
                    top = shape.GetRectangle().Y;
                    right = shape.GetRectangle().X;
                    bottom = shape.GetRectangle().Bottom;
                    break;
                default:
                    left = shape.GetRectangle().X;
                    top = shape.GetRectangle().Y;
                    right = shape.GetRectangle().Right;
                    bottom = shape.GetRectangle().Bottom;
                    break;
            }

            // For elbow connectors the begin cap lies horizontally along the top edge. The start
            // and tip are both the shape's top-left, and the far point is beginCapHeight to the
            // right.
            if (IsElbowConnector(shape))
            {
                left = shape.GetLeft();
                top = shape.GetTop();
                tipX = shape.GetLeft();
                tipY = shape.GetTop();
                right = shape.GetLeft() + beginCapHeight;
                bottom = shape.GetTop();
            }

            double beginLength = beginCapWidth;
            // With no begin arrow, the corner is passed as both start and tip, with the line width
            // as the length and a zero height.
            PointF[] array = (lineEnd.berk() == ArrowKind.None) ? CalculateLineEndpoints(left, top, left, top, lineWidth, right, bottom, 0.0) : CalculateLineEndpoints(left, top, tipX, tipY, beginLength, right, bottom, beginCapHeight);
            arrayList.AddRange(array);
            // Diamond and Oval begin caps also add two points, half the cap width left and right
            // of the tip.
            if (lineEnd.berk() == ArrowKind.Diamond || lineEnd.berk() == ArrowKind.Oval)
            {
                arrayList.Add(new PointF((float)(tipX - beginLength / 2.0), (float)tipY));
                arrayList.Add(new PointF((float)(tipX + beginLength / 2.0), (float)tipY));
            }

            float endCapWidth = 0f;
            float endCapHeight = 0f;
            if (lineEnd.bern() != ArrowKind.None)
            {
                SizeF sizeF2 = GetArrowCapSize(lineEnd.bern(), lineEnd.bero(), lineEnd.berp(), lineEnd);
                if (lineWidth < 2f && (lineEnd.bern() == ArrowKind.Oval || lineEnd.bern() == ArrowKind.Diamond || lineEnd.bern() == ArrowKind.Triangle || lineEnd.bern() == ArrowKind.Stealth))
                {
                    endCapWidth = sizeF2.Width * 2f;
                    endCapHeight = sizeF2.Height * 2f;
                }
                else
                {
                    endCapWidth = sizeF2.Width * lineWidth;
                    endCapHeight = sizeF2.Height * lineWidth;
                }
            }

            double shift2X = 0.0;
            double shift2Y = 0.0;
            double tip2X;
            double tip2Y;
            // The end tip is the corner opposite the begin tip: xau 1 gives right/bottom, 2
            // right/top, 3 left/top and 4 left/bottom.
            if (shape.xau == 3 || shape.xau == 4)
            {
                tip2X = shape.GetLeft() + shift2X;
            }
            else
            {
                tip2X = shape.GetRectangle().Right - shift2X;
            }

            if (shape.xau == 3 || shape.xau == 2)
            {
                tip2Y = shape.GetTop() + shift2Y;
            }
            else
            {
                tip2Y = shape.GetRectangle().Bottom - shift2Y;
            }

            double left2;
            double top2;
            double right2;
            double bottom2;
            // Mirrors the begin switch: (left2, top2) is the end corner and (right2, bottom2) the
            // begin corner. Values outside 1 to 4 fall to the default.
            switch (shape.xau)
            {
                case 3:
                    left2 = shape.GetLeft();
                    top2 = shape.GetTop();
                    right2 = shape.GetRectangle().Right;
                    bottom2 = shape.GetRectangle().Bottom;
                    break;
                case 4:
                    left2 = shape.GetLeft();
                    top2 = shape.GetRectangle().Bottom;
                    right2 = shape.GetRectangle().Right;
                    bottom2 = shape.GetTop();
                    break;
                case 1:
                    left2 = shape.GetRectangle().Right;
                    top2 = shape.GetRectangle().Bottom;
                    right2 = shape.GetLeft();
                    bottom2 = shape.GetTop();
                    break;
                case 2:
                    left2 = shape.GetRectangle().Right;
                    top2 = shape.GetTop();
                    right2 = shape.GetLeft();
                    bottom2 = shape.GetRectangle().Bottom;
                    break;
                default:
                    left2 = shape.GetLeft();
                    top2 = shape.GetTop();
                    right2 = shape.GetRectangle().Right;
                    bottom2 = shape.GetRectangle().Bottom;
                    break;
            }

            // For elbow connectors, the end cap's direction depends on the frame's first buyr
            // value, which is 0 when there is no frame. Between 99800 and 100200 inclusive, the
            // cap runs down the right edge to the bottom-right corner. Any other value makes it
            // run along the bottom edge to that corner.
            if (IsElbowConnector(shape))
            {
                long adjustment = 0L;
                if (shape.GetFrame() != null)
                {
                    adjustment = Convert.ToInt64(shape.GetFrame().buyr[0]);
                }

                if (99800L <= adjustment && adjustment <= 100200L)
                {
                    left2 = shape.GetRectangle().Right;
                    top2 = shape.GetTop();
                    tip2X = shape.GetRectangle().Right;
                    tip2Y = shape.GetRectangle().Bottom - endCapHeight;
                    right2 = shape.GetRectangle().Right;
                    bottom2 = shape.GetRectangle().Bottom;
                }
                else
                {
                    left2 = shape.GetLeft();
                    top2 = shape.GetRectangle().Bottom;
                    tip2X = shape.GetRectangle().Right - endCapHeight;
                    tip2Y = shape.GetRectangle().Bottom;
                    right2 = shape.GetRectangle().Right;
                    bottom2 = shape.GetRectangle().Bottom;
                }
            }

            double endLength = endCapWidth;
            // Unlike the begin cap, Diamond and Oval end caps pass a zero height to
            // CalculateLineEndpoints.
            if (lineEnd.bern() == ArrowKind.Diamond || lineEnd.bern() == ArrowKind.Oval)
            {
                endCapHeight = 0f;
            }

            PointF[] array2 = CalculateLineEndpoints(left2, top2, tip2X, tip2Y, endLength, right2, bottom2, endCapHeight);
            if (lineEnd.bern() == ArrowKind.None)
            {
                // With no end arrow, the first result is replaced by the bare end corner, using
                // the line width as the length and a zero height.
                array2 = CalculateLineEndpoints(left2, top2, left2, top2, lineWidth, right2, bottom2, 0.0);
            }

            arrayList.AddRange(array2);
            // Diamond and Oval end caps also add two points, half the cap width left and right of
            // the end tip.
            if (lineEnd.bern() == ArrowKind.Diamond || lineEnd.bern() == ArrowKind.Oval)
            {
                arrayList.Add(new PointF((float)(tip2X - endLength / 2.0), (float)tip2Y));
                arrayList.Add(new PointF((float)(tip2X + endLength / 2.0), (float)tip2Y));
            }
        }

        PointF[] array3 = ToPointArray(arrayList);
        // Rotation uses GDI+ degrees around the rectangle centre and rewrites array3 in place. The
        // bounds therefore cover the rotated line rather than the unrotated rectangle.
        if (!shape.xax && shape.GetRotation() != 0 && !IsElbowConnector(shape))
        {
            Matrix matrix = new Matrix();
            PointF center = new PointF(shape.GetRectangle().X + shape.GetRectangle().Width / 2f, shape.GetRectangle().Y + shape.GetRectangle().Height / 2f);
            matrix.RotateAt((float)shape.GetRotation(), center);
            matrix.TransformPoints(array3);
        }

        return GetPointsBounds(array3);
    }

    /// <summary>
    /// Same corner-and-cap bounding as GetArrowOutline, but computed on the given r. Cap sizes come
    /// from GetArrowSize, and there is no rotation. Stealth and Open tips are pulled inward along
    /// the diagonal. Diamond and Oval caps, and Triangle on the end only, add points beyond the
    /// corners. The final box is moved by 2 in x and y without changing its size.
    /// </summary>
    internal static RectangleF GetArrowHeadBounds(ShapeObject shape, RectangleF r)
    {
        LineEndSettings lineEnd = shape.GetRightHandle();
        ArrayList arrayList = new ArrayList();
        if (shape.xau == 1 || shape.xau == 4)
        {
            arrayList.Add(new PointF(r.X, r.Y));
            arrayList.Add(new PointF(r.Right, r.Bottom));
        }
        else
        {
            arrayList.Add(new PointF(r.X, r.Bottom));
            arrayList.Add(new PointF(r.Right, r.Y));
        }

        if (!lineEnd.bera())
        {
            float lineWidth = (float)lineEnd.berj();
            SizeF sizeF = GetArrowSize(lineEnd, true);
            float width = sizeF.Width;
            float height = sizeF.Height;
            // The diagonal splits a distance along the line into x and y parts: shift = side ·
            // height / diagonal. Example: r of 30×40 has diagonal 50, so a cap height of 5 gives
            // shifts of 3 and 4, moving the tip 5 units along the line.
            double diagonal = Math.Sqrt(Math.Pow(r.Width, 2.0) + Math.Pow(r.Height, 2.0));
            double shiftX = 0.0;
            double shiftY = 0.0;
            ArrowKind arrowKind = lineEnd.berk();
            if (arrowKind == ArrowKind.Stealth || arrowKind == ArrowKind.Open)
            {
                shiftX = r.Width * height / diagonal;
                shiftY = r.Height * height / diagonal;
            }

            double tipX;
            // The shift is added at the left or top corner and subtracted at the right or bottom
            // one, so the tip always moves toward the other end of the line.
            if (shape.xau == 1 || shape.xau == 2)
            {
                tipX = r.X + shiftX;
            }
            else
            {
                tipX = r.Right - shiftX;
            }

            double tipY;
            if (shape.xau == 1 || shape.xau == 4)
            {
                tipY = r.Y + shiftY;
            }
            else
            {
                tipY = r.Bottom - shiftY;
            }

            double left;
            double top;
            double right;
            double bottom;
            switch (shape.xau)
            {
                case 1:
                    left = r.X;
                    top = r.Y;
                    right = r.Right;
                    bottom = r.Bottom;
                    break;
                case 2:
                    left = r.X;
                    top = r.Bottom;
                    right = r.Right;
                    bottom = r.Y;
                    break;
                case 3:
                    left = r.Right;
                    top = r.Bottom;
                    right = r.X;
                    bottom = r.Y;
                    break;
                case 4:
                    left = r.Right;
                    top = r.Y;
                    right = r.X;
                    bottom = r.Bottom;
                    break;
                default:
                    left = r.X;
                    top = r.Y;
                    right = r.Right;
                    bottom = r.Bottom;
                    break;
            }

            // For elbow connectors the begin cap runs along the top edge. The start is the
            // top-left corner, the tip is the cap height to its right, and the far point is the
            // top-right corner.
            if (IsElbowConnector(shape))
            {
                left = r.X;
                top = r.Y;
                tipX = r.X + height;
                tipY = r.Y;
                right = r.Right;
                bottom = r.Y;
            }

            double length = width;
            PointF[] array = (lineEnd.berk() == ArrowKind.None) ? CalculateLineEndpoints(left, top, left, top, lineWidth, right, bottom, 0.0) : CalculateLineEndpoints(left, top, tipX, tipY, length, right, bottom, height);
            arrayList.AddRange(array);
            // Diamond and Oval begin caps add one point half the cap height beyond the begin
            // corner, on the diagonal, away from the line.
            if (lineEnd.berk() == ArrowKind.Diamond)
            {
                double half = height / 2f;
                shiftX = r.Width * half / diagonal;
                shiftY = r.Height * half / diagonal;
                double x;
                if (shape.xau == 1 || shape.xau == 2)
                {
                    x = r.X - shiftX;
                }
                else
                {
                    x = r.Right + shiftX;
                }

                double y;
                if (shape.xau == 1 || shape.xau == 4)
                {
                    y = r.Y - shiftY;
                }
                else
                {
                    y = r.Bottom + shiftY;
                }

                arrayList.Add(new PointF((float)x, (float)y));
            }
            else if (lineEnd.berk() == ArrowKind.Oval)
            {
                double half2 = height / 2f;
                shiftX = r.Width * half2 / diagonal;
                shiftY = r.Height * half2 / diagonal;
                double x2;
                if (shape.xau == 1 || shape.xau == 2)
                {
                    x2 = r.X - shiftX;
                }
                else
                {
                    x2 = r.Right + shiftX;
                }

                double y2;
                if (shape.xau == 1 || shape.xau == 4)
                {
                    y2 = r.Y - shiftY;
                }
                else
                {
                    y2 = r.Bottom + shiftY;
                }

                arrayList.Add(new PointF((float)x2, (float)y2));
            }

            sizeF = GetArrowSize(lineEnd, false);
            float width2 = sizeF.Width;
            float height2 = sizeF.Height;
            // The diagonal is the same value as before and is recomputed only for the end cap's
            // shifts.
            double diagonal2 = Math.Sqrt(Math.Pow(r.Width, 2.0) + Math.Pow(r.Height, 2.0));
            double shift2X = 0.0;
            double shift2Y = 0.0;
            arrowKind = lineEnd.bern();
            if (arrowKind == ArrowKind.Stealth || arrowKind == ArrowKind.Open)
            {
                shift2X = r.Width * height2 / diagonal2;
                shift2Y = r.Height * height2 / diagonal2;
            }

            double tip2X;
            if (shape.xau == 3 || shape.xau == 4)
            {
                tip2X = r.X + shift2X;
            }
            else
            {
                tip2X = r.Right - shift2X;
            }

            double tip2Y;
            if (shape.xau == 3 || shape.xau == 2)
            {
                tip2Y = r.Y + shift2Y;
            }
            else
            {
                tip2Y = r.Bottom - shift2Y;
            }

            double left2;
            double top2;
            double right2;
            double bottom2;
            switch (shape.xau)
            {
                case 3:
                    left2 = r.X;
                    top2 = r.Y;
                    right2 = r.Right;
                    bottom2 = r.Bottom;
                    break;
                case 4:
                    left2 = r.X;
                    top2 = r.Bottom;
                    right2 = r.Right;
                    bottom2 = r.Y;
                    break;
                case 1:
                    left2 = r.Right;
                    top2 = r.Bottom;
                    right2 = r.X;
                    bottom2 = r.Y;
                    break;
                case 2:
                    left2 = r.Right;
                    top2 = r.Y;
                    bottom2 = r.Bottom;
                    right2 = r.X;
                    break;
                default:
                    left2 = r.X;
                    top2 = r.Y;
                    right2 = r.Right;
                    bottom2 = r.Bottom;
                    break;
            }

            // The same buyr range chooses the end cap's direction as in GetArrowOutline, but here
            // it uses height2 from GetArrowSize.
            if (IsElbowConnector(shape))
            {
                long adjustment = 0L;
                if (shape.GetFrame() != null)
                {
                    adjustment = Convert.ToInt64(shape.GetFrame().buyr[0]);
                }

                if (99800L <= adjustment && adjustment <= 100200L)
                {
                    left2 = r.Right;
                    top2 = r.Y;
                    tip2X = r.Right;
                    tip2Y = r.Bottom - height2;
                    right2 = r.Right;
                    bottom2 = r.Bottom;
                }
                else
                {
                    left2 = r.X;
                    top2 = r.Bottom;
                    tip2X = r.Right - height2;
                    tip2Y = r.Bottom;
                    right2 = r.Right;
                    bottom2 = r.Bottom;
                }
            }

            double length2 = width2;
            PointF[] array3;
            if (lineEnd.bern() == ArrowKind.None)
            {
                array3 = CalculateLineEndpoints(left2, top2, left2, top2, lineWidth, right2, bottom2, 0.0);
            }
            else
            {
                array3 = CalculateLineEndpoints(left2, top2, tip2X, tip2Y, length2, right2, bottom2, height2);
            }

            arrayList.AddRange(array3);
            // Each end-cap kind with extra points adds a point half the cap height beyond the end
            // corner, on the diagonal.
            if (lineEnd.bern() == ArrowKind.Diamond)
            {
                double half3 = height2 / 2f;
                shift2X = r.Width * half3 / diagonal2;
                shift2Y = r.Height * half3 / diagonal2;
                double x3;
                if (shape.xau == 3 || shape.xau == 4)
                {
                    x3 = r.X - shift2X;
                }
                else
                {
                    x3 = r.Right + shift2X;
                }

                double y3;
                if (shape.xau == 3 || shape.xau == 2)
                {
                    y3 = r.Y - shift2Y;
                }
                else
                {
                    y3 = r.Bottom + shift2Y;
                }

                arrayList.Add(new PointF((float)x3, (float)y3));
            }
            else if (lineEnd.bern() == ArrowKind.Oval)
            {
                double half4 = height2 / 2f;
                shift2X = r.Width * half4 / diagonal2;
                shift2Y = r.Height * half4 / diagonal2;
                double x4;
                if (shape.xau == 3 || shape.xau == 4)
                {
                    x4 = r.X - shift2X;
                }
                else
                {
                    x4 = r.Right + shift2X;
                }

                double y4;
                if (shape.xau == 3 || shape.xau == 2)
                {
                    y4 = r.Y - shift2Y;
                }
                else
                {
                    y4 = r.Bottom + shift2Y;
                }

                arrayList.Add(new PointF((float)x4, (float)y4));
                // Oval and Triangle end caps also add a cross of four points around (left2, top2):
                // half the cap height apart in x and half the cap width apart in y.
                arrayList.Add(new PointF((float)(left2 - height2 / 2f), (float)top2));
                arrayList.Add(new PointF((float)(left2 + height2 / 2f), (float)top2));
                arrayList.Add(new PointF((float)left2, (float)(top2 - width2 / 2f)));
                arrayList.Add(new PointF((float)left2, (float)(top2 + width2 / 2f)));
            }
            else if (lineEnd.bern() == ArrowKind.Triangle)
            {
                double half5 = height2 / 2f;
                shift2X = r.Width * half5 / diagonal2;
                shift2Y = r.Height * half5 / diagonal2;
                double x5;
                if (shape.xau == 3 || shape.xau == 4)
                {
                    x5 = r.X - shift2X;
                }
                else
                {
                    x5 = r.Right + shift2X;
                }

                double y5;
                if (shape.xau == 3 || shape.xau == 2)
                {
                    y5 = r.Y - shift2Y;
                }
                else
                {
                    y5 = r.Bottom + shift2Y;
                }

                arrayList.Add(new PointF((float)x5, (float)y5));
                arrayList.Add(new PointF((float)(left2 - height2 / 2f), (float)top2));
                arrayList.Add(new PointF((float)(left2 + height2 / 2f), (float)top2));
                arrayList.Add(new PointF((float)left2, (float)(top2 - width2 / 2f)));
                arrayList.Add(new PointF((float)left2, (float)(top2 + width2 / 2f)));
            }
        }

        // The bounding box is moved 2 right and 2 down; its width and height are kept.
        RectangleF result = GetPointsBounds(ToPointArray(arrayList));
        result.X += 2f;
        result.Y += 2f;
        return result;
    }

    /// <summary>
    /// Picks the begin or end cap settings. For a real cap on a line no wider than 1, SetArrowSize
    /// fills both sizes. Otherwise they are multiples of the line width: height 3, 4 or 6 for
    /// Narrow, Medium or Wide, and width 2.5, 4 or 6 for Short, Medium or Long. Open caps add 2
    /// line widths to each. Example: width 2, Wide, Long, Open gives 16×16.
    /// </summary>
    internal static SizeF GetArrowSize(LineEndSettings f, bool isBegin)
    {
        ArrowLengthSize lengthSize = ArrowLengthSize.Medium;
        ArrowHeightKind heightKind = ArrowHeightKind.Medium;
        ArrowKind arrowKind = ArrowKind.None;
        if (isBegin)
        {
            arrowKind = f.berk();
            lengthSize = f.berl();
            heightKind = f.berm();
        }
        else
        {
            arrowKind = f.bern();
            lengthSize = f.bero();
            heightKind = f.berp();
        }

        float lineWidth = (float)f.berj();
        float width = 0f;
        float height = 0f;
        // ArrowKind.None always takes the multiplier branch, so it gets nonzero sizes whenever the
        // line width is nonzero. Enum values the switches don't list leave that dimension at 0.
        if (arrowKind != ArrowKind.None && lineWidth <= 1f)
        {
            SetArrowSize(arrowKind, lengthSize, heightKind, f, ref width, ref height);
        }
        else
        {
            switch (heightKind)
            {
                case ArrowHeightKind.Medium:
                    height = 4f * lineWidth;
                    break;
                case ArrowHeightKind.Narrow:
                    height = 3f * lineWidth;
                    break;
                case ArrowHeightKind.Wide:
                    height = 6f * lineWidth;
                    break;
            }

            switch (lengthSize)
            {
                case ArrowLengthSize.Medium:
                    width = 4f * lineWidth;
                    break;
                case ArrowLengthSize.Short:
                    width = 2.5f * lineWidth;
                    break;
                case ArrowLengthSize.Long:
                    width = 6f * lineWidth;
                    break;
            }

            if (arrowKind == ArrowKind.Open)
            {
                width += 2f * lineWidth;
                height += 2f * lineWidth;
            }
        }

        return new SizeF(width, height);
    }
}
