/*
 * Turns bitmaps into one bit per pixel, row by row, with BitWriter. ReadRaster first brings the
 * source to 24- or 32-bit pixels. PackRows then starts each row at its own byte offset and sets a
 * bit from the sum of each pixel's first three channel bytes. ToPackedBytes gives tightly packed
 * rows; ConvertTo1Bpp writes the rows into a new 1bpp indexed bitmap that uses its stride.
 * PackThreshold is a separate static path for one-byte-per-pixel input. The shared invert field
 * picks the test, so each public call sets it before packing.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapBinarizer
{
	private bool invert;

	public byte[] ToPackedBytes(Bitmap source)
	{
		invert = false;
		RasterData raster = ReadRaster(source);
		// Rounds up to whole bytes: a width of 10 gives 1 + 1 = 2 bytes per row.
		int rowBytes = raster.GetWidth() / 8 + ((raster.GetWidth() % 8 > 0) ? 1 : 0);
		byte[] result = PackRows(raster, rowBytes);
		return result;
	}

	public Bitmap ConvertTo1Bpp(Bitmap source)
	{
		// Sets the flag; ToPackedBytes clears it again, so only this call uses the inverted test.
		invert = true;
		RasterData raster = ReadRaster(source);
		Bitmap bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
		bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);
		BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
		byte[] array = PackRows(raster, bitmapData.Stride);
		Marshal.Copy(array, 0, bitmapData.Scan0, array.Length);
		bitmap.UnlockBits(bitmapData);
		return bitmap;
	}

	internal static byte[] PackThreshold(byte[] pixels, int width, int height, bool setBelow, int threshold)
	{
		int rowBytes = width / 8;
		if (width % 8 != 0)
		{
			rowBytes++;
		}
		// Each row is padded to a byte boundary: width 10 gives rowBytes 2 and padding 16 - 10 = 6
		// skipped bits.
		int padding = rowBytes * 8 - width;
		int size = rowBytes * height;
		byte[] array = new byte[size];
		BitWriter writer = new BitWriter(array);
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				// A bit is set when "below threshold" matches setBelow: with threshold 128 and
				// setBelow true, 100 gives 1 and 200 gives 0; with setBelow false it is the
				// reverse.
				int bit = (pixels[i * width + j] & 0xFF) < threshold == setBelow ? 1 : 0;
				if (bit == 1)
				{
					writer.SetCurrentBit();
				}
				writer.NextBit();
			}
			for (int k = 0; k < padding; k++)
			{
				writer.NextBit();
			}
		}
		writer.Flush();
		return array;
	}

	private byte[] PackRows(RasterData raster, int rowBytes)
	{
		int size = rowBytes * raster.GetHeight();
		byte[] array = new byte[size];
		BitWriter writer = new BitWriter(array);
		for (int i = 0; i < raster.GetHeight(); i++)
		{
			int offset = i * raster.GetStride();
			// Seeking to each row's start leaves any unused bits at the end of the previous row as
			// zero, and it also respects the bitmap stride, which can exceed the packed width.
			writer.SeekByte(i * rowBytes);
			PackRow(raster, writer, offset);
		}
		writer.Flush();
		return array;
	}

	private void PackRow(RasterData raster, BitWriter writer, int offset)
	{
		// Integer division gives 3 for 24-bit and 4 for 32-bit rasters; only the first three bytes
		// of each pixel are summed, so alpha is ignored.
		int bytesPerPixel = raster.GetStride() / raster.GetWidth();
		for (int i = 0; i < raster.GetWidth(); i++)
		{
			int sum = raster.GetPixels()[offset] + raster.GetPixels()[offset + 1] + raster.GetPixels()[offset + 2];
			offset += bytesPerPixel;
			// The sum runs from 0 to 765; the default test marks pixels that sum below 500, and
			// the inverted test marks those above 500.
			bool flag = ((!invert) ? (sum < 500) : (sum > 500));
			if (flag)
			{
				writer.SetCurrentBit();
			}
			writer.NextBit();
		}
	}

	private static RasterData ReadRaster(Bitmap source)
	{
		Bitmap bitmap = null;
		try
		{
			// Any other format is drawn unscaled onto a temporary 32bppArgb copy at the same
			// resolution, so PackRow always sees 3 or 4 bytes per pixel.
			if (source.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb && source.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
			{
				bitmap = new Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);
				using (Graphics graphics = GraphicsFactory.FromImage(bitmap))
				{
					graphics.DrawImageUnscaled(source, 0, 0);
				}
			}
			else
			{
				bitmap = source;
			}
			BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
			RasterData result = new RasterData(bitmapData);
			bitmap.UnlockBits(bitmapData);
			return result;
		}
		finally
		{
			// Only the temporary copy is disposed; the caller's bitmap is left alone.
			if (bitmap != source && bitmap != null)
			{
				bitmap.Dispose();
			}
		}
	}
}
