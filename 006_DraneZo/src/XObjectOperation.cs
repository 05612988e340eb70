/*
 * Stores the single name operand of an XObject-painting operator, writes it back out as text or to
 * a binary stream, and paints the named XObject when content is rendered. Rendering looks the name
 * up in the current resources and branches on the cached content. A form is drawn by concatenating
 * its matrix, clipping to its box and running a nested ContentParser with the form's resources
 * pushed. An image becomes a bitmap through RenderBitmap, DecodeImage and DecodePixels (then
 * DecodeScaled or DecodeRows) and is drawn on a surface. The depth counter, graphics save/restore,
 * mask push/pop and resource push/pop are each paired in finally blocks, so early returns and
 * exceptions leave the shared state balanced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Content stream operator that paints a named XObject (form or image).
/// </summary>
internal sealed class XObjectOperation : OperatorBase
{
	/// <summary>
	/// Name of the XObject painted by the operator.
	/// </summary>
	private string _XObjectName;

	/// <summary>
	/// Initializes a new instance of the <see cref="XObjectOperation"/> class.
	/// </summary>
	public XObjectOperation(string croppedImage) : base(FontNames.Do)
	{
		// Uses the same setter as SetOperands, so a constructed operator and a parsed one hold the
		// name in the same way.
		XobjectName(croppedImage);
	}

	/// <summary>
	/// Gets the XObject name.
	/// </summary>
	public string GetName()
	{
		return _XObjectName;
	}

	/// <summary>
	/// Sets the XObject name of the operator using the first operand; marks the operator invalid when the operand count is not one.
	/// </summary>
	/// <param name="operators">Operands to be parsed.</param>
	public override void SetOperands(IList<OperandValue> operators)
	{
		// Exactly one operand is accepted; with zero or several, the operator is marked invalid
		// and keeps its previous name.
		if (operators.Count != 1) {
			IsValid = false;
			return;
		}
		OperandValue op = operators [0];
		string croppedImage = op.AsName();
		XobjectName(croppedImage);
	}

	/// <summary>
	/// Writes the operator with its XObject name to the specified stream.
	/// </summary>
	protected override void Execute(IBinaryStream stream) {
		// The stored name is passed as the operand written with the operator.
		WriteOperator(stream, GetName());
	}

	/// <summary>
	/// Paints the referenced XObject using the specified graphics state.
	/// </summary>
	protected override void RenderXObject(GraphicsState4 state)
	{
		// The depth is raised before the limit check and lowered in the outer finally, so every
		// return and exception restores it. A form that paints itself, directly or through other
		// forms, stops at depth 101 instead of recursing without end.
		state.SetDepth(state.GetDepth() + 1);
		try
		{
			if (state.GetDepth() > 100)
				return;

			string name = GetName();
			// The ImageSource belongs to the resources' owner; a bitmap stored earlier under this
			// name is reused later and skips decoding.
			ImageSource images = ImageSource.GetInstance(state.GetResources().GetOwner());
			Bitmap bitmap = images.GetBitmap(name);

			// A name missing from the XObjects, or an absent XObjects collection, raises an
			// ArgumentException.
			if (state.GetResources().GetXObjects() == null || !state.GetResources().GetXObjects().Contains(name))
				throw new ArgumentException(StringTable5.Lookup(-844159480));

			Appearance xObject = state.GetResources().GetXObjects()[name].Resolve();
			// Hidden optional content returns before any mask or state is pushed, so the finally
			// blocks below have nothing to undo.
			if (IsHidden(xObject, state))
				return;

			Dictionaries dictionaries = state.GetResources().GetOwner().GetDictionaries();
			ISizedCollection content;
			// Content built from an XObject is cached on the owner's dictionaries, so repeated
			// uses of the same XObject build it once.
			if (!dictionaries.GetXObjectCache().TryGetValue(xObject, out content))
			{
				content = PdfObjectFactory.CreateXObject(xObject, state.GetResources());
				dictionaries.GetXObjectCache().Add(xObject, content);
			}

			INullableFlags mask = null;
			// When the XObject has the entry looked up here, a mask is built from its subtype,
			// group and backdrop, pushed for the drawing and popped at the inner finally.
			if (((INamedNodeCollection)xObject).Contains(StringTable5.Lookup(-844180493)))
			{
				IPropertyDictionary properties = PdfObjectFactory.CreatePropertyDictionary(((INamedNodeCollection)xObject).Get(StringTable5.Lookup(-844180493)).AsDictionary());
				mask = BoundsFactory.CreateMask(state.GetGraphics(), properties.GetSubtype(), properties.GetGroup(), properties.GetBackdrop());
			}

			try
			{
				if (mask != null)
					state.GetGraphics().PushMask(mask);

				if (content is IElementNode)
				{
					IElementNode form = (IElementNode)content;
					// Paired with RestoreState in the finally, so the matrix, clip, alpha and
					// blend mode set for the form do not leak to later operators.
					state.GetGraphics().SaveState();
					if (mask != null)
					{
						// Under a mask the form's content starts from full alpha and normal
						// blending; RestoreState brings back the previous values.
						state.GetGraphics().GetState().SetAlpha(1f);
						state.GetGraphics().GetState().SetBlendMode(BlendMode4.Normal);
					}
					try
					{
						// The six values are concatenated onto the current transform; for example
						// [1 0 0 1 10 20] shifts the form's content by 10 and 20 units.
						IItemList3 matrix = form.GetVariables();
						state.GetGraphics().ConcatMatrix(
							matrix[0].AsNumber().GetValue(),
							matrix[1].AsNumber().GetValue(),
							matrix[2].AsNumber().GetValue(),
							matrix[3].AsNumber().GetValue(),
							matrix[4].AsNumber().GetValue(),
							matrix[5].AsNumber().GetValue());
						state.GetGraphics().BeginObject(xObject.GetReference().GetKey());

						// The box is read as x1, y1, x2, y2 and turned into origin plus size; [0 0
						// 200 100] becomes a 200 by 100 rectangle at the origin, used as clip, and
						// EndPath then discards the path.
						var box = form.GetNodeValue();
						state.GetGraphics().AddRectangle(
							box[0].AsNumber().GetValue(),
							box[1].AsNumber().GetValue(),
							box[2].AsNumber().GetValue() - box[0].AsNumber().GetValue(),
							box[3].AsNumber().GetValue() - box[1].AsNumber().GetValue());
						state.GetGraphics().Clip();
						state.GetGraphics().EndPath();

						IRenderingSettings parser = new ContentParser();
						// The form's own resources are pushed for the nested parser and popped in
						// the finally, so name lookups inside the form resolve against them. The
						// return skips the image branch while every enclosing finally still runs.
						state.PushResources(form.GetStyleSheets());
						try
						{
							parser.SetClipped(true);
							parser.Render(state.GetContext(), (PdfObject)form, form.GetStyleSheets(), state);
							return;
						}
						finally
						{
							state.PopResources();
						}
					}
					finally
					{
						state.GetGraphics().EndObject();
						state.GetGraphics().RestoreState();
					}
				}

				// Content that is neither a form nor an image, or an image while RenderImages is
				// off, is not drawn.
				if (content is PdfImage)
				{
					PdfImage image = (PdfImage)content;
					if (state.GetOptions().RenderImages())
					{
						BitmapFactory factory = BitmapFactory.GetInstance(state.GetResources().GetOwner());
						// Enter and Exit bracket the whole retry loop, including all retries.
						factory.Enter();
						try
						{
							BitmapFactory.RetryState retry;
							do
							{
								// Each pass starts as Completed. An ImageSkippedException ends the
								// pass quietly with that state, so only an out-of-memory error
								// handled by ReduceQuality sets another state and loops.
								retry = BitmapFactory.RetryState.Completed;
								try
								{
									state.GetLayout().Reset();
									bool fromCache = false;
									double scale = 0d;
									Bitmap rendered;

									// Without a bitmap stored by name, the image cache is tried
									// under the XObject's reference key; a hit is flagged so the
									// surface is not disposed later.
									if (bitmap == null)
									{
										fromCache = state.GetImageCache() != null
											&& state.GetImageCache().GetBitmaps() != null
											&& state.GetImageCache().GetBitmaps().TryGetValue(xObject.GetReference().GetKey(), out bitmap);
									}

									if (bitmap != null || fromCache)
									{
										rendered = bitmap;
									}
									else
									{
										// The image extension, when present, is prepared only when
										// a bitmap must actually be decoded.
										if (state.GetGraphics().GetExtensions().Contains(ExtensionKind.Image))
											((IImageExtension)state.GetGraphics().GetExtensions().Get(ExtensionKind.Image)).Prepare();

										rendered = RenderBitmap(
											state.GetGraphics().GetBounds(),
											state.GetLayout(),
											state.GetGraphics().GetState().GetFillColor(),
											state.GetGraphics().GetState().GetFillAlpha(),
											image,
											true,
											state.GetGraphics().GetState().GetSoftMask() != null,
											state.GetOptions().UseKeyProvider(),
											state.IsCoverageSkipped(),
											out scale);
										// A null bitmap, for example when DecodeImage finds a zero
										// width or height, ends rendering without drawing.
										if (rendered == null)
											return;

										// A bitmap reporting a non-positive resolution is set to
										// 96 dpi on that axis; positive values are kept.
										float horizontal = 96f;
										float vertical = 96f;
										if (rendered.HorizontalResolution > 0f)
											horizontal = rendered.HorizontalResolution;
										if (rendered.VerticalResolution > 0f)
											vertical = rendered.VerticalResolution;
										rendered.SetResolution(horizontal, vertical);

										// Only bitmaps whose mask options are absent or disabled
										// are stored by name for reuse by later operators.
										if (image.GetMaskOptions() == null || !image.GetMaskOptions().IsEnabled())
											images.StoreBitmap(name, rendered);
									}

									IDisplaySurface surface = BoundsFactory.CreateSurface(
										state.GetGraphics().GetBounds(),
										rendered,
										image.GetColorSpace(),
										image.GetMask() != null && image.GetMask() is IPointValues);
									// The scale is the coverage returned by RenderBitmap; for
									// reused bitmaps it stays 0, so they add nothing to
									// ImageCoverage.
									surface.SetScale(scale);

									ITypedValue fillColor = state.GetGraphics().GetState().GetFillColor();
									// A stencil image filled with a shading or pattern colour is
									// painted through FillStencil with that fill; every other
									// image is drawn directly.
									if (image.GetMaskOptions() != null && image.GetMaskOptions().GetStencil().IsEnabled()
										&& (fillColor is ShadingColor || fillColor is PatternColor))
									{
										state.GetGraphics().FillStencil(surface, fillColor);
									}
									else
									{
										state.GetGraphics().DrawImage(surface);
									}

									state.GetStatistics().ImageCoverage += surface.GetScale();

									// The surface is disposed only when the graphics does not keep
									// images, the bitmap was not taken from the cache and it is
									// not the ImageSource's last bitmap, so bitmaps still
									// referenced elsewhere survive.
									if (!state.GetGraphics().KeepsImages() && !fromCache && !ReferenceEquals(images.LastBitmap, surface.Capture()))
										surface.Dispose();
								}
								catch (ImageSkippedException)
								{
								}
								catch (Exception ex)
								{
									// Out-of-memory errors lower the factory's quality and retry;
									// a Failed state or any other exception is rethrown.
									if (BitmapFactory.IsOutOfMemory(ex))
									{
										retry = factory.ReduceQuality();
										if (retry == BitmapFactory.RetryState.Failed)
											throw;
									}
									else
									{
										throw;
									}
								}
							}
							while (retry != BitmapFactory.RetryState.Completed);
						}
						finally
						{
							factory.Exit();
						}
						state.GetLayout().Reset();
						return;
					}
				}
				return;
			}
			finally
			{
				if (mask != null)
					state.GetGraphics().PopMask(mask);
			}
		}
		finally
		{
			state.SetDepth(state.GetDepth() - 1);
		}
	}

	/// <summary>
	/// Returns <c>true</c> when the XObject belongs to optional content that the rendering options hide.
	/// </summary>
	private bool IsHidden(INamedNodeCollection xObject, GraphicsState4 state)
	{
		// The optional content entry is unwrapped to a dictionary; only a dictionary that non-null
		// options report as not visible hides the XObject, and every other case is visible.
		if (xObject != null && xObject.Contains(StringTable5.Lookup(-844180741)))
		{
			PdfObject entry = xObject.Get(StringTable5.Lookup(-844180741));
			INamedNodeCollection optionalContent = null;
			if (entry != null)
				optionalContent = NodeWalker.UnwrapContainer(entry) as INamedNodeCollection;
			if (optionalContent != null)
			{
				RenderingOptions options = state.GetOptions();
				if (options != null && !options.IsVisible(optionalContent))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Renders the image to a bitmap at 96 dpi.
	/// </summary>
	public static Bitmap RenderBitmap(BoundsOptions bounds, ILayoutBuilder3 layout, ITypedValue fillColor, float alpha, PdfImage image, bool decodeMasks, bool hasSoftMask, bool useKeyProvider, bool skipCoverage, out double coverage)
	{
		// Renders at a fixed resolution of 96.
		return RenderBitmap(bounds, layout, fillColor, alpha, image, 96, decodeMasks, hasSoftMask, useKeyProvider, skipCoverage, out coverage);
	}

	/// <summary>
	/// Renders the image to a bitmap, applying its stencil, soft or color key mask.
	/// </summary>
	public static Bitmap RenderBitmap(BoundsOptions bounds, ILayoutBuilder3 layout, ITypedValue fillColor, float alpha, PdfImage image, int resolution, bool decodeMasks, bool hasSoftMask, bool useKeyProvider, bool skipCoverage, out double coverage)
	{
		// The mask object is tested for three kinds; the else-if chain below gives a stencil
		// precedence over a soft mask, and a soft mask precedence over a colour key.
		IEnvelope stencilMask = image.GetMask() as IEnvelope;
		IPointValues softMask = image.GetMask() as IPointValues;
		IIndexSource colorKeyMask = image.GetMask() as IIndexSource;
		IGraphicsSource stencil = null;
		SoftMaskSource softMaskSource = null;
		ColorKeySource colorKey = null;
		// Coverage stays 1 unless the final DecodeImage call runs and replaces it.
		coverage = 1d;

		try
		{
			RgbColor color;
			// Pattern and shading fills have no single RGB value, so black is used for them; any
			// other fill is cast to RgbColor.
			if (fillColor is PatternColor || fillColor is ShadingColor)
				color = new RgbColor((byte)0, (byte)0, (byte)0);
			else
				color = (RgbColor)fillColor;

			if (image.GetMask() != null)
			{
				double maskCoverage;
				Bitmap maskBitmap;
				if (stencilMask != null)
				{
					// Mask images are decoded with their own modes at the same resolution, and
					// their coverage is discarded. The soft mask passes the main image, so the
					// mask is decoded at least at the image's size.
					maskBitmap = DecodeImage(stencilMask.GetPayload(), DecodeMode.StencilMask, resolution, null, null, null, color, 1f, false, false, skipCoverage, out maskCoverage, null);
					stencil = BoundsFactory.CreateStencil(bounds, maskBitmap);
				}
				else if (softMask != null)
				{
					maskBitmap = DecodeImage(softMask.GetPoints(), DecodeMode.SoftMask, resolution, null, null, null, color, 1f, false, false, skipCoverage, out maskCoverage, image);
					softMaskSource = BoundsFactory.CreateSoftMask(bounds, maskBitmap, softMask.GetValues());
				}
				else if (colorKeyMask != null)
				{
					colorKey = BoundsFactory.CreateColorKey(bounds, colorKeyMask.Indices());
				}
			}

			// SMaskInData is read only when the image carries the filter looked up here; a nonzero
			// value forces a masked decode mode.
			int bitsPerComponent = image.GetBitsPerComponent().ToInt32();
			int smaskInData = 0;
			if (image.HasFilter(StringTable5.Lookup(-844164227)) && image.GetSMaskInData() != null)
				smaskInData = image.GetSMaskInData().ToInt32();

			// An image counts as masked when any mask source was created or the alpha is below 1.
			bool masked = stencil != null || softMaskSource != null || colorKey != null || alpha < 1f;

			DecodeMode mode;
			// With decodeMasks set, a masked case chooses its mode in the order stencil or image
			// mask, soft mask, colour key, then generic masked; otherwise the plain mode for the
			// colour space and bit depth is used.
			if (decodeMasks && (smaskInData != 0 || masked || image.IsImageMask() || (useKeyProvider && image.GetColorSpace() is KeyProvider)))
			{
				if (stencil != null || image.IsImageMask())
					mode = PdfObjectFactory.GetStencilDecodeMode(image.GetColorSpace(), bitsPerComponent);
				else if (softMaskSource != null)
					mode = PdfObjectFactory.GetSoftMaskDecodeMode(image.GetColorSpace(), bitsPerComponent);
				else if (colorKey != null)
					mode = PdfObjectFactory.GetColorKeyDecodeMode(image.GetColorSpace(), bitsPerComponent);
				else
					mode = PdfObjectFactory.GetMaskedDecodeMode(image.GetColorSpace(), bitsPerComponent);
			}
			else
			{
				mode = PdfObjectFactory.GetDecodeMode(image.GetColorSpace(), bitsPerComponent);
			}

			layout.Reset();
			Bitmap result = null;
			// Direct decoding is tried only for unmasked images that support it. If it throws
			// ArgumentException or OverflowException in grayscale mode, the in-memory grayscale
			// builder is tried, and any remaining null result falls through to DecodeImage.
			if (image.CanDecodeDirectly() && !masked)
			{
				bool failed = false;
				try
				{
					result = image.DecodeBitmap();
				}
				catch (ArgumentException)
				{
					failed = true;
				}
				catch (OverflowException)
				{
					failed = true;
				}
				if (failed && mode == DecodeMode.Grayscale)
					result = CreateGrayscaleBitmap(image);
			}

			if (result == null)
				result = DecodeImage(image, mode, resolution, stencil, softMaskSource, colorKey, color, alpha, hasSoftMask, useKeyProvider, skipCoverage, out coverage, null);

			return result;
		}
		finally
		{
			// The stencil and soft mask sources are needed only while decoding and are disposed
			// even when decoding throws.
			if (stencil != null)
				stencil.Dispose();
			if (softMaskSource != null)
				softMaskSource.Dispose();
		}
	}

	/// <summary>
	/// Decodes the image into a bitmap of the size chosen by the bitmap factory.
	/// </summary>
	private static Bitmap DecodeImage(PdfImage image, DecodeMode mode, int resolution, IGraphicsSource stencil, SoftMaskSource softMask, ColorKeySource colorKey, RgbColor color, float alpha, bool hasSoftMask, bool useKeyProvider, bool skipCoverage, out double coverage, PdfImage baseImage)
	{
		BitmapFactory factory = BitmapFactory.GetInstance(((PdfArrayElement)image).GetOwner());
		int width;
		int height;
		// The decode size is the larger of image and mask on each axis, so mask detail is kept. A
		// 100 by 50 image with a 200 by 100 soft mask is sized from 200 by 100 before the factory
		// picks the target size.
		if (softMask != null)
		{
			width = Math.Max(image.GetWidth().ToInt32(), softMask.Surface().GetWidth());
			height = Math.Max(image.GetHeight().ToInt32(), softMask.Surface().GetHeight());
		}
		else if (stencil != null)
		{
			width = Math.Max(image.GetWidth().ToInt32(), stencil.Surface().GetWidth());
			height = Math.Max(image.GetHeight().ToInt32(), stencil.Surface().GetHeight());
		}
		else
		{
			width = image.GetWidth().ToInt32();
			height = image.GetHeight().ToInt32();
			if (baseImage != null)
			{
				width = Math.Max(baseImage.GetWidth().ToInt32(), width);
				height = Math.Max(baseImage.GetHeight().ToInt32(), height);
			}
		}

		// Zero width or height on the image returns null with coverage 0, before the factory is
		// consulted.
		if (width == 0 && height == 0 || image.GetWidth().ToInt32() == 0 || image.GetHeight().ToInt32() == 0)
		{
			coverage = 0d;
			return null;
		}

		// LargeImageCount is raised only while GetTargetSize runs for images over 10000 pixels on
		// either side, and lowered right after.
		bool large = width > 10000 || height > 10000;
		if (large)
			factory.LargeImageCount++;
		int targetWidth;
		int targetHeight;
		float factor;
		factory.GetTargetSize(width, height, 3, out targetWidth, out targetHeight, out factor);
		if (large)
			factory.LargeImageCount--;

		double maskScaleX = 1d;
		double maskScaleY = 1d;
		// The scales give source pixels per target pixel; a 4000-pixel-wide image with a
		// 1000-pixel target gets 4, so every fourth column is sampled.
		double scaleX = image.GetWidth().ToDouble() / targetWidth;
		double scaleY = image.GetHeight().ToDouble() / targetHeight;
		if (stencil != null)
		{
			// Mask scales relate the mask bitmap's size to the target size in the same way,
			// defaulting to 1 without a mask.
			maskScaleX = (double)stencil.Surface().GetBitmap().Width / (double)targetWidth;
			maskScaleY = (double)stencil.Surface().GetBitmap().Height / (double)targetHeight;
		}
		else if (softMask != null)
		{
			maskScaleX = (double)softMask.Surface().GetBitmap().Width / (double)targetWidth;
			maskScaleY = (double)softMask.Surface().GetBitmap().Height / (double)targetHeight;
		}

		Color? background = null;
		// Image masks are given the fill colour as their background.
		if (image.IsImageMask())
			background = Color.FromArgb((int)color.GetRed(), (int)color.GetGreen(), (int)color.GetBlue());

		IBitmapSource source = PdfObjectFactory.CreateBitmapSource((ImageSource4)image, mode, targetWidth, targetHeight, resolution, stencil, softMask, colorKey, hasSoftMask, maskScaleX, maskScaleY, background, alpha);
		// DecodePixels both fills the source and measures coverage; with skipCoverage it is not
		// called and coverage is reported as 1.
		if (!skipCoverage)
			DecodePixels(image, useKeyProvider, scaleY, scaleX, source, out coverage);
		else
			coverage = 1d;
		return source.GetBitmap();
	}

	/// <summary>
	/// Fills the bitmap source with the image pixels and computes the share of painted pixels.
	/// </summary>
	private static void DecodePixels(PdfImage image, bool useKeyProvider, double scaleY, double scaleX, IBitmapSource source, out double coverage)
	{
		coverage = 0d;
		bool decoded = false;

		// Images with the filter looked up here, no mask, a non-CMYK colour space and no decode
		// array are decoded whole as JPEG 2000 instead of row by row.
		if (image.HasFilter(StringTable5.Lookup(-844164227)) && image.GetMask() == null && !(image.GetColorSpace() is CmykTransform) && image.GetDecodeArray() == null)
		{
			try
			{
				ImageEncoder encoder = new ImageEncoder(((ImageSource4)image).GetStream().GetData(), DraneZo.ImageFilterType.Jpeg2000);
				try
				{
					source.SetBitmap(((SelneNo.RasterImage)encoder.GetJpeg2000Image()).ToBitmap());
					if (source.GetBitmap() != null)
					{
						int width = source.GetBitmap().Width;
						int height = source.GetBitmap().Height;
						long total = width * height;
						long painted = 0L;
						Rectangle rect = new Rectangle(0, 0, width, height);
						BitmapData data = source.GetBitmap().LockBits(rect, ImageLockMode.ReadWrite, source.GetBitmap().PixelFormat);
						try
						{
							byte[] pixels = new byte[data.Height * data.Stride];
							Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
							// Each three-byte group whose bytes are not all 255 counts as painted;
							// a 100 by 100 bitmap with 2500 such pixels gives coverage 0.25.
							for (int row = 0; row < height; row++)
							{
								int offset = row * data.Stride;
								for (int column = 0; column <= data.Stride - 3; column += 3)
								{
									if ((pixels[offset++] & pixels[offset++] & pixels[offset++]) != 255)
										painted++;
								}
							}
						}
						finally
						{
							source.GetBitmap().UnlockBits(data);
						}
						// The painted count is stored as the stream position, the same value
						// DecodeScaled and DecodeRows divide by the pixel total.
						source.SetStreamPosition(painted);
						coverage = (double)painted / (double)total;
						decoded = true;
					}
				}
				finally
				{
					((IDisposable)encoder).Dispose();
				}
			}
			catch (Exception)
			{
				// Any failure of the JPEG 2000 path falls back to the row reader below.
				decoded = false;
			}
		}

		if (!decoded)
		{
			IBufferStream2 reader = RowReaderFactory.CreateRowReader((ImageSource4)image);
			try
			{
				bool scaled = scaleY != 1d || scaleX != 1d;
				// The key is used only when requested and the colour space is a KeyProvider, and
				// is applied only to sources that support keys.
				bool useKey = useKeyProvider && image.GetColorSpace() is KeyProvider;
				IKeyedBitmapSource keyed = source as IKeyedBitmapSource;
				if (keyed != null)
					keyed.SetUseKey(useKey);
				if (scaled)
				{
					DecodeScaled(image, scaleY, scaleX, source, reader, out coverage);
					return;
				}
				DecodeRows(image, source, reader, out coverage);
			}
			finally
			{
				if (reader != null)
					reader.Dispose();
			}
		}
	}

	/// <summary>
	/// Copies the image rows into the bitmap source, scaling rows and columns.
	/// </summary>
	private static void DecodeScaled(PdfImage image, double rowScale, double columnScale, IBitmapSource source, IBufferStream2 reader, out double coverage)
	{
		reader.Reset();
		int components = ((ImageSource4)image).GetComponentCount();
		int sourceWidth = image.GetWidth().ToInt32();
		int targetWidth = source.GetWidth();
		int targetHeight = source.GetHeight();
		source.Flush();

		byte[] sourceRow = new byte[sourceWidth * components];
		byte[] scaledRow = new byte[targetWidth * components];
		byte[] previousRow = null;
		if (rowScale < 1d)
			previousRow = new byte[targetWidth * components];

		try
		{
			int lastRow = -1;
			for (int row = 0; row < targetHeight; row++)
			{
				byte[] line;
				byte[] alphaLine;
				source.Decode(row, out line, out alphaLine);
				// The source row is the floor of row times scale. With scale 0.5, target rows 0 to
				// 3 map to 0, 0, 1, 1, so rows 1 and 3 reuse the previous row; with scale 3, rows
				// 1 and 2 are skipped.
				int sourceIndex = (int)(row * rowScale);
				if (sourceIndex > lastRow)
				{
					// Rows between the last one read and the needed one are skipped so the reader
					// stays aligned with the source.
					while (lastRow < sourceIndex - 1)
					{
						lastRow++;
						reader.SkipRow();
					}
					lastRow = sourceIndex;
					reader.ReadRow(sourceRow);
					ScaleRow(sourceRow, scaledRow, sourceWidth, targetWidth, components, columnScale);
					if (previousRow != null)
					{
						// The freshly scaled row becomes previousRow for repeated target rows, and
						// the old buffer becomes the next scratch row.
						byte[] swap = previousRow;
						previousRow = scaledRow;
						scaledRow = swap;
					}
					source.Encode(previousRow != null ? previousRow : scaledRow, line, alphaLine);
					reader.CompleteRow();
				}
				else
				{
					// Only reached when the scale is below 1, which is exactly when previousRow is
					// allocated; with scale 1 or more every target row maps to a new source row.
					source.Encode(previousRow, line, alphaLine);
				}
				source.WriteBytes(line);
			}
		}
		finally
		{
			// Coverage is computed and the source released in the finally, even when reading fails
			// partway.
			long total = source.GetWidth() * source.GetHeight();
			coverage = (double)source.GetStreamPosition() / (double)total;
			source.Release();
		}
	}

	/// <summary>
	/// Scales one row of pixels horizontally by nearest neighbour.
	/// </summary>
	private static void ScaleRow(byte[] source, byte[] target, int sourceWidth, int targetWidth, int components, double scale)
	{
		for (int column = 0; column < targetWidth; column++)
		{
			// Nearest-neighbour sampling clamped to the last column; 10 source columns scaled by
			// 2.5 into 4 give columns 0, 2, 5 and 7.
			int sourceColumn = (int)(column * scale);
			if (sourceColumn >= sourceWidth)
				sourceColumn = sourceWidth - 1;
			int sourceOffset = sourceColumn * components;
			int targetOffset = column * components;
			for (int component = 0; component < components; component++)
				target[targetOffset + component] = source[sourceOffset + component];
		}
	}

	/// <summary>
	/// Copies the image rows into the bitmap source without scaling.
	/// </summary>
	private static void DecodeRows(PdfImage image, IBitmapSource source, IBufferStream2 reader, out double coverage)
	{
		reader.Reset();
		source.Flush();
		try
		{
			int height = source.GetHeight();
			int width = source.GetWidth();
			int components = ((ImageSource4)image).GetComponentCount();
			// One source row is read per target row into a buffer sized to the target width.
			byte[] row = new byte[width * components];
			for (int index = 0; index < height; index++)
			{
				byte[] line;
				byte[] alphaLine;
				source.Decode(index, out line, out alphaLine);
				reader.ReadRow(row);
				source.Encode(row, line, alphaLine);
				reader.CompleteRow();
				source.WriteBytes(line);
			}
		}
		finally
		{
			long total = source.GetWidth() * source.GetHeight();
			coverage = (double)source.GetStreamPosition() / (double)total;
			source.Release();
		}
	}

	/// <summary>
	/// Builds a 32-bit bitmap from 8-bit grayscale image data held in memory.
	/// </summary>
	private static Bitmap CreateGrayscaleBitmap(PdfImage image)
	{
		Bitmap bitmap = null;
		// Only data held in a MemoryStream is used; any other stream yields null.
		MemoryStream data = image.Resolve().GetStream().GetData() as MemoryStream;
		if (data != null)
		{
			int width = image.GetWidth().ToInt32();
			int height = image.GetHeight().ToInt32();
			byte[] gray = data.ToArray();
			// Non-positive sizes or data shorter than width times height return null.
			if (width <= 0 || height <= 0 || (long)width * height > gray.Length)
				return null;
			int count = width * height;
			bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);

			ColorPalette palette = bitmap.Palette;
			// The grey palette is filled only when the bitmap reports palette entries.
			if (palette.Entries.Length != 0)
			{
				for (int index = 0; index < 256; index++)
					palette.Entries[index] = Color.FromArgb(255, index, index, index);
				bitmap.Palette = palette;
			}

			Rectangle rect = new Rectangle(0, 0, width, height);
			BitmapData bits = bitmap.LockBits(rect, ImageLockMode.WriteOnly, bitmap.PixelFormat);
			IntPtr scan0 = bits.Scan0;
			int size = bits.Stride * bitmap.Height;
			byte[] pixels = new byte[size];
			int offset = 0;
			// Each grey byte becomes blue, green and red of equal value with alpha 255.
			for (int index = 0; index < count; index++)
			{
				byte value = gray[index];
				pixels[offset++] = value;
				pixels[offset++] = value;
				pixels[offset++] = value;
				pixels[offset++] = 255;
			}
			Marshal.Copy(pixels, 0, scan0, size);
			bitmap.UnlockBits(bits);
		}
		return bitmap;
	}

	/// <summary>
	/// Creates the public operator object for this operator.
	/// </summary>
	public override DraneZo.Operator CreateOperator(int index)
	{
		// Wraps this operator in its public form together with the given index.
		return new DraneZo.Operators.Do(index, this);
	}

	/// <summary>
	/// Writes the operator and its XObject name to a <see cref="StringBuilder"/> in content stream notation.
	/// </summary>
	/// <param name="text">A <see cref="StringBuilder"/> to hold the result of the operation.</param>
	public override void WriteTo(System.Text.StringBuilder text)
	{
		// The operand name comes first, followed by a space and the text from GetDescription.
		text.Append(GetName()).Append(' ');
		text.Append(GetDescription());
	}

	/// <summary>
	/// Updates the XObject name of the operator using the specified operand.
	/// </summary>
	/// <param name="croppedImage">Operand holding the XObject name.</param>
	private void XobjectName(string croppedImage)
	{
		_XObjectName = croppedImage;
	}
}
