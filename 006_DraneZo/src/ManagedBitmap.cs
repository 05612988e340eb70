/*
 * Wraps a GDI+ Bitmap as an IBitmapContext: constructors build it from sizes, raw pixels, encoded
 * bytes, streams or texture paints, and record its source format and whether its stored resolution
 * should be ignored. Readers get size, resolution, palette and raw pixel buffers through Lock,
 * which pins the bitmap with LockBits and copies rows out as packed RGB, alpha or indexed bytes.
 * Save methods first call NormalizeResolution, which may swap in a 96 DPI copy, then encode as
 * PNG, JPEG, BMP or TIFF. Several methods replace the bitmap field in place and dispose the old
 * object, so callers must not keep the Bitmap returned by GetBitmap across those calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed partial class ManagedBitmap : IBitmapContext, IDisposable
{
	/// <summary>
	/// Pixel format value compared against loaded bitmaps; such bitmaps are copied on load and
	/// redrawn as 24bpp RGB before JPEG encoding.
	/// </summary>
	private const PixelFormat Format32bppCmyk = (PixelFormat)8207;

	// dispose pattern
	private bool disposed;
	// bitmap
	private Bitmap bitmap;
	// format
	private ImageFormat3 format;
	/// <summary>
	/// When set, the resolution getters report 96 DPI and the next save rewrites the bitmap at 96
	/// DPI, then clears the flag.
	/// </summary>
	private bool resetResolution;

	public ManagedBitmap(int width, int height, float dpiX, float dpiY, PixelFormat pixelFormat)
	{
		// DrawBitmap and DrawImage draw through Graphics.FromImage, which GDI+ rejects for indexed
		// pixel formats, so indexed requests become 32bpp ARGB.
		if (GetColorSpace(pixelFormat) == HeaderInfo2.Indexed)
		{
			pixelFormat = PixelFormat.Format32bppArgb;
		}
		var created = new Bitmap(width, height, pixelFormat);
		created.SetResolution(dpiX, dpiY);
		SetBitmap(created);
	}

	/// <summary>
	/// Pixel bytes are copied in one block, so they must already match the target's stride and
	/// pixel format; a length beyond the locked buffer is not checked here.
	/// </summary>
	public ManagedBitmap(byte[] pixels, int width, int height):this(width, height)
	{
		var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
		Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
		bitmap.UnlockBits(data);
	}

	public ManagedBitmap(byte[] imageData)
	{
		var loaded = new Bitmap(new MemoryStream(imageData));
		// Bitmaps in this format are copied through the Bitmap(Image) constructor and the loaded
		// one is freed, so the wrapper keeps only the copy.
		if (loaded.PixelFormat == Format32bppCmyk)
		{
			SetBitmap(new Bitmap(loaded));
			loaded.Dispose();
		}
		else
		{
			SetBitmap(loaded);
		}
		// The header of the encoded bytes decides whether the bitmap's own DPI is trusted or
		// replaced by 96.
		resetResolution = ImageCodec.ReadSize(imageData).HasNoResolution();
	}

	public ManagedBitmap(Stream stream)
	{
		bitmap = new Bitmap(stream);
		format = GetFormat(bitmap.RawFormat);
	}

	public ManagedBitmap(IRasterImage image)
	{
		if (image.Type != FillKind.Texture)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581243624));
		}
		// The texture brush is disposed at the end of the constructor, while the bitmap taken from
		// its Image property stays in use.
		using var brush = (TextureBrush)DrawingConverter.ToBrush((IPaint)image);
		SetBitmap((Bitmap)brush.Image);
		resetResolution = ImageCodec.ReadSize(image.GetImageData()).HasNoResolution() || ImageCodec.IsUnsupported(image.GetImageData());
	}

	public ManagedBitmap(Bitmap source, byte[] imageData)
	{
		SetBitmap(source);
		resetResolution = ImageCodec.ReadSize(imageData).HasNoResolution() || ImageCodec.IsUnsupported(imageData);
	}

	private void SetBitmap(Bitmap source)
	{
		bitmap = source;
		format = GetFormat(bitmap.RawFormat);
	}

	public void Dispose()
	{
		Dispose12(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Repeat calls return early, so disposing twice releases the bitmap only once.
	/// </summary>
	protected void Dispose12(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		ReleaseBitmap();
		disposed = true;
	}

	public void SetPalette(ImageOrientation orientation)
	{
		// Rotates or flips the pixels in place according to the orientation; width and height may
		// swap.
		bitmap.RotateFlip(DrawingConverter.ToRotateFlipType(orientation));
	}

	public void ReleaseBitmap()
	{
		if (bitmap != null)
		{
			bitmap.Dispose();
			bitmap = null;
		}
	}

	public int GetWidth()
	{
		return bitmap.Width;
	}
	
	public int GetHeight()
	{
		return bitmap.Height;
	}
	
	public float GetResolutionX()
	{
		// Example: an image whose header carries no resolution reports 96 even if GDI+ filled in
		// another value.
		return resetResolution ? 96 : (bitmap.HorizontalResolution);
	}

	public float GetResolutionY()
	{
		return resetResolution ? 96 : (bitmap.VerticalResolution);
	}

	public ImageFormat3 GetPixelFormat()
	{
		return format;
	}

	public HeaderInfo2 GetPalette()
	{
		// Reports the color space of the format Lock would use, not of the stored format, so 16bpp
		// RGB reports RGB via its 24bpp lock format.
		return GetColorSpace(GetLockFormat(bitmap.PixelFormat));
	}

	public Bitmap GetBitmap()
	{
		return bitmap;
	}

	public void DrawBitmap(Rectangle sourceRect, Rectangle targetRect, IBitmapContext source)
	{
		using var graphics = Graphics.FromImage(bitmap);
		// The source must be a ManagedBitmap; the cast throws for any other IBitmapContext.
		graphics.DrawImage(((ManagedBitmap)source).bitmap, targetRect, sourceRect, GraphicsUnit.Pixel);
	}

	public Rectangle GetBounds()
	{
		return new Rectangle(0, 0, bitmap.Width, bitmap.Height);
	}

	public void SaveToFile(string path, ImageFormat3 imageFormat, int quality)
	{
		using (Stream stream = File.Create(path))
		{
			Save4(stream, imageFormat, quality);
		}
	}

	public void Save4(Stream stream, ImageFormat3 imageFormat, int quality)
	{
		// Only PNG, JPEG, BMP and TIFF are written; GIF, EXIF and other values throw.
		switch (imageFormat)
		{
			case ImageFormat3.Png:
				SavePng(stream);
				break;
			case ImageFormat3.Jpeg:
				SaveJpeg(stream, quality);
				break;
			case ImageFormat3.MemoryBmp:
				SaveBmp(stream);
				break;
			case ImageFormat3.Tiff:
				SaveWithEncoder(stream, ExportFormat.PreserveSourceInformation);
				break;
			default:
				throw new InvalidOperationException(StringDecoder2.GetString(1581243531));
		}
	}

	public void SaveJpeg(Stream stream, int quality)
	{
		NormalizeResolution();
		// Bitmaps in this format are redrawn as 24bpp RGB first, which replaces the bitmap field
		// for all later calls.
		if (bitmap.PixelFormat == Format32bppCmyk)
		{
			ConvertToRgb();
		}
		WriteJpeg(bitmap, stream, quality);
	}

	public void SavePng(Stream stream)
	{
		NormalizeResolution();
		if (CultureHelper.GetPlatform() == default)
		{
			WritePng(bitmap, stream);
		}
		else
		{
			// The encoded PNG is buffered so its chunks can be copied again with a resolution
			// chunk added.
			var buffer = new MemoryStream();
			WritePng(bitmap, buffer);
			CopyPngWithResolution(buffer, stream, GetResolutionX(), GetResolutionY());
		}
	}

	public void SaveBmp(Stream stream)
	{
		NormalizeResolution();
		WriteBmp(bitmap, stream);
	}

	public void SaveWithEncoder(Stream stream, ExportFormat exportFormat)
	{
		NormalizeResolution();
		using var writer = new TiffWriter();
		
		writer.SaveTiff(bitmap, stream, exportFormat, false);
	}

	private static void WriteJpeg(Image image, Stream stream, int quality)
	{
		var codec = CodecRegistry.FindCodec(ImageFormat.Jpeg);
		var encoderParameters = new EncoderParameters();
		encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
		// If GDI+ refuses to encode this image, the stream is rewound and a plain Bitmap copy is
		// encoded instead; this needs a seekable stream.
		try
		{
            image.Save(stream, codec, encoderParameters);
        }
        catch (ExternalException)
        {
            stream.Position = 0;
            using (var copy = new Bitmap(image))
            {
                copy.Save(stream, codec, encoderParameters);
            }
        }
	}

	private static void WritePng(Image image, Stream stream)
	{
		image.Save(stream, CodecRegistry.FindCodec(ImageFormat.Png), null);
	}

	private static void WriteBmp(Image image, Stream stream)
	{
		image.Save(stream, CodecRegistry.FindCodec(ImageFormat.Bmp), null);
	}

	private void NormalizeResolution()
	{
		if (resetResolution)
		{
			// The copy gets its own DPI while the old bitmap is disposed and replaced, so the
			// wrapper now owns the copy.
			var copy = CopyBitmap(bitmap);
			copy.SetResolution(96, 96);
			bitmap.Dispose();
			bitmap = copy;
			resetResolution = false;
		}
	}

	public Color[] GetColors()
	{
		return bitmap.Palette.Entries;
	}

	public IBufferSource Lock(bool monochrome, bool alphaAsGray)
	{
		// The monochrome path reads bytes through MonochromeConverter and never locks the bitmap.
		if (monochrome)
		{
			var converter = new MonochromeConverter();
			return new PixelData(converter.GetBitmapBytes(bitmap), null, false, HeaderInfo2.CMYK, 1);
		}
		BitmapData data = null;
		try
		{
			var lockFormat = GetLockFormat(bitmap.PixelFormat);
			data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, lockFormat);
			var colorSpace = GetColorSpace(lockFormat);
			switch (colorSpace)
			{
				case HeaderInfo2.RGB:
					return ReadRgb(data, alphaAsGray);
					
				case HeaderInfo2.Indexed:
				{
					// Bit 1 of the palette flags marks a palette with alpha values.
					var hasTransparency = (bitmap.Palette.Flags & 1) == 1;
					return ReadIndexed(data, hasTransparency);
				}
				case HeaderInfo2.CMYK:
					throw new InvalidOperationException(StringDecoder2.GetString(1579559533));
			}
			throw new InvalidOperationException(StringDecoder2.GetString(1581244240));
		}
		finally
		{
			// The bits are unlocked whether reading returns or throws, so no path leaves the
			// bitmap locked.
			if (data != null)
			{
				bitmap.UnlockBits(data);
			}
		}
	}

	private static PixelFormat GetLockFormat(PixelFormat pixelFormat)
	{
		// Formats readers handle directly are locked as is; 16 and 48 bpp RGB and 16bpp grayscale
		// are converted to 24bpp RGB, and all others, such as 64bpp or 16bpp ARGB, to 32bpp ARGB.
		return pixelFormat switch
		{
			PixelFormat.Format24bppRgb or PixelFormat.Format32bppRgb or PixelFormat.Format1bppIndexed or PixelFormat.Format4bppIndexed or PixelFormat.Format8bppIndexed or PixelFormat.Format32bppPArgb or PixelFormat.Format32bppArgb => pixelFormat,
			PixelFormat.Format16bppRgb555 or PixelFormat.Format16bppRgb565 or PixelFormat.Format48bppRgb or PixelFormat.Format16bppGrayScale => PixelFormat.Format24bppRgb,
			_ => PixelFormat.Format32bppArgb,
		};
	}

	private static HeaderInfo2 GetColorSpace(PixelFormat pixelFormat)
	{
		return pixelFormat switch
		{
			PixelFormat.Format16bppRgb555 or PixelFormat.Format16bppRgb565 or PixelFormat.Format24bppRgb or PixelFormat.Format32bppRgb or PixelFormat.Format16bppArgb1555 or PixelFormat.Format32bppPArgb or PixelFormat.Format48bppRgb or PixelFormat.Format64bppPArgb or PixelFormat.Format32bppArgb or PixelFormat.Format64bppArgb => HeaderInfo2.RGB,
			PixelFormat.Format1bppIndexed or PixelFormat.Format4bppIndexed or PixelFormat.Format8bppIndexed => HeaderInfo2.Indexed,
			PixelFormat.Format16bppGrayScale => HeaderInfo2.CMYK,
			_ => throw new InvalidOperationException(StringDecoder2.GetString(1581244277)),
		};
	}

	/// <summary>
	/// Produces top-down RGB triples plus a separate alpha plane for alpha formats, with 8 bits per
	/// channel.
	/// </summary>
	private static PixelData ReadRgb(BitmapData data, bool alphaAsGray)
	{
		switch (data.PixelFormat)
		{
			case PixelFormat.Format24bppRgb:
			case PixelFormat.Format32bppRgb:
			case PixelFormat.Format32bppPArgb:
			case PixelFormat.Format32bppArgb:
				break;
			default:
				throw new InvalidOperationException(StringDecoder2.GetString(1581244185));
		}
		if (data.Stride < 0)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1581244215));
		}
		// Example: a 3 by 2 image gives 18 RGB bytes and, with alpha, 6 alpha bytes, whatever the
		// stride padding.
		var rgb = new byte[data.Width * data.Height * 3];
		var hasAlpha = (data.PixelFormat & PixelFormat.Alpha) != PixelFormat.Undefined;
		var alpha = new byte[hasAlpha ? data.Width * data.Height : 0];
		var hasTransparency = false;
		var hasColor = false;
		var rgbIndex = 0;
		var alphaIndex = 0;
		// Rows are copied one at a time because the stride may exceed the pixel bytes; 24bpp at
		// width 3 uses 9 bytes of a 12-byte stride.
		var row = new byte[data.Stride];
		var address = data.Scan0.ToInt64();
		var skipPadding = data.PixelFormat == PixelFormat.Format32bppRgb;
		for (var y = 0; y < data.Height; y++)
		{
			Marshal.Copy(new IntPtr(address), row, 0, row.Length);
			var offset = 0;
			for (var x = 0; x < data.Width; x++)
			{
				// GDI+ stores channels as blue, green, red in memory; the output is reordered to
				// red, green, blue.
				var blue = row[offset++];
				var green = row[offset++];
				var red = row[offset++];
				rgb[rgbIndex + 2] = blue;
				rgb[rgbIndex + 1] = green;
				rgb[rgbIndex] = red;
				rgbIndex += 3;
				if (blue > 0 || green > 0 || red > 0)
				{
					hasColor = true;
				}
				if (hasAlpha)
				{
					var alphaValue = row[offset++];
					if (alphaValue < 255)
					{
						hasTransparency = true;
					}
					alpha[alphaIndex++] = alphaValue;
				}
				else if (skipPadding)
				{
					// For 32bpp RGB without alpha the fourth byte of each pixel is padding and is
					// skipped.
					offset++;
				}
			}
			address += data.Stride;
		}
		// A fully black image with partial transparency is turned into a grayscale image of
		// inverted alpha: alpha 255 becomes 0, alpha 0 becomes 255 and alpha 64 becomes 191.
		if (alphaAsGray && hasTransparency && !hasColor)
		{
			for (var index = 0; index < alpha.Length; index++)
			{
				var value = (byte)(alpha[index] ^ 255);
				rgb[index * 3] = value;
				rgb[index * 3 + 1] = value;
				rgb[index * 3 + 2] = value;
			}
			alpha = DataHelpers.EmbeddedData;
			hasTransparency = false;
		}
		return new PixelData(rgb, alpha, hasTransparency, HeaderInfo2.RGB, 8);
	}

	private static PixelData ReadIndexed(BitmapData data, bool hasTransparency)
	{
		int bitsPerPixel;
		switch (data.PixelFormat)
		{
			case PixelFormat.Format1bppIndexed:
				bitsPerPixel = 1;
				break;
			case PixelFormat.Format4bppIndexed:
				bitsPerPixel = 4;
				break;
			case PixelFormat.Format8bppIndexed:
				bitsPerPixel = 8;
				break;
			default:
				throw new InvalidOperationException(StringDecoder2.GetString(1581244185));
		}
		if (data.Stride < 0)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1581244215));
		}
		// Example: width 10 gives 2 bytes per row at 1 bpp, 5 at 4 bpp and 10 at 8 bpp, dropping
		// the stride padding.
		var rowLength = (int)Math.Ceiling(data.Width * (float)bitsPerPixel / 8f);
		var bytes = new byte[rowLength * data.Height];
		var mask = new byte[hasTransparency ? data.Width * data.Height : 0];
		var offset = 0;
		var address = data.Scan0.ToInt64();
		for (var y = 0; y < data.Height; y++)
		{
			Marshal.Copy(new IntPtr(address), bytes, offset, rowLength);
			offset += rowLength;
			address += data.Stride;
		}
		return new PixelData(bytes, mask, false, HeaderInfo2.Indexed, bitsPerPixel);
	}
	
	/// <summary>
	/// Copies PNG chunks unchanged, each as length, type, data and CRC, and writes one resolution
	/// chunk before the chunk whose name matches the second decoded name, unless an earlier chunk
	/// matched the first; copying stops after the chunk matching the third.
	/// </summary>
	private static void CopyPngWithResolution(Stream source, Stream target, double dpiX, double dpiY)
	{
		source.Position = 0;
		var reader = new BinaryStreamReader(source);
		var writer = new BinaryPrimitiveWriter(target);
		var signature = reader.ReadBytes(8);
		writer.WriteBytes(signature, 0, 8);
		var hasPhys = false;
		string name;
		do
		{
			var length = reader.ReadUInt32();
			var type = reader.ReadBytes(4);
			var chunkData = reader.ReadBytes((int)length);
			var crc = reader.ReadUInt32();
			name = System.Text.Encoding.ASCII.GetString(type);
			if (name == StringDecoder2.GetString(1580218122))
			{
				hasPhys = true;
			}
			if (name == StringDecoder2.GetString(1581244403) && !hasPhys)
			{
				// PNG stores pixels per meter, so DPI is divided by 0.0254; 96 DPI becomes 3780
				// after rounding.
				var x = Convert.ToUInt32(Math.Round(dpiX / 0.0254));
				var y = Convert.ToUInt32(Math.Round(dpiY / 0.0254));
				var physChunk = new byte[] { 112, 72, 89, 115, (byte)(x >> 24), (byte)(x >> 16), (byte)(x >> 8), (byte)x, (byte)(y >> 24), (byte)(y >> 16), (byte)(y >> 8), (byte)y, 1 }; // pHYs
				// The declared length 9 covers the two four-byte big-endian values and the final
				// unit byte, where 1 means meters in PNG; the first four array bytes are the chunk
				// type.
				writer.WriteUInt32(9u);
				writer.WriteBytes(physChunk, 0, physChunk.Length);
				// The CRC is computed over the chunk type and data bytes.
				writer.WriteUInt32(Crc323.ComputeHash(physChunk));
				hasPhys = true;
			}
			writer.WriteUInt32(length);
			writer.WriteBytes(type, 0, 4);
			writer.WriteBytes(chunkData, 0, (int)length);
			writer.WriteUInt32(crc);
		} while (!(name == StringDecoder2.GetString(1580237211)));
		writer.Flush();
	}
	
	/// <summary>
	/// Redraws the image into a new 24bpp bitmap with the same size and resolution; nulling the new
	/// wrapper's field leaves this instance as the only owner.
	/// </summary>
	private void ConvertToRgb()
	{
		var converted = new ManagedBitmap(GetWidth(), GetHeight(), GetResolutionX(), GetResolutionY(), PixelFormat.Format24bppRgb);
		var bounds = GetBounds();
		converted.DrawBitmap(bounds, bounds, this);
		bitmap.Dispose();
		bitmap = converted.bitmap;
		converted.bitmap = null;
	}

	private static ImageFormat3 GetFormat(ImageFormat rawFormat)
	{
		if (rawFormat.Equals(ImageFormat.Jpeg))
		{
			return ImageFormat3.Jpeg;
		}
		if (rawFormat.Equals(ImageFormat.Png))
		{
			return ImageFormat3.Png;
		}
		if (rawFormat.Equals(ImageFormat.Bmp))
		{
			return ImageFormat3.MemoryBmp;
		}
		if (rawFormat.Equals(ImageFormat.Gif))
		{
			return ImageFormat3.Gif;
		}
		// Any raw format not listed maps to Exif, and BMP maps to MemoryBmp.
		return rawFormat.Equals(ImageFormat.Tiff) ? ImageFormat3.Tiff : ImageFormat3.Exif;
	}

	public void DrawImage(Rectangle area, IPaint paint)
	{
		using var graphics = Graphics.FromImage(bitmap);
		using Brush brush = DrawingConverter.ToBrush(paint);
		// Fills the area with the paint's brush directly on the stored bitmap, blending with
		// existing pixels per the brush.
		graphics.FillRectangle(brush, area);
	}

	private static Bitmap ScaleAlpha(Bitmap source, float opacity)
	{
		// Images that are not 32bpp ARGB are redrawn into a new ARGB bitmap. The original object
		// is then disposed and replaced.
		if (source.PixelFormat != PixelFormat.Format32bppArgb)
		{
			var converted = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			using (var graphics = Graphics.FromImage(converted))
			{
				graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
			}
			source.Dispose();
			source = converted;
		}
		var rect = new Rectangle(0, 0, source.Width, source.Height);
		var bitmapData = source.LockBits(rect, ImageLockMode.ReadWrite, source.PixelFormat);
		var scan0 = bitmapData.Scan0;
		// The loop steps through every fourth byte starting at index 3, which in 32bpp ARGB memory
		// order is alpha; stride padding is a multiple of 4 here, so alignment holds.
		var length = Math.Abs(bitmapData.Stride) * source.Height;
		var bytes = new byte[length];
		Marshal.Copy(scan0, bytes, 0, length);
		for (var i = 3; i < bytes.Length; i += 4)
		{
			// Example: alpha 200 with opacity 0.5 becomes 100; the product is truncated toward
			// zero.
			bytes[i] = (byte)(bytes[i] * opacity);
		}
		Marshal.Copy(bytes, 0, scan0, length);
		source.UnlockBits(bitmapData);
		return source;
	}

	public void ApplyOpacity(float opacity)
	{
		bitmap = ScaleAlpha(bitmap, opacity);
	}

	public void Clear(Color color)
	{
		// Only alpha formats are handled, and the Lock call reads the pixels once to check
		// validity before any change.
		if (!Image.IsAlphaPixelFormat(GetBitmap().PixelFormat) || !Lock(false, false).IsValid())
		{
			return;
		}
		var red = color.R;
		var green = color.G;
		var blue = color.B;
		BitmapData bitmapData = null;
		try
		{
			bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, GetLockFormat(bitmap.PixelFormat));
			if (GetColorSpace(bitmap.PixelFormat) != HeaderInfo2.RGB)
			{
				return;
			}
			var row = new byte[bitmapData.Stride];
			var address = bitmapData.Scan0.ToInt64();
			for (var i = 0; i < bitmapData.Height; i++)
			{
				Marshal.Copy(new IntPtr(address), row, 0, row.Length);
				var j = 0;
				for (var k = 0; k < bitmapData.Width; k++)
				{
					var b = row[j++];
					var g = row[j++];
					var r = row[j++];
					// Fully transparent pixels get the given RGB while alpha stays 0, so they stay
					// invisible but carry that color; every alpha format here locks as 4 bytes per
					// pixel.
					if (row[j++] == 0)
					{
						if (r != red)
						{
							// After the alpha byte j points past the pixel, so j-2 is red, j-3
							// green and j-4 blue.
							row[j - 2] = red;
						}
						if (g != green)
						{
							row[j - 3] = green;
						}
						if (b != blue)
						{
							row[j - 4] = blue;
						}
					}
				}
				Marshal.Copy(row, 0, new IntPtr(address), row.Length);
				address += bitmapData.Stride;
			}
		}
		finally
		{
			if (bitmapData != null)
			{
				bitmap.UnlockBits(bitmapData);
			}
		}
	}

	private static Bitmap CopyBitmap(Bitmap source)
	{
		// Non-RGB bitmaps are copied with the Bitmap(Image) constructor; RGB bitmaps are copied
		// row by row so the copy keeps the source pixel format.
		if (GetColorSpace(source.PixelFormat) != HeaderInfo2.RGB)
		{
			return new Bitmap(source);
		}
		BitmapData bitmapData = null;
		var copy = new Bitmap(source.Width, source.Height, source.PixelFormat);
		BitmapData targetData = null;
		try
		{
			bitmapData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, source.PixelFormat);
			targetData = copy.LockBits(new Rectangle(0, 0, copy.Width, copy.Height), ImageLockMode.WriteOnly, copy.PixelFormat);
			var row = new byte[bitmapData.Stride];
			var sourceAddress = bitmapData.Scan0.ToInt64();
			var targetAddress = targetData.Scan0.ToInt64();
			// Source and copy share size and pixel format, so one stride is used for both.
			var stride = bitmapData.Stride;
			for (var i = 0; i < bitmapData.Height; i++)
			{
				Marshal.Copy(new IntPtr(sourceAddress), row, 0, stride);
				Marshal.Copy(row, 0, new IntPtr(targetAddress), stride);
				sourceAddress += stride;
				targetAddress += stride;
			}
		}
		finally
		{
			if (bitmapData != null)
			{
				source.UnlockBits(bitmapData);
			}
			if (targetData != null)
			{
				copy.UnlockBits(targetData);
			}
		}
		return copy;
	}
}
