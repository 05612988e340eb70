/*
 * Turns a brush into attribute-writer elements: solid fills and axis-aligned linear gradients are
 * written as their own elements, and every other brush ends up as an image brush. Hatch fills pass
 * their cached bitmap bytes straight to WriteImageBrush. Textures, path, radial and tiling
 * gradients, and linear gradients with a non-zero angle are first painted into a bitmap by a
 * Rasterize overload, which returns an ImageFill2. That fill goes through WriteTextureBrush, which
 * re-encodes it and hands the bytes to WriteImageBrush. The image cache turns those bytes into a
 * named entry that the element refers to.
 */
using System;

internal static class BrushWriter2 {
    /// <summary>
    /// Dispatches on GetSource() and casts the brush to the matching concrete type, so each kind's
    /// source value must agree with its runtime class. Any kind not listed throws
    /// NotSupportedException.
    /// </summary>
    internal static void WriteBrush(AttributeWriter writer, CacheBase2 cache, ScaledSource brush) {
        switch (brush.GetSource()) {
		case BrushKind.Solid:
            WriteSolidBrush(writer, (SolidFillBrush)brush);
            break;
		case BrushKind.Texture:
            WriteTextureBrush(writer, cache, (ImageFill2)brush);
            break;
		case BrushKind.Hatch:
            WriteHatchBrush(writer, cache, (HatchFill)brush);
            break;
		case BrushKind.LinearGradient:
            WriteLinearGradientBrush(writer, cache, (LinearGradientSource)brush);
            break;
		case BrushKind.PathGradient:
			WriteTextureBrush(writer, cache, Rasterize((PathGradientSource)brush));
			break;
		case BrushKind.Tiling:
            WriteTextureBrush(writer, cache, Rasterize((TilingBrush)brush));
            break;
		case BrushKind.RadialGradient:
			WriteTextureBrush(writer, cache, Rasterize((RadialGradientPaint)brush));
			break;
		default:
			throw new System.NotSupportedException(StringDecoder2.GetString(1580335273));
        }
    }

    /// <summary>
    /// Looks up (or adds) the image in the cache and writes one element that names the entry. The
    /// viewbox spans the image's scaled size run through InchesToPixels.
    /// </summary>
    internal static void WriteImageBrush(AttributeWriter writer, CacheBase2 cache, byte[] imageData, CropMargins margins, System.Drawing.RectangleF area, System.Drawing.Drawing2D.WrapMode wrapMode, TransformMatrix4 transform, float opacity) {
        ImageData entry = cache.GetEntry(imageData, margins);
        writer.StartElement(StringDecoder2.GetString(1580253118));
        writer.WriteAttributeString(StringDecoder2.GetString(1580252745), entry.GetName());
        ScaledBounds bounds = entry.GetImage();
        System.Drawing.RectangleF viewbox = new System.Drawing.RectangleF(0, 0, (float)EnumNameMapper.InchesToPixels(bounds.GetScaledWidth()), (float)EnumNameMapper.InchesToPixels(bounds.GetScaledHeight()));
        writer.WriteAttribute(StringDecoder2.GetString(1580252763), viewbox);
        // With non-zero margins the target area is expanded first, so the viewport covers the
        // margins too.
        if (!CropMargins.IsNullOrZero(margins)) {
            area = margins.ExpandRectangleF(area);
        }
        // A zero or negative width or height falls back to the image's scaled size. For example,
        // the hatch path passes RectangleF.Empty, so its viewport becomes (0, 0, scaledWidth,
        // scaledHeight).
        System.Drawing.RectangleF viewport = new System.Drawing.RectangleF(area.X, area.Y, area.Width > 0 ? area.Width : (float)bounds.GetScaledWidth(), area.Height > 0 ? area.Height : (float)bounds.GetScaledHeight());
        writer.WriteAttribute(StringDecoder2.GetString(1580252777), viewport);
		writer.WriteAttributeString(StringDecoder2.GetString(1580252798), StringDecoder2.GetString(1580252683));
		writer.WriteAttributeString(StringDecoder2.GetString(1580252696), StringDecoder2.GetString(1580252683));
        if (transform != null) {
            writer.WriteAttribute(StringDecoder2.GetString(1580252708), transform);
        }
        writer.WriteAttributeString(StringDecoder2.GetString(1580252724), EnumNameMapper.GetWrapModeName(wrapMode));
        // float.MinValue marks an unset opacity, and an opacity of 1 or more is left out, so only
        // real partial opacity is written.
        if (opacity != float.MinValue && opacity < 1f)
            writer.WriteAttribute(StringDecoder2.GetString(1581224696), opacity);
        writer.EndElement();
    }

	private static void WriteSolidBrush(AttributeWriter writer, SolidFillBrush brush) {
		writer.StartElement(StringDecoder2.GetString(1580252869));
		writer.WriteAttribute(StringDecoder2.GetString(1580723133), brush.GetSource3());
        // Same rule as for image brushes: the value is written only when it is set (not
        // float.MinValue) and below 1.
        if (brush.GetScale() != float.MinValue) {
            if (brush.GetScale() < 1f)
				writer.WriteAttribute(StringDecoder2.GetString(1581224696), brush.GetScale());
        }
        writer.EndElement();
    }

    /// <summary>
    /// Writes a native gradient element only when the angle is exactly 0. Any other angle is
    /// painted into a bitmap. If neither both points nor a rectangle exist, nothing at all is
    /// written.
    /// </summary>
    private static void WriteLinearGradientBrush(AttributeWriter writer, CacheBase2 cache, LinearGradientSource gradient) {
		if (!(gradient.GetAngle().Equals(0d)))
		{
			if ((!gradient.GetStartPoint().IsEmpty && !gradient.GetEndPoint().IsEmpty) || !gradient.GetRectangle().IsEmpty)
			{
				ImageFill2 grd = Rasterize(gradient);
				WriteTextureBrush(writer, cache, grd);
			}

			return;
		}

		writer.StartElement(StringDecoder2.GetString(1580252883));
		writer.WriteAttributeString(StringDecoder2.GetString(1580252917), StringDecoder2.GetString(1580252683));
        if (!gradient.GetStartPoint().IsEmpty && !gradient.GetEndPoint().IsEmpty) {
			writer.WriteAttribute(StringDecoder2.GetString(1580252807), gradient.GetStartPoint().X, gradient.GetStartPoint().Y);
			writer.WriteAttribute(StringDecoder2.GetString(1580252822), gradient.GetEndPoint().X, gradient.GetEndPoint().Y);
		} else {
			writer.WriteAttribute(StringDecoder2.GetString(1580252807), gradient.GetRectangle().X, gradient.GetRectangle().Y);
			writer.WriteAttribute(StringDecoder2.GetString(1580252822), gradient.GetRectangle().Right, gradient.GetRectangle().Top);
		}
		// TileFlipX and Clamp each map to their own spread value. Every other wrap mode shares the
		// third value.
		if(gradient.GetWrapMode() == System.Drawing.Drawing2D.WrapMode.TileFlipX) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580252839), StringDecoder2.GetString(1580252848));
        } else if(gradient.GetWrapMode() == System.Drawing.Drawing2D.WrapMode.Clamp) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580252839), StringDecoder2.GetString(1580884841));
		} else {
			writer.WriteAttributeString(StringDecoder2.GetString(1580252839), StringDecoder2.GetString(1580251462));
		}
		if (gradient.GetTransform() != null) {
			writer.WriteAttribute(StringDecoder2.GetString(1580252708), gradient.GetTransform());
		}
		writer.StartElement(StringDecoder2.GetString(1580251477));
        // With no runs, just two stops are written, the start color at 0 and the end color at 1.
        // Otherwise each run gives a color (GetLineCap) and an offset (GetLineWidth), written in
        // array order.
        if(gradient.GetRuns() == null) {
			WriteGradientStop(writer, gradient.GetStartColor(), 0f);
			WriteGradientStop(writer, gradient.GetEndColor(), 1f);
		} else {
            foreach (LineStyle3 stop in gradient.GetRuns())
			{
				WriteGradientStop(writer, stop.GetLineCap(), stop.GetLineWidth());
            }
        }
		// The first call closes the stop collection and the second closes the gradient element
		// opened above.
		writer.EndElement();
		writer.EndElement();
    }

    private static void WriteGradientStop(AttributeWriter writer, ColorValue9 color, float offset) {
        writer.StartElement(StringDecoder2.GetString(1580251405));
		writer.WriteAttribute(StringDecoder2.GetString(1580723133), color);
		writer.WriteAttribute(StringDecoder2.GetString(1580251422), offset);
		writer.EndElement();
    }

    private static void WriteHatchBrush(AttributeWriter writer, CacheBase2 cache, HatchFill hatch) {
        byte[] data = GlyphBitmapCache.GetBitmap(hatch);
		WriteImageBrush(writer, cache, data, null, System.Drawing.RectangleF.Empty, System.Drawing.Drawing2D.WrapMode.Tile, null, hatch.GetScale());
    }

    /// <summary>
    /// Decodes and re-encodes the fill, then reloads it to read its pixel size. The area is the
    /// full image, e.g. a 64×32 image gives (0, 0, 64, 32). A Clone() of the fill's transform is
    /// passed on.
    /// </summary>
    private static void WriteTextureBrush(AttributeWriter writer, CacheBase2 cache, ImageFill2 fill) {
        byte[] data = ImageConverter2.EncodeImage(new ManagedImage(fill.DecodeImage()));
        ScaledBounds bounds = ImageUtilities.LoadImage(data);
        System.Drawing.RectangleF area = new System.Drawing.RectangleF(0f, 0, (float)bounds.GetWidth(), (float)bounds.GetHeight());
        WriteImageBrush(writer, cache, data, null, area, fill.GetWrapMode(), fill.GetTransform().Clone(), fill.GetScale());
    }

    private static ImageFill2 Rasterize(RadialGradientPaint gradient) {
        // Builds a GDI+ path gradient from the paint's geometry and stops, then renders it into a
        // bitmap covering the paint's bounds. The using block disposes the brush once the bitmap
        // is made.
        using (System.Drawing.Drawing2D.PathGradientBrush brush = CreatePathGradientBrush(gradient.GetFocalY(), gradient.GetRadius(), gradient.GetSpread(), gradient.GetCenterX(), gradient.GetCenterY(), gradient.GetRuns(), gradient.GetTransform())) {
            ImageFill2 fill = RenderPathGradient(brush, gradient.GetBounds(), gradient.GetTransform(), gradient.GetIsEnabled());
            return fill;
        }
    }

    /// <summary>
    /// Paints the brush into a bitmap the size of bounds, rounded up. It returns a clamped PNG fill
    /// whose transform moves the bitmap back to the bounds' origin. For example, bounds (10.5, 20,
    /// 100.2, 50) give a 101×50 bitmap, a (-10.5, -20) brush shift and a fill offset of (10.5, 20).
    /// </summary>
    private static ImageFill2 RenderPathGradient(System.Drawing.Drawing2D.PathGradientBrush brush, System.Drawing.RectangleF bounds, TransformMatrix4 transform, bool prepend) {
        if (bounds.IsEmpty) {
            bounds = brush.Rectangle;
        }
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap)) {
            // The flag decides whether the origin shift is applied before (prepend, the default
            // order) or after the brush's own transform.
            if (prepend) {
                brush.TranslateTransform(-bounds.X, -bounds.Y);
            } else {
                brush.TranslateTransform(-bounds.X, -bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            // The first interpolation color fills the whole bitmap first, so pixels the path
            // gradient leaves unpainted outside its ellipse still get a color.
            using (System.Drawing.SolidBrush background = new System.Drawing.SolidBrush(brush.InterpolationColors.Colors[0])) {
                graphics.FillRectangle(background, 0, 0, bitmap.Width, bitmap.Height);
            }
            graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            ImageFill2 fill = new ImageFill2(bitmap);
            fill.SetImageFormat(System.Drawing.Imaging.ImageFormat.Png);
            fill.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp);
            fill.SetTransform(new TransformMatrix4(1.0f, 0, 0, 1.0f, bounds.X, bounds.Y));
            return fill;
        }
    }

    /// <summary>
    /// Returns null when the radius is 0 or less. Otherwise the gradient fills a circle of that
    /// radius around (x, y), and its center point is set separately to (centerX, centerY). The GDI+
    /// matrix is built from the six components of the transform.
    /// </summary>
    internal static System.Drawing.Drawing2D.PathGradientBrush CreatePathGradientBrush(float x, float y, float radius, float centerX, float centerY, LineStyle3[] stops, TransformMatrix4 transform) {
        if (radius <= 0) {
            return null;
        }
        System.Drawing.Drawing2D.PathGradientBrush result;
        using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath()) {
            path.AddEllipse(x - radius, y - radius, radius * 2, radius * 2);
            result = new System.Drawing.Drawing2D.PathGradientBrush(path);
        }
        result.CenterPoint = new System.Drawing.PointF(centerX, centerY);
        result.InterpolationColors = CreateColorBlend(stops);
        result.Transform = new System.Drawing.Drawing2D.Matrix(transform.GetM11(), transform.GetM12(), transform.GetM21(), transform.GetM22(), transform.GetOffsetX(), transform.GetOffsetY());
        return result;
    }

    /// <summary>
    /// Builds a GDI+ ColorBlend from the stops and needs at least one stop, because stops[0] is
    /// read. Colors are taken in reverse order while positions keep their order. If the first
    /// offset is above 0, an extra entry at 0 is inserted. If the last offset is below 1, an extra
    /// entry at 1 is appended. For example, stops (c0, 0.2) and (c1, 0.8) give positions [0, 0.2,
    /// 0.8, 1] with colors [c1, c1, c0, c0].
    /// </summary>
    private static System.Drawing.Drawing2D.ColorBlend CreateColorBlend(LineStyle3[] stops) {
        System.Drawing.Drawing2D.ColorBlend result = new System.Drawing.Drawing2D.ColorBlend();
        int i;
        int n = stops.Length;
        bool dA = false;
        bool dC = false;
        System.Collections.Generic.List<ColorValue9> colors = new System.Collections.Generic.List<ColorValue9>();
        foreach (LineStyle3 sc in stops) {
            colors.Add(sc.GetLineCap());
        }
        colors.Reverse();
        if (stops[0].GetLineWidth() > 0f) {
            n++;
            dA = true;
        }
        if (stops[stops.Length - 1].GetLineWidth() < 1f) {
            n++;
            dC = true;
        }
        result.Positions = new float[n];
        result.Colors = new System.Drawing.Color[n];
        int it = 0;
        float position = 0;
        System.Drawing.Color color = System.Drawing.Color.Black;
        // The loop index is also advanced inside the body when an extra entry is written, while it
        // tracks the source stop. This keeps i and it apart by one for each inserted entry.
        for (i = 0; i < n; ++i) {
            position = stops[it].GetLineWidth();
            color = colors[it].ToDrawingColor();
            ++it;
            if (dA && i == 0) {
                result.Positions[i] = 0f;
                result.Colors[i++] = color;
            }
            result.Positions[i] = position;
            result.Colors[i] = color;
            if (dC && i == n - 2) {
                result.Positions[i + 1] = 1f;
                result.Colors[++i] = color;
            }
        }
        // GDI+ needs a blend's last position to be exactly 1, so it is forced to 1 here.
        if (result.Positions[result.Positions.Length - 1] != 1f) {
            result.Positions[result.Positions.Length - 1] = 1f;
        }
        return result;
    }

    /// <summary>
    /// Renders the tiling content into a bitmap enlarged by 1/0.75 in each direction, e.g. bounds
    /// 150×90 give 200×120 pixels. It then prepends a 0.75 scale, plus an offset from the bounds'
    /// top-left clamped at 0, to the transform taken from GetPalette().
    /// </summary>
    private static ImageFill2 Rasterize(TilingBrush tiling) {
        System.Drawing.RectangleF bbox = tiling.GetBounds();
        int width = (int)(bbox.Width / 0.75f);
        bbox = tiling.GetBounds();
        int height = (int)(bbox.Height / 0.75f);
        StyledElement3 content;
        bbox = tiling.GetBounds();
        content = tiling.GetImage();
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bitmap)) {
            ElementRenderer4 renderer = new ElementRenderer4(null);
            renderer.Render(content, gr, bitmap);
            ImageFill2 fill = new ImageFill2(bitmap);
            fill.SetImageFormat(System.Drawing.Imaging.ImageFormat.Png);
            fill.SetTransform(tiling.GetPalette());
            fill.GetTransform().Multiply(new TransformMatrix4(0.75f, 0, 0, 0.75f, bbox.Left > 0 ? bbox.Left : 0, bbox.Top > 0 ? bbox.Top : 0), System.Drawing.Drawing2D.MatrixOrder.Prepend);
            return fill;
        }
    }

    /// <summary>
    /// Paints the path gradient into a bitmap the size of the shape's measured bounds, truncated to
    /// whole pixels. It keeps the brush's own transform for the fill and swaps in a translation
    /// that moves a positive left/top to pixel (0, 0) while painting. The same offset is prepended
    /// back onto the fill transform, and a negative left or top is treated as 0 both ways.
    /// </summary>
    private static ImageFill2 Rasterize(PathGradientSource gradient) {
        BoundsCalculator2 calculator = new BoundsCalculator2();
        System.Drawing.RectangleF bbox = calculator.MeasureBounds(gradient.GetShape());
        System.Drawing.SizeF target = new System.Drawing.SizeF(bbox.Width, bbox.Height);
        using (ManagedImage bmp = new ManagedImage((int)target.Width, (int)target.Height)) {
            using (System.Drawing.Drawing2D.PathGradientBrush pgb = (System.Drawing.Drawing2D.PathGradientBrush) BrushFactory.CreateBrush(gradient, true)) {
                TransformMatrix4 transform = MatrixConverter.ToTransform(pgb.Transform);
                pgb.Transform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, bbox.Left > 0 ? -bbox.Left : 0, bbox.Top > 0 ? -bbox.Top : 0);
                using (GraphicsContext2 gfx = new GraphicsContext2(bmp)) {
                    gfx.GetGraphics().FillRectangle(pgb, 0, 0, bmp.GetWidth(), bmp.GetHeight());
                }
                byte[] data;
                using( System.IO.MemoryStream ms = new System.IO.MemoryStream() ) {
                    bmp.Save7(ms, ImageKind2.Png);
                    data = ms.ToArray();
                }
                ImageFill2 fill = new ImageFill2(data);
                fill.SetTransform(transform);
                fill.GetTransform().Multiply(new TransformMatrix4(1f, 0f, 0f, 1f, bbox.Left > 0 ? bbox.Left : 0, bbox.Top > 0 ? bbox.Top : 0),
                    System.Drawing.Drawing2D.MatrixOrder.Prepend);
                fill.SetWrapMode(gradient.GetWrapMode());
                return fill;
            }
        }
    }

    /// <summary>
    /// Paints the linear gradient unrotated into a bitmap and carries its transform on the fill
    /// instead. Because the method temporarily replaces the gradient's rectangle, it sets the
    /// rectangle and transform back to the values read on entry before returning.
    /// </summary>
    private static ImageFill2 Rasterize(LinearGradientSource gradient) {
        System.Drawing.RectangleF rgn = gradient.GetRectangle();
        TransformMatrix4 transform = gradient.GetTransform();
        // Rounds the origin down and the size up, e.g. (2.7, 3.2, 10.1, 4.5) becomes (2, 3, 11,
        // 5).
        System.Drawing.RectangleF crgn = new System.Drawing.RectangleF((float)Math.Floor(rgn.X), (float)Math.Floor(rgn.Y), (float)Math.Ceiling(rgn.Width), (float)Math.Ceiling(rgn.Height));

        float rat = 1f;
        float rat2 = 1f;
        using (System.Drawing.Drawing2D.LinearGradientBrush dmy = (System.Drawing.Drawing2D.LinearGradientBrush)BrushFactory.CreateBrush(gradient, true))
        {
            System.Drawing.PointF[] pts = new System.Drawing.PointF[] {
                new System.Drawing.PointF(crgn.Left, crgn.Top),
                new System.Drawing.PointF(crgn.Right, crgn.Top),
            };
            // Compares the length of the top edge before and after the brush transform. If the
            // transform stretches it, for example from 100 to 200, the bitmap is widened to 200
            // and rat becomes 100/200 = 0.5.
            double plainLength = Distance(pts[0], pts[1]);
            dmy.Transform.TransformPoints(pts);
            double rotatedLength = Distance(pts[0], pts[1]);
            if (plainLength < rotatedLength)
            {
                crgn = new System.Drawing.RectangleF((float)Math.Floor(rgn.X), (float)Math.Floor(rgn.Y), (float)Math.Ceiling(rotatedLength), (float)Math.Ceiling(rgn.Height));
                rat = rgn.Width / crgn.Width;
            }
        }

        // The enlarged rectangle is set on the gradient so that the brush built next spans the
        // whole bitmap.
        gradient.SetRectangle(crgn);
        ManagedImage bmp = new ManagedImage((int)crgn.Width, (int)crgn.Height);
        using (GraphicsContext2 gfx = new GraphicsContext2(bmp)) {
            using (System.Drawing.Drawing2D.LinearGradientBrush lb = (System.Drawing.Drawing2D.LinearGradientBrush)BrushFactory.CreateBrush(gradient, true)) {
                TransformMatrix4 transf = MatrixConverter.ToTransform(lb.Transform);
                // The brush is painted with an identity matrix, and its transform goes to the fill
                // instead.
                lb.Transform = new System.Drawing.Drawing2D.Matrix();
                gfx.GetGraphics().FillRectangle(lb, 0, 0, bmp.GetWidth(), bmp.GetHeight());
                ImageFill2 fill = new ImageFill2(bmp.GetBitmap());
                fill.SetImageFormat(System.Drawing.Imaging.ImageFormat.Png);
                // Builds the fill transform by appending, in order, a shift to the rounded origin,
                // a scale of 1/rat (2 in the example above) and a shift back by the original
                // origin.
                transf.Translate(crgn.X, crgn.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                transf.Scale(1/rat, 1/rat2, System.Drawing.Drawing2D.MatrixOrder.Append);
                transf.Translate(-rgn.X, -rgn.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                fill.SetTransform(transf);
                gradient.SetTransform(transform);
                gradient.SetRectangle(rgn);
                return fill;
            }
        }
    }

    /// <summary>
    /// Euclidean distance, e.g. (0, 0) to (3, 4) gives 5.
    /// </summary>
    private static double Distance(System.Drawing.PointF first, System.Drawing.PointF second) {
        double deltaX = first.X - second.X;
        double deltaY = first.Y - second.Y;
        return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
    }
}
