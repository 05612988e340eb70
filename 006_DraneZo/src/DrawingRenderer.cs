/*
 * Turns brush objects into records written through bxuo.ectc. Solid color bindings set the stroke
 * or fill color, skipped when the color equals currentColor. Hatch brushes become a level spec
 * whose spacing comes from the distance between two points of the current path. Image brushes are
 * cropped, flipped if needed, quantized to a palette BMP and written as mode, index and data
 * records, followed by a level-22 spec that points at them. imageIndex numbers the images written
 * by this instance.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security;

internal sealed class DrawingRenderer : RenderBase
{
	private int currentStyle;

	private ColorValue6 currentColor;

	/// <summary>
	/// The same value goes into the image's index record and its closing spec ratio, and it then
	/// increments, so each image gets its own number.
	/// </summary>
	private int imageIndex;

	public DrawingRenderer(RenderContext3 context) : base(context)
	{
		this.currentStyle = 0;
		this.currentColor = ColorValue6.goyz;
		this.imageIndex = 0;
	}

	/// <summary>
	/// Any brush that is not a ContextBinding, HatchBrush3 or ImageAsset is ignored. The fill flag
	/// only chooses between stroke and fill color.
	/// </summary>
	public void ProcessElement(BrushBase3 brush, bool fill)
	{
		ContextBinding binding = brush as ContextBinding;
		if (binding != null)
		{
			if (!binding.GetSource().Equals(this.currentColor))
			{
				this.ApplyColor(binding.GetSource(), fill);
			}
			// A style differing from currentStyle emits the default-kind spec and returns.
			if ((int)binding.evpl() != this.currentStyle)
			{
				this.ApplyStyle(ElementKind8.Default, 0f, 0f);
				return;
			}
		}
		else
		{
			HatchBrush3 hatch = brush as HatchBrush3;
			if (hatch != null)
			{
				this.ApplyHatch(hatch);
				return;
			}
			ImageAsset image = brush as ImageAsset;
			if (image != null)
			{
				this.WriteImage(image);
			}
		}
	}

	public void SetVisible(bool visible)
	{
	}

	private void ApplyColor(ColorValue6 color, bool fill)
	{
		// Stroke color goes through ecsa, fill color through ecsb with true.
		if (!fill)
		{
			this.bxun.__n1fc4ba4d80b3bf0997dd99d3().ecsa(color);
			return;
		}
		this.bxun.__n1fc4ba4d80b3bf0997dd99d3().ecsb(color, true);
	}

	private void ApplyHatch(HatchBrush3 hatch)
	{
		float[] pattern = this.GetHatchPattern((int)hatch.cjaz());
		this.bxun.__nec3d1aafae445f693c6cdd3a().gsoh(this.bxun.__nec3d1aafae445f693c6cdd3a().gsog(0.05f));
		ParsedLevelSpec spec = new ParsedLevelSpec();
		// Pattern slots are level, ratio and angle. A ratio of -1 and an angle of 361 mean unset,
		// so those slots are only written when GetHatchPattern filled them.
		spec.SetLevel((int)pattern[0]);
		if (pattern[1] > 0f)
		{
			spec.SetRatio(pattern[1]);
		}
		if (pattern[2] != 361f)
		{
			spec.SetOffset(pattern[2]);
		}
		spec.bmmr = true;
		bxuo.ectc(spec);
		this.ApplyColor(hatch.cjbb(), true);
	}

	private void WriteImage(ImageAsset image)
	{
		// When cimt reports true, cimf is called before the image records and cime after them.
		bool suspended = this.bxun.__nedf0fe7752db2d497790ff7d().cimt();
		if (suspended)
		{
			this.bxun.__nedf0fe7752db2d497790ff7d().cimf();
		}
		byte[] imageData = this.PrepareImageData(image);
		Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream(imageData));
		int bitsPerPixel = Image.GetPixelFormatSize(bitmap.PixelFormat);
		// Depths from 2 to 7 are rounded up to 8, for example 4 becomes 8, while 1-bit and 8-bit
		// or deeper stay as they are.
		if (bitsPerPixel > 1)
		{
			if (bitsPerPixel < 8)
			{
				bitsPerPixel = 8;
			}
		}
		// 54 bytes is the BMP file header (14) plus the info header (40), and each palette entry
		// adds 4 bytes. A 256-entry palette gives 54 + 1024 = 1078 header bytes, and everything
		// after that is copied as pixel data.
		int headerSize = 54;
		if (bitsPerPixel != 1)
		{
			this.bxun.__nd8fac3f948e22fda415e9cfd().bdmu(bitmap);
			this.bxun.__nd8fac3f948e22fda415e9cfd().WritePalette(bitmap.Palette);
		}
		headerSize += bitmap.Palette.Entries.Length * 4;
		int pixelSize = imageData.Length - headerSize;
		// The mode record with value 0 is written only when evpm exceeds 0.1.
		if (image.evpm() > 0.1f)
		{
			aagj modeRecord = new aagj();
			modeRecord.__n39c29e484045d3f857ee0aa2(0);
			modeRecord.bmmr = true;
			bxuo.ectc(modeRecord);
		}
		eyu indexRecord = new eyu();
		indexRecord.__n39c29e484045d3f857ee0aa2(this.imageIndex);
		indexRecord.bmmr = true;
		bxuo.ectc(indexRecord);
		qav dataRecord = new qav();
		// Eight-byte prefix: a flag that is 1, or 0 for 1-bit images, then 0, the bit depth, 0,
		// then height and width as big-endian 16-bit values, followed by the pixel bytes.
		int dataSize = 8 + pixelSize;
		dataRecord.__n39c29e484045d3f857ee0aa2(dataSize);
		byte[] data = new byte[dataSize];
		data[0] = 1;
		if (bitsPerPixel == 1)
		{
			data[0] = 0;
		}
		data[1] = 0;
		data[2] = (byte)bitsPerPixel;
		data[3] = 0;
		byte[] buffer = new byte[2];
		BinaryWriter binaryWriter = new BinaryWriter(new MemoryStream(buffer));
		binaryWriter.Write((short)bitmap.Height);
		// BinaryWriter writes little-endian, so the two bytes are swapped. A height of 64 gives
		// buffer {0x40, 0x00}, which becomes data[4]=0x00 and data[5]=0x40.
		data[4] = buffer[1];
		data[5] = buffer[0];
		// A new writer is needed because the first stream is already at the end of the fixed
		// two-byte buffer, and writing past it would throw.
		binaryWriter = new BinaryWriter(new MemoryStream(buffer));
		binaryWriter.Write((short)bitmap.Width);
		data[6] = buffer[1];
		data[7] = buffer[0];
		bitmap.Dispose();
		Array.Copy(imageData, headerSize, data, 8, pixelSize);
		dataRecord.__n99209c3c78d3b4da947c2b41(data);
		dataRecord.bmmr = true;
		bxuo.ectc(dataRecord);
		if (suspended)
		{
			this.bxun.__nedf0fe7752db2d497790ff7d().cime();
		}
		ParsedLevelSpec spec = new ParsedLevelSpec();
		spec.SetLevel(22);
		spec.SetRatio(this.imageIndex);
		spec.bmmr = true;
		bxuo.ectc(spec);
		this.imageIndex++;
	}

	private void ApplyStyle(ElementKind8 kind, float ratio, float offset)
	{
		ParsedLevelSpec spec = new ParsedLevelSpec();
		spec.SetLevel(fln.bnma(kind));
		spec.SetRatio(ratio);
		spec.SetOffset(offset);
		spec.bmmr = true;
		bxuo.ectc(spec);
	}

	/// <summary>
	/// Returns [level, ratio, angle]. The base spacing is the drawing-unit distance between cimr
	/// and cims divided by 100, 0.32 and 7, so a distance of 224 gives 224/100/0.32/7 = 1. Styles
	/// not listed keep level 0 with ratio and angle unset.
	/// </summary>
	private float[] GetHatchPattern(int style)
	{
		float[] pattern = new float[3];
		pattern[1] = -1f;
		pattern[2] = 361f;
		PointF start = this.bxun.__nedf0fe7752db2d497790ff7d().cimr();
		PointF end = this.bxun.__nedf0fe7752db2d497790ff7d().cims();
		float spacing = LayoutMath.ToDrawingUnits(LayoutMath.ComputeDistanceChain(start.X, end.X, start.Y, end.Y)) / 100f / 0.32f / 7f;
		switch (style)
		{
		case 0:
		case 32:
			pattern[0] = 3f;
			pattern[1] = spacing;
			break;
		case 25:
			pattern[0] = 3f;
			pattern[1] = spacing * 2f;
			pattern[2] = 0f;
			break;
		case 27:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.75f;
			pattern[2] = 0f;
			break;
		case 29:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.5f;
			pattern[2] = 0f;
			break;
		case 1:
		case 33:
			pattern[0] = 3f;
			pattern[1] = spacing;
			pattern[2] = 90f;
			break;
		case 24:
			pattern[0] = 3f;
			pattern[1] = spacing * 2f;
			pattern[2] = 90f;
			break;
		case 26:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.75f;
			pattern[2] = 90f;
			break;
		case 28:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.5f;
			pattern[2] = 90f;
			break;
		case 2:
		case 22:
		case 30:
			pattern[0] = 3f;
			pattern[1] = spacing;
			pattern[2] = 45f;
			break;
		case 18:
			pattern[0] = 3f;
			pattern[1] = spacing * 2f;
			pattern[2] = 45f;
			break;
		case 20:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.5f;
			pattern[2] = 45f;
			break;
		case 3:
		case 23:
		case 31:
			pattern[0] = 3f;
			pattern[1] = spacing;
			pattern[2] = 135f;
			break;
		case 19:
			pattern[0] = 3f;
			pattern[1] = spacing * 2f;
			pattern[2] = 135f;
			break;
		case 21:
			pattern[0] = 3f;
			pattern[1] = spacing * 0.5f;
			pattern[2] = 135f;
			break;
		case 4:
		case 43:
			pattern[0] = 4f;
			pattern[1] = spacing;
			break;
		case 5:
		case 44:
			pattern[0] = 4f;
			pattern[1] = spacing;
			pattern[2] = 45f;
			break;
		// Level-10 styles use fixed ratios from 5 to 90 that do not depend on the path distance.
		case 6:
			pattern[0] = 10f;
			pattern[1] = 5f;
			break;
		case 7:
			pattern[0] = 10f;
			pattern[1] = 10f;
			break;
		case 8:
			pattern[0] = 10f;
			pattern[1] = 20f;
			break;
		case 9:
			pattern[0] = 10f;
			pattern[1] = 25f;
			break;
		case 10:
			pattern[0] = 10f;
			pattern[1] = 30f;
			break;
		case 11:
			pattern[0] = 10f;
			pattern[1] = 40f;
			break;
		case 12:
			pattern[0] = 10f;
			pattern[1] = 50f;
			break;
		case 13:
			pattern[0] = 10f;
			pattern[1] = 60f;
			break;
		case 14:
			pattern[0] = 10f;
			pattern[1] = 70f;
			break;
		case 15:
			pattern[0] = 10f;
			pattern[1] = 75f;
			break;
		case 16:
			pattern[0] = 10f;
			pattern[1] = 80f;
			break;
		case 17:
			pattern[0] = 10f;
			pattern[1] = 90f;
			break;
		default:
			break;
		}
		return pattern;
	}

	/// <summary>
	/// Null source bytes make the MemoryStream constructor throw ArgumentNullException, which is
	/// turned into the lookup-message exception. Non-indexed formats are flipped. Any failure while
	/// cropping or quantizing is rethrown with the source's raw format in the message, and the
	/// source bitmap is disposed in every case.
	/// </summary>
	private byte[] PrepareImageData(ImageAsset image)
	{
		Bitmap bitmap = null;
		try
		{
			bitmap = (Bitmap)Image.FromStream(new MemoryStream(image.elsl()));
		}
		catch (ArgumentNullException)
		{
		}
		if (bitmap == null)
		{
			throw new Exception(StringTable5.Lookup(-844205587));
		}
		bool flip = false;
		if (!BitmapExporter.IsIndexedPixelFormat(bitmap.PixelFormat))
		{
			flip = true;
		}
		int[] bounds = this.GetCropBounds(image, bitmap.Width, bitmap.Height);
		try
		{
			using (Bitmap cropped = new Bitmap(Math.Abs(bounds[2] - bounds[0]), Math.Abs(bounds[3] - bounds[1]), PixelFormat.Format32bppRgb))
			{
				Graphics graphics = Graphics.FromImage(cropped);
				try
				{
					// Draws the source at (bounds[0], bounds[1]) inside the new bitmap, with
					// extents bounds[2]-bounds[0] by bounds[3]-bounds[1].
					graphics.DrawImage(bitmap, new RectangleF(new PointF(bounds[0], bounds[1]), new SizeF(bounds[2] - bounds[0], bounds[3] - bounds[1])));
				}
				finally
				{
					graphics.Dispose();
				}
				if (flip)
				{
					// Rotate180FlipX is the same as a vertical flip.
					cropped.RotateFlip(RotateFlipType.Rotate180FlipX);
				}
				MemoryStream memoryStream = new MemoryStream();
				cropped.Save(memoryStream, ImageFormat.Bmp);
				return this.QuantizeImage(memoryStream.ToArray());
			}
		}
		catch (Exception ex)
		{
			throw new Exception(StringTable5.Lookup(-844205644) + bitmap.RawFormat.ToString() + StringTable5.Lookup(-844205485), ex);
		}
		finally
		{
			bitmap.Dispose();
		}
	}

	[SecuritySafeCritical]
	private byte[] QuantizeImage(byte[] data)
	{
		Bitmap bitmap = new RasterCanvas(data).fvpl();
		// Quantizes to at most 255 colors and saves the result as BMP. ToArray still works after
		// Close on a MemoryStream.
		OctreeQuantizer quantizer = new OctreeQuantizer(255, 8);
		using (bitmap)
		using (Bitmap quantized = quantizer.ezot(bitmap))
		{
			MemoryStream memoryStream = new MemoryStream();
			quantized.Save(memoryStream, ImageFormat.Bmp);
			memoryStream.Close();
			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// Starts with the full image, or with elsq truncated to ints when it is non-empty. Then both
	/// extents are replaced by one power-of-two size taken from the smaller side. Example: 300x120
	/// gives smaller side 120, size 64, bounds {0,0,64,64}.
	/// </summary>
	private int[] GetCropBounds(ImageAsset image, int width, int height)
	{
		int[] bounds = new int[]
		{
			0,
			0,
			width,
			height
		};
		RectangleF area = image.elsq();
		if (!area.IsEmpty)
		{
			bounds[0] = (int)image.elsq().X;
			bounds[1] = (int)image.elsq().Y;
			bounds[2] = (int)image.elsq().Width;
			bounds[3] = (int)image.elsq().Height;
		}
		width = bounds[2];
		height = bounds[3];
		int smaller = (width <= height) ? width : height;
		int size = this.GetCropSize(smaller);
		bounds[2] = size;
		bounds[3] = size;
		return bounds;
	}

	/// <summary>
	/// Returns the largest power of two not above size for sizes from 2 to 63. Everything else maps
	/// to 64, including sizes below 2 such as 0 or 1, so 20 gives 16 and 1 gives 64.
	/// </summary>
	private int GetCropSize(int size)
	{
		if (size >= 2 && size < 4)
		{
			return 2;
		}
		if (size >= 4 && size < 8)
		{
			return 4;
		}
		if (size >= 8 && size < 16)
		{
			return 8;
		}
		if (size >= 16 && size < 32)
		{
			return 16;
		}
		if (size >= 32 && size < 64)
		{
			return 32;
		}
		return 64;
	}
}
