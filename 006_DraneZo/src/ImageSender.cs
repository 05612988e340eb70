/*
 * Turns a paint source into resource records appended to the page content. A solid brush updates
 * the cached color and fill kind. A hatch fill becomes a slot record with index, scale and angle,
 * plus its background color. An image fill is cropped into a square tile, redrawn, quantized to
 * BMP and written as a block with an 8-byte header. The last color and a running image counter
 * persist across calls, so a repeated solid color emits no new color record.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security;

internal sealed class ImageSender : ContextBase2
{
	/// <summary>
	/// Each solid brush's source kind is compared against this value, and a difference emits a
	/// solid fill record.
	/// </summary>
	private int sourceKind;

	private ColorValue9 color;

	/// <summary>
	/// Counts the image fills written. Each image's number token and closing slot record use the
	/// value before it is incremented.
	/// </summary>
	private int imageCount;

	public ImageSender(IPageContent content)
		: base(content)
	{
		sourceKind = 0;
		color = ColorValue9.Black;
		imageCount = 0;
	}

	public void Dispatch(ScaledSource source, bool track)
	{
		// Sources that are none of the three handled types are ignored.
		SolidFillBrush solidFillBrush = source as SolidFillBrush;
		if (solidFillBrush != null)
		{
			// A color is emitted only when it differs from the last one applied, which starts as
			// black.
			if (!solidFillBrush.GetSource3().Equals(color))
			{
				ApplyColor(solidFillBrush.GetSource3(), track);
			}
			if ((int)solidFillBrush.GetSource() != sourceKind)
			{
				ApplyFill(FillKind2.Solid, 0f, 0f);
			}
			return;
		}
		HatchFill hatchFill = source as HatchFill;
		if (hatchFill != null)
		{
			ApplyHatch(hatchFill);
			return;
		}
		ImageFill2 imageFill = source as ImageFill2;
		if (imageFill != null)
		{
			ApplyImage(imageFill);
		}
	}

	public void OnPausedChanged(bool paused)
	{
	}

	private void ApplyColor(ColorValue9 value, bool track)
	{
		// The cache is updated before either call, so both Track and Record paths keep it current.
		color = value;
		if (track)
		{
			context.GetActions().Track(value, true);
		}
		else
		{
			context.GetActions().Record(value);
		}
	}

	private void ApplyHatch(HatchFill hatch)
	{
		float[] array = GetHatchParameters((int)hatch.GetStyle());
		context.GetForms().SetPenWidth(context.GetForms().ToDeviceUnits(0.05f));
		SlotData slotData = new SlotData();
		slotData.SetSlotIndex((int)array[0]);
		// A scale of -1 (the default) or 0 leaves the scale unset. 361 marks "no angle", so an
		// angle of 0 is still written.
		if (array[1] > 0f)
		{
			slotData.SetSlotScale(array[1]);
		}
		if (array[2] != 361f)
		{
			slotData.SetSlotAngle(array[2]);
		}
		slotData.IsEnabled = true;
		resources.Append(slotData);
		// The background color is always tracked, even when it equals the cached color.
		ApplyColor(hatch.GetBackground(), true);
	}

	private void ApplyImage(ImageFill2 image)
	{
		bool flag = context.GetContentStream().HasClip();
		// The clip is suspended while the image bytes are written and resumed afterwards only if
		// it was active.
		if (flag)
		{
			context.GetContentStream().SuspendClip();
		}
		byte[] array = PrepareImage(image);
		Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream(array));
		int num = Image.GetPixelFormatSize(bitmap.PixelFormat);
		// Depths 2 through 7 are raised to 8. A 1-bit image keeps depth 1 and skips the bitmap and
		// palette writes.
		if (num > 1 && num < 8)
		{
			num = 8;
		}
		// The copy starts at offset 54 plus four bytes per palette entry, and num3 is the byte
		// count from there to the end of the BMP data.
		int num2 = 54;
		if (num != 1)
		{
			context.GetFonts().WriteBitmap(bitmap);
			context.GetFonts().WritePalette(bitmap.Palette);
		}
		num2 += bitmap.Palette.Entries.Length * 4;
		int num3 = array.Length - num2;
		// A zero-numbered item precedes the image only when its scale exceeds 0.1.
		if (image.GetScale() > 0.1f)
		{
			NumberedItem numberedItem = new NumberedItem();
			numberedItem.SetNumber(0);
			numberedItem.IsEnabled = true;
			resources.Append(numberedItem);
		}
		NumberToken numberToken = new NumberToken();
		numberToken.SetNumber(imageCount);
		numberToken.IsEnabled = true;
		resources.Append(numberToken);
		IndexOperand2 indexOperand = new IndexOperand2();
		// The block is an 8-byte header followed by the pixel bytes. Byte 0 is 0 for 1-bit images
		// and 1 otherwise, byte 2 is the bit depth, and bytes 4–5 and 6–7 hold height and width
		// high byte first. BinaryWriter writes little-endian, so the bytes are swapped; a height
		// of 64 becomes 0x00, 0x40.
		int num4 = 8 + num3;
		indexOperand.SetIndex(num4);
		byte[] array2 = new byte[num4];
		array2[0] = 1;
		if (num == 1)
		{
			array2[0] = 0;
		}
		array2[1] = 0;
		array2[2] = (byte)num;
		array2[3] = 0;
		byte[] array3 = new byte[2];
		new BinaryWriter(new MemoryStream(array3)).Write((short)bitmap.Height);
		array2[4] = array3[1];
		array2[5] = array3[0];
		new BinaryWriter(new MemoryStream(array3)).Write((short)bitmap.Width);
		array2[6] = array3[1];
		array2[7] = array3[0];
		Array.Copy(array, num2, array2, 8, num3);
		indexOperand.SetBytes(array2);
		indexOperand.IsEnabled = true;
		resources.Append(indexOperand);
		if (flag)
		{
			context.GetContentStream().ResumeClip();
		}
		// The closing slot record carries the current image counter as its scale.
		SlotData slotData = new SlotData();
		slotData.SetSlotIndex(22);
		slotData.SetSlotScale(imageCount);
		slotData.IsEnabled = true;
		resources.Append(slotData);
		imageCount++;
	}

	private void ApplyFill(FillKind2 kind, float scale, float angle)
	{
		SlotData slotData = new SlotData();
		// The slot index is looked up from GlyphWidthTable for the given fill kind.
		slotData.SetSlotIndex(GlyphWidthTable.GetGlyphWidth(kind));
		slotData.SetSlotScale(scale);
		slotData.SetSlotAngle(angle);
		slotData.IsEnabled = true;
		resources.Append(slotData);
	}

	private float[] GetHatchParameters(int style)
	{
		float[] array = new float[3] { 0f, -1f, 361f };
		PointF start = context.GetContentStream().GetStartPoint();
		PointF end = context.GetContentStream().GetEndPoint();
		// The base spacing comes from the distance between the content stream's start and end
		// points, scaled and then divided by fixed constants. Styles use this spacing or a
		// multiple of it: 2×, 0.75× or 0.5×.
		float num = PageGeometry.ScaleByInverseFourteen(PageGeometry.ComputeDistanceAlongLine(start.X, end.X, start.Y, end.Y)) / 100f / 0.32f / 7f;
		// Styles 6–17 use slot 10 with fixed scales from 5 to 90 and no angle. Styles 34–42 and
		// unlisted styles keep the defaults: slot 0, no scale and no angle.
		switch (style)
		{
		case 0:
		case 32:
			array[0] = 3f;
			array[1] = num;
			break;
		case 25:
			array[0] = 3f;
			array[1] = num * 2f;
			array[2] = 0f;
			break;
		case 27:
			array[0] = 3f;
			array[1] = num * 0.75f;
			array[2] = 0f;
			break;
		case 29:
			array[0] = 3f;
			array[1] = num * 0.5f;
			array[2] = 0f;
			break;
		case 1:
		case 33:
			array[0] = 3f;
			array[1] = num;
			array[2] = 90f;
			break;
		case 24:
			array[0] = 3f;
			array[1] = num * 2f;
			array[2] = 90f;
			break;
		case 26:
			array[0] = 3f;
			array[1] = num * 0.75f;
			array[2] = 90f;
			break;
		case 28:
			array[0] = 3f;
			array[1] = num * 0.5f;
			array[2] = 90f;
			break;
		case 2:
		case 22:
		case 30:
			array[0] = 3f;
			array[1] = num;
			array[2] = 45f;
			break;
		case 18:
			array[0] = 3f;
			array[1] = num * 2f;
			array[2] = 45f;
			break;
		case 20:
			array[0] = 3f;
			array[1] = num * 0.5f;
			array[2] = 45f;
			break;
		case 3:
		case 23:
		case 31:
			array[0] = 3f;
			array[1] = num;
			array[2] = 135f;
			break;
		case 19:
			array[0] = 3f;
			array[1] = num * 2f;
			array[2] = 135f;
			break;
		case 21:
			array[0] = 3f;
			array[1] = num * 0.5f;
			array[2] = 135f;
			break;
		case 4:
		case 43:
			array[0] = 4f;
			array[1] = num;
			break;
		case 5:
		case 44:
			array[0] = 4f;
			array[1] = num;
			array[2] = 45f;
			break;
		case 6:
			array[0] = 10f;
			array[1] = 5f;
			break;
		case 7:
			array[0] = 10f;
			array[1] = 10f;
			break;
		case 8:
			array[0] = 10f;
			array[1] = 20f;
			break;
		case 9:
			array[0] = 10f;
			array[1] = 25f;
			break;
		case 10:
			array[0] = 10f;
			array[1] = 30f;
			break;
		case 11:
			array[0] = 10f;
			array[1] = 40f;
			break;
		case 12:
			array[0] = 10f;
			array[1] = 50f;
			break;
		case 13:
			array[0] = 10f;
			array[1] = 60f;
			break;
		case 14:
			array[0] = 10f;
			array[1] = 70f;
			break;
		case 15:
			array[0] = 10f;
			array[1] = 75f;
			break;
		case 16:
			array[0] = 10f;
			array[1] = 80f;
			break;
		case 17:
			array[0] = 10f;
			array[1] = 90f;
			break;
		case 34:
		case 35:
		case 36:
		case 37:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
			break;
		}
		return array;
	}

	private byte[] PrepareImage(ImageFill2 image)
	{
		Bitmap bitmap = null;
		try
		{
			// An ArgumentNullException during decoding is swallowed, and the null check below
			// turns it into a thrown exception.
			bitmap = (Bitmap)Image.FromStream(new MemoryStream(image.EncodeImage()));
		}
		catch (ArgumentNullException)
		{
		}
		if (bitmap == null)
		{
			throw new Exception(StringDecoder2.GetString(1581244011));
		}
		bool flag = false;
		// Only non-indexed source formats are flipped vertically after the redraw.
		if (!BitmapExporter.IsIndexedPixelFormat(bitmap.PixelFormat))
		{
			flag = true;
		}
		int[] array = GetImageRegion(image, bitmap.Width, bitmap.Height);
		try
		{
			using Bitmap bitmap2 = new Bitmap(Math.Abs(array[2] - array[0]), Math.Abs(array[3] - array[1]), PixelFormat.Format32bppRgb);
			using Graphics graphics = Graphics.FromImage(bitmap2);
			// The region's start corner is the draw origin, and the difference between its corners
			// is the drawn size, on a 32 bpp canvas.
			graphics.DrawImage(bitmap, new RectangleF(new PointF(array[0], array[1]), new SizeF(array[2] - array[0], array[3] - array[1])));
			graphics.Dispose();
			if (flag)
			{
				bitmap2.RotateFlip(RotateFlipType.RotateNoneFlipY);
			}
			MemoryStream memoryStream = new MemoryStream();
			bitmap2.Save(memoryStream, ImageFormat.Bmp);
			return Quantize(memoryStream.ToArray());
		}
		catch (Exception ex)
		{
			// Any failure is rethrown wrapped, with the source image's raw format in the message.
			// The finally block disposes the source bitmap on every path.
			throw new Exception(StringDecoder2.GetString(1581243938) + bitmap.RawFormat.ToString() + StringDecoder2.GetString(1581244125), ex);
		}
		finally
		{
			bitmap.Dispose();
		}
	}

	[SecuritySafeCritical]
	private byte[] Quantize(byte[] data)
	{
		Bitmap source = new ManagedImage(data).GetBitmap();
		ColorQuantizer quantizer = new ColorQuantizer(255, 8);
		using Bitmap bitmap = quantizer.Quantize(source);
		MemoryStream memoryStream = new MemoryStream();
		// The quantized result is re-encoded as BMP bytes, which ApplyImage then decodes again.
		bitmap.Save(memoryStream, ImageFormat.Bmp);
		memoryStream.Close();
		return memoryStream.ToArray();
	}

	private int[] GetImageRegion(ImageFill2 image, int width, int height)
	{
		// Without bounds the whole image is used. Otherwise X and Y become the start corner and
		// Width and Height the extent. The smaller extent is snapped to a tile size that replaces
		// both, making the tile square. Example: bounds 0,0,20,50 give a minimum of 20, a tile of
		// 16, and the region {0,0,16,16}.
		int[] array = new int[4] { 0, 0, width, height };
		RectangleF rectangleF = image.GetBounds();
		if (!rectangleF.IsEmpty)
		{
			array[0] = (int)rectangleF.X;
			array[1] = (int)rectangleF.Y;
			array[2] = (int)rectangleF.Width;
			array[3] = (int)rectangleF.Height;
		}
		width = array[2];
		height = array[3];
		int num = ((width <= height) ? width : height);
		int size = GetTileSize(num);
		array[2] = size;
		array[3] = size;
		return array;
	}

	private int GetTileSize(int size)
	{
		// Powers of two from 2 to 16 round the size down. 32 or more yields 64, and so does
		// anything below 2.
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
		if (size >= 32)
		{
			return 64;
		}
		return 64;
	}
}
