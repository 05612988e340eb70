/*
 * Builds GDI+ Brush objects from fill descriptions. CreateBrush picks a path by the runtime type
 * of the fill. Gradient paths build their stops through BuildStops and NormalizeStops, then
 * ApplyBounds renders them into the target rectangle. Image and drawing fills are rasterised into
 * bitmaps and wrapped as image fills. Every path ends in BrushFactory.ToBrush. Image-fill brushes
 * can be kept in brushCache for the life of this instance while caching is on, and no member here
 * removes entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class CodecLocator
{
	/// <summary>
	/// Off by default. While false, CreateTextureBrush neither reads nor fills brushCache, so each
	/// call builds a new brush.
	/// </summary>
	private bool cachingEnabled = false;

	/// <summary>
	/// Keyed by ComputeTextureKey, so two texture fills whose keys collide receive the same brush
	/// object.
	/// </summary>
	private Dictionary<int, Brush> brushCache = new Dictionary<int, Brush>();

	internal CodecLocator()
	{
	}

	internal bool IsCachingEnabled()
	{
		return cachingEnabled;
	}

	internal void SetCachingEnabled(bool a)
	{
		cachingEnabled = a;
	}

	/// <summary>
	/// Returns null for a null fill. The type checks run in order, and anything unmatched takes the
	/// solid path. b is used only by the two gradient paths.
	/// </summary>
	internal Brush CreateBrush(Fraction a, RectangleF b)
	{
		if (a == null)
		{
			return null;
		}
		if (a is ConnectorShape)
		{
			return CreateLinearGradientBrush(a, b);
		}
		if (a is SpanElement2)
		{
			return CreateRadialGradientBrush(a, b);
		}
		if (a is ImageFileElement)
		{
			return CreateTextureBrush(a);
		}
		if (a is EmbeddedImage)
		{
			return CreateDrawingBrush(a);
		}
		return CreateSolidBrush(a);
	}

	private Brush CreateSolidBrush(Fraction a)
	{
		Color argb = ((ObjectHandle)(object)a).GetValue2().ToColor();
		// Only alpha is scaled by the fill's opacity, truncated toward zero. For example, alpha
		// 255 with opacity 0.3 gives 76.5, stored as 76, while R, G and B stay unchanged.
		argb = Color.FromArgb((int)((float)(int)argb.A * a.GetValue()), (int)argb.R, (int)argb.G, (int)argb.B);
		return new SolidBrush(argb);
	}

	private Brush CreateLinearGradientBrush(Fraction a, RectangleF b)
	{
		ConnectorShape shape = (ConnectorShape)(object)a;
		LinearGradientPaint paint = new LinearGradientPaint(shape.GetStartPoint(), shape.GetEndPoint(), ColorValue9.Red, ColorValue9.Blue);
		// The binding's ToString text must equal a SpreadMode member name, or Enum.Parse throws
		// ArgumentException.
		paint.SetSpreadMode((SpreadMode)Enum.Parse(typeof(SpreadMode), shape.GetSecondaryBinding().ToString()));
		paint.SetWrapMode(WrapMode.Tile);
		// Pad clamps, Repeat tiles and Reflect mirrors along X. Any other spread value keeps the
		// Tile set just above.
		switch (paint.GetSpreadMode())
		{
		case SpreadMode.Pad:
			paint.SetWrapMode(WrapMode.Clamp);
			break;
		case SpreadMode.Repeat:
			paint.SetWrapMode(WrapMode.Tile);
			break;
		case SpreadMode.Reflect:
			paint.SetWrapMode(WrapMode.TileFlipX);
			break;
		}
		paint.SetScale(shape.GetValue());
		// Gamma correction is on only for the scRGB linear interpolation space.
		paint.SetGammaCorrection(shape.GetPrimaryBinding() == InterpolationSpace.ScRgbLinearInterpolation);
		if (shape.GetChildren() != null)
		{
			// Stop alpha is multiplied by the shape's opacity, and linear gradients keep stop
			// order and offsets unreversed.
			paint.SetRuns(BuildStops(shape.GetChildren(), shape.GetValue(), false));
		}
		if (shape.GetTransform() != null && !shape.GetTransform().IsInvertible())
		{
			paint.SetTransform(shape.GetTransform().AsNativeMatrix().ToTransformMatrix());
		}
		// ApplyBounds renders the gradient into the target rectangle before it is converted.
		return BrushFactory.ToBrush(ApplyBounds(paint, b), true);
	}

	private Brush CreateRadialGradientBrush(Fraction a, RectangleF b)
	{
		SpanElement2 brush = (SpanElement2)(object)a;
		// The same name-based parse as the linear path. The wrapMode chosen by the switch below is
		// applied last, after stops and transform.
		SpreadMode spreadMode = (SpreadMode)Enum.Parse(typeof(SpreadMode), brush.GetSecondaryBinding().ToString());
		WrapMode wrapMode = WrapMode.Tile;
		switch (brush.GetSecondaryBinding())
		{
		case ExtendMode2.Pad:
			wrapMode = WrapMode.Clamp;
			break;
		case ExtendMode2.Repeat:
			wrapMode = WrapMode.Tile;
			break;
		case ExtendMode2.Reflect:
			wrapMode = WrapMode.TileFlipX;
			break;
		}
		RadialGradientBrush gradient = new RadialGradientBrush(brush.GetOrigin(), brush.GetTarget(), brush.GetWidth(), brush.GetHeight(), ColorValue9.White, ColorValue9.Black);
		gradient.SetWrapMode(spreadMode);
		gradient.SetScale(brush.GetValue());
		if (brush.GetChildren() != null)
		{
			// colorChange true mirrors the stops, so offset 0 lands at the opposite end compared
			// with the linear path.
			gradient.SetRuns(BuildStops(brush.GetChildren(), brush.GetValue(), colorChange: true));
		}
		if (brush.GetTransform() != null && !brush.GetTransform().IsInvertible())
		{
			gradient.SetTransform(brush.GetTransform().AsNativeMatrix().ToTransformMatrix());
		}
		gradient.SetWrapMode(wrapMode);
		return BrushFactory.ToBrush(ApplyBounds(gradient, b), true);
	}

	/// <summary>
	/// Each stop becomes a LineStyle3 whose width slot holds the offset and whose cap slot holds
	/// the colour, with alpha multiplied by globalBrushOpacity. The list is then sorted by offset
	/// and clipped and padded to 0..1 by NormalizeStops. It is mirrored only when colorChange is
	/// set.
	/// </summary>
	private static LineStyle3[] BuildStops(List<GradientStop> stops, float globalBrushOpacity, bool colorChange)
	{
		List<LineStyle3> list = new List<LineStyle3>();
		foreach (GradientStop stop in stops)
		{
			Color argb = stop.GetColor().ToColor();
			ColorValue9 color = new ColorValue9((int)((float)(int)argb.A * globalBrushOpacity), (int)argb.R, (int)argb.G, (int)argb.B);
			list.Add(new LineStyle3(color, stop.GetOffset()));
		}
		list.Sort(new ByOffsetSortComparer());
		// When stops exist at both 0 and 1, NormalizeStops returns the in-range stops in this
		// sorted order.
		LineStyle3[] array = NormalizeStops(list);
		if (colorChange)
		{
			array = ReverseStops(array);
		}
		return array;
	}

	/// <summary>
	/// Builds a new array in reverse order with each offset mapped to 1 minus offset. For example,
	/// stops at 0, 0.3 and 1 become 1, 0.7 and 0 in position and are returned as 0, 0.3 and 1 with
	/// colours reversed. Empty input gives an empty array.
	/// </summary>
	private static LineStyle3[] ReverseStops(LineStyle3[] positionList)
	{
		LineStyle3[] array = new LineStyle3[positionList.Length];
		for (int index = positionList.Length - 1; index >= 0; index--)
		{
			array[positionList.Length - 1 - index] = new LineStyle3(positionList[index].GetLineCap(), 1f - positionList[index].GetLineWidth());
		}
		return array;
	}

	/// <summary>
	/// Ensures stops at exactly 0 and exactly 1 and drops those outside that range. A missing end
	/// takes the colour interpolated between its nearest neighbours on either side, or the only
	/// neighbour's colour when one side is empty. When both ends are present, the in-range stops
	/// are returned unchanged.
	/// </summary>
	private static LineStyle3[] NormalizeStops(List<LineStyle3> stops)
	{
		bool hasStart = false;
		bool hasEnd = false;
		float beforeStartPos = float.MinValue;
		ColorValue9 beforeStartColor = null;
		float afterStartPos = float.MaxValue;
		ColorValue9 afterStartColor = null;
		float beforeEndPos = float.MinValue;
		ColorValue9 beforeEndColor = null;
		float afterEndPos = float.MaxValue;
		ColorValue9 afterEndColor = null;
		List<LineStyle3> inRange = new List<LineStyle3>();
		foreach (LineStyle3 stop in stops)
		{
			// The comparison is exact, so an offset of 0.0001 does not count as a start stop.
			if (stop.GetLineWidth() == 0f)
			{
				hasStart = true;
			}
			if (stop.GetLineWidth() == 1f)
			{
				hasEnd = true;
			}
			// Keeps the largest negative offset, which is the nearest stop before 0.
			if (stop.GetLineWidth() < 0f && stop.GetLineWidth() > beforeStartPos)
			{
				beforeStartPos = stop.GetLineWidth();
				beforeStartColor = stop.GetLineCap();
			}
			// For positive offsets, keeps the smallest (nearest after 0), the largest below 1
			// (nearest before 1) and the smallest above 1 (nearest after 1). Offset 0 itself is a
			// candidate for none of these.
			if (stop.GetLineWidth() > 0f)
			{
				if (stop.GetLineWidth() < afterStartPos)
				{
					afterStartPos = stop.GetLineWidth();
					afterStartColor = stop.GetLineCap();
				}
				if (stop.GetLineWidth() < 1f && stop.GetLineWidth() > beforeEndPos)
				{
					beforeEndPos = stop.GetLineWidth();
					beforeEndColor = stop.GetLineCap();
				}
				if (stop.GetLineWidth() > 1f && stop.GetLineWidth() < afterEndPos)
				{
					afterEndPos = stop.GetLineWidth();
					afterEndColor = stop.GetLineCap();
				}
			}
			if (stop.GetLineWidth() >= 0f && stop.GetLineWidth() <= 1f)
			{
				inRange.Add(stop);
			}
		}
		if (!hasStart || !hasEnd)
		{
			List<LineStyle3> result = new List<LineStyle3>();
			if (!hasStart)
			{
				// Only stops after 0 exist, so the nearest one's colour is copied to 0. With no
				// stops at all, none of these branches adds anything.
				if (beforeStartColor == null && afterStartColor != null)
				{
					result.Add(new LineStyle3(afterStartColor, 0f));
				}
				else if (beforeStartColor != null && afterStartColor != null)
				{
					// Worked example: black at -0.5 and white at 0.5 give a ratio of (0 + 0.5) /
					// (0.5 + 0.5) = 0.5, so the new 0 stop is mid grey.
					result.Add(new LineStyle3(InterpolateColor(beforeStartColor, afterStartColor, GetRatio(0f, beforeStartPos, afterStartPos)), 0f));
				}
				else if (beforeStartColor != null)
				{
					// Only negative stops exist, so the one closest to 0 is carried to 0.
					result.Add(new LineStyle3(beforeStartColor, 0f));
				}
			}
			result.AddRange(inRange);
			// Re-sorting places the synthesised 0 stop ahead of the in-range stops by offset.
			result.Sort(new ByOffsetAscendingComparer());
			List<LineStyle3> sorted = new List<LineStyle3>();
			sorted.AddRange(result);
			result.Clear();
			foreach (LineStyle3 item in sorted)
			{
				if (item.GetLineWidth() >= 0f)
				{
					result.Add(item);
				}
			}
			// If every stop is at or below 0, both end colours are null and the last stop's colour
			// is copied to 1.
			if (!hasEnd)
			{
				// The nearest stop below 1 has nothing beyond it, so its colour is held to 1.
				if (beforeEndColor != null && afterEndColor == null)
				{
					result.Add(new LineStyle3(beforeEndColor, 1f));
				}
				else if (beforeEndColor != null)
				{
					// Worked example: alpha 0 at 0.5 and alpha 200 at 1.5 give a ratio of 0.5, so
					// the new 1 stop has alpha 100.
					result.Add(new LineStyle3(InterpolateColor(beforeEndColor, afterEndColor, GetRatio(1f, beforeEndPos, afterEndPos)), 1f));
				}
				else if (afterEndColor != null)
				{
					// No stop lies in (0, 1), so the nearest stop above 1 supplies the colour.
					result.Add(new LineStyle3(afterEndColor, 1f));
				}
				else if (result.Count > 0)
				{
					result.Add(new LineStyle3(result[result.Count - 1].GetLineCap(), 1f));
				}
			}
			return result.ToArray();
		}
		return inRange.ToArray();
	}

	/// <summary>
	/// Blends each channel linearly, returning color1 unchanged at ratio 0 and color2 unchanged at
	/// ratio 1. Channels above 255 are clamped, and values truncate. For example, 10 to 20 at 0.25
	/// gives 12.5, stored as 12.
	/// </summary>
	private static ColorValue9 InterpolateColor(ColorValue9 color1, ColorValue9 color2, float ratio)
	{
		if (ratio == 1f)
		{
			return color2;
		}
		if (ratio == 0f)
		{
			return color1;
		}
		float red = (float)(color2.GetRed() - color1.GetRed()) * ratio + (float)color1.GetRed();
		float green = (float)(color2.GetGreen() - color1.GetGreen()) * ratio + (float)color1.GetGreen();
		float blue = (float)(color2.GetBlue() - color1.GetBlue()) * ratio + (float)color1.GetBlue();
		float alpha = (float)(color2.GetAlpha() - color1.GetAlpha()) * ratio + (float)color1.GetAlpha();
		if (red > 255f)
		{
			red = 255f;
		}
		if (green > 255f)
		{
			green = 255f;
		}
		if (blue > 255f)
		{
			blue = 255f;
		}
		if (alpha > 255f)
		{
			alpha = 255f;
		}
		return ColorValue9.FromArgb((int)alpha, (int)red, (int)green, (int)blue);
	}

	/// <summary>
	/// Gives the position of globalRatio between previousPos and nextPos, clamped to 0..1. For
	/// example, 1 between 0.8 and 1.3 gives 0.2 / 0.5 = 0.4.
	/// </summary>
	private static float GetRatio(float globalRatio, float previousPos, float nextPos)
	{
		if (globalRatio < previousPos)
		{
			return 0f;
		}
		if (globalRatio > nextPos)
		{
			return 1f;
		}
		return (globalRatio - previousPos) / (nextPos - previousPos);
	}

	/// <summary>
	/// Copies the whole resource stream into a read-only MemoryStream whose buffer is exposed
	/// through GetBuffer. The source is rewound before and after so it can be read again. One
	/// extension value is refused with LoadException.
	/// </summary>
	private MemoryStream ReadImageStream(ResourceFile img)
	{
		if (img.GetExtensionName() == StringDecoder2.GetString(1581224836))
		{
			throw new LoadException();
		}
		byte[] array = new byte[img.GetStream().Length];
		img.GetStream().Seek(0L, SeekOrigin.Begin);
		img.GetStream().Read(array, 0, array.Length);
		img.GetStream().Seek(0L, SeekOrigin.Begin);
		return new MemoryStream(array, 0, (int)img.GetStream().Length, writable: false, publiclyVisible: true);
	}

	private int ComputeTextureKey(ImageFileElement texture)
	{
		// Hash of the content version, bounds, clip bounds, opacity, tile mode and transform; every
		// input that changes the output must be mixed in here, or a stale cached brush is returned.
		long hash = texture.GetContent().GetVersion();
		hash = hash * 31 + texture.GetBounds().X.GetHashCode();
		hash = hash * 31 + texture.GetBounds().Y.GetHashCode();
		hash = hash * 31 + texture.GetBounds().Width.GetHashCode();
		hash = hash * 31 + texture.GetBounds().Height.GetHashCode();
		hash = hash * 31 + texture.GetClipBounds().X.GetHashCode();
		hash = hash * 31 + texture.GetClipBounds().Y.GetHashCode();
		hash = hash * 31 + texture.GetClipBounds().Width.GetHashCode();
		hash = hash * 31 + texture.GetClipBounds().Height.GetHashCode();
		hash = hash * 31 + texture.GetValue().GetHashCode();
		hash = hash * 31 + texture.GetOwner().GetHashCode();
		long shifted = hash * 31;
		// A missing transform contributes MatrixWrapper.defaultHash in place of a matrix hash.
		int transformHash = ((texture.GetTransform() != null) ? texture.GetTransform().AsNativeMatrix().GetHashCode() : MatrixWrapper.defaultHash);
		hash = shifted + transformHash;
		// Folds the 64-bit accumulator into 32 bits by XOR of its high and low halves. Overflowing
		// multiplications wrap in the default unchecked context.
		return (int)hash ^ (int)(hash >> 32);
	}

	/// <summary>
	/// On a cache hit, the stored brush is returned and shared with every caller that has the same
	/// key. Otherwise the image is decoded, placed using bounds and clip bounds, scaled by opacity
	/// and converted to a brush.
	/// </summary>
	private Brush CreateTextureBrush(Fraction textureBrush)
	{
		ImageFileElement texture = (ImageFileElement)(object)textureBrush;
		int key = ComputeTextureKey(texture);
		Brush result;
		if (cachingEnabled && brushCache.TryGetValue(key, out Brush value))
		{
			result = value;
		}
		else
		{
			TransformMatrix4 transform = null;
			if (texture.GetTransform() != null && !texture.GetTransform().IsInvertible())
			{
				transform = texture.GetTransform().AsNativeMatrix().ToTransformMatrix();
			}
			RectangleF bounds = texture.GetBounds();
			RectangleF clipBounds = texture.GetClipBounds();
			MemoryStream stream = ReadImageStream(texture.GetContent());
			Bitmap img = new Bitmap(stream);
			int width = img.Width;
			int height = img.Height;
			SizeF resolution = new SizeF(img.HorizontalResolution, img.VerticalResolution);
			// Converts from the image's DPI to 96-DPI units. For example, a 192 DPI image gives 2,
			// so bounds of 100 by 50 become a 200 by 100 source rectangle.
			float scaleX = resolution.Width / 96f;
			float scaleY = resolution.Height / 96f;
			RectangleF rect = new RectangleF(0f, 0f, bounds.Width * scaleX, bounds.Height * scaleY);
			ImageFill2 fill;
			TransformMatrix4 matrix;
			// Fast path: with the default CapMode and the whole shifted image inside the scaled
			// bounds, the decoded bitmap is used directly and the offset moves into the matrix.
			// Otherwise the bounds area is redrawn into a new bitmap and the decoded image is
			// disposed.
			if (texture.GetOwner() == default(CapMode) && rect.Contains(new RectangleF((0f - bounds.Left) * scaleX, (0f - bounds.Top) * scaleY, width, height)))
			{
				// Scales bounds to clip size. For example, clip width 200, bounds width 100 and 96
				// DPI give 200 * 96 / 100 / 96 = 2.
				matrix = new TransformMatrix4(clipBounds.Width * 96f / bounds.Width / resolution.Width, 0f, 0f, clipBounds.Height * 96f / bounds.Height / resolution.Height, clipBounds.Left - bounds.Left * scaleX, clipBounds.Top - bounds.Top * scaleY);
				fill = new ImageFill2(img, ToWrapMode(texture.GetOwner()));
			}
			else
			{
				Image source = img;
				try
				{
					Bitmap bitmap = new Bitmap((int)Math.Round(rect.Width), (int)Math.Round(rect.Height));
					bitmap.SetResolution(resolution.Width, resolution.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					try
					{
						// source and resolution come from the same image, so this scale is 1 on
						// each axis.
						graphics.Transform = new Matrix(source.HorizontalResolution / resolution.Width, 0f, 0f, source.VerticalResolution / resolution.Height, 0f, 0f);
						// Drawing at the negated bounds offset puts the bounds origin at the new
						// bitmap's origin.
						graphics.DrawImage(source, new PointF((0f - bounds.Left) * scaleX, (0f - bounds.Top) * scaleY));
						fill = new ImageFill2(bitmap, ToWrapMode(texture.GetOwner()));
					}
					finally
					{
						if (graphics != null)
						{
							((IDisposable)graphics).Dispose();
						}
					}
					matrix = new TransformMatrix4(clipBounds.Width * 96f / bounds.Width / resolution.Width, 0f, 0f, clipBounds.Height * 96f / bounds.Height / resolution.Height, clipBounds.Left, clipBounds.Top);
				}
				finally
				{
					// Disposes the decoded image once its pixels are copied. The new bitmap is
					// handed to the fill and stays undisposed here.
					if (source != null)
					{
						((IDisposable)source).Dispose();
					}
				}
			}
			// A supplied transform is set on the fill first, and the placement matrix is then
			// multiplied into that same object.
			if (transform != null)
			{
				TransformMatrix4 placement = matrix;
				fill.SetTransform(transform);
				transform.Multiply(placement);
			}
			else
			{
				fill.SetTransform(matrix);
			}
			fill.SetScale(texture.GetValue());
			Brush brush = BrushFactory.ToBrush(fill, true);
			// Added only after a miss, so the key is not already present while caching stays on.
			if (cachingEnabled)
			{
				brushCache.Add(key, brush);
			}
			result = brush;
		}
		return result;
	}

	/// <summary>
	/// Throws ArgumentException when the fill has no target. Otherwise the target is built into a
	/// node tree at scale 1 and rasterised by RenderDrawingFill with the fill's tile mode, optional
	/// transform and opacity. Nothing is cached on this path.
	/// </summary>
	private Brush CreateDrawingBrush(Fraction textureBrush)
	{
		EmbeddedImage drawing = (EmbeddedImage)(object)textureBrush;
		WrapMode wrapStyle = ToWrapMode(drawing.GetOwner());
		TransformMatrix4 transform = null;
		if (drawing.GetTransform() != null && !drawing.GetTransform().IsInvertible())
		{
			transform = drawing.GetTransform().AsNativeMatrix().ToTransformMatrix();
		}
		RectangleF bounds = drawing.GetBounds();
		RectangleF renderRect = drawing.GetClipBounds();
		if (drawing.GetTarget() == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581224857));
		}
		Node5 svgDocument = BuildDrawing(drawing.GetTarget(), 1f);
		return BrushFactory.ToBrush(RenderDrawingFill(svgDocument, bounds, renderRect, wrapStyle, transform, drawing.GetValue()), true);
	}

	/// <summary>
	/// Searches the installed GDI+ decoders by format GUID and returns null when none matches.
	/// </summary>
	internal static ImageCodecInfo FindImageCodec(ImageFormat format)
	{
		ImageCodecInfo[] imageDecoders = ImageCodecInfo.GetImageDecoders();
		foreach (ImageCodecInfo imageCodecInfo in imageDecoders)
		{
			if (imageCodecInfo.FormatID == format.Guid)
			{
				return imageCodecInfo;
			}
		}
		return null;
	}

	private Node5 BuildDrawing(ItemContainer svgImage, float renderingDpi)
	{
		// Each call builds with a fresh RenderState8.
		return new ShapeRenderer3(renderingDpi, new RenderState8()).BuildGroup(svgImage);
	}

	/// <summary>
	/// Rasterises into a 32-bit ARGB bitmap at 96 DPI, sized to renderRect rounded up. For example,
	/// renderRect 200 wide over bounds 100 wide gives scaleX 2 * 0.75 = 1.5, and a bounds X of 10
	/// shifts drawing by -15.
	/// </summary>
	private ImageFill2 RenderDrawingFill(Node5 svgDocument, RectangleF bounds, RectangleF renderRect, WrapMode wrapStyle, TransformMatrix4 matrix, float brushOpacity)
	{
		Bitmap bitmap = new Bitmap((int)Math.Ceiling(renderRect.Width), (int)Math.Ceiling(renderRect.Height), PixelFormat.Format32bppArgb);
		bitmap.SetResolution(96f, 96f);
		Graphics graphics = Graphics.FromImage(bitmap);
		try
		{
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			float scaleX = renderRect.Width / bounds.Width * 0.75f;
			float scaleY = renderRect.Height / bounds.Height * 0.75f;
			graphics.Transform = new Matrix(scaleX, 0f, 0f, scaleY, (0f - bounds.X) * scaleX, (0f - bounds.Y) * scaleY);
			new PageRenderer9().Render(svgDocument, graphics, null);
			ImageFill2 fill = new ImageFill2(bitmap, wrapStyle);
			fill.SetImageFormat(ImageFormat.Png);
			// Places the bitmap at renderRect's position. With a transform, this offset is
			// multiplied into it after SetTransform.
			TransformMatrix4 offset = new TransformMatrix4(1f, 0f, 0f, 1f, renderRect.X, renderRect.Y);
			if (matrix != null)
			{
				TransformMatrix4 combined = matrix;
				fill.SetTransform(combined);
				combined.Multiply(offset);
			}
			else
			{
				fill.SetTransform(offset);
			}
			fill.SetScale(brushOpacity);
			return fill;
		}
		finally
		{
			// Only the Graphics is disposed; the bitmap belongs to the returned fill.
			if (graphics != null)
			{
				((IDisposable)graphics).Dispose();
			}
		}
	}

	private static WrapMode ToWrapMode(CapMode style)
	{
		// Values not listed below fall back to Clamp, the same as None.
		WrapMode result = WrapMode.Clamp;
		switch (style)
		{
		case CapMode.FlipX:
			result = WrapMode.TileFlipX;
			break;
		case CapMode.FlipY:
			result = WrapMode.TileFlipY;
			break;
		case CapMode.FlipXY:
			result = WrapMode.TileFlipXY;
			break;
		case CapMode.None:
			result = WrapMode.Clamp;
			break;
		case CapMode.Tile:
			result = WrapMode.Tile;
			break;
		}
		return result;
	}

	/// <summary>
	/// Gradients are rendered into bounds through their own methods, and any other source passes
	/// through unchanged.
	/// </summary>
	private ScaledSource ApplyBounds(ScaledSource brush, RectangleF bounds)
	{
		if (brush is LinearGradientPaint)
		{
			return ((LinearGradientPaint)(object)brush).Render(bounds);
		}
		if (brush is RadialGradientBrush)
		{
			return ((RadialGradientBrush)(object)brush).RenderImage(bounds);
		}
		return brush;
	}

	private sealed class ByOffsetAscendingComparer : IComparer<LineStyle3>
	{
		/// <summary>
		/// Orders stops by the offset held in the width slot.
		/// </summary>
		public int Compare(LineStyle3 x, LineStyle3 y)
		{
			return x.GetLineWidth().CompareTo(y.GetLineWidth());
		}
	}

	private sealed class ByOffsetSortComparer : IComparer<LineStyle3>
	{
		/// <summary>
		/// Compares exactly as ByOffsetAscendingComparer does.
		/// </summary>
		public int Compare(LineStyle3 x, LineStyle3 y)
		{
			return x.GetLineWidth().CompareTo(y.GetLineWidth());
		}
	}
}
