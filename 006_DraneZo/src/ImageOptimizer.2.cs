using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using DraneZo;

using Operator = DraneZo.Operator;
using Rectangle = DraneZo.Rectangle;
using Color = System.Drawing.Color;

/// <summary>
/// Re-encodes image XObjects on pages and in nested forms, and keeps a new image only when it is
/// smaller. The caches are keyed by each node's GetDepth() value and live as long as this instance,
/// so they are shared by every page it processes.
/// </summary>
internal sealed class ImageOptimizer
{
   private ResourceMap<int, IFlowNode> replacedImages = new ResourceMap<int, IFlowNode>();

   /// <summary>
   /// Maps a replacement node back to the image it replaced, so that a replacement met again is not
   /// encoded a second time.
   /// </summary>
   private ResourceMap<int, IFlowNode> replacementSources = new ResourceMap<int, IFlowNode>();

   private ResourceMap<int, XForm> processedForms = new ResourceMap<int, XForm>();

   /// <summary>
   /// A null value here means the image was tried and the original was kept.
   /// </summary>
   private Dictionary<int, IFlowNode> processedImages = new Dictionary<int, IFlowNode>();

   private int quality = 100;

   private bool downscale;

   private DraneZo.Optimization.ImageEncoding encoding;

   private int maxResolution = 6000;

   /// <summary>
   /// Equal to 1/72. OptimizeDocument resets it for each page.
   /// </summary>
   private double userUnitScale = 0.013888888888888888;

   public int get_Quality()
	{
		int result = quality;
		return result;
	}

	public void set_Quality(int value)
	{
		quality = value;
	}

	public int get_MaxDimension()
	{
		int result = maxResolution;
		return result;
	}

	public void set_MaxDimension(int value)
	{
		maxResolution = value;
	}

	public bool get_Downscale()
	{
		bool result = downscale;
		return result;
	}

	public void set_Downscale(bool value)
	{
		downscale = value;
	}

	public DraneZo.Optimization.ImageEncoding get_Encoding()
	{
		DraneZo.Optimization.ImageEncoding result = encoding;
		return result;
	}

	public void set_Encoding(DraneZo.Optimization.ImageEncoding value)
	{
		encoding = value;
	}

	/// <summary>
	/// If the source is 1bpp, the bicubic result is made monochrome again, so the bitonal path can
	/// still take it.
	/// </summary>
	private static Bitmap Resize(Bitmap source, int width, int height)
	{
		Bitmap bitmap = new Bitmap(width, height);
		Graphics graphics = Graphics.FromImage(bitmap);
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
		graphics.DrawImage(source, 0f, 0f, width, height);
		graphics.Dispose();
		if (source.PixelFormat == PixelFormat.Format1bppIndexed)
		{
			Bitmap converted = ImageConverter2.ToMonochrome(bitmap);
			if (!ReferenceEquals(converted, bitmap))
				bitmap.Dispose();
			bitmap = converted;
		}

		return bitmap;
	}

	/// <summary>
	/// Follows the matrix through cm, q and Q up to the first Do of this name. Returns null when
	/// the name is never drawn.
	/// </summary>
	private Rectangle FindImageRectangle(OperatorCollection operators, string imageName)
	{
		Stack<Matrix> stack = new Stack<Matrix>();
		Matrix matrix = new Matrix();
		foreach (Operator item in operators)
		{
			if (item is DraneZo.Operators.ConcatenateMatrix)
			{
				matrix = matrix.Multiply((item as DraneZo.Operators.ConcatenateMatrix).Matrix);
			}

			if (item is DraneZo.Operators.GSave)
			{
				stack.Push(matrix);
			}

			if (item is DraneZo.Operators.GRestore)
			{
				matrix = stack.Pop();
			}

			if (item is DraneZo.Operators.Do && (item as DraneZo.Operators.Do).Name == imageName)
			{
				// For a matrix that scales by s and rotates by θ, |B·C|/(A·D) equals tan²θ, so
				// angle is θ. Undoing it leaves the drawn width in A and the height in D.
				double angle = global::System.Math.Atan(global::System.Math.Sqrt(global::System.Math.Abs(matrix.B * matrix.C) / (matrix.A * matrix.D)));
				Matrix rotated = matrix.Multiply(Matrix.Rotation(0.0 - angle));
				return new Rectangle(0.0, 0.0, rotated.A, rotated.D, true);
			}
		}

		return default(Rectangle);
	}

	/// <summary>
	/// Any encoding not listed falls back to Jpeg.
	/// </summary>
	private ImageFilterType GetFilterType()
	{
		switch (get_Encoding())
		{
		default:
			return ImageFilterType.Jpeg;
		case DraneZo.Optimization.ImageEncoding.Jpeg:
			return ImageFilterType.Jpeg;
		case DraneZo.Optimization.ImageEncoding.Flate:
			return ImageFilterType.Flate;
		case DraneZo.Optimization.ImageEncoding.Jpeg2000:
			return ImageFilterType.Jpeg2000;
		}
	}

	public void OptimizeImages(OperatorCollection contents, Resources resources)
	{
		foreach (string name in resources.Images.Names)
		{
			INamedNodeCollection xObjects = resources.GetDictionary()["/XObject"].__n60ce7a6f460d0f6727ed136b();
			IFlowNode imageNode = xObjects[name].__nbad25f458777881a9093bb20();
			// An image seen before is never encoded again. It either gets the earlier replacement
			// or keeps its original.
			if (processedImages.TryGetValue(imageNode.GetDepth(), out var processed))
			{
				if (processed != null)
				{
					xObjects.Set(name, (PdfObject)processed);
				}

				continue;
			}

			XImage xImage = resources.Images[name];
			// When Downscale is on, the colour-space check is skipped.
			if (!(get_Downscale() || CanOptimize(xImage)))
			{
				continue;
			}

			IFlowNode key = imageNode;
			// The same original was already replaced elsewhere, so this name is pointed at that
			// same new node.
			if (replacedImages.ContainsKey(key.GetDepth()))
			{
				IFlowNode replaced = replacedImages[key.GetDepth()];
				xObjects.Set(name, (PdfObject)replaced);
				continue;
			}

			// This node is itself a replacement made earlier.
			if (replacementSources.ContainsKey(key.GetDepth()))
			{
				continue;
			}

			ImageSource3 source = new ImageSource3();
			source.dezt(get_Quality());
			source.dezx(GetFilterType());
			Appearance replacement = null;
			if (xImage.ContainsTransparency)
			{
				// When either related object exists and passes CanOptimize, the alpha bytes come
				// from the bitmap. Otherwise the old image's references are copied onto the
				// replacement.
				bool rebuildMask = (xImage.GetImage().__nabc2aa7a36b0176838318b29() != null && CanOptimize(xImage.GetImage().__nabc2aa7a36b0176838318b29())) || (xImage.GetImage().__n625243df51666caebbe68d8f() != null && CanOptimize(xImage.GetImage().__n625243df51666caebbe68d8f()));
				Bitmap bitmap = xImage.ToBitmap(ImageFormat.Png);
				// Only non-indexed bitmaps with at most 256 distinct colours become palette
				// images.
				if (IsNonIndexed(bitmap.PixelFormat) && Quantize(bitmap, rebuildMask, out var indices, out var alpha, out var palette, out var bitsPerComponent))
				{
					replacement = XImageCollection.CreateIndexedImage(resources.GetDictionary(), indices, alpha, palette, bitmap.Width, bitmap.Height, bitsPerComponent);
					if (!rebuildMask)
					{
						XImageCollection.CopyImageReferences(replacement, xImage);
					}
				}
				else
				{
					source.dezr(bitmap);
					replacement = XImageCollection.BuildImageObject(source, resources.GetDictionary());
				}
			}
			else
			{
				Bitmap original = xImage.ToBitmap();
				source.dezr(original);
				if (get_Downscale())
				{
					Rectangle rectangle = FindImageRectangle(contents, name);
					if (rectangle != null)
					{
						// This gives pixels per inch. For example, a 12000 px image drawn 72 units
						// wide at 1/72 scale gives 12000. With a limit of 6000, the ratio is 2 and
						// both sides are halved. The 0.1 margin leaves images at the limit
						// untouched.
						double resolution = (double)xImage.Width / rectangle.Width / userUnitScale;
						if (resolution - (double)maxResolution > 0.1)
						{
							double ratio = resolution / (double)maxResolution;
							int width = (int)((double)xImage.Width / ratio);
							int height = (int)((double)xImage.Height / ratio);
							// Truncation can yield 0, and each side is kept at least 1.
							Bitmap resized = Resize(original, (width > 0) ? width : 1, (height > 0) ? height : 1);
							source.dezr(resized);
						}
					}
				}

				Bitmap bitmap = source.dezq() as Bitmap;
				if (IsNonIndexed(bitmap.PixelFormat) && Quantize(bitmap, false, out var indices, out var alpha, out var palette, out var bitsPerComponent))
				{
					replacement = XImageCollection.CreateIndexedImage(resources.GetDictionary(), indices, alpha, palette, source.dezq().Width, source.dezq().Height, bitsPerComponent);
				}
				else if (source.dezq().PixelFormat == PixelFormat.Format1bppIndexed && xImage.FilterType != ImageFilterType.Flate)
				{
					// Only 1bpp images whose original filter is not Flate take the bitonal path.
					replacement = XImageCollection.CreateBitonalImage(bitmap, resources.GetDictionary());
				}
				else
				{
					replacement = XImageCollection.BuildImageObject(source, resources.GetDictionary());
				}
			}

			// The new image is kept only if its value is strictly below the original's. A tie
			// keeps the original.
			if (replacement.__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb() < xImage.Source.__nb86fcbca087e7fd5a0207988().__n11582f5092881c5d9987a6bb())
			{
				IFlowNode newNode = PdfObjectFactory.fpxr(resources.GetDictionary(), resources.GetDictionary().GetStyle().__nef2440aa2bac8786f18bb920(), 0, replacement);
				((INamedNodeCollection)newNode.__n2ac0737d8fb08834d040709b()).Set("/Name", new PdfName(name));
				xObjects.Set(name, (PdfObject)newNode);
				resources.ResetImages();
				// The replacement is recorded in all three maps, so later pages and forms reuse it
				// and never encode it again.
				replacedImages[key.GetDepth()] = newNode;
				replacementSources[newNode.GetDepth()] = key;
				processedImages[imageNode.GetDepth()] = newNode;
			}
			else
			{
				// This records the failed attempt, so the image is skipped from now on.
				processedImages[imageNode.GetDepth()] = null;
			}
		}

		foreach (XForm form in resources.Forms)
		{
			// Each form is processed once across all pages, which also stops a form that reaches
			// itself from recursing.
			if (!processedForms.ContainsKey(form.hkxn.GetDepth()))
			{
				processedForms[form.hkxn.GetDepth()] = form;
				OptimizeImages(form.Contents, form.GetResources());
			}
		}
	}

	private bool IsNonIndexed(PixelFormat format)
	{
		if (format != PixelFormat.Indexed && format != PixelFormat.Format8bppIndexed && format != PixelFormat.Format4bppIndexed)
		{
			return format != PixelFormat.Format1bppIndexed;
		}

		return false;
	}

	private bool CanOptimize(XImage image)
	{
		// The method returns false when the first filter name is /CalRGB or /ICCBased.
		if (image.GetFilterNames().Length != 0 && (image.GetFilterNames()[0] == "/CalRGB" || image.GetFilterNames()[0] == "/ICCBased"))
		{
			return false;
		}

		return CanOptimizeImage(image.GetImage());
	}

	private bool CanOptimize(Appearance appearance)
	{
		mlp image = new mlp(appearance);
		return CanOptimizeImage(image);
	}

	/// <summary>
	/// A node that has no dictionary, or no name-valued /ColorSpace, counts as optimizable.
	/// </summary>
	private bool CanOptimize(PdfObject node)
	{
		object obj = NodeWalker.UnwrapContainer(node);
		INamedNodeCollection dictionary = obj as INamedNodeCollection;
		if (dictionary != null)
		{
			INamedValue colorSpace = dictionary.Get("/ColorSpace") as INamedValue;
			if (colorSpace != null)
			{
				string text = colorSpace.GetText();
				if (text == "/CalRGB" || text == "/ICCBased")
				{
					return false;
				}
			}
		}

		return true;
	}

	private bool CanOptimizeImage(PdfImage image)
	{
		if (image.__n96fa84968c6e3a3d2b7cf106() != null)
		{
			INamedValue colorSpace = image.__n96fa84968c6e3a3d2b7cf106().__n487f7410cdcd3a7db89440b4();
			if (colorSpace != null)
			{
				string text = colorSpace.GetText();
				if (text == "/CalRGB" || text == "/ICCBased")
				{
					return false;
				}
			}

			if (image.__n590877f9e1f954087e3a9e2d() is IntArrayWrapper)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Colour keys use only the blue, green and red bytes, so colours that differ only in alpha
	/// share one index. Indices follow first appearance in row order.
	/// </summary>
	internal bool Quantize(Bitmap bitmap, bool withAlpha, out byte[] indices, out byte[] alpha, out Color[] palette, out int bitsPerComponent)
	{
		indices = null;
		alpha = null;
		Dictionary<Color, byte> colors = new Dictionary<Color, byte>();
		byte nextIndex = 0;
		BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
		// Any format other than 32bppArgb is read as 3 bytes per pixel.
		int bytesPerPixel = bitmap.PixelFormat == PixelFormat.Format32bppArgb ? 4 : 3;
		// Stride includes row padding, so every row offset is y × Stride rather than y × width ×
		// bytesPerPixel.
		int length = bitmapData.Stride * bitmap.Height;
		byte[] pixels = new byte[length];
		Marshal.Copy(bitmapData.Scan0, pixels, 0, length);
		try
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				for (int x = 0; x < bitmap.Width; x++)
				{
					int offset = rowStart + x * bytesPerPixel;
					byte blue = pixels[offset];
					byte green = pixels[offset + 1];
					byte red = pixels[offset + 2];
					Color key = Color.FromArgb(red, green, blue);
					if (!colors.TryGetValue(key, out var index))
					{
						// The check comes before the insert, so the byte counter stops at index
						// 255 and never wraps.
						if (colors.Count >= 256)
						{
							palette = null;
							alpha = null;
							bitsPerComponent = 0;
							return false;
						}

						index = nextIndex++;
						colors[key] = index;
					}
				}
			}

			// Up to 2 colours use 1 bit per pixel, up to 16 use 4 bits, and the rest use 8.
			if (colors.Count <= 2)
			{
				bitsPerComponent = 1;
				PackOneBit(bitmap, bitmapData, bytesPerPixel, withAlpha, pixels, colors, out indices, out alpha);
			}
			else if (colors.Count <= 16)
			{
				bitsPerComponent = 4;
				PackFourBit(bitmap, bitmapData, bytesPerPixel, withAlpha, pixels, colors, out indices, out alpha);
			}
			else
			{
				bitsPerComponent = 8;
				PackEightBit(bitmap, bitmapData, bytesPerPixel, withAlpha, pixels, colors, out indices, out alpha);
			}
		}
		finally
		{
			bitmap.UnlockBits(bitmapData);
		}

		// palette[i] is the colour that was given index i.
		palette = new Color[colors.Count];
		foreach (KeyValuePair<Color, byte> item in colors)
		{
			palette[item.Value]=item.Key;
		}

		return true;
	}

	private void PackOneBit(Bitmap bitmap, BitmapData bitmapData, int bytesPerPixel, bool withAlpha, byte[] pixels, Dictionary<Color, byte> colors, out byte[] indices, out byte[] alpha)
	{
		alpha = null;
		int width = bitmap.Width;
		int height = bitmap.Height;
		// Each row is padded to whole bytes. For example, a width of 10 gives 2 bytes per row.
		int rowLength = (width + 7) / 8;
		indices = new byte[rowLength * bitmap.Height];
		if (bytesPerPixel == 4)
		{
			if (withAlpha)
			{
				alpha = new byte[width * height];
			}

			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int alphaRow = y * bitmap.Width;
				int indexRow = y * rowLength;
				int offset;
				for (int x = 0; x < bitmap.Width; x++)
				{
					offset = rowStart + x * 4;
					byte index = GetColorIndex(pixels, offset, colors);
					if (withAlpha)
					{
						alpha[alphaRow + x] = pixels[offset + 3];
					}

					if (index == 1)
					{
						int position = indexRow + x / 8;
						// Bit 7 holds the leftmost pixel. Index 0 leaves its bit clear.
						int shift = 7 - x % 8;
						indices[position] = (byte)(indices[position] | (byte)(1 << shift));
					}
				}
			}
		}
		else
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int indexRow = y * rowLength;
				for (int x = 0; x < bitmap.Width; x++)
				{
					int offset = rowStart + x * 3;
					if (GetColorIndex(pixels, offset, colors) == 1)
					{
						int position = indexRow + x / 8;
						int shift = 7 - x % 8;
						indices[position] = (byte)(indices[position] | (byte)(1 << shift));
					}
				}
			}
		}
	}

	private void PackFourBit(Bitmap bitmap, BitmapData bitmapData, int bytesPerPixel, bool withAlpha, byte[] pixels, Dictionary<Color, byte> colors, out byte[] indices, out byte[] alpha)
	{
		alpha = null;
		int width = bitmap.Width;
		int height = bitmap.Height;
		// Two pixels share a byte, with the left pixel in the high nibble. A width of 5 gives 3
		// bytes, and the last low nibble is 0.
		int rowLength = (width + 1) / 2;
		indices = new byte[rowLength * bitmap.Height];
		if (bytesPerPixel == 4)
		{
			if (withAlpha)
			{
				alpha = new byte[width * height];
			}

			int step = bytesPerPixel;
			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int indexRow = y * rowLength;
				int alphaRow = y * bitmap.Width;
				int offset;
				for (int x = 0; x < bitmap.Width; x += 2)
				{
					offset = rowStart + x * step;
					byte high = GetColorIndex(pixels, offset, colors);
					if (withAlpha)
					{
						alpha[alphaRow + x] = pixels[offset + 3];
					}

					byte low = 0;
					if (x + 1 < bitmap.Width)
					{
						int nextOffset = offset + step;
						low = GetColorIndex(pixels, nextOffset, colors);
						if (withAlpha)
						{
							alpha[alphaRow + x + 1] = pixels[nextOffset + 3];
						}
					}

					indices[indexRow + x / 2] = (byte)((byte)(high << 4) | low);
				}
			}
		}
		else
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int indexRow = y * rowLength;
				for (int x = 0; x < bitmap.Width; x += 2)
				{
					int offset = rowStart + x * 3;
					byte high = GetColorIndex(pixels, offset, colors);
					byte low = 0;
					if (x + 1 < bitmap.Width)
					{
						int nextOffset = offset + 3;
						low = GetColorIndex(pixels, nextOffset, colors);
					}

					indices[indexRow + x / 2] = (byte)((byte)(high << 4) | low);
				}
			}
		}
	}

	private void PackEightBit(Bitmap bitmap, BitmapData bitmapData, int bytesPerPixel, bool withAlpha, byte[] pixels, Dictionary<Color, byte> colors, out byte[] indices, out byte[] alpha)
	{
		alpha = null;
		int width = bitmap.Width;
		int height = bitmap.Height;
		// One byte per pixel, with no row padding.
		indices = new byte[width * height];
		if (bytesPerPixel == 4)
		{
			if (withAlpha)
			{
				alpha = new byte[width * height];
			}

			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int indexRow = y * bitmap.Width;
				for (int x = 0; x < bitmap.Width; x++)
				{
					int offset = rowStart + x * 4;
					if (withAlpha)
					{
						alpha[indexRow + x] = pixels[offset + 3];
					}

					indices[indexRow + x] = GetColorIndex(pixels, offset, colors);
				}
			}
		}
		else
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				int rowStart = y * bitmapData.Stride;
				int indexRow = y * bitmap.Width;
				for (int x = 0; x < bitmap.Width; x++)
				{
					int offset = rowStart + x * 3;
					indices[indexRow + x] = GetColorIndex(pixels, offset, colors);
				}
			}
		}
	}

	private byte GetColorIndex(byte[] pixels, int offset, Dictionary<Color, byte> colors)
	{
		byte blue = pixels[offset];
		byte green = pixels[offset + 1];
		byte red = pixels[offset + 2];
		Color key = Color.FromArgb(red, green, blue);
		// Quantize added every pixel's colour, so this lookup always finds a key.
		return colors[key];
	}

	public void OptimizeDocument(Document document)
	{
		foreach (Page page in document.Pages)
		{
			if (page == null)
			{
				continue;
			}

			// The scale is reset for each page, so one page's user unit does not carry over to the
			// next. A value of 2 gives 2/72.
			userUnitScale = 0.013888888888888888;
			if (page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n6c878905c05072831eae4aea() != null)
			{
				userUnitScale = page.hidf.__n21826b8fab7fbfe4f3fe3ae9().__n6c878905c05072831eae4aea().__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4() / 72.0;
			}

			OptimizeImages(page.Contents, page.Resources);
		}
	}

	/// <summary>
	/// Returns the live map from original images to their replacements.
	/// </summary>
	public ResourceMap<int, IFlowNode> GetImageCache()
	{
		ResourceMap<int, IFlowNode> result = replacedImages;
		return result;
	}
}
