/*
 * Walks an element tree as a visitor and replays each element onto a DocumentExporter. Boxes set
 * the page size and save exporter state, text is drawn through a choice of fill and stroke calls,
 * and images are drawn with scale matrices, split into a colour bitmap plus a 1-bit mask when they
 * carry alpha. Each drawable element is wrapped in BeginElement and EndElement, which apply and
 * reset its transform and clip. Paths depend on call order: OpenPath starts the shared builder,
 * the segment callbacks add to it, and PaintPath reads the result.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class ExportVisitor : ElementVisitor
{
	private DocumentExporter exporter;
	private CompressionOptions options;
	/// <summary>
	/// Incremented by each OnEnd call.
	/// </summary>
	private int endCount;
	/// <summary>
	/// Shared by every path this visitor handles. BeginGroup in OpenPath resets it per path, the
	/// Add* callbacks feed it, and PaintPath takes its result.
	/// </summary>
	private GraphicsPathBuilder2 pathBuilder = new GraphicsPathBuilder2();
	public ExportVisitor(DocumentExporter exporter, CompressionOptions options)
	{
		this.exporter = exporter;
		this.options = options;
	}

	/// <summary>
	/// A RenderException from one element is swallowed. The rest of that element is abandoned, but
	/// the caller can keep dispatching later elements.
	/// </summary>
	public void Dispatch(Element4 element)
	{
		try
		{
			element.Accept((ElementVisitor)this);
		}
		catch (RenderException)
		{
		}
	}

	public void EndRender()
	{
		exporter.Save();
	}

	public override void ApplyScale(ResizableBox box)
	{
		exporter.SetPageSize(box.GetWidth(), box.GetHeight());
	}

	public override void OnEnd(ResizableBox box)
	{
		exporter.SaveState();
		endCount++;
	}

	public override void BeginState(GroupElement2 group)
	{
		BeginElement(group);
	}

	public override void EndState(GroupElement2 group)
	{
		EndElement(group);
	}

	/// <summary>
	/// Empty text, and text that is a single whitespace character, produce no output and never open
	/// the element.
	/// </summary>
	public override void DrawText(TextElement text)
	{
		if (text.GetText().Length == 0 || (text.GetText().Length == 1 && char.IsWhiteSpace(text.GetText()[0])))
		{
			return;
		}
		BeginElement(text);
		RectangleF bounds = text.GetBounds();
		RectangleF area = new RectangleF(bounds.Location, text.GetBounds().Size);
		// When the text carries settings, they are built into a path that is filled on the
		// exporter before the glyphs are drawn. If the settings are pending, the path is first
		// moved through their options matrix.
		if (text.GetSettings() != null && text.GetSettings().GetCount() > 0)
		{
			GraphicsPathBuilder2 clipBuilder = new GraphicsPathBuilder2();
			text.GetSettings().Accept((ElementVisitor)clipBuilder);
			GraphicsPath clipPath = clipBuilder.GetResultPath();
			if (FontChecks.IsPending(text.GetSettings()))
			{
				clipPath.Transform(PdfGraphics.ToMatrix(text.GetSettings().GetOptions()));
			}
			exporter.FillPath(clipPath);
		}
		float[] charWidths = ComputeCharWidths(text);
		// Text with no fill, or with a ContextBinding fill whose source is transparent, is drawn
		// only as outline. If a stroke exists but has no source, nothing is drawn, but EndElement
		// still runs before the early return so the transform is reset.
		if (text.GetFill() == null || (text.GetFill() is ContextBinding && ((ContextBinding)(object)text.GetFill()).GetSource()
			.IsTransparent()))
		{
			if (text.GetStroke() != null)
			{
				if (text.GetStroke().GetSource() == null)
				{
					EndElement(text);
					return;
				}
				Pen pen = CreatePen(text.GetStroke());
				Brush brush = CreateBrush(text.GetStroke().GetSource(), area);
				// A null width array means the per-character widths were missing or did not match
				// the text length. In that case the exporter lays out the string itself.
				if (charWidths == null)
				{
					exporter.DrawOutlinedText(text.GetText(), text.GetFont(), text.GetPosition().X, text.GetPosition().Y, brush, pen);
				}
				else
				{
					exporter.DrawOutlinedText(text.GetText(), charWidths, text.GetFont(), text.GetPosition().X, text.GetPosition().Y, brush, pen);
				}
			}
		}
		else
		{
			Brush fillBrush = CreateBrush(text.GetFill(), area);
			// A stroke is drawn together with the fill only when it exists, its colour isn't
			// transparent, and either the colour isn't black or neither the stroke width is 1 nor
			// the line width is 0.5. For example, a black stroke with width 1 falls through to a
			// plain DrawString, while a black stroke with width 2 and line width 1 is drawn
			// styled.
			if (text.GetStroke() != null && !text.GetStrokeColor().Equals(ColorValue6.Transparent) && (!text.GetStrokeColor().Equals(ColorValue6.Black) || (text.GetStroke().GetWidth() != 1f && text.GetLineWidth() != 0.5f)))
			{
				Pen strokePen = CreatePen(text.GetStroke());
				Brush strokeBrush = CreateBrush(text.GetStroke().GetSource(), area);
				if (charWidths == null)
				{
					exporter.DrawStyledText(text.GetText(), text.GetFont(), text.GetPosition().X, text.GetPosition().Y, fillBrush, strokeBrush, strokePen);
				}
				else
				{
					exporter.DrawStyledText(text.GetText(), charWidths, text.GetFont(), text.GetPosition().X, text.GetPosition().Y, fillBrush, strokeBrush, strokePen);
				}
			}
			else
			{
				exporter.SetBrush(fillBrush);
				if (charWidths == null)
				{
					exporter.DrawString(text.GetText(), text.GetFont(), text.GetPosition().X, text.GetPosition().Y);
				}
				else
				{
					exporter.DrawString(text.GetText(), charWidths, text.GetFont(), text.GetPosition().X, text.GetPosition().Y);
				}
			}
		}
		EndElement(text);
	}

	/// <summary>
	/// Returns null when no widths are stored or their count differs from the text length. For
	/// example, 5 widths for a 6-character string gives null.
	/// </summary>
	private static float[] ComputeCharWidths(TextElement text)
	{
		if (text.GetCharWidths() == null)
		{
			return null;
		}
		MeshData.MeshChannelMap widthMap = ((text.GetCharWidths() != null) ? new MeshData.MeshChannelMap(text.GetCharWidths(), text.GetText().Length, null) : null);
		int count = ((text.GetCharWidths() != null) ? widthMap.Count() : 0);
		if (count != text.GetText().Length)
		{
			return null;
		}
		float[] widths = new float[count];
		for (int i = 0; i < count; i++)
		{
			float width = widthMap.GetWeight(i);
			// A stored weight of exactly -1 means the width is taken from the font's own width for
			// that character.
			width = (width.Equals(-1f) ? text.GetFont().GetCharWidth(text.GetText()[i]) : width);
			widths[i] = width;
		}
		return widths;
	}

	public override void OpenPath(PathElement path)
	{
		// Normalisation runs before BeginElement, so a stroke that is dropped here is already gone
		// by the time PaintPath checks it.
		NormalizeStroke(path);
		BeginElement(path);
		pathBuilder.BeginGroup(path);
	}

	public override void PaintPath(PathElement path)
	{
		GraphicsPath graphicsPath = pathBuilder.GetResultPath();
		// These bounds serve as the brush area for both fill and stroke. A zero-width or
		// zero-height path gets no fill brush at all.
		RectangleF bounds = graphicsPath.GetBounds();
		if (path.GetFill() != null)
		{
			Brush brush = null;
			if (bounds.Width != 0f && bounds.Height != 0f)
			{
				brush = CreateBrush(path.GetFill(), bounds);
			}
			if (brush != null)
			{
				exporter.SetBrush(brush);
				exporter.StrokePath(graphicsPath);
			}
		}
		if (path.GetStroke() != null)
		{
			// The previous pen is put back after the stroke call, so the stroke pen does not leak
			// into later elements.
			Pen previousPen = exporter.GetPen();
			Brush strokeBrush = CreateBrush(path.GetStroke().GetSource(), bounds);
			if (strokeBrush != null)
			{
				exporter.SetPen(CreatePen(path.GetStroke()));
				exporter.SetBrush(strokeBrush);
				exporter.ClipToPath(graphicsPath);
				exporter.SetPen(previousPen);
			}
		}
		EndElement(path);
	}

	public override void AddSegment(PathBuilder7 segment)
	{
		pathBuilder.OpenFigure(segment);
	}

	public override void AddMove(PathBuilder7 segment)
	{
		pathBuilder.EndFigure(segment);
	}

	public override void AddClosure(BitmapElement element)
	{
		pathBuilder.AddPolyline(element);
	}

	public override void AddMarker(QuadShape shape)
	{
		pathBuilder.AddPathSegment(shape);
	}

	/// <summary>
	/// Scale is the target size divided by the pixel size converted through ToPoints, per axis. The
	/// matrix then places the image at its location with no rotation or shear.
	/// </summary>
	public override void DrawImage(ImageElement5 image)
	{
		try
		{
			using (RasterCanvas canvas = new RasterCanvas(image.GetBytes()))
			{
				bool hasAlpha;
				bool hasVisiblePixels;
				// Images with no pixels above the alpha threshold are skipped entirely.
				canvas.AnalyzeAlpha(options.GetAlphaThreshold(), out hasAlpha, out hasVisiblePixels);
				if (!hasVisiblePixels)
				{
					return;
				}
				if (hasAlpha)
				{
					SizeF size = image.GetSize();
					float scaleX = size.Width / (float)UnitConverter2.ToPoints(canvas.GetWidth());
					size = image.GetSize();
					float scaleY = size.Height / (float)UnitConverter2.ToPoints(canvas.GetHeight());
					EncodedResult encoded = canvas.Encode(false, false);
					// If encoding yields no separate alpha data, the bitmap is drawn as is.
					// Otherwise the image is split into 24-bit colour data and a packed 1-bit
					// mask.
					if (encoded.GetAlphaData() == null)
					{
						exporter.DrawImage(canvas.GetBitmap(), new Matrix(scaleX, 0f, 0f, scaleY, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
					}
					else
					{
						// Scanlines are aligned before the copy because the Bitmap expects its
						// stride padding, and Marshal.Copy writes the whole buffer in one block.
						byte[] colorData = BitmapHelper2.AlignScanlines(encoded.GetColorData(), canvas.GetWidth(), canvas.GetHeight(), 24);
						Bitmap colorBitmap = new Bitmap(canvas.GetWidth(), canvas.GetHeight(), PixelFormat.Format24bppRgb);
						BitmapData colorBits = colorBitmap.LockBits(new Rectangle(0, 0, canvas.GetWidth(), canvas.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
						Marshal.Copy(colorData, 0, colorBits.Scan0, colorData.Length);
						colorBitmap.UnlockBits(colorBits);
						byte[] maskData = BitmapEncoder3.PackAlphaMask(encoded.GetAlphaData(), canvas.GetWidth(), canvas.GetHeight(), false, options.GetAlphaThreshold());
						// Mask rows hold one bit per pixel, rounded up to whole bytes. A width of
						// 13 gives 13/8 = 1 with remainder 5, so 2 bytes per row.
						int rowBytes = canvas.GetWidth() / 8;
						if (canvas.GetWidth() % 8 > 0)
						{
							rowBytes++;
						}
						Bitmap maskBitmap = new Bitmap(canvas.GetWidth(), canvas.GetHeight(), PixelFormat.Format1bppIndexed);
						BitmapData maskBits = maskBitmap.LockBits(new Rectangle(0, 0, canvas.GetWidth(), canvas.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
						// Each row is copied separately because the packed mask rows are rowBytes
						// long, while the locked bitmap's rows are Stride apart.
						for (int row = 0; row < canvas.GetHeight(); row++)
						{
							Marshal.Copy(maskData, row * rowBytes, new IntPtr(maskBits.Scan0.ToInt64() + row * maskBits.Stride), rowBytes);
						}
						maskBitmap.UnlockBits(maskBits);
						exporter.DrawImageMasked(colorBitmap, maskBitmap, new Matrix(scaleX, 0f, 0f, scaleY, image.GetLocation().X, image.GetLocation().Y));
					}
				}
				else
				{
					Bitmap bitmap = new Bitmap(new MemoryStream(image.GetBytes()));
					SizeF size = image.GetSize();
					float scaleX = size.Width / (float)UnitConverter2.ToPoints(bitmap.Width);
					size = image.GetSize();
					float scaleY = size.Height / (float)UnitConverter2.ToPoints(bitmap.Height);
					exporter.DrawImage(bitmap, new Matrix(scaleX, 0f, 0f, scaleY, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
				}
			}
		}
		catch (Exception)
		{
			// Any failure in the normal path is retried with a blank copy of the image, drawn with
			// the same scaling. If that also fails, a new exception wraps the inner error.
			MemoryStream memoryStream = new MemoryStream(ImageElement5.CreateBlankCopy(image).GetBytes());
			try
			{
				Bitmap fallback = new Bitmap(memoryStream);
				SizeF size = image.GetSize();
				float scaleX = size.Width / (float)UnitConverter2.ToPoints(fallback.Width);
				size = image.GetSize();
				float scaleY = size.Height / (float)UnitConverter2.ToPoints(fallback.Height);
				exporter.DrawImage(fallback, new Matrix(scaleX, 0f, 0f, scaleY, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
			}
			catch (Exception innerException)
			{
				throw new Exception(StringTable5.Lookup(-844714248), innerException);
			}
		}
	}

	/// <summary>
	/// Returns false only when the node has the looked-up attribute and its lower-cased value
	/// equals the second looked-up string. Every other node reports true.
	/// </summary>
	public override bool IsSkipped(AncestorNode node)
	{
		if (node.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)) && node.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower().Equals(StringTable5.Lookup(-844714341)))
		{
			return false;
		}
		return true;
	}

	public override void VisitGroup(AttributeElement element)
	{
	}

	public override void VisitLink(BlendMode3 element)
	{
	}

	public override void VisitAnnotation(AnnotationElement element)
	{
	}

	public override void VisitComment(LabelShape element)
	{
	}

	public override void VisitCheckbox(CheckboxState element)
	{
	}

	/// <summary>
	/// Returns null for brushes that would paint nothing: solid colours with alpha 0, textures
	/// whose transform scale is 0 on either axis, and textures whose pixels all fall below full
	/// opacity. Callers check for null before using the brush.
	/// </summary>
	private Brush CreateBrush(BrushBase3 source, RectangleF area)
	{
		// Hatch brushes are replaced with an image asset built from a cached pattern, so the brush
		// created from them is not a Solid, Texture or gradient type handled below by the hatch
		// path.
		if (source.GetBrushType() == BrushType.Hatch)
		{
			source = CreateHatchImage((HatchBrush3)source);
		}
		Brush brush = BrushFactory.CreateBrush(source, true);
		if (source.GetBrushType() == BrushType.Solid)
		{
			if (((SolidBrush)brush).Color.A == 0)
			{
				return null;
			}
		}
		else if (source.GetBrushType() == BrushType.Texture)
		{
			TextureBrush textureBrush = (TextureBrush)brush;
			if (textureBrush.Transform.Elements[0] == 0f || textureBrush.Transform.Elements[3] == 0f)
			{
				return null;
			}
			byte[] imageData = null;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				((Bitmap)textureBrush.Image).Save(memoryStream, ImageFormat.Png);
				imageData = memoryStream.ToArray();
			}
			using (RasterCanvas canvas = new RasterCanvas(imageData))
			{
				bool hasAlpha;
				bool hasVisiblePixels;
				// The texture is re-encoded as PNG and checked with threshold 255. This rejects
				// textures that have alpha but no fully visible pixel.
				canvas.AnalyzeAlpha(byte.MaxValue, out hasAlpha, out hasVisiblePixels);
				if (hasAlpha && !hasVisiblePixels)
				{
					return null;
				}
			}
		}
		else if (source.GetBrushType() == BrushType.LinearGradient || source.GetBrushType() == BrushType.PathGradient)
		{
			FillResult gradient = (FillResult)source;
			TransformMatrix2 transform = gradient.GetTransform().Clone();
			float[] elements = transform.GetElements();
			// Only the scale, rotation and shear part of the gradient transform is applied to the
			// area. The translation elements 4 and 5 are used later as the wrapper bounds origin.
			TransformMatrix2 linearPart = new TransformMatrix2(elements[0], elements[1], elements[2], elements[3], 0f, 0f);
			RectangleF transformedArea = new RectangleF(area.X, area.Y, area.Width, area.Height);
			transformedArea = linearPart.TransformRect(transformedArea);
			GradientBrushWrapper wrapper = new GradientBrushWrapper(brush);
			if (source.GetBrushType() == BrushType.LinearGradient)
			{
				LinearGradientBrush linearBrush = (LinearGradientBrush)brush;
				BoundsProvider boundsProvider = (BoundsProvider)gradient;
				boundsProvider.GetBounds();
				float width = boundsProvider.GetBounds().Width;
				float scaleX = width;
				float height = boundsProvider.GetBounds().Height;
				float scaleY = height;
				// A zero-width gradient box is vertical. Its width comes from the transformed
				// area, and the matrix scales by the absolute height, then rotates by 90 degrees
				// signed by the height. For example, a height of -20 rotates by -90.
				if (width == 0f)
				{
					width = transformedArea.Width;
					scaleX = width;
					TransformMatrix2 rotation = new TransformMatrix2(width, 0f, 0f, Math.Abs(boundsProvider.GetBounds().Height), boundsProvider.GetBounds().X, boundsProvider.GetBounds().Y);
					rotation.Rotate(Math.Sign(boundsProvider.GetBounds().Height) * 90);
					transform.Multiply(rotation);
				}
				else if (height == 0f)
				{
					height = transformedArea.Height;
					scaleY = height;
					TransformMatrix2 stretch = new TransformMatrix2(Math.Abs(boundsProvider.GetBounds().Width), 0f, 0f, height, boundsProvider.GetBounds().X, boundsProvider.GetBounds().Y);
					transform.Multiply(stretch);
				}
				else
				{
					transform.Translate(boundsProvider.GetBounds().X, boundsProvider.GetBounds().Y);
					transform.Scale(scaleX, scaleY);
				}
				// The rebuilt brush uses only the first two linear colours over a horizontal
				// rectangle. The transform built above supplies its orientation and scale.
				LinearGradientBrush resultBrush = new LinearGradientBrush(new RectangleF(boundsProvider.GetBounds().X, boundsProvider.GetBounds().Y, width, height), linearBrush.LinearColors[0], linearBrush.LinearColors[1], LinearGradientMode.Horizontal);
				if (linearBrush.Blend != null)
				{
					resultBrush.Blend = linearBrush.Blend;
				}
				else
				{
					try
					{
						// Reading InterpolationColors throws when the source brush has none set.
						// The exception is ignored, so the result keeps its two linear colours.
						resultBrush.InterpolationColors = linearBrush.InterpolationColors;
					}
					catch (Exception)
					{
					}
				}
				resultBrush.Transform = MatrixConverter.ToMatrix(transform);
				wrapper = new GradientBrushWrapper(resultBrush);
				wrapper.SetBounds(new RectangleF(elements[4], elements[5], transformedArea.Width, transformedArea.Height));
				wrapper.SetWrapMode(linearBrush.WrapMode);
			}
			else
			{
				PathGradientBrush pathBrush = (PathGradientBrush)brush;
				LinearGradient2 pathGradient = (LinearGradient2)gradient;
				RectangleF pathBounds = new BoundsCalculator4().Calculate(pathGradient.GetPath());
				// The area origin is prepended so the gradient sits at the drawn area, then scaled
				// by the size of the gradient's own path bounds.
				transform.Translate(area.X, area.Y, MatrixOrder.Prepend);
				transform.Scale(pathBounds.Width, pathBounds.Height);
				pathBrush.Transform = MatrixConverter.ToMatrix(transform);
				pathBrush.FocusScales = pathGradient.GetFocusScales();
				wrapper.SetBounds(pathBounds);
				wrapper.SetWrapMode(pathBrush.WrapMode);
			}
			// Called after the branch-specific SetWrapMode, so Clamp is the last wrap mode set on
			// the wrapper.
			wrapper.SetWrapMode(WrapMode.Clamp);
			brush = wrapper;
		}
		return brush;
	}

	private Pen CreatePen(PenSettings stroke)
	{
		if (stroke.GetSource() == null)
		{
			return null;
		}
		return PenFactory.CreatePen(stroke, null);
	}

	/// <summary>
	/// Drops the stroke when its width is 0, when it has no source, or when it is a solid whose
	/// bound colour has alpha 0.
	/// </summary>
	private void NormalizeStroke(PathElement path)
	{
		PenSettings stroke = path.GetStroke();
		if (stroke == null)
		{
			return;
		}
		if (stroke.GetWidth() == 0f)
		{
			path.SetStroke(null);
		}
		if (stroke.GetSource() == null || (stroke.GetSource().GetBrushType() == BrushType.Solid && ((ContextBinding)(object)stroke.GetSource()).GetSource().GetAlpha() == 0))
		{
			path.SetStroke(null);
		}
	}

	/// <summary>
	/// Wraps the hatch pattern bytes as a bitmap asset with an identity transform. Bytes that
	/// cannot be decoded raise a new exception carrying the decode error.
	/// </summary>
	private ImageAsset CreateHatchImage(HatchBrush3 hatch)
	{
		byte[] buffer = PatternCache.GetPattern(hatch);
		Image image;
		try
		{
			image = new Bitmap(new MemoryStream(buffer));
		}
		catch (Exception innerException)
		{
			throw new Exception(StringTable5.Lookup(-844714327), innerException);
		}
		ImageAsset asset = new ImageAsset(image);
		asset.SetFormat(ImageFormat.Jpeg);
		asset.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f));
		return asset;
	}

	private Color ToColor(ColorValue6 color)
	{
		return Color.FromArgb(color.GetAlpha(), color.GetRed(), color.GetGreen(), color.GetBlue());
	}

	/// <summary>
	/// Order matters: the state is restored first, then the element's options matrix is set, then
	/// the clip path is filled under that transform. EndElement only resets the transform when
	/// HasContent held here.
	/// </summary>
	private void BeginElement(IOptionsHolder element)
	{
		if (FontChecks.HasContent(element))
		{
			exporter.RestoreState();
		}
		if (FontChecks.IsPending(element))
		{
			exporter.SetTransform(PdfGraphics.ToMatrix(element.GetOptions()));
		}
		if (FontChecks.HasGlyphs(element))
		{
			GraphicsPathBuilder2 clipBuilder = new GraphicsPathBuilder2(true);
			element.GetSettings().Accept((ElementVisitor)clipBuilder);
			GraphicsPath graphicsPath = clipBuilder.GetResultPath();
			exporter.FillPath(graphicsPath);
		}
	}

	private void EndElement(IOptionsHolder element)
	{
		if (FontChecks.HasContent(element))
		{
			exporter.ResetTransform();
		}
	}

	/// <summary>
	/// Returns false for non-alpha pixel formats without encoding. Otherwise it asks the encoded
	/// result whether alpha is actually present.
	/// </summary>
	private static bool HasTransparency(ImageElement5 image)
	{
		using (RasterCanvas canvas = new RasterCanvas(image.GetBytes()))
		{
			if (!Image.IsAlphaPixelFormat(canvas.GetBitmap().PixelFormat))
			{
				return false;
			}
			return canvas.Encode(false, false).HasAlpha();
		}
	}

	public DocumentExporter GetRenderer()
	{
		return exporter;
	}
}
