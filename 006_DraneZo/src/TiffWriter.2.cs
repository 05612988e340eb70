/*
 * Collects bitmaps as pages of one multi-page TIFF on a caller's stream, by a path chosen on each
 * call from PdfUtilities.IsModeActive. On that path each page is encoded by a GDI+ codec into
 * memory, reloaded through SelneNo, and its ARGB pixels are copied into a TiffImage: the first
 * page creates it, later pages append frames, and Flush saves it. Otherwise GDI+ writes directly:
 * the first page is saved with a multi-frame flag, later pages are appended through it with
 * SaveAdd, and Flush writes the closing flag. Every page first gets margins, orientation and, per
 * the settings, an indexed 1, 4 or 8 bpp conversion. Call AddPage per page, then Flush, then
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;
using SelneNo.Sources;
using AsposeImage = SelneNo.Image;
using RasterImage = SelneNo.RasterImage;
using RectangleF = System.Drawing.RectangleF;

/// <summary>
/// Writes pages into a multi-page TIFF image, converting them to indexed pixel formats.
/// </summary>
internal sealed class TiffWriter : DraneZo.IIndexBitmapConverter, IDisposable
{
	private readonly ConversionSettings settings;
    private readonly int horizontalResolution;
    private readonly int verticalResolution;
    private readonly EncoderParameters encoderParameters;
    private readonly ImageCodecInfo codecInfo;
	/// <summary>
	/// Null until the first page on the SelneNo path; while null, AddPage creates the image instead
	/// of adding a frame.
	/// </summary>
	private TiffImage tiffImage;
	private TiffOptions tiffOptions;
    /// <summary>
    /// GDI+ path only: later pages and the final flush are saved through this first page, so it
    /// lives until Dispose.
    /// </summary>
    private Bitmap firstPage;
    private readonly Stream stream;
    private DraneZo.IIndexBitmapConverter converter;
    /// <summary>
    /// Maps a 24-bit color key to an 8 bpp palette index and is presized for 2^20 entries; it is
    /// never cleared, so indexes found on one page are reused for later pages.
    /// </summary>
    private Dictionary<int, byte> colorIndexCache = new Dictionary<int, byte>((int)System.Math.Pow(2, 20));
    
    public TiffWriter(Stream str, ConversionSettings parameters, int horzResolution, int vertResolution, DraneZo.IIndexBitmapConverter bitmapConverter)
    {
        if (str == null)
            throw new ArgumentNullException(StringTable5.Lookup(-844354489));
        if (!str.CanWrite)
            throw new IOException(StringTable5.Lookup(-844354484));
        if (parameters == null)
            throw new ArgumentNullException(StringTable5.Lookup(-844354451));
        settings = parameters;
        horizontalResolution = horzResolution;
        verticalResolution = vertResolution;
        if (bitmapConverter != null)
        {
            converter = bitmapConverter;
        }
        else
        {
            converter = this;
        }
        
        // Only this branch sets tiffOptions, so the mode must stay the same for the writer's
        // lifetime.
        if (IsServerSide())
        {
			TiffCompressions compression = TiffCompressions.None;
			switch (parameters.GetColorMode())
			{
				case ColorModeKind.RLE_4:
					compression = TiffCompressions.CcittRle;
					break;
				case ColorModeKind.CCITT_4:
					compression = TiffCompressions.CcittFax4;
					break;
				case ColorModeKind.CCITT_3:
					compression = TiffCompressions.CcittFax3;
					break;
				case ColorModeKind.LZW:
					compression = TiffCompressions.Lzw;
					break;
				case ColorModeKind.NONE:
					compression = TiffCompressions.None;
					break;
			}

			TiffExpectedFormat tiffFormat;
			var pixelFormat = parameters.GetFormat();
			// 1 bpp gives a black-and-white format, LZW or uncompressed; other depths map the
			// CCITT compressions to their own formats and fall back to TiffLzwRgb, while
			// Compression is still set explicitly.
			if (pixelFormat == BitDepth.Format1bppIndexed)
				tiffFormat = compression == TiffCompressions.Lzw ? TiffExpectedFormat.TiffLzwBw : TiffExpectedFormat.TiffNoCompressionBw;
			else
				tiffFormat = GetExpectedFormat(compression, TiffExpectedFormat.TiffLzwRgb);

			tiffOptions = new TiffOptions(tiffFormat) {Compression = compression, Source = new StreamSource(str, false)};
			codecInfo = MathHelper.GetCodecInfo(StringTable5.Lookup(-844738684));
            
        }
        else
        {
            codecInfo = MathHelper.GetCodecInfo(StringTable5.Lookup(-844738637));
        }
        stream = str;
        // Param[0] starts as MultiFrame and is replaced by AddPage and Flush on the GDI+ path;
        // Param[1] passes the color mode's numeric value as the compression.
        encoderParameters = new EncoderParameters(3);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.Compression, (int)parameters.GetColorMode());
        encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
        encoderParameters.Param[2] = new EncoderParameter(Encoder.ColorDepth, parameters.GetBitsPerPixel());
    }
    
    private static TiffExpectedFormat GetExpectedFormat(TiffCompressions compression, TiffExpectedFormat tiffFormat)
    {
        if (compression == TiffCompressions.CcittFax4)
            return TiffExpectedFormat.TiffCcittFax4;

        if (compression == TiffCompressions.CcittFax3)
            return TiffExpectedFormat.TiffCcittFax3;

        if (compression == TiffCompressions.CcittRle)
            return TiffExpectedFormat.TiffCcitRle;

        return tiffFormat;
    }



    public void AddPage(Bitmap bmp)
    {
        // PrepareBitmap may return the caller's bitmap itself; each branch disposes the result
        // only when it is a new one.
        Bitmap result = PrepareBitmap(bmp, horizontalResolution, verticalResolution);

        if (IsServerSide())
        {
            if (tiffImage == null)
            {
                CreateImage(result);
                if (!ReferenceEquals(result, bmp))
                    result.Dispose();
            }
            else
            {
                AddFrame(result);
                if (!ReferenceEquals(result, bmp))
                    result.Dispose();
            }
        }
        else
        {
            if (firstPage == null)
            {
                firstPage = result;
                firstPage.Save(stream, codecInfo, encoderParameters);
                // Later appends need FrameDimensionPage; the first save's MultiFrame flag is what
                // lets them join the same file.
                encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
            }
            else
            {
                firstPage.SaveAdd(result, encoderParameters);
                if (!ReferenceEquals(result, bmp)) result.Dispose();
            }
        }
    }
    



    /// <summary>
    /// Does nothing before the first page; Dispose does not flush, so call this first.
    /// </summary>
    public void Flush()
    {
        if (IsServerSide())
        {
            if (tiffImage == null) { }
            else
                tiffImage.Save();
        }
        else
        {
            if (firstPage == null) { }
            else
            {
				// This overwrites Param[0], so it must be the last save through these parameters.
				encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
                firstPage.SaveAdd(encoderParameters);
            }
        }            
    }



    private void CreateImage(Bitmap bmp)
    {
        using (MemoryStream buf = new MemoryStream())
        {
			// The page is encoded through the GDI+ codec and reloaded, so SelneNo receives
			// the pixels after GDI+ encoding. The image takes the first page's size.
			bmp.Save(buf, codecInfo, encoderParameters);
			// The as-cast yields null for any other image type; then nothing is copied and
			// tiffImage stays null, so the next page calls CreateImage again.
			tiffImage = AsposeImage.Create(tiffOptions, bmp.Width, bmp.Height) as TiffImage;
			var ti = tiffImage;
			TraceReporter.SendSimpleRecord(ti);

            if (ti == null) { }
            else
            {
                var image0 = ti.Frames[0];
                
                // Save leaves the position at the end, and Load must read from the start.
                buf.Seek(0, SeekOrigin.Begin);
                using (AsposeImage cache = AsposeImage.Load(buf))
                {
					TraceReporter.SendSimpleRecord(cache);
					image0.HorizontalResolution = bmp.HorizontalResolution;
					image0.VerticalResolution = bmp.VerticalResolution;
					image0.SaveArgb32Pixels(image0.Bounds, ((RasterImage)cache).LoadArgb32Pixels(cache.Bounds));
				}
            }
        }
    }



    private void AddFrame(Bitmap bmp)
    {
        using (MemoryStream buf = new MemoryStream())
        {
            bmp.Save(buf, codecInfo, encoderParameters);
            buf.Seek(0, SeekOrigin.Begin);
            var image = AsposeImage.Load(buf);
            try
            {
				TraceReporter.SendSimpleRecord(image);
				// Each frame takes its own page's size, which may differ from the first page's.
				var frame = new TiffFrame(tiffOptions, bmp.Width, bmp.Height);
                frame.HorizontalResolution = bmp.HorizontalResolution;
                frame.VerticalResolution = bmp.VerticalResolution;

                frame.SaveArgb32Pixels(frame.Bounds, ((RasterImage)image).LoadArgb32Pixels(image.Bounds));

                tiffImage.AddFrame(frame);
            }
            finally 
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }
    }



    /// <summary>
    /// The order is margins, then orientation, then color conversion. With zero margins the
    /// rotation acts on the caller's bitmap itself, and so does SetResolution when no conversion
    /// returns a new one.
    /// </summary>
    private Bitmap PrepareBitmap(Bitmap bmp, int horz, int vert)
    {
        Bitmap source = bmp;
        bmp = ApplyMargins(bmp, settings.GetRegion(), horz, vert);
        bmp = ApplyOrientation(bmp, settings.GetEncoderSettings());
        Bitmap margined = bmp;

        // CCITT modes force 1 bpp whatever the configured format; otherwise the BitDepth value is
        // cast straight to PixelFormat.
        if (settings.GetColorMode() == ColorModeKind.CCITT_4 || settings.GetColorMode() == ColorModeKind.CCITT_3 || settings.GetFormat() == BitDepth.Format1bppIndexed)
        {
            bmp = converter.Get1BppImage(bmp);
				
        }
        else if (settings.GetFormat() != BitDepth.DontCare && settings.GetFormat() != BitDepth.Undefined)
        {
            bmp = ConvertPixelFormat(bmp, (PixelFormat)settings.GetFormat());
        }
        // Rotation keeps the same object, so margined is ApplyMargins' output; it is disposed only
        // when it is neither the input nor the result.
        if (!ReferenceEquals(margined, source) && !ReferenceEquals(margined, bmp))
            margined.Dispose();
        bmp.SetResolution(horz, vert);
        return bmp;
    }

    /// <summary>
    /// Thresholds luminance against settings.GetScale(), t: below t the bit stays clear, from t to
    /// below 1 - t every other bit is set in a checkerboard, and from 1 - t up the bit is set. With
    /// t = 0.3, 0.2 stays clear, 0.5 is dithered and 0.8 is set; for t of 0.5 or more the dither
    /// band is empty.
    /// </summary>
    public Bitmap Get1BppImage(Bitmap bmp)
    {

        Bitmap source = bmp;
        bmp = PrepareBitmaps(bmp, out Bitmap result, out var originalData, out var resultData, PixelFormat.Format1bppIndexed);

		try
		{
			int width = bmp.Width;
			int height = bmp.Height;

			byte[] originalLine = new byte[originalData.Stride];
			byte[] resultLine = new byte[resultData.Stride];

			for (int y = 0; y < height; y++)
			{
				// The result row is read back before bits are ORed in, so bits already in the
				// buffer are kept.
				LayerCompositor.CopyScanLineToBuffer(originalData, originalLine, y);
				LayerCompositor.CopyScanLineToBuffer(resultData, resultLine, y);
				for (int x = 0; x < width; x++)
				{
					// PArgb stores B, G, R, A, so R is at +2 and B at +0; alpha is ignored.
					int offset = x*4;

					float pixelBrightness = ImageConverter2.GetLuminance(originalLine[offset + 2], originalLine[offset + 1], originalLine[offset]);
					if (pixelBrightness >= settings.GetScale())
					{
						if (pixelBrightness < (1f - settings.GetScale()))
						{
							// Row 0 sets x = 0, 2, 4..., row 1 sets x = 1, 3, 5..., shifting the
							// pattern on alternate rows.
							if (((x + (y % 2)) % 2) != 1)
							{
								// Eight pixels per byte, most significant bit first: x = 10 goes
								// to byte 1 with mask 0x80 >> 2 = 0x20.
								int index = x >> 3;
								resultLine[index] |= (byte) (0x80 >> (x & 0x7));
							}
						}
						else
						{
							int index = x >> 3;
							resultLine[index] |= (byte) (0x80 >> (x & 0x7));
						}
					}
				}
				LayerCompositor.CopyBufferToScanLine(resultLine, resultData, y);
			}
		}
		finally
		{
			result.UnlockBits(resultData);
			bmp.UnlockBits(originalData);
			if (!ReferenceEquals(bmp, source))
				bmp.Dispose();
		}

		return result;
    }

	/// <summary>
	/// For each pixel, picks the entry of the new bitmap's palette with the smallest squared RGB
	/// distance, ties keeping the lower index; no cache is used.
	/// </summary>
	public Bitmap Get4BppImage(Bitmap bmp)
    {
		int i;
		int x, y;
		UInt32 paletteSize;

        Bitmap source = bmp;
        bmp = PrepareBitmaps(bmp, out Bitmap result, out BitmapData originalData, out BitmapData resultData, PixelFormat.Format4bppIndexed);

		var palette = result.Palette;
		paletteSize = (UInt32) palette.Entries.Length;
		byte[] palR = new byte[paletteSize];
		byte[] palG = new byte[paletteSize];
		byte[] palB = new byte[paletteSize];
		for (i = 0; i < paletteSize; i++)
		{
			palR[i] = palette.Entries[i].R;
			palG[i] = palette.Entries[i].G;
			palB[i] = palette.Entries[i].B;
		}

		int width  = bmp.Width;
		int height = bmp.Height;
		for (y = 0; y < height; y++)
		{
			// Rows are addressed by stride, which can exceed the pixel bytes.
			int linesource = y*originalData.Stride;
			int linedest   = y*resultData.Stride;
			for (x = 0; x < width; x ++)
			{
				int sourceoffset = linesource + x*4;
				byte sourceR = Marshal.ReadByte(originalData.Scan0, sourceoffset + 2);
				byte sourceG = Marshal.ReadByte(originalData.Scan0, sourceoffset + 1);
				byte sourceB = Marshal.ReadByte(originalData.Scan0, sourceoffset);
				
				int destoffset = linedest + x/2;
				byte dest = Marshal.ReadByte(resultData.Scan0, destoffset);

				byte index = 0;

				int min = int.MaxValue;
				for (i = 0; i < paletteSize; i++)
				{
					int rr = palR[i] - sourceR;
					int gg = palG[i] - sourceG;
					int bb = palB[i] - sourceB;

					int value = rr*rr + gg*gg + bb*bb;
					if (value < min)
					{
						min = value;
						index = (byte)i;
					}
				}

				// Even x fills the high nibble and odd x the low one, so x = 5 lands in the low
				// nibble of byte 2; the read-back byte keeps the pair's other pixel.
				if (x%2 != 0)
				{
					dest |= index;
				}
				else
				{
					dest |= (byte)(index << 4);
				}

				Marshal.WriteByte(resultData.Scan0, destoffset, dest);
			}
		}

		result.UnlockBits(resultData);
		bmp.UnlockBits(originalData);
		if (!ReferenceEquals(bmp, source))
			bmp.Dispose();
		return result;        
    }

	/// <summary>
	/// Locks the source in its own format, packs its rows without stride padding, maps them through
	/// MapToPaletteIndexes against the new bitmap's default palette, then copies the indexes back
	/// row by row.
	/// </summary>
	public Bitmap Get8BppImage(Bitmap bmp)
	{

		int width = bmp.Width;
		int height = bmp.Height;

		Bitmap ret = null;
		BitmapData _newData = null;
		var bytesPerPixel = 0;
		BitmapData _srcData = null;
		int i;
			
		try
		{
			// Create new 8BPP Indexed Bitmap
			ret = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

			// Lock the new Bitmap
			_newData = ret.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, ret.PixelFormat);

			// Get and Lock Source Bitmap
			_srcData = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, bmp.PixelFormat);

			// Calculate New Scan0 offset
			bytesPerPixel = 3;
			// Any other format is read as 3 bytes per pixel.
			switch (_srcData.PixelFormat)
			{
				case PixelFormat.Format24bppRgb:
					bytesPerPixel = 3;
					break;
				case PixelFormat.Format32bppRgb:
				case PixelFormat.Format32bppArgb:
					bytesPerPixel = 4;
					break;
			}

			// Copy From Source to Byte Array
			byte[] srcBuffer = new byte[width*height*bytesPerPixel];
			for (i = 0; i < height; i++)
			{
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(_srcData.Scan0.ToInt64() + Convert.ToInt32(i*_srcData.Stride)), srcBuffer, i*width*bytesPerPixel, width*bytesPerPixel);
			}

			// Convert RGB/ARGB to 8bpp Indexed
			byte[] destBuffer = new byte[width*height];
			MapToPaletteIndexes(srcBuffer, destBuffer, bytesPerPixel, ret.Palette);
				
			// Copy From Byte Array to Destination
			for (i = 0; i < height; i++)
			{
				IntPtr destptr = new IntPtr(_newData.Scan0.ToInt64() + Convert.ToInt32(i*_newData.Stride));
				Marshal.Copy(destBuffer, i*width, destptr, width);
			}
			// The finally block unlocks both bitmaps before the caller receives ret.
			return ret;
		}
		finally
		{
			if (ret != null)
				ret.UnlockBits(_newData);

			bmp.UnlockBits(_srcData);
		}
	}

	// Convert pixels (RGB/ARGB) to array of color indexes
	private void MapToPaletteIndexes(byte[] source, byte[] indexes, int bytesPerPixel, System.Drawing.Imaging.ColorPalette palette)
	{
		int i;
		
		int div = indexes.Length;
		byte[] pixel = new byte[bytesPerPixel];
		int palLen = palette.Entries.Length;
		int m1 = 256;
		int m2 = 65536;

		for (i = 0; i < div; i++)
		{
			System.Array.Copy(source, i*bytesPerPixel, pixel, 0, bytesPerPixel);
			// Packs bytes 0 to 2 (B, G, R in GDI+ order) into one key, ignoring a fourth byte: B
			// 0x10, G 0x20, R 0x30 gives 16 + 32*256 + 48*65536 = 3,153,936.
			int hc = pixel[0] + (pixel[1]*m1) + (pixel[2]*m2);

			if (!colorIndexCache.ContainsKey(hc))
			{
				indexes[i] = FindClosestPaletteEntry(palette, pixel, palLen);
				colorIndexCache.Add(hc, indexes[i]);
			}
			else
				indexes[i] = colorIndexCache[hc];
		}
	}

	// Find closest palette entry
	private byte FindClosestPaletteEntry(System.Drawing.Imaging.ColorPalette palette, byte[] pixel, int palLen)
	{
		// Scores each entry by its largest channel difference, with pixel[0] against B, pixel[1]
		// against G and pixel[2] against R: pixel 100, 50, 0 against B 128, G 64, R 0 scores 28.
		int i;
		byte val;
		byte minval = 255;
		byte retval = 0;
		for (i = 0; i < palLen; i++)
		{
			System.Drawing.Color palEntry = palette.Entries[i];
				
			byte abr = pixel[0] > palEntry.B ? (byte)(pixel[0] - palEntry.B) : (byte)(palEntry.B - pixel[0]);
			byte abg = pixel[1] > palEntry.G ? (byte)(pixel[1] - palEntry.G) : (byte)(palEntry.G - pixel[1]);
			byte abb = pixel[2] > palEntry.R ? (byte)(pixel[2] - palEntry.R) : (byte)(palEntry.R - pixel[2]);

			val = abr > abg ? abr : abg;
			val = val > abb ? val : abb;
			// Strict < keeps the lowest index on ties; since minval starts at 255, an entry
			// scoring 255 never wins, and index 0 is returned if all entries do.
			if (val < minval)
			{
				minval = val;
				retval = (byte)i;
			}
		}

		return retval;
	}

	/// <summary>
	/// Rotates in place and returns the same object: Portrait turns a taller-than-wide bitmap,
	/// Landscape a wider-than-tall one, and other values and square bitmaps are left as they are.
	/// </summary>
	private Bitmap ApplyOrientation(Bitmap bmp, EncoderOptions2 orientation)
    {
        switch (orientation)
		{
			case EncoderOptions2.Portrait:
				if (bmp.Width < bmp.Height)
					bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
				break;
			case EncoderOptions2.Landscape:
				if (bmp.Width > bmp.Height)
					bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
				break;
		}
        return bmp;
    }

	/// <summary>
	/// Returns the input for all-zero margins; otherwise draws the page scaled into a rectangle of
	/// a new bitmap with the same pixel size.
	/// </summary>
	private Bitmap ApplyMargins(Bitmap bmp, Spacing margins, int horz, int vert)
	{
        if (margins.GetLeft() == 0 && margins.GetTop() == 0 && margins.GetRight() == 0 && margins.GetBottom() == 0)
	        return bmp;

        // Pixels times 100 over dpi: 1700 px at 200 dpi gives 850. A zero resolution throws
        // DivideByZeroException.
        int width = bmp.Width * 100 / horz;
		int height = bmp.Height * 100 / vert;

        // Width adds GetLeft and GetTop, height adds GetRight and GetBottom; the same pairs set
        // the location and size below.
        int w = width + margins.GetLeft() + margins.GetTop();
        int h = height + margins.GetRight() + margins.GetBottom();

		int left   = width;
		int bottom = height;

		var horzScale = bmp.Width / (double) w;
		var vertScale = bmp.Height / (double) h;
		// Shrinks only when the padded size exceeds the pixel size: 1700 px at 100 dpi with
		// margins of 50 and 50 gives w = 1800 and a scale of about 0.944.
		if (horzScale < 1 || vertScale < 1)
		{
			left    = (int)(width  * Math.Min(horzScale, vertScale));
			bottom = (int)(height * Math.Min(horzScale, vertScale));
		}

		// Worked case: 1700 x 2200 px at 200 dpi with all margins 50 gives no shrink, a location
		// of (475, 600) and a size of (750, 1000).
		PointF location = new PointF(margins.GetLeft() + System.Math.Abs((bmp.Width - left) / 2F), 
			margins.GetRight() + System.Math.Abs((bmp.Height - bottom) / 2F));

		SizeF size = new SizeF(left - margins.GetLeft() - margins.GetTop(), bottom - margins.GetRight() - margins.GetBottom());
		var cropRect = new RectangleF(location, size);
		Bitmap target = BitmapFactory.CreateBitmap(bmp.Width, bmp.Height);

		using (var g = Graphics.FromImage(target))
			g.DrawImage(bmp, cropRect);

		return target;
	}
    
    /// <summary>
    /// Converts image to target pixel format
    /// </summary>
    /// <param name="bmp">Image to convert.</param>
    /// <param name="format">PixelFormat to convert image to.</param>
    /// <returns>Image converted to target format.</returns>
    private Bitmap ConvertPixelFormat(Bitmap bmp, PixelFormat format)
	{
		// Any non-indexed format returns the same bitmap unchanged.
		switch (format)
		{
			case PixelFormat.Format1bppIndexed: 
				return converter.Get1BppImage(bmp);

			case PixelFormat.Format4bppIndexed: 
				return converter.Get4BppImage(bmp);

			case PixelFormat.Format8bppIndexed: 
				return converter.Get8BppImage(bmp);
		}
		return bmp;
    }
    
	/// <summary>
	/// Prepares images for conversion
	/// </summary>
	/// <param name="bmp">Source image.</param>
	/// <param name="result">Result image.</param>
	/// <param name="originalData">Bits of source image.</param>
	/// <param name="resultData">Bits of Result image.</param>
	/// <param name="format">Target pixel format.</param>
	/// <returns>Converted source bitmap.</returns>
	private static Bitmap PrepareBitmaps(Bitmap bmp, out Bitmap result, out BitmapData originalData, 
		out BitmapData resultData, PixelFormat format)
    {
		// A non-PArgb source is redrawn into a new 32bpp PArgb bitmap at 200 dpi, and the bitmap
		// passed in is left open. Callers must use the returned bitmap.
		if (bmp.PixelFormat != PixelFormat.Format32bppPArgb)
		{
			Bitmap newBmp = BitmapFactory.CreateBitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppPArgb);
			newBmp.SetResolution(200, 200);
			Graphics g = Graphics.FromImage(newBmp);
			g.DrawImage(bmp, new Rectangle(0, 0, newBmp.Width, newBmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
			g.Dispose();
			bmp = newBmp;
		}
		// Both bitmaps stay locked on return; callers unlock originalData on the returned bitmap
		// and resultData on result.
		originalData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
		result = BitmapFactory.CreateBitmap(bmp.Width, bmp.Height, format);
		resultData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, format);

		return bmp;
	}

	/// <summary>
    /// Disposes used memory. 
    /// </summary>
    public void Dispose()
	{
        // Releases only what the current mode's path built; nothing is flushed here.
        if (IsServerSide())
        {
	        if (tiffImage != null)
	        {
		        tiffImage.Dispose();
		        tiffImage = null;
	        }
        }
        else if (firstPage != null)
        {
	        firstPage.Dispose();
	        firstPage = null;
        }
	}

	/// <summary>
	/// Read on every call, not stored.
	/// </summary>
	private static bool IsServerSide()
    {
        return PdfUtilities.IsModeActive();
    }
}
