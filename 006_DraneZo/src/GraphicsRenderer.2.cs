/*
 * Draws a parsed drawing tree into a DocumentWriter by acting as the visitor that each node calls
 * back. Paths are built in steps: VisitPath normalizes the stroke and applies the element's state,
 * the Record* calls feed geometry into the shared PathRecorder, and PaintPath then fills and
 * strokes the path collected there. Text and raster images are drawn directly in their own visit
 * methods. Every drawn element is wrapped in BeginElement/EndElement so that transforms and clips
 * are set before drawing and the clip is reset afterwards. Fills and pens are turned into GDI+
 * brushes and pens by CreateBrush and CreatePen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class GraphicsRenderer : IShapeVisitor2
{
	private DocumentWriter writer;

	private ProgressReporter reporter;

	/// <summary>
	/// Collects the geometry passed to VisitPath and the Record* methods; PaintPath reads the
	/// finished path from it, so those calls must come first.
	/// </summary>
	private PathRecorder recorder = new PathRecorder();

	/// <summary>
	/// Raised by each BeginGroup call.
	/// </summary>
	private int groupDepth = 0;

	public GraphicsRenderer(DocumentWriter PDFGraphicState, ProgressReporter colorSpaceHelper)
	{
		writer = PDFGraphicState;
		reporter = colorSpaceHelper;
	}

	/// <summary>
	/// A RenderException thrown while the node calls back into this visitor is swallowed, so
	/// rendering of the node stops without error; any other exception still propagates.
	/// </summary>
	public void Dispatch(IAdapter pdfPath)
	{
		try
		{
			pdfPath.ApplyStyle(this);
		}
		catch (RenderException)
		{
		}
	}

	public void Finish()
	{
		writer.EndDocument();
	}

	public override void ApplyLineStyle(FrameInfo point)
	{
		writer.SetFrameSize(point.GetWidth(), point.GetHeight());
	}

	/// <summary>
	/// Resets the writer's graphics state before a group's content is drawn.
	/// </summary>
	public override void BeginGroup(FrameInfo point)
	{
		writer.ResetGraphics();
		groupDepth++;
	}

	public override void OnGroupStart(CharacterMap polyLine)
	{
		BeginElement(polyLine);
	}

	public override void OnGroupEnd(CharacterMap polyBezier)
	{
		EndElement(polyBezier);
	}

	/// <summary>
	/// Empty text and text made of a single whitespace character draw nothing and leave the
	/// writer's state untouched. Otherwise the text's transform and clip are applied, and a
	/// fill-only, stroke-only or fill-plus-stroke call is chosen.
	/// </summary>
	public override void DrawText(ITextShape textFragment)
	{
		if (textFragment.GetText().Length != 0 && (textFragment.GetText().Length != 1 || !char.IsWhiteSpace(textFragment.GetText()[0])))
		{
			BeginElement(textFragment);
			PointF location = textFragment.GetBounds().Location;
			RectangleF bounds = new RectangleF(location, textFragment.GetBounds().Size);
			// A text position with at least one entry is recorded as a path, moved by its own
			// transform if it has one, and passed to the writer as geometry before the glyphs are
			// drawn.
			if (textFragment.GetPosition() != null && textFragment.GetPosition().GetCount() > 0)
			{
				PathRecorder pathRecorder = new PathRecorder();
				textFragment.GetPosition().Accept(pathRecorder);
				GraphicsPath graphicsPath = pathRecorder.GetPath();
				if (ElementHelper.HasTransform(textFragment.GetPosition()))
				{
					graphicsPath.Transform(GraphicsContext.ToMatrix(textFragment.GetPosition().GetTransform()));
				}
				writer.SetStrokeBrush(new PathGeometry(graphicsPath));
			}
			// Null means the writer lays out the glyphs from the font metrics alone.
			float[] kerningArray = GetKerningWidths(textFragment);
			// Fill missing or fully transparent: only the outline can show, and it needs a stroke
			// that has a fill.
			if (textFragment.GetFill() == null || textFragment.GetFill() is SolidFill solidFill && solidFill.GetColor().IsTransparent())
			{
				if (textFragment.GetStroke() != null)
				{
					if (textFragment.GetStroke().GetFill() == null)
					{
						// Every branch must reach EndElement, so this early return calls it before
						// leaving.
						EndElement(textFragment);
						return;
					}
					Pen brushPen = CreatePen(textFragment.GetStroke());
					Brush gradientFillBrush = CreateBrush(textFragment.GetStroke().GetFill(), bounds);
					if (kerningArray == null)
					{
						writer.DrawStrokedText(textFragment.GetText(), textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y, StyleFactory.FromBrush(gradientFillBrush), new PenState(brushPen));
					}
					else
					{
						writer.DrawStrokedText(textFragment.GetText(), kerningArray, textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y, StyleFactory.FromBrush(gradientFillBrush), new PenState(brushPen));
					}
				}
			}
			else
			{
				Brush brush = CreateBrush(textFragment.GetFill(), bounds);
				// The outline is drawn with the fill unless the stroke colour is empty. A black
				// stroke is drawn only when its width is not 1 and its opacity is not 0.5.
				// Otherwise the text is drawn with the fill alone.
				if (textFragment.GetStroke() != null && !textFragment.GetStrokeColor().Equals(ColorValue.Empty) && (!textFragment.GetStrokeColor().Equals(ColorValue.Black) || textFragment.GetStroke().GetWidth() != 1f && textFragment.GetStrokeOpacity() != 0.5f))
				{
					Pen brushPen2 = CreatePen(textFragment.GetStroke());
					Brush gradientFillBrush2 = CreateBrush(textFragment.GetStroke().GetFill(), bounds);
					if (kerningArray == null)
					{
						writer.DrawFilledStrokedText(textFragment.GetText(), textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y, StyleFactory.FromBrush(brush), StyleFactory.FromBrush(gradientFillBrush2), new PenState(brushPen2));
					}
					else
					{
						writer.DrawFilledStrokedText(textFragment.GetText(), kerningArray, textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y, StyleFactory.FromBrush(brush), StyleFactory.FromBrush(gradientFillBrush2), new PenState(brushPen2));
					}
				}
				else
				{
					writer.SetStyle(StyleFactory.FromBrush(brush));
					if (kerningArray == null)
					{
						writer.DrawPlainText(textFragment.GetText(), textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y);
					}
					else
					{
						writer.DrawPlainText(textFragment.GetText(), kerningArray, textFragment.GetMetrics(), textFragment.GetOrigin().X, textFragment.GetOrigin().Y);
					}
				}
			}
			EndElement(textFragment);
		}
	}

	/// <summary>
	/// Builds one advance width per character from the kerning data. Returns null when there is no
	/// kerning or the width count differs from the text length. A width of -1 falls back to the
	/// font's own width for that character; for example, text "AB" with widths [5, -1] gives [5,
	/// width of 'B'].
	/// </summary>
	private static float[] GetKerningWidths(ITextShape textFragment)
	{
		if (textFragment.GetKerning() == null)
		{
			return null;
		}
		KerningData.Widths widths = ((textFragment.GetKerning() != null) ? new KerningData.Widths(textFragment.GetKerning(), textFragment.GetText().Length, null) : null);
		int num = (textFragment.GetKerning() != null) ? widths.GetCount() : 0;
		if (num != textFragment.GetText().Length)
		{
			return null;
		}
		float[] array = new float[num];
		for (int i = 0; i < num; i++)
		{
			float num2 = widths.GetWidth(i);
			num2 = ((!num2.Equals(-1f)) ? num2 : textFragment.GetMetrics().GetCharWidth(textFragment.GetText()[i]));
			array[i] = num2;
		}
		return array;
	}

	/// <summary>
	/// NormalizeStroke runs before drawing, so PaintPath never sees a zero-width stroke, a stroke
	/// with no fill, or a fully transparent solid stroke.
	/// </summary>
	public override void VisitPath(GlyphKey pathState)
	{
		NormalizeStroke(pathState);
		BeginElement(pathState);
		recorder.VisitPath(pathState);
	}

	/// <summary>
	/// Fills, then strokes, the path built since VisitPath, and then closes the element opened
	/// there.
	/// </summary>
	public override void PaintPath(GlyphKey pathState)
	{
		GraphicsPath graphicsPath = recorder.GetPath();
		RectangleF bounds = graphicsPath.GetBounds();
		if (pathState.GetFill() != null)
		{
			Brush brush = null;
			// A brush is only made when the path has both a non-zero width and a non-zero height;
			// a degenerate path is not filled.
			if (bounds.Width != 0f && bounds.Height != 0f)
			{
				brush = CreateBrush(pathState.GetFill(), bounds);
			}
			if (brush != null)
			{
				writer.SetStyle(StyleFactory.FromBrush(brush));
				writer.SetStroke(new PathGeometry(graphicsPath));
			}
		}
		if (pathState.GetStroke() != null)
		{
			// The pen is applied only for the stroke. The writer's state is saved first and
			// restored afterwards, so the pen does not leak into later drawing.
			PenState state = writer.SaveState();
			Brush gradientFillBrush = CreateBrush(pathState.GetStroke().GetFill(), bounds);
			if (gradientFillBrush != null)
			{
				writer.ApplyState(new PenState(CreatePen(pathState.GetStroke())));
				writer.SetStyle(StyleFactory.FromBrush(gradientFillBrush));
				writer.SetFillStyle(new PathGeometry(graphicsPath));
				writer.ApplyState(state);
			}
		}
		EndElement(pathState);
	}

	public override void RecordPrimitive(IPrimitive strategy)
	{
		recorder.RecordPrimitive(strategy);
	}

	public override void RecordContainer(IPrimitive strategy)
	{
		recorder.RecordContainer(strategy);
	}

	public override void RecordEffect(IEffect curveTo)
	{
		recorder.RecordEffect(curveTo);
	}

	public override void RecordFilter(IFilter lineTo)
	{
		recorder.RecordFilter(lineTo);
	}

	/// <summary>
	/// Decodes the image and analyses its alpha against the reporter's threshold. An image with
	/// alpha is split into a colour bitmap and a 1-bit mask; otherwise the raw data is drawn as is.
	/// On any failure it retries with the image's source data, and only a second failure raises an
	/// exception.
	/// </summary>
	public override void DrawImage(IRasterImage image)
	{
		try
		{
			using ImageDecoder decoder = new ImageDecoder(image.GetData());
			decoder.Analyze(reporter.GetAlphaThreshold(), out var isAlphaIndexedImage, out var isSingleColorImage);
			// When the analysis does not report a single-colour image, nothing is drawn.
			if (!isSingleColorImage)
			{
				return;
			}
			if (isAlphaIndexedImage)
			{
				// Scale that maps decoded pixels onto the placed size. For example, a
				// 100-unit-wide placement of an image whose width converts to 50 points gives an x
				// scale of 2.
				float x2 = image.GetSize().Width / (float)UnitConverter.ToPoints(decoder.GetWidth());
				float y2 = image.GetSize().Height / (float)UnitConverter.ToPoints(decoder.GetHeight());
				ImageMask mask = decoder.GetMask(false, false);
				if (mask.GetAlphaData() == null)
				{
					writer.DrawBitmap(new BitmapSource2(decoder.GetBitmap()), new TransformMatrix(x2, 0f, 0f, y2, image.GetLocation().X, image.GetLocation().Y), ImageMode.Default);
				}
				else
				{
					// The colour samples are packed into a 24-bit RGB bitmap. The alpha samples
					// become a separate 1-bit mask that is blended with it.
					byte[] array = PixelPacker.Pack(mask.GetColorData(), decoder.GetWidth(), decoder.GetHeight(), 24);
					Bitmap image2 = new Bitmap(decoder.GetWidth(), decoder.GetHeight(), PixelFormat.Format24bppRgb);
					BitmapData bitmapdata = image2.LockBits(new Rectangle(0, 0, decoder.GetWidth(), decoder.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
					Marshal.Copy(array, 0, bitmapdata.Scan0, array.Length);
					image2.UnlockBits(bitmapdata);
					byte[] data = MaskDecoder.Decode(mask.GetAlphaData(), decoder.GetWidth(), decoder.GetHeight(), false, reporter.GetAlphaThreshold());
					// Bytes per packed mask row, rounded up: a width of 10 pixels needs 2 bytes.
					int num = decoder.GetWidth() / 8;
					if (decoder.GetWidth() % 8 > 0)
					{
						num++;
					}
					Bitmap image3 = new Bitmap(decoder.GetWidth(), decoder.GetHeight(), PixelFormat.Format1bppIndexed);
					BitmapData bitmapdata2 = image3.LockBits(new Rectangle(0, 0, decoder.GetWidth(), decoder.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
					// Copied row by row because a GDI+ bitmap's stride is padded to a multiple of
					// 4 bytes, which can exceed the packed row length.
					for (int i = 0; i < decoder.GetHeight(); i++)
					{
						Marshal.Copy(data, i * num, new IntPtr((long)bitmapdata2.Scan0 + i * bitmapdata2.Stride), num);
					}
					image3.UnlockBits(bitmapdata2);
					writer.DrawImageBlend(new BitmapSource2(image2), new BitmapSource2(image3), new TransformMatrix(x2, 0f, 0f, y2, image.GetLocation().X, image.GetLocation().Y));
				}
			}
			else
			{
				MemoryStream imageStream = new MemoryStream(image.GetData());
				BitmapSource2 image5 = new BitmapSource2(imageStream);
				float x5 = image.GetSize().Width / (float)UnitConverter.ToPoints(image5.GetWidth());
				float y5 = image.GetSize().Height / (float)UnitConverter.ToPoints(image5.GetHeight());
				writer.DrawBitmap(image5, new TransformMatrix(x5, 0f, 0f, y5, image.GetLocation().X, image.GetLocation().Y), ImageMode.Default);
			}
		}
		catch (Exception)
		{
			// Fallback: draws the image's source data without alpha handling.
			MemoryStream stream = new MemoryStream(IRasterImage.GetSource(image).GetData());
			try
			{
				BitmapSource2 image4 = new BitmapSource2(stream);
				float x4 = image.GetSize().Width / (float)UnitConverter.ToPoints(image4.GetWidth());
				float y4 = image.GetSize().Height / (float)UnitConverter.ToPoints(image4.GetHeight());
				writer.DrawBitmap(image4, new TransformMatrix(x4, 0f, 0f, y4, image.GetLocation().X, image.GetLocation().Y), ImageMode.Default);
			}
			catch (Exception ex2)
			{
				throw new Exception(StringTable2.GetString2(-1499708118), ex2);
			}
		}
	}

	/// <summary>
	/// An element is hidden only when it has the looked-up attribute and that attribute's
	/// lower-cased value equals the compared string; a missing attribute counts as visible.
	/// </summary>
	public override bool IsVisible(IElementAttributes context)
	{
		return !(context.GetAttributes().ContainsKey(StringTable2.GetString2(-1499676679)) && context.GetAttributes()[StringTable2.GetString2(-1499676679)].ToLower().Equals(StringTable2.GetString2(-1499708215)));
	}

	/// <summary>
	/// These node kinds are accepted but produce no output.
	/// </summary>
	public override void SkipGlyphRun(IGlyphRun attachmentNode)
	{
	}

	public override void SkipPattern(IPattern path)
	{
	}

	public override void SkipLink(ILinkNode transparencyGroup)
	{
	}

	public override void SkipMetadata(IMetadata softMask)
	{
	}

	public override void SkipComment(LabeledAnnotation optionalContentGroup)
	{
	}

	/// <summary>
	/// Turns a fill into a GDI+ brush, or returns null when the fill would be invisible. That
	/// happens for a fully transparent solid fill, a texture with a zero x or y scale, or a texture
	/// that analysis reports as alpha-indexed but not single-colour. Gradients are rebuilt against
	/// the given bounds and wrapped with clamped edges.
	/// </summary>
	private Brush CreateBrush(IFillSource fillStyle, RectangleF bounds)
	{
		if (fillStyle.GetFillType() == FillType.Hatch)
		{
			// Hatch fills are rendered into a bitmap and then handled as an image fill.
			fillStyle = CreateHatchImage((IImageData2)fillStyle);
		}
		Brush texture = BrushFactory.Create(fillStyle, true);
		if (fillStyle.GetFillType() == FillType.Solid)
		{
			SolidBrush solidBrush = (SolidBrush)texture;
			if (solidBrush.Color.A == 0)
			{
				return null;
			}
		}
		else if (fillStyle.GetFillType() == FillType.Texture)
		{
			TextureBrush textureBrush = (TextureBrush)texture;
			if (textureBrush.Transform.Elements[0] == 0f || textureBrush.Transform.Elements[3] == 0f)
			{
				return null;
			}
			byte[] array = null;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				((Image)(Bitmap)textureBrush.Image).Save(memoryStream, ImageFormat.Png);
				array = memoryStream.ToArray();
			}
			using ImageDecoder decoder = new ImageDecoder(array);
			// A threshold of 255 is passed here, instead of the reporter's threshold used for
			// images.
			decoder.Analyze(255, out var isAlphaIndexedImage, out var isSingleColorImage);
			if (isAlphaIndexedImage && !isSingleColorImage)
			{
				return null;
			}
		}
		else if (fillStyle.GetFillType() == FillType.LinearGradient || fillStyle.GetFillType() == FillType.PathGradient)
		{
			GradientFill gradientFill = (GradientFill)fillStyle;
			IPointTransform transform = gradientFill.GetTransform().GetMatrix();
			float[] array2 = transform.GetElements();
			// Keeps only the scale, rotation and skew part of the gradient matrix, so the bounds
			// are mapped without translation.
			IPointTransform scaling = new IPointTransform(array2[0], array2[1], array2[2], array2[3], 0f, 0f);
			RectangleF bounds2 = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			bounds2 = scaling.TransformRect(bounds2);
			WrappedBrush wrappedBrush = new WrappedBrush(texture);
			if (fillStyle.GetFillType() == FillType.LinearGradient)
			{
				System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = (System.Drawing.Drawing2D.LinearGradientBrush)texture;
				LinearGradientFill linearFill = (LinearGradientFill)gradientFill;
				linearFill.GetRect();
				RectangleF rectangleF = linearFill.GetRect();
				float num = rectangleF.Width;
				float height = rectangleF.Width;
				rectangleF = linearFill.GetRect();
				float num2 = rectangleF.Height;
				float height2 = rectangleF.Height;
				// A zero-width rectangle marks a vertical gradient: the bounds' width is used, and
				// the matrix is turned 90 degrees in the direction of the rectangle height's sign.
				if (num == 0f)
				{
					num = bounds2.Width;
					height = num;
					float x = num;
					float num3 = 0f;
					float num4 = 0f;
					rectangleF = linearFill.GetRect();
					float y = Math.Abs(rectangleF.Height);
					rectangleF = linearFill.GetRect();
					float num5 = rectangleF.X;
					rectangleF = linearFill.GetRect();
					IPointTransform rotation = new IPointTransform(x, num3, num4, y, num5, rectangleF.Y);
					rectangleF = linearFill.GetRect();
					rotation.Rotate(Math.Sign(rectangleF.Height) * 90);
					transform.Multiply(rotation);
				}
				else if (num2 == 0f)
				{
					num2 = bounds2.Height;
					height2 = num2;
					rectangleF = linearFill.GetRect();
					float x2 = Math.Abs(rectangleF.Width);
					float num6 = 0f;
					float num7 = 0f;
					float y2 = num2;
					rectangleF = linearFill.GetRect();
					float num8 = rectangleF.X;
					rectangleF = linearFill.GetRect();
					IPointTransform stretch = new IPointTransform(x2, num6, num7, y2, num8, rectangleF.Y);
					transform.Multiply(stretch);
				}
				else
				{
					// offset and transform are the same object, so the translation and the scale
					// both change the gradient matrix.
					IPointTransform offset = transform;
					rectangleF = linearFill.GetRect();
					float offsetX = rectangleF.X;
					rectangleF = linearFill.GetRect();
					offset.Translate(offsetX, rectangleF.Y);
					transform.Scale(height, height2);
				}
				rectangleF = linearFill.GetRect();
				float x3 = rectangleF.X;
				rectangleF = linearFill.GetRect();
				RectangleF rect = new RectangleF(x3, rectangleF.Y, num, num2);
				// A horizontal brush over the fill's own rectangle; the matrix built above gives
				// it its direction and extent.
				System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush2 = new System.Drawing.Drawing2D.LinearGradientBrush(rect, linearGradientBrush.LinearColors[0], linearGradientBrush.LinearColors[1], LinearGradientMode.Horizontal);
				if (linearGradientBrush.Blend != null)
				{
					linearGradientBrush2.Blend = linearGradientBrush.Blend;
				}
				else
				{
					// Blend is copied when present; otherwise interpolation colours are copied,
					// and a failure while doing so is ignored.
					try
					{
						linearGradientBrush2.InterpolationColors = linearGradientBrush.InterpolationColors;
					}
					catch (Exception)
					{
					}
				}
				linearGradientBrush2.Transform = MatrixConverter.ToMatrix(transform);
				wrappedBrush = new WrappedBrush(linearGradientBrush2);
				wrappedBrush.SetBounds(new RectangleF(array2[4], array2[5], bounds2.Width, bounds2.Height));
				wrappedBrush.SetWrapMode(linearGradientBrush.WrapMode);
			}
			else
			{
				PathGradientBrush pathGradientBrush = (PathGradientBrush)texture;
				PathGradientFill pathFill = (PathGradientFill)gradientFill;
				RectangleF rectangleF = new PathBounds().Measure(pathFill.GetPath());
				// Moves the path gradient to the bounds' origin first, then scales it by the
				// measured size of the gradient's path.
				transform.Translate(bounds.X, bounds.Y, MatrixOrder.Prepend);
				transform.Scale(rectangleF.Width, rectangleF.Height);
				pathGradientBrush.Transform = MatrixConverter.ToMatrix(transform);
				pathGradientBrush.FocusScales = pathFill.GetFocusScales();
				wrappedBrush.SetBounds(rectangleF);
				wrappedBrush.SetWrapMode(pathGradientBrush.WrapMode);
			}
			// Clamp replaces any wrap mode set just above.
			wrappedBrush.SetWrapMode(WrapMode.Clamp);
			texture = wrappedBrush;
		}
		return texture;
	}

	/// <summary>
	/// Returns null for a stroke without a fill.
	/// </summary>
	private Pen CreatePen(IStrokeSource lineState)
	{
		if (lineState.GetFill() == null)
		{
			return null;
		}
		Pen brushPen = PenFactory.Create(lineState, null);
		return brushPen;
	}

	/// <summary>
	/// Clears the stroke on the element itself when it has zero width, no fill, or a solid fill
	/// with zero alpha.
	/// </summary>
	private void NormalizeStroke(GlyphKey pathState)
	{
		IStrokeSource stroke = pathState.GetStroke();
		if (stroke != null)
		{
			if (stroke.GetWidth() == 0f)
			{
				pathState.SetStroke(null);
			}
			if (stroke.GetFill() == null)
			{
				pathState.SetStroke(null);
			}
			else if (stroke.GetFill().GetFillType() == FillType.Solid)
			{
				if (((SolidFill)stroke.GetFill()).GetColor().GetAlpha() == 0)
				{
					pathState.SetStroke(null);
				}
			}
		}
	}

	/// <summary>
	/// Rendered hatch bytes are loaded as a bitmap with an identity transform; a decode failure is
	/// rethrown with the original as its inner exception.
	/// </summary>
	private BitmapSource CreateHatchImage(IImageData2 hatchStyle)
	{
		byte[] data = HatchRenderer.Render(hatchStyle);
		Image image;
		try
		{
			image = new Bitmap(new MemoryStream(data));
		}
		catch (Exception e)
		{
			throw new Exception(StringTable2.GetString2(-1499708165), e);
		}
		BitmapSource bitmapSource = new BitmapSource(image);
		bitmapSource.SetFormat(ImageFormat.Jpeg);
		bitmapSource.SetTransform(new IPointTransform(1f, 0f, 0f, 1f, 0f, 0f));
		return bitmapSource;
	}

	private Color ToColor(ColorValue colorState)
	{
		return Color.FromArgb(colorState.GetAlpha(), colorState.GetRed(), colorState.GetGreen(), colorState.GetBlue());
	}

	/// <summary>
	/// Resets the transform when required, multiplies in the element's own transform, and applies
	/// the clip from its position path. EndElement must follow for every call.
	/// </summary>
	private void BeginElement(IBoxElement graphics)
	{
		if (ElementHelper.NeedsStateReset(graphics))
		{
			writer.ResetTransform();
		}
		if (ElementHelper.HasTransform(graphics))
		{
			writer.MultiplyMatrix(new TransformMatrix(GraphicsContext.ToMatrix(graphics.GetTransform())));
		}
		if (ElementHelper.HasClip(graphics))
		{
			PathRecorder pathRecorder = new PathRecorder(true);
			graphics.GetPosition().Accept(pathRecorder);
			GraphicsPath graphicsPath = pathRecorder.GetPath();
			writer.SetStrokeBrush(new PathGeometry(graphicsPath));
		}
	}

	private void EndElement(IBoxElement graphics)
	{
		// Reset under the same condition as BeginElement's state reset, so the two stay paired.
		if (ElementHelper.NeedsStateReset(graphics))
		{
			writer.ResetClip();
		}
	}

	/// <summary>
	/// True only when the decoded pixel format carries alpha and the mask built from it reports
	/// alpha.
	/// </summary>
	private static bool IsAlphaImage(IRasterImage image)
	{
		using ImageDecoder decoder = new ImageDecoder(image.GetData());
		if (Image.IsAlphaPixelFormat(decoder.GetBitmap().PixelFormat))
		{
			return decoder.GetMask(false, false).HasAlpha();
		}
		return false;
	}

	public DocumentWriter GetCanvas()
	{
		return writer;
	}
}
