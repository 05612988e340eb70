/*
 * Renders a tree of drawing nodes into a PostScriptDocument by acting as a visitor that the node
 * tree calls back on entry, exit and leaf visits. Each styled element, text block and path is
 * bracketed by BeginElement and EndElement, which open and commit a document state, apply the
 * element's transform and paint its clip path. Path geometry is collected in one shared builder
 * between the path's enter call and LeaveAajf, and then filled and stroked. Text, paths and images
 * get their brushes and pens from CreateBrush and CreatePen, and those return null when the paint
 * would be invisible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class RenderVisitor : NodeVisitor8
{
	/// <summary>
	/// Output target that every drawing call writes to, and that GetTarget returns.
	/// </summary>
	private PostScriptDocument document;

	/// <summary>
	/// Supplies the alpha threshold that VisitHk passes to AnalyzeAlpha and
	/// BitmapBinarizer.PackBits.
	/// </summary>
	private ProgressHandler progressHandler;

	/// <summary>
	/// Shared across visits, so the path nodes visited between a path's enter call and LeaveAajf
	/// all add to one result path.
	/// </summary>
	private PathBuilder11 pathBuilder = new PathBuilder11();

	private int stateCount = 0;

	public RenderVisitor(PostScriptDocument document, ProgressHandler progressHandler)
	{
		this.document = document;
		this.progressHandler = progressHandler;
	}

	/// <summary>
	/// Starts traversal at the given node. A ValidationError ends the walk quietly, and whatever
	/// was drawn before it stays in the document.
	/// </summary>
	public void ApplyTo(Node5 node)
	{
		try
		{
			node.__n8434553e4cedd6c23429b2a2(this);
		}
		catch (ValidationError)
		{
		}
	}

	public void Flush()
	{
		document.Flush();
	}

	/// <summary>
	/// Sizes the canvas from the item's width and height on entry. State is opened only after its
	/// children, in LeaveEos.
	/// </summary>
	public override void EnterEos(SizedItem item)
	{
		document.ResizeCanvas(item.GetWidth(), item.GetHeight());
	}

	public override void LeaveEos(SizedItem item)
	{
		document.BeginState();
		stateCount++;
	}

	public override void EnterRwd(StyledElement3 element)
	{
		BeginElement(element);
	}

	public override void LeaveRwd(StyledElement3 element)
	{
		EndElement(element);
	}

	/// <summary>
	/// Skips empty text and text that is a single whitespace character. For example " " draws
	/// nothing, but two spaces are still drawn.
	/// </summary>
	public override void VisitZkg(TextBlock2 textBlock)
	{
		if (!(textBlock.GetText().Length == 0 || (textBlock.GetText().Length == 1 && char.IsWhiteSpace(textBlock.GetText()[0]))))
		{
			BeginElement(textBlock);
			RectangleF bounds = textBlock.__n6af84b3f20a278ddab8c2cbc();
			RectangleF area = new RectangleF(bounds.Location, bounds.Size);
			// This clip is built from the block's own clip node and transformed by that node's
			// tree matrix, on top of any clip BeginElement already painted.
			if (textBlock.__n9706d7f453362f6b42adca51() != null && textBlock.__n9706d7f453362f6b42adca51().GetChildCount() > 0)
			{
				PathBuilder11 clipBuilder = new PathBuilder11();
				textBlock.__n9706d7f453362f6b42adca51().__n8434553e4cedd6c23429b2a2(clipBuilder);
				GraphicsPath clipPath = clipBuilder.GetResultPath();
				if (ValidityChecks.HasInvalidBounds(textBlock.__n9706d7f453362f6b42adca51()))
				{
					clipPath.Transform(PdfGraphics.ToMatrix(textBlock.__n9706d7f453362f6b42adca51().GetTree()));
				}
				document.PaintPath(clipPath);
			}
			// Null means per-character advances are unavailable, and the plain overloads of the
			// draw calls are used.
			float[] array = GetCharacterWidths(textBlock);
			// No style source, or a solid source with an empty color, means there is no fill. Only
			// an outline from the text run can be drawn then.
			if (textBlock.GetStyleSource() == null || (textBlock.GetStyleSource() is SolidFillBrush && ((SolidFillBrush)textBlock.GetStyleSource()).GetSource3().IsEmpty()))
			{
				if (textBlock.GetTextRun() != null)
				{
					// EndElement must still run before returning, or a state opened in
					// BeginElement would be left uncommitted.
					if (textBlock.GetTextRun().Brush() == null)
					{
						EndElement(textBlock);
						return;
					}
					Pen outlinePen = CreatePen(textBlock.GetTextRun());
					Brush outlineBrush = CreateBrush(textBlock.GetTextRun().Brush(), area);
					if (array == null)
					{
						document.DrawStringOutline(textBlock.GetText(), textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y, outlineBrush, outlinePen);
					}
					else
					{
						document.DrawStringOutline(textBlock.GetText(), array, textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y, outlineBrush, outlinePen);
					}
				}
			}
			else
			{
				Brush fillBrush = CreateBrush(textBlock.GetStyleSource(), area);
				// An outline is drawn only if it is neither transparent nor the default. For
				// example, a black outline with a run width of 1 gives a plain fill with no
				// outline.
				if (textBlock.GetTextRun() != null && !textBlock.GetOutline().Equals(ColorValue9.Transparent) && (!textBlock.GetOutline().Equals(ColorValue9.Black) || (textBlock.GetTextRun().Width() != 1f && textBlock.GetLeading() != 0.5f)))
				{
					Pen outlinePen = CreatePen(textBlock.GetTextRun());
					Brush outlineBrush = CreateBrush(textBlock.GetTextRun().Brush(), area);
					if (array == null)
					{
						document.DrawStringFilledOutline(textBlock.GetText(), textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y, fillBrush, outlineBrush, outlinePen);
					}
					else
					{
						document.DrawStringFilledOutline(textBlock.GetText(), array, textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y, fillBrush, outlineBrush, outlinePen);
					}
				}
				else
				{
					document.SetFillBrush(fillBrush);
					if (array == null)
					{
						document.DrawString(textBlock.GetText(), textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y);
					}
					else
					{
						document.DrawString(textBlock.GetText(), array, textBlock.GetFont(), textBlock.GetLocation().X, textBlock.GetLocation().Y);
					}
				}
			}
			EndElement(textBlock);
		}
	}

	/// <summary>
	/// Builds per-character advance widths from the block's resource, or returns null if there is
	/// no resource or the value count differs from the text length. A value of -1 falls back to the
	/// font's width for that character. For example, text "ab" with values [5, -1] gives [5, width
	/// of 'b'].
	/// </summary>
	private static float[] GetCharacterWidths(TextBlock2 textBlock)
	{
		float[] result;
		if (textBlock.GetResource() == null)
		{
			result = null;
		}
		else
		{
			ChannelData.ChannelIndex channelIndex = ((textBlock.GetResource() == null) ? null : new ChannelData.ChannelIndex(textBlock.GetResource(), textBlock.GetText().Length, null));
			int count = ((textBlock.GetResource() == null) ? 0 : channelIndex.GetCount());
			if (count != textBlock.GetText().Length)
			{
				result = null;
			}
			else
			{
				float[] array = new float[count];
				for (int i = 0; i < count; i++)
				{
					float width = channelIndex.GetFirstValue(i);
					width = (width.Equals(-1f) ? textBlock.GetFont().GetCharWidth(textBlock.GetText()[i]) : width);
					array[i] = width;
				}
				result = array;
			}
		}
		return result;
	}

	/// <summary>
	/// NormalizeStroke has to run before BeginElement, and the path is then passed to the shared
	/// builder. The child path nodes that follow add their geometry to it until LeaveAajf.
	/// </summary>
	public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
	{
		NormalizeStroke(path);
		BeginElement(path);
		pathBuilder.__ndfabf5684f0b686e72731600(path);
	}

	public override void LeaveAajf(GraphicsPath2 path)
	{
		// The collected geometry's bounds are used both to lay out the brushes and to decide
		// whether to fill.
		GraphicsPath graphicsPath = pathBuilder.GetResultPath();
		RectangleF bounds = graphicsPath.GetBounds();
		if (path.GetStrokePaint() != null)
		{
			Brush brush = null;
			// Paths with zero width or height, such as a straight horizontal line, get no fill. A
			// null brush (invisible paint) also skips the fill.
			if (bounds.Width != 0f && bounds.Height != 0f)
			{
				brush = CreateBrush(path.GetStrokePaint(), bounds);
			}
			if (brush != null)
			{
				document.SetFillBrush(brush);
				document.FillPath(graphicsPath);
			}
		}
		if (path.__n667b7d698a93aeaba841b06a() != null)
		{
			// The document pen is swapped in only for this stroke and then put back, so later
			// drawing keeps the earlier pen.
			Pen previousPen = document.GetPen();
			Brush brush2 = CreateBrush(path.__n667b7d698a93aeaba841b06a().Brush(), bounds);
			if (brush2 != null)
			{
				document.SetPen(CreatePen(path.__n667b7d698a93aeaba841b06a()));
				document.SetFillBrush(brush2);
				document.StrokePath(graphicsPath);
				document.SetPen(previousPen);
			}
		}
		EndElement(path);
	}

	/// <summary>
	/// The closed-path and point/shape visits below only forward to the shared builder, so their
	/// geometry is added to the enclosing path.
	/// </summary>
	public override void EnterDwp(ClosedPath path)
	{
		pathBuilder.EnterDwp(path);
	}

	public override void LeaveDwp(ClosedPath path)
	{
		pathBuilder.LeaveDwp(path);
	}

	public override void VisitUby(PointPath path)
	{
		pathBuilder.VisitUby(path);
	}

	public override void VisitWzo(PathShape3 shape)
	{
		pathBuilder.VisitWzo(shape);
	}

	/// <summary>
	/// Draws an embedded image scaled from its pixel size to its placement size. An image with no
	/// visible pixels draws nothing. Images with alpha either go straight to the document or are
	/// split into a 24-bit color bitmap and a 1-bit mask. Any failure falls back to drawing an
	/// empty clone of the image at the same placement.
	/// </summary>
	public override void VisitHk(EditableImage image)
	{
		try
		{
			ManagedImage managedImage = new ManagedImage(image.GetBytes());
			try
			{
				managedImage.AnalyzeAlpha(progressHandler.dbvd(), out var hasAlpha, out var hasVisiblePixels);
				if (!hasVisiblePixels)
				{
					return;
				}
				if (hasAlpha)
				{
					SizeF sizeF = image.GetSize();
					// The scale is the target size divided by the pixel count converted to points.
					// When the image's size equals that converted size, the scale is 1.
					float width = sizeF.Width / (float)UnitConversion.PixelsToPoints((double)managedImage.GetWidth());
					sizeF = image.GetSize();
					float height = sizeF.Height / (float)UnitConversion.PixelsToPoints((double)managedImage.GetHeight());
					StreamData pixelData = managedImage.ToPixelData(false, false);
					if (pixelData.GetKey() == null)
					{
						document.DrawImageWithMatrix(managedImage.GetBitmap(), new Matrix(width, 0f, 0f, height, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
					}
					else
					{
						// The color bytes are copied in one block, so the padded row length has to
						// match the 24bpp bitmap's stride.
						byte[] colorBytes = BitmapPacker.AddRowPadding(pixelData.GetData(), managedImage.GetWidth(), managedImage.GetHeight(), 24);
						Bitmap bitmap = new Bitmap(managedImage.GetWidth(), managedImage.GetHeight(), PixelFormat.Format24bppRgb);
						BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, managedImage.GetWidth(), managedImage.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
						Marshal.Copy(colorBytes, 0, bitmapData.Scan0, colorBytes.Length);
						bitmap.UnlockBits(bitmapData);
						byte[] maskBytes = BitmapBinarizer.PackBits(pixelData.GetKey(), managedImage.GetWidth(), managedImage.GetHeight(), false, progressHandler.dbvd());
						// Bytes per mask row is the width divided by 8, rounded up. For example, a
						// width of 10 gives 2 bytes.
						int num = managedImage.GetWidth() / 8;
						if (managedImage.GetWidth() % 8 > 0)
						{
							num++;
						}
						Bitmap bitmap2 = new Bitmap(managedImage.GetWidth(), managedImage.GetHeight(), PixelFormat.Format1bppIndexed);
						BitmapData bitmapData2 = bitmap2.LockBits(new Rectangle(0, 0, managedImage.GetWidth(), managedImage.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
						// The mask is copied one row at a time because the bitmap's stride can be
						// larger than the packed row length.
						for (int i = 0; i < managedImage.GetHeight(); i++)
						{
							Marshal.Copy(maskBytes, i * num, new IntPtr((long)bitmapData2.Scan0 + (long)i * (long)bitmapData2.Stride), num);
						}
						bitmap2.UnlockBits(bitmapData2);
						document.DrawImagePair(bitmap, bitmap2, new Matrix(width, 0f, 0f, height, image.GetLocation().X, image.GetLocation().Y));
					}
				}
				else
				{
					MemoryStream memoryStream = new MemoryStream(image.GetBytes());
					Bitmap bitmap3 = new Bitmap(memoryStream);
					SizeF sizeF = image.GetSize();
					float width2 = sizeF.Width / (float)UnitConversion.PixelsToPoints((double)bitmap3.Width);
					sizeF = image.GetSize();
					float height2 = sizeF.Height / (float)UnitConversion.PixelsToPoints((double)bitmap3.Height);
					document.DrawImageWithMatrix(bitmap3, new Matrix(width2, 0f, 0f, height2, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
				}
			}
			finally
			{
				((IDisposable)managedImage)?.Dispose();
			}
		}
		catch (Exception)
		{
			// Fallback for any failure above. If the empty clone can't be drawn either, the error
			// is wrapped and rethrown.
			MemoryStream memoryStream2 = new MemoryStream(EditableImage.CloneEmpty(image).GetBytes());
			try
			{
				Bitmap bitmap4 = new Bitmap(memoryStream2);
				SizeF sizeF = image.GetSize();
				float width3 = sizeF.Width / (float)UnitConversion.PixelsToPoints((double)bitmap4.Width);
				sizeF = image.GetSize();
				float height3 = sizeF.Height / (float)UnitConversion.PixelsToPoints((double)bitmap4.Height);
				document.DrawImageWithMatrix(bitmap4, new Matrix(width3, 0f, 0f, height3, image.GetLocation().X, image.GetLocation().Y), Color.Empty);
			}
			catch (Exception ex2)
			{
				throw new Exception(StringDecoder2.GetString(1580666814), ex2);
			}
		}
	}

	/// <summary>
	/// Returns false, which skips the node, when its resources contain a particular key whose
	/// value, lowercased, equals a particular string.
	/// </summary>
	public override bool ShouldVisitUrh(ElementNode6 node)
	{
		bool result;
		if (node.GetResources().eqvt(StringDecoder2.GetString(1580725613)) && node.GetResources()[StringDecoder2.GetString(1580725613)].ToLower().Equals(StringDecoder2.GetString(1580666461)))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Labels and this TextBlock type produce no output in this visitor.
	/// </summary>
	public override void VisitPty(LabeledPoint point)
	{
	}

	public override void VisitVqw(PositionedLabel label)
	{
	}

	public override void VisitMzu(TextBlock textBlock)
	{
	}

	public override void VisitXhb(MultiLineLabel label)
	{
	}

	public override void VisitWfc(TextLabel label)
	{
	}

	/// <summary>
	/// Returns null for paint that would be invisible: a fully transparent solid, a texture scaled
	/// to zero on either axis, or a texture image with alpha but no visible pixels. Hatches are
	/// first turned into an image fill. Gradients are rebuilt against the given bounds and wrapped.
	/// </summary>
	private Brush CreateBrush(ScaledSource source, RectangleF bounds)
	{
		if (source.GetSource() == BrushKind.Hatch)
		{
			source = CreateHatchImageFill((HatchFill)source);
		}
		Brush brush = BrushFactory.easg(source, true);
		if (source.GetSource() == BrushKind.Solid)
		{
			SolidBrush solidBrush = (SolidBrush)brush;
			if (solidBrush.Color.A == 0)
			{
				return null;
			}
		}
		else if (source.GetSource() == BrushKind.Texture)
		{
			TextureBrush textureBrush = (TextureBrush)brush;
			if (textureBrush.Transform.Elements[0] == 0f || textureBrush.Transform.Elements[3] == 0f)
			{
				return null;
			}
			byte[] array = null;
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				textureBrush.Image.Save(memoryStream, ImageFormat.Png);
				array = memoryStream.ToArray();
			}
			finally
			{
				((IDisposable)memoryStream)?.Dispose();
			}
			ManagedImage managedImage = new ManagedImage(array);
			try
			{
				managedImage.AnalyzeAlpha(255, out var hasAlpha, out var hasVisiblePixels);
				if (hasAlpha && !hasVisiblePixels)
				{
					return null;
				}
			}
			finally
			{
				((IDisposable)managedImage)?.Dispose();
			}
		}
		else if (source.GetSource() == BrushKind.LinearGradient || source.GetSource() == BrushKind.PathGradient)
		{
			LayoutBase2 gradient = (LayoutBase2)source;
			TransformMatrix4 transform = gradient.GetTransform().ffsu();
			float[] elements = transform.ffrz();
			// Only the scale and rotation part of the gradient transform is kept, with translation
			// dropped, to map the bounds into fieldRect.
			TransformMatrix4 scaleMatrix = new TransformMatrix4(elements[0], elements[1], elements[2], elements[3], 0f, 0f);
			RectangleF fieldRect = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
			fieldRect = scaleMatrix.ffse(fieldRect);
			WrappedBrush2 wrappedBrush = new WrappedBrush2(brush);
			if (source.GetSource() == BrushKind.LinearGradient)
			{
				LinearGradientBrush linearGradientBrush = (LinearGradientBrush)brush;
				LinearGradientSource linearSource = (LinearGradientSource)gradient;
				float width = linearSource.fkil().Width;
				float height = linearSource.fkil().Height;
				// A zero-width gradient rectangle takes its width from the field and is rotated by
				// 90 degrees times the sign of its height. A zero height takes its height from the
				// field instead.
				if (width == 0f)
				{
					width = fieldRect.Width;
					TransformMatrix4 rotation = new TransformMatrix4(width, 0f, 0f, Math.Abs(linearSource.fkil().Height), linearSource.fkil().X, linearSource.fkil().Y);
					rotation.ffsl((float)(Math.Sign(linearSource.fkil().Height) * 90));
					transform.ffsh(rotation);
				}
				else if (height == 0f)
				{
					height = fieldRect.Height;
					TransformMatrix4 scaling = new TransformMatrix4(Math.Abs(linearSource.fkil().Width), 0f, 0f, height, linearSource.fkil().X, linearSource.fkil().Y);
					transform.ffsh(scaling);
				}
				else
				{
					transform.ffsg(linearSource.fkil().X, linearSource.fkil().Y);
					transform.ffsf(width, height);
				}
				RectangleF rect = new RectangleF(linearSource.fkil().X, linearSource.fkil().Y, width, height);
				LinearGradientBrush linearGradientBrush2 = new LinearGradientBrush(rect, linearGradientBrush.LinearColors[0], linearGradientBrush.LinearColors[1], LinearGradientMode.Horizontal);
				if (linearGradientBrush.Blend != null)
				{
					linearGradientBrush2.Blend = linearGradientBrush.Blend;
				}
				else
				{
					// If reading the interpolation colors throws, the exception is ignored and the
					// new brush keeps only its two end colors.
					try
					{
						linearGradientBrush2.InterpolationColors = linearGradientBrush.InterpolationColors;
					}
					catch (Exception)
					{
					}
				}
				linearGradientBrush2.Transform = MatrixConverter.bvlf(transform);
				wrappedBrush = new WrappedBrush2(linearGradientBrush2);
				// The bounds origin comes from the translation elements of the original gradient
				// transform.
				wrappedBrush.SetBounds(new RectangleF(elements[4], elements[5], fieldRect.Width, fieldRect.Height));
				wrappedBrush.SetWrapMode(linearGradientBrush.WrapMode);
			}
			else
			{
				PathGradientBrush pathGradientBrush = (PathGradientBrush)brush;
				PathGradientSource pathSource = (PathGradientSource)gradient;
				RectangleF rectangleF = new BoundsCalculator2().MeasureBounds(pathSource.bhea());
				// The gradient's own path bounds give the scale, and the element bounds' origin is
				// prepended as a translation.
				transform.ffsg(bounds.X, bounds.Y, MatrixOrder.Prepend);
				transform.ffsf(rectangleF.Width, rectangleF.Height);
				pathGradientBrush.Transform = MatrixConverter.bvlf(transform);
				pathGradientBrush.FocusScales = pathSource.bheg();
				wrappedBrush.SetBounds(rectangleF);
				wrappedBrush.SetWrapMode(pathGradientBrush.WrapMode);
			}
			// Clamp replaces the wrap mode set in either branch above.
			wrappedBrush.SetWrapMode(WrapMode.Clamp);
			brush = wrappedBrush;
		}
		return brush;
	}

	/// <summary>
	/// Returns null when the stroke has no brush, so callers can pass it straight through.
	/// </summary>
	private Pen CreatePen(StrokeStyle5 stroke)
	{
		Pen result;
		if (stroke.Brush() == null)
		{
			result = null;
		}
		else
		{
			Pen pen = PenFactory.CreatePen(stroke, null);
			result = pen;
		}
		return result;
	}

	/// <summary>
	/// Clears the path's fill paint when the stroke has zero width or a fully transparent solid
	/// brush.
	/// </summary>
	private void NormalizeStroke(GraphicsPath2 path)
	{
		StrokeStyle5 stroke = path.__n667b7d698a93aeaba841b06a();
		if (stroke != null)
		{
			if (stroke.Width() == 0f)
			{
				path.SetFillPaint(null);
			}
			switch (stroke.Brush().GetSource())
			{
			case BrushKind.Solid:
				if (((SolidFillBrush)stroke.Brush()).GetSource3().GetAlpha() == 0)
				{
					path.SetFillPaint(null);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Builds an image fill from the cached hatch bitmap with an identity transform. A decode
	/// failure is wrapped in a new exception.
	/// </summary>
	private ImageFill2 CreateHatchImageFill(HatchFill hatch)
	{
		byte[] data = GlyphBitmapCache.GetBitmap(hatch);
		Image image;
		try
		{
			image = new Bitmap(new MemoryStream(data));
		}
		catch (Exception ex)
		{
			throw new Exception(StringDecoder2.GetString(1580666479), ex);
		}
		ImageFill2 imageFill = new ImageFill2(image);
		imageFill.SetImageFormat(ImageFormat.Jpeg);
		imageFill.SetTransform(new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f));
		return imageFill;
	}

	private Color ToColor(ColorValue9 color)
	{
		return Color.FromArgb(color.GetAlpha(), color.GetRed(), color.GetGreen(), color.GetBlue());
	}

	/// <summary>
	/// The order matters: the state is opened first, then the element transform is applied, then
	/// the clip is painted under that transform.
	/// </summary>
	private void BeginElement(IDocumentHolder2 element)
	{
		if (ValidityChecks.HasNoContent(element))
		{
			document.ResetState();
		}
		if (ValidityChecks.HasInvalidBounds(element))
		{
			document.ApplyTransform(PdfGraphics.ToMatrix(element.GetTree()));
		}
		if (ValidityChecks.HasChildren(element))
		{
			PathBuilder11 clipBuilder = new PathBuilder11(true);
			element.__n9706d7f453362f6b42adca51().__n8434553e4cedd6c23429b2a2(clipBuilder);
			GraphicsPath gp = clipBuilder.GetResultPath();
			document.PaintPath(gp);
		}
	}

	/// <summary>
	/// This uses the same check as BeginElement, so each state opened there is committed here.
	/// </summary>
	private void EndElement(IDocumentHolder2 element)
	{
		if (ValidityChecks.HasNoContent(element))
		{
			document.CommitState();
		}
	}

	/// <summary>
	/// True only when the decoded bitmap has an alpha pixel format and its pixel data reports as
	/// compressed.
	/// </summary>
	private static bool HasCompressedAlpha(EditableImage image)
	{
		using ManagedImage managedImage = new ManagedImage(image.GetBytes());
		return (!Image.IsAlphaPixelFormat(managedImage.GetBitmap().PixelFormat)) ? false : managedImage.ToPixelData(false, false).IsCompressed();
	}

	public PostScriptDocument GetTarget()
	{
		return document;
	}
}
