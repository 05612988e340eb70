/*
 * Turns an image element into a sequence of output records. The raw bytes are normalised to BMP
 * and decoded into a Bitmap, and ExportBitmapLayers then appends mode, position, palette, size and
 * pixel-row records to Output in a fixed order before closing the image through the context.
 * WritePosition converts page and image coordinates with rotation and scale applied, and
 * WritePixelRows walks the BMP pixel data backwards from the end of the byte array, one padded row
 * at a time. EnsureBmpFormat has to come first because the row walk reads the BMP byte layout
 * directly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed partial class BitmapExporter : RenderBase
{
	public void ExportBitmapLayers(ImageElement5 image, IPageInfo2 pageInfo)
	{
		// Both the normalised bytes and the Bitmap decoded from them are kept: the Bitmap supplies
		// width, height, pixel format and palette, while WritePixelRows reads the raw BMP bytes.
		byte[] bitmapBytes = EnsureBmpFormat(image.GetBytes());
		Bitmap src = (Bitmap)Image.FromStream(new System.IO.MemoryStream(bitmapBytes));
		PrepareImage(src);
		ModeSetting modeSetting = new ModeSetting();
		modeSetting.SetMode(1);
		modeSetting.Enabled = true;
		this.Output.Add(modeSetting);
		// Output is only appended to, so the order of calls here fixes the order of the records.
		WritePosition(image, pageInfo);
		PaletteIndexSetting paletteIndexSetting = new PaletteIndexSetting();
		paletteIndexSetting.SetValue(0);
		paletteIndexSetting.Enabled = true;
		this.Output.Add(paletteIndexSetting);
		ColorControlWord widthWord = new ColorControlWord();
		widthWord.SetColorIndex(src.Width);
		widthWord.Enabled = true;
		this.Output.Add(widthWord);
		ImageHeightSetting heightSetting = new ImageHeightSetting();
		heightSetting.SetValue(src.Height);
		heightSetting.Enabled = true;
		this.Output.Add(heightSetting);
		float conversionRatio = 0.32f;
		HorizontalOffsetSetting imageWidthSetting = new HorizontalOffsetSetting();
		// Display width is element width times 10 times the absolute horizontal scale times 0.32,
		// e.g. width 100 at scale -1.5 gives 100 * 10 * 1.5 * 0.32 = 480; Math.Abs keeps a
		// mirrored scale from producing a negative size.
		imageWidthSetting.SetValue(image.GetSize().Width * 10f * Math.Abs(pageInfo.GetScaleX()) * conversionRatio);
		imageWidthSetting.Enabled = true;
		this.Output.Add(imageWidthSetting);
		FloatEntry imageHeightEntry = new FloatEntry();
		imageHeightEntry.SetValue(image.GetSize().Height * 10f * Math.Abs(pageInfo.GetScaleY()) * conversionRatio);
		imageHeightEntry.Enabled = true;
		this.Output.Add(imageHeightEntry);
		WritePixelRows(bitmapBytes, src);
		FlagSetting flagSetting = new FlagSetting();
		this.Output.Add(flagSetting);
		// The Bitmap is disposed only after WritePixelRows, which still reads its height, pixel
		// format and palette.
		src.Dispose();
		FinishImage(image, pageInfo);
	}

	/// <summary>
	/// Returns the input array unchanged when it already decodes as BMP or in-memory BMP, and
	/// re-encodes any other decodable format as BMP. Only ArgumentNullException becomes the Invalid
	/// image data error; other exceptions from Image.FromStream propagate as thrown.
	/// </summary>
	public byte[] EnsureBmpFormat(byte[] rawBytes)
	{
		Bitmap bmpImg = null;
		try
		{
			Bitmap image = (Bitmap)Image.FromStream(new System.IO.MemoryStream(rawBytes));
			bmpImg = image;
		}
		catch (ArgumentNullException)
		{
			bmpImg = null;
		}

		if (bmpImg == null)
		{
			throw new System.Exception("Invalid image data");
		}
		else if (!bmpImg.RawFormat.Equals(ImageFormat.MemoryBmp) && !bmpImg.RawFormat.Equals(ImageFormat.Bmp))
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			try
			{
				// An IOException during re-encoding is wrapped, with the source format named in
				// the message.
				bmpImg.Save(memoryStream, ImageFormat.Bmp);
			}
			catch (System.IO.IOException exc)
			{
				throw new System.Exception("Notsupported ImageFormat: " + bmpImg.RawFormat.ToString() + ", Can not transform it to bitmap image", exc);
			}
			bmpImg.Dispose();
			return memoryStream.ToArray();
		}

		bmpImg.Dispose();
		return rawBytes;
	}

	/// <summary>
	/// Draws the image onto a new 8-bit indexed bitmap of the same size and returns it encoded as
	/// BMP; any failure while drawing or saving is rethrown wrapped with the source format.
	/// </summary>
	public byte[] ToIndexedBitmap(Bitmap image)
	{
		try
		{
			using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format8bppIndexed))
			{
				using (Graphics graphic = Graphics.FromImage(bitmap))
				{
					Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
					graphic.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Point);
				}
				System.IO.MemoryStream mstream = new System.IO.MemoryStream();
				bitmap.Save(mstream, ImageFormat.Bmp);
				return mstream.ToArray();
			}
		}
		catch (Exception exc)
		{
			throw new System.Exception("Notsupported ImageFormat: " + image.RawFormat.ToString() + ", Can not transform it to bitmap image", exc);
		}
	}

	/// <summary>
	/// True only for the 1, 4 and 8 bits per pixel indexed formats; every other format, including
	/// 16-bit and higher, gives false.
	/// </summary>
	public static bool IsIndexedPixelFormat(PixelFormat format)
	{
		if (format == PixelFormat.Format1bppIndexed)
		{
			return true;
		}
		else if (format == PixelFormat.Format4bppIndexed)
		{
			return true;
		}
		else if (format == PixelFormat.Format8bppIndexed)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Emits one record per palette colour, numbered from 0 in palette order; the &amp; 0xFF mask
	/// keeps each channel in 0 to 255.
	/// </summary>
	public void WritePalette(ColorPalette palette)
	{
		int index = 0;
		foreach (Color color in palette.Entries)
		{
			PaletteEntry3 paletteEntry = new PaletteEntry3();
			paletteEntry.SetRed(color.R & 0xFF);
			paletteEntry.SetGreen(color.G & 0xFF);
			paletteEntry.SetBlue(color.B & 0xFF);
			paletteEntry.SetIndex(index);
			paletteEntry.Enabled = true;
			this.Output.Add(paletteEntry);
			index++;
		}
	}

	private void WritePixelRows(byte[] bitmapStreamBytes, Bitmap bitmap)
	{
		int rowLength, remainder;
		NumericCharacterReference firstRowEntry, rowEntry;
		bool needOption = true;

		// Palette records are written only for indexed formats, and then come before the header
		// record; needOption is cleared in that case and is passed to every row read.
		if (IsIndexedPixelFormat(bitmap.PixelFormat))
		{
			ColorPalette palette = bitmap.Palette;
			WritePalette(palette);
			needOption = false;
		}

		ImageHeaderWriter headerWriter = new ImageHeaderWriter();
		headerWriter.SetValue(3);
		headerWriter.Enabled = true;
		this.Output.Add(headerWriter);

		ColorTableWriter2 colorTableWriter = new ColorTableWriter2();
		colorTableWriter.SetValue(0);
		colorTableWriter.Enabled = true;
		this.Output.Add(colorTableWriter);

		BmpDecoder decoder = new BmpDecoder(new StreamReaderAdapter(new System.IO.MemoryStream(bitmapStreamBytes)));
		int bitsPerPixel = decoder.GetBitsPerPixel();
		// Unpadded row size in whole bytes, rounded up: width 10 at 24 bits per pixel gives (240 +
		// 7) / 8 = 30.
		rowLength = (decoder.GetWidth() * bitsPerPixel + 7) / 8;

		int boundary = 4;
		remainder = 0;
		// BMP rows are padded to a multiple of 4 bytes; for 30 bytes the remainder is 4 - 2 = 2,
		// so one stride is rowLength + remainder = 32.
		if (rowLength % boundary > 0)
		{
			remainder = boundary - rowLength % boundary;
		}

		// The walk starts at the last stride in the array, so the pixel data must end the byte
		// array; in a bottom-up BMP this is the top image row. The last argument is bytes per
		// pixel, e.g. 3 for 24 bits and 0 for formats below 8 bits.
		byte[] firstRow = RowReader.ReadFirstRow(bitmapStreamBytes, bitmapStreamBytes.Length - (rowLength + remainder), rowLength, needOption, bitsPerPixel / 8);

		firstRowEntry = new NumericCharacterReference();
		firstRowEntry.SetCodePoint(rowLength);
		firstRowEntry.SetData(firstRow);
		firstRowEntry.Enabled = true;
		this.Output.Add(firstRowEntry);

		ColorTableWriter2 rowTableWriter = new ColorTableWriter2();
		rowTableWriter.SetValue(3);
		rowTableWriter.Enabled = true;
		this.Output.Add(rowTableWriter);

		// The second row sits one stride before the first, and each pass of the loop moves one
		// more stride toward the start of the array.
		int offset = (bitmapStreamBytes.Length) - 2 * (rowLength + remainder);
		byte[] needReplaceBackByte;
		// The reader is seeded with the first row, and the loop starts at 1 because that row is
		// already written; an image one row high writes no further row records.
		RowReader rowReader = new RowReader(rowLength, firstRow);
		for (int k = 1; k < bitmap.Height; k++)
		{
			needReplaceBackByte = rowReader.ReadNextRow(bitmapStreamBytes, offset, needOption, bitsPerPixel / 8);
			offset -= rowLength + remainder;
			rowEntry = new NumericCharacterReference();
			// Later row records take their length from the returned array rather than from
			// rowLength.
			rowEntry.SetCodePoint(needReplaceBackByte.Length);
			rowEntry.SetData(needReplaceBackByte);
			rowEntry.Enabled = true;
			this.Output.Add(rowEntry);
		}
	}

	/// <summary>
	/// Appends a rotation record, then the horizontal and vertical position records for the image.
	/// </summary>
	private void WritePosition(ImageElement5 image, IPageInfo2 pageInfo)
	{
		float xOrg = pageInfo.GetX();
		float yOrg = pageInfo.GetY();
		int rotation = (int)pageInfo.GetRotation();
		float conversionRatio = 0.32f;

		float conversionRatioY = 0.32f;

		// 90 and 270 are swapped and 0 and 180 pass through. Any angle that is not a multiple of
		// 90 becomes its integer quotient, e.g. 45 becomes 0 and 135 becomes 1, which matches none
		// of the rotation branches below.
		if (rotation == 90) {
			rotation = 270;
		} else if (rotation == 270) {
			rotation = 90;
		} else if (rotation % 90 != 0) {
			rotation /= 90;
		}

		// The page origin is scaled by 0.32 before the scale factors are folded in, so GetScaleX
		// and GetScaleY do not affect it.
		xOrg *= conversionRatio;
		yOrg *= conversionRatioY;

		PageNumberSpec rotationSpec = new PageNumberSpec();
		rotationSpec.SetNumber(rotation);
		rotationSpec.Enabled = true;
		this.Output.Add(rotationSpec);

		conversionRatio *= pageInfo.GetScaleX();
		conversionRatioY *= pageInfo.GetScaleY();

		// A page rotation of 90 flips the vertical factor and one of 270 flips the horizontal
		// factor, so image offsets run the other way along that axis.
		if (pageInfo.GetPageRotation() == 90f)
		{
			conversionRatioY = -conversionRatioY;
		}
		else if (pageInfo.GetPageRotation() == 270f)
		{
			conversionRatio = -conversionRatio;
		}

		// Element location times the signed factor times 10, e.g. X = 50 at scale 1 gives 50 *
		// 0.32 * 10 = 160.
		float localXpt = image.GetLocation().X * conversionRatio * 10f;
		float localYpt = image.GetLocation().Y * conversionRatioY * 10f;

		float xCoordinate = this.Context.GetCurrentPage().GetLayout().GetBounds().GetLeft();
		float pageWidth = this.Context.GetCurrentPage().GetLayout().GetBounds().GetRight() - xCoordinate;
		float yCoordinate = this.Context.GetOrigin().Y;
		float top = this.Context.GetCurrentPage().GetLayout().GetBounds().GetTop();
		PointF layoutOffset = this.Context.GetCurrentPage().GetLayout().GetOffset();
		float bottomEdge = top - layoutOffset.Y + this.Context.GetCurrentPage().GetLayout().GetBounds().GetBottom();
		float pageHeight = this.Context.GetCurrentPage().GetLayout().GetBounds().GetTop();

		// Default case: the local offset plus the origin's distance from the layout's left edge
		// and from the context origin, each times 10.
		float columnBoxPosHorizontal = localXpt + (xOrg - xCoordinate) * 10f;
		float columnBoxPosVertical = localYpt + (yOrg - yCoordinate) * 10f;

		// These branches test the swapped value, so the 90 branch runs for an input rotation of
		// 270 and the 270 branch for an input of 90; the top of the layout bounds serves as page
		// height.
		if (rotation == 90)
		{
			columnBoxPosHorizontal = (pageHeight - yOrg) * 10f - localXpt;
			columnBoxPosVertical = xOrg * 10f + localYpt;
		}
		else if (rotation == 180)
		{
			columnBoxPosHorizontal = (pageWidth - xOrg) * 10f - localXpt;
			columnBoxPosVertical = (bottomEdge - yOrg) * 10f - localYpt;
		}
		else if (rotation == 270)
		{
			columnBoxPosHorizontal = yOrg * 10f - localXpt;
			columnBoxPosVertical = (pageWidth - xOrg) * 10f - localYpt;
		}

		LevelSetting2 rb1 = new LevelSetting2();
		rb1.SetLevel(columnBoxPosHorizontal);
		rb1.SetIsSet(true);
		rb1.Enabled = true;
		this.Output.Add(rb1);

		VerticalPositionSetting rb2 = new VerticalPositionSetting();
		rb2.SetValue(columnBoxPosVertical);
		rb2.SetIsSet(true);
		rb2.Enabled = true;
		this.Output.Add(rb2);
	}

	/// <summary>
	/// Only tells the context that the image is complete; the element and page info are not read.
	/// </summary>
	private void FinishImage(ImageElement5 image, IPageInfo2 pageInfo)
	{
		this.Context.CompleteImage();
	}

	/// <summary>
	/// Reads src.bmp from the working directory, prints its format, resolution, size and
	/// pixel-format properties to the console, and saves it as new_from_index.bmp.
	/// </summary>
	public static void DumpBitmapInfo(string[] args)
	{
		System.IO.FileStream fs = new System.IO.FileStream("src.bmp", System.IO.FileMode.Open, System.IO.FileAccess.Read);
		Bitmap bmp = (Bitmap)Image.FromStream(fs);
		ColorPalette cp = bmp.Palette;
		if (cp != null)
		{
			System.Console.Out.WriteLine("ColorPalette: " + cp.Flags);
		}
		System.Console.Out.WriteLine("Pixelformat: " + bmp.PixelFormat);
		System.Console.Out.WriteLine("Flags: " + bmp.Flags);
		System.Console.Out.WriteLine("HorizontalResolution: " + bmp.HorizontalResolution);
		System.Console.Out.WriteLine("VerticalResolution: " + bmp.VerticalResolution);
		System.Console.Out.WriteLine("Width: " + bmp.Width);
		System.Console.Out.WriteLine("hight: " + bmp.Height);
		System.Console.Out.WriteLine("PixelFormatSize: " + Image.GetPixelFormatSize(bmp.PixelFormat));
		System.Console.Out.WriteLine("IsIndexed: " + BitmapExporter.IsIndexedPixelFormat(bmp.PixelFormat));
		System.Console.Out.WriteLine("IsAlpha: " + Image.IsAlphaPixelFormat(bmp.PixelFormat));
		System.Console.Out.WriteLine("IsCanonic: " + Image.IsCanonicalPixelFormat(bmp.PixelFormat));
		System.Console.Out.WriteLine("IsExtended: " + Image.IsExtendedPixelFormat(bmp.PixelFormat));
		System.Console.Out.WriteLine("RawFormat: " + bmp.RawFormat.ToString());
		System.Console.Out.WriteLine("PhysicalDimension Width:" + bmp.PhysicalDimension.Width);
		System.Console.Out.WriteLine("PhysicalDimension Height:" + bmp.PhysicalDimension.Height);
		bmp.Save("new_from_index.bmp", ImageFormat.Bmp);
		bmp.Dispose();
		fs.Dispose();
	}
}
