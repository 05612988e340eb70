/// <summary>
/// Turns GDI+ images into raw byte arrays. FlattenOnBackground resolves transparency by drawing
/// onto a new 24-bit RGB bitmap. ToPackedBytes passes that bitmap to PackPixels, which writes the
/// channels named in a channel string for each pixel and can add row padding. ToBitPackedBytes
/// copies out 1-bit rows without stride padding, and AddRowPadding and RemoveRowPadding convert
/// byte arrays between tight rows and rows rounded up to four bytes.
/// </summary>
internal sealed class BitmapPacker
{
	public static System.Drawing.Bitmap FlattenOnBackground(System.Drawing.Image image, System.Drawing.Color background)
	{
		// The 24bpp target has no alpha, so transparent areas take the background colour, or keep
		// the new bitmap's initial pixels when background is empty.
		System.Drawing.Bitmap result = new System.Drawing.Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
		if (!background.IsEmpty)
		{
			graphics.Clear(background);
		}
		graphics.DrawImage(image, 0, 0);
		return result;
	}
	public static System.Drawing.Bitmap FlattenOnBackground(System.Drawing.Bitmap bitmap, System.Drawing.Color background)
	{
		// With an empty colour the same instance comes back, not a copy, unlike the Image
		// overload, which always allocates.
		if (background.IsEmpty)
		{
			return bitmap;
		}
		System.Drawing.Bitmap result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
		graphics.Clear(background);
		graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
		return result;
	}
	public static byte[] ToPackedBytes(System.Drawing.Image image, System.Drawing.Color background, string channels, int alignment)
	{
		// image is typed Image, so the Image overload runs and PackPixels always receives a fresh
		// 24bpp bitmap.
		byte[] result = BitmapPacker.PackPixels(BitmapPacker.FlattenOnBackground(image, background), background, channels, alignment);
		return result;
	}
	public static byte[] ToBitPackedBytes(System.Drawing.Bitmap bitmap)
	{
		System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
		// One bit per pixel, rounded up to whole bytes: width 10 gives 2 bytes per row, and only
		// those bytes of each scanline are copied.
		int rowBytes = bitmap.Width / 8;
		if (bitmap.Width % 8 > 0)
		{
			rowBytes++;
		}
		byte[] result = new byte[rowBytes * bitmap.Height];
		for (int row = 0; row < bitmap.Height; row++)
		{
			System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr((long)data.Scan0 + (long)(row * data.Stride)), result, row * rowBytes, rowBytes);
		}
		bitmap.UnlockBits(data);
		return result;
	}
	public static byte[] PackPixels(System.Drawing.Bitmap bitmap, System.Drawing.Color background, string channels, int alignment)
	{
		// Raised to 1 so that width % alignment below never divides by zero.
		if (alignment < 1)
		{
			alignment = 1;
		}
		BitmapPacker.NormalizeChannels(bitmap, channels);
		// A leading '*' asks for alpha blending against the background before channels are picked;
		// channels must not be empty or this index throws.
		bool premultiply = channels[0] == '*';
		if (premultiply)
		{
			channels = channels.Substring(1);
		}
		System.Drawing.Imaging.PixelFormat format = bitmap.PixelFormat;
		// Bitmaps of up to three bytes per pixel are read in a format chosen by channel count: one
		// channel as 8bpp indexed, four as 32bpp ARGB, any other count as 24bpp RGB. Deeper
		// bitmaps keep their format.
		if (System.Drawing.Image.GetPixelFormatSize(format) / 8 <= 3)
		{
			if (channels.Length == 1)
			{
				format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
			}
			else if (channels.Length == 4)
			{
				format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
			}
			else
			{
				format = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
			}
		}
		System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, format);
		int width = bitmap.Width;
		int height = bitmap.Height;
		int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(format) / 8;
		int size = width * height * bytesPerPixel;
		// Each row gets width % alignment trailing zero bytes, so width 10 with alignment 4 adds 2
		// bytes per row.
		size += width % alignment * height;
		int target = 0;
		byte[] result = new byte[size];
		System.IntPtr row = data.Scan0;
		for (int y = 0; y < height; y++)
		{
			System.IntPtr pixel = row;
			for (int x = 0; x < width; x++)
			{
				byte[] source = new byte[bytesPerPixel];
				System.Runtime.InteropServices.Marshal.Copy(pixel, source, 0, bytesPerPixel);
				// Blending needs a fourth byte, so only pixels of four or more bytes are blended,
				// and an empty background means black. With alpha 128, a value of 200 over black
				// becomes 100.
				if (premultiply && source.Length > 3)
				{
					if (background.IsEmpty)
					{
						background = System.Drawing.Color.Black;
					}
					double alpha = source[3] / 255.0d;
					source[0] = (byte)(alpha * source[0] + (1.0d - alpha) * background.R);
					source[1] = (byte)(alpha * source[1] + (1.0d - alpha) * background.G);
					source[2] = (byte)(alpha * source[2] + (1.0d - alpha) * background.B);
				}
				for (int channel = 0; channel < channels.Length; channel++)
				{
					switch (channels[channel])
					{
					case 'A':
					case 'a':
						// Alpha is the fourth byte, or the sole byte of a one-byte pixel, or else
						// 255.
						result[target] = source.Length > 3 ? source[3] : source.Length == 1 ? source[0] : (byte)255;
						break;
					case 'R':
					case 'r':
						result[target] = source[0];
						break;
					case 'G':
					case 'g':
						result[target] = source[1];
						break;
					case 'B':
					case 'b':
						result[target] = source[2];
						break;
					default:
						System.Console.Error.WriteLine(typeof(BitmapPacker).ToString() + StringDecoder2.GetString(1581220093) + channels + StringDecoder2.GetString(1580704890));
						break;
					}
					target++;
				}
				pixel = System.IntPtr.Add(pixel, bytesPerPixel);
			}
			for (int pad = 0; pad < width % alignment; pad++)
			{
				result[target] = 0;
				target++;
			}
			row = System.IntPtr.Add(row, data.Stride);
		}
		bitmap.UnlockBits(data);
		return result;
	}
	/// <summary>
	/// Fits a channel string to the pixel size. On a 3-byte bitmap with more than three channels it
	/// keeps the first three when a decoded substring sits at index 3 of the lowercased string, and
	/// drops the first character otherwise. One-byte bitmaps get a fixed decoded string.
	/// </summary>
	private static string NormalizeChannels(System.Drawing.Bitmap bitmap, string channels)
	{
		int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
		string result;
		if (channels.Length > 3 && bytesPerPixel == 3)
		{
			if (channels.ToLower().IndexOf(StringDecoder2.GetString(1580565531)) == 3)
			{
				result = channels.Substring(0, 3);
			}
			else
			{
				result = channels.Substring(1);
			}
		}
		else if (bytesPerPixel == 1)
		{
			result = StringDecoder2.GetString(1580727373);
		}
		else
		{
			result = channels;
		}
		return result;
	}
	internal static byte[] AddRowPadding(byte[] data, int width, int height, int bitsPerPixel)
	{
		// Tight row size. For depths under 8 bits it is rounded up when width is not a multiple of
		// 8: width 10 at 1 bit gives 10/8 = 1, then 2.
		int rowBytes = width * bitsPerPixel / 8;
		if (bitsPerPixel < 8 && width % 8 > 0)
		{
			rowBytes++;
		}
		if (!(data.Length == rowBytes * height))
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581219975));
		}
		// Rows widen to the next multiple of four bytes: width 5 at 24 bits has 15-byte rows and a
		// 16-byte stride.
		int stride = rowBytes;
		while (stride % 4 != 0)
		{
			stride++;
		}
		byte[] result = new byte[stride * height];
		// For 24-bit pixels the first and third bytes are swapped while copying, and the stride
		// padding is skipped and stays zero.
		if (bitsPerPixel == 24)
		{
			byte[] rowBuffer = new byte[width * 3];
			int target = 0;
			for (int y = 0; y < height; y++)
			{
				System.Array.Copy(data, y * rowBytes, rowBuffer, 0, rowBytes);
				int source = 0;
				for (int x = 0; x < width; x++)
				{
					byte first = rowBuffer[source++];
					byte second = rowBuffer[source++];
					byte third = rowBuffer[source++];
					result[target + 2] = first;
					result[target + 1] = second;
					result[target] = third;
					target += 3;
				}
				for (int pad = 0; pad < stride - rowBytes; pad++)
				{
					target++;
				}
			}
		}
		else
		{
			for (int y = 0; y < height; y++)
			{
				System.Array.Copy(data, y * rowBytes, result, y * stride, rowBytes);
			}
		}
		return result;
	}
	/// <summary>
	/// Undoes the stride rounding of AddRowPadding. The input must be exactly height padded rows,
	/// and only the first rowBytes of each row are kept, with no byte swapping.
	/// </summary>
	internal static byte[] RemoveRowPadding(byte[] data, int width, int height, int bitsPerPixel)
	{
		int rowBytes = width * bitsPerPixel / 8;
		if (bitsPerPixel < 8 && width % 8 > 0)
		{
			rowBytes++;
		}
		int stride = rowBytes;
		while (stride % 4 != 0)
		{
			stride++;
		}
		if (!(data.Length == stride * height))
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1581220675));
		}
		byte[] result = new byte[rowBytes * height];
		for (int y = 0; y < height; y++)
		{
			System.Array.Copy(data, y * stride, result, y * rowBytes, rowBytes);
		}
		return result;
	}
}
