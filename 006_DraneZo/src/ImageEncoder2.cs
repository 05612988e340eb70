/*
 * Encodes image bytes as an image object with an optional palette stream and mask stream. The
 * constructor may first flatten transparency onto the background colour and then settles the
 * compression: Default follows the source format, and Optimal measures candidate encodings and
 * keeps the smallest. Render decodes the image and fills the bounds, colour space,
 * bits-per-component, palette and mask fields. It then writes the image through the base class,
 * followed by the palette and mask writers. OnPrepare reads those same fields to write the image's
 * dictionary entries, and a failing first attempt is retried once with embedded fallback data.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageEncoder2 : XObjectContentWriter
{
	private byte[] imageData;

	private MarkerStyle compression;

	private PixelRect bounds;

	private Edition colorSpace;

	private int bitsPerComponent;

	private BlobSectionWriter maskWriter;

	private ContentStreamWriter4 paletteWriter;

	private int paletteSize;

	internal ImageEncoder2(RenderContext4 host, byte[] data)
		: base(host)
	{
		// Flattening runs before compression is chosen, so the choice sees the flattened bytes.
		imageData = PrepareImageData(data);
		compression = layoutHost.GetHost().GetImageCompression();
		if (compression == MarkerStyle.Default)
		{
			using (IImageDecoder2 decoder = layoutHost.GetOptions().CreateDecoder(imageData))
			{
				// JPEG sources keep JPEG, and every other decoded format gets Flate.
				compression = ((decoder.GetHeader() == ImageFormat3.Jpeg) ? MarkerStyle.Jpeg : MarkerStyle.Flate);
			}
		}
		else if (compression == MarkerStyle.Optimal)
		{
			compression = SelectSmallestCompression();
		}
	}

	private byte[] PrepareImageData(byte[] data)
	{
		// Clears the bitmap with the host background colour and re-saves it at quality 100,
		// keeping JPEG input as JPEG and saving any other format as PNG.
		if (GetLayoutHost().GetHost().GetFlattenTransparency())
		{
			using (IImageDecoder2 decoder = layoutHost.GetOptions().CreateDecoder(data))
			{
				using IBitmapContext bitmap = layoutHost.GetOptions().CreateBitmap(data);
				bitmap.Clear(GetLayoutHost().GetHost().GetBackgroundColor());
				using MemoryStream memoryStream = new MemoryStream();
				if (decoder.GetHeader() == ImageFormat3.Jpeg)
				{
					bitmap.Save(memoryStream, ImageFormat3.Jpeg, 100);
				}
				else
				{
					bitmap.Save(memoryStream, ImageFormat3.Png, 100);
				}
				return memoryStream.ToArray();
			}
		}

		return data;
	}

	private MarkerStyle SelectSmallestCompression()
	{
		// When layoutHost is enabled, nothing is measured and the choice matches the Default rule.
		if (layoutHost.IsEnabled())
		{
			using (IImageDecoder2 decoder = layoutHost.GetOptions().CreateDecoder(imageData))
			{
				return (decoder.GetHeader() == ImageFormat3.Jpeg) ? MarkerStyle.Jpeg : MarkerStyle.Flate;
			}
		}

		using (IBitmapContext bitmap = CreateBitmap())
		{
			// bounds, colorSpace and bitsPerComponent are set temporarily because CreateFilter
			// reads them for the deflate filters. They are restored before returning.
			PixelRect savedBounds = bounds;
			Edition savedColorSpace = colorSpace;
			int savedBitsPerComponent = bitsPerComponent;
			bounds = PixelRect.Create(bitmap.GetWidth(), bitmap.GetHeight(), bitmap.GetResolutionX(), bitmap.GetResolutionY());
			IBufferSource buffer = bitmap.Lock(false, false);
			colorSpace = Edition.FromType(buffer.GetHeader());
			bitsPerComponent = buffer.GetBitsPerComponent();
			MarkerStyle result = MarkerStyle.Jpeg;
			using MemoryStream memoryStream = new MemoryStream();
			bitmap.Save(memoryStream, ImageFormat3.Jpeg, layoutHost.GetHost().GetJpegQuality());
			// The JPEG candidate is the re-saved JPEG file, while Flate and RawDeflate compress
			// the raw locked samples instead.
			long smallest = MeasureEncodedLength(memoryStream.ToArray(), result);
			long flateLength = MeasureEncodedLength(buffer.GetBytes(), MarkerStyle.Flate);
			// Only a strictly smaller size replaces the current pick, so on a tie JPEG beats Flate
			// and Flate beats RawDeflate.
			if (flateLength < smallest)
			{
				smallest = flateLength;
				result = MarkerStyle.Flate;
			}
			long deflateLength = MeasureEncodedLength(buffer.GetBytes(), MarkerStyle.RawDeflate);
			if (deflateLength < smallest)
			{
				smallest = deflateLength;
				result = MarkerStyle.RawDeflate;
			}
			bounds = savedBounds;
			colorSpace = savedColorSpace;
			bitsPerComponent = savedBitsPerComponent;
			return result;
		}
	}

	private long MeasureEncodedLength(byte[] data, MarkerStyle style)
	{
		// compression is switched so that CreateFilter builds the filter being measured, and the
		// finally block restores it even if encoding throws.
		MarkerStyle savedCompression = compression;
		compression = style;
		StreamFilter5 filter = CreateFilter();
		try
		{
			using MemoryStream memoryStream = new MemoryStream();
			using (Stream stream = filter.Filter(memoryStream))
			{
				stream.Write(data, 0, data.Length);
			}
			// The filter stream is disposed before the length is read, so everything it buffered
			// has reached memoryStream.
			return memoryStream.ToArray().Length;
		}
		finally
		{
			compression = savedCompression;
		}
	}

	public override void Render(StreamTableWriter writer)
	{
		// Any exception from the first attempt swaps in embedded fallback data and retries once. A
		// failure in the retry propagates.
		try
		{
			WriteImage(writer);
		}
		catch (Exception)
		{
			imageData = DataHelpers.LoadEmbeddedData();
			WriteImage(writer);
		}
	}

	private void WriteImage(StreamTableWriter writer)
	{
		using (IBitmapContext bitmap = CreateBitmap())
		{
			bounds = PixelRect.Create(bitmap.GetWidth(), bitmap.GetHeight(), bitmap.GetResolutionX(), bitmap.GetResolutionY());
			// An indexed bitmap gets its palette written, and JPEG is replaced by Flate because
			// WriteJpeg only accepts RGB and grayscale bitmaps and throws on others.
			if (bitmap.GetPalette() == HeaderInfo2.Indexed)
			{
				Color[] colors = bitmap.GetColors();
				WritePalette(colors);
				if (compression == MarkerStyle.Jpeg)
				{
					compression = MarkerStyle.Flate;
				}
			}
			WriteImageData(bitmap);
		}
		base.Render(writer);
		// Both writers are cleared after rendering, so a later Render does not write them again
		// unless they are rebuilt.
		if (paletteWriter != null)
		{
			paletteWriter.Render(writer);
			paletteWriter = null;
		}
		if (maskWriter != null)
		{
			maskWriter.Render(writer);
			maskWriter = null;
		}
	}

	private IBitmapContext CreateBitmap()
	{
		return layoutHost.GetOptions().CreateBitmap(imageData);
	}

	private void WriteImageData(IBitmapContext bitmap)
	{
		MarkerStyle style = compression;
		if (style != MarkerStyle.Jpeg)
		{
			// Ccitt and Jbig2 lock the bitmap with the first flag set, and every other non-JPEG
			// style passes false.
			if (style == MarkerStyle.Ccitt || style == MarkerStyle.Jbig2)
			{
				WriteSamples(bitmap, true);
			}
			else
			{
				WriteSamples(bitmap, false);
			}
		}
		else
		{
			WriteJpeg(bitmap);
		}
	}

	private void WriteJpeg(IBitmapContext bitmap)
	{
		bitmap.Save(GetContentStream(), ImageFormat3.Jpeg, layoutHost.GetHost().GetJpegQuality());
		// A mask writer is built only when layoutHost is not enabled, and the second Lock flag is
		// the opposite of that.
		bool writeMask = !layoutHost.IsEnabled();
		bool createMask = !writeMask;
		IBufferSource buffer = bitmap.Lock(false, createMask);
		if (buffer.IsValid() & writeMask)
		{
			// Uses the bytes from GetHash, the same array that WriteSamples treats as the mask.
			maskWriter = new BlobSectionWriter(layoutHost, buffer.GetHash(), bounds.GetWidth(), bounds.GetHeight());
		}
		switch (bitmap.GetPalette())
		{
		case HeaderInfo2.Rgb:
			colorSpace = Edition.GetPro();
			bitsPerComponent = 8;
			break;
		case HeaderInfo2.Grayscale:
			colorSpace = Edition.GetBasic();
			bitsPerComponent = 8;
			break;
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580245361));
		}
	}

	private void WriteSamples(IBitmapContext bitmap, bool indexedMask)
	{
		bool writeMask = !layoutHost.IsEnabled();
		bool createMask = !writeMask;
		IBufferSource buffer = bitmap.Lock(indexedMask, createMask);
		byte[] samples = buffer.GetBytes();
		byte[] mask = buffer.GetHash();
		// Masked pixels are recoloured on a clone, so the locked buffer's own array is left as it
		// was.
		if (buffer.IsValid() && mask != null && mask.Length != 0)
		{
			samples = (byte[])samples.Clone();
			int pixelCount = bounds.GetWidth() * bounds.GetHeight();
			// Bytes per pixel; for example, a 100×50 image with 15000 sample bytes gives 3.
			int components = samples.Length / pixelCount;
			FillMaskedPixels(samples, mask, bounds.GetWidth(), bounds.GetHeight(), components);
		}
		WriteText(samples, 0, samples.Length);
		// Colour space and bit depth come from the locked buffer, overriding anything set earlier.
		colorSpace = Edition.FromType(buffer.GetHeader());
		bitsPerComponent = buffer.GetBitsPerComponent();
		if (buffer.IsValid() & writeMask)
		{
			maskWriter = new BlobSectionWriter(layoutHost, mask, bounds.GetWidth(), bounds.GetHeight());
		}
	}

	private static void FillMaskedPixels(byte[] samples, byte[] mask, int width, int height, int components)
	{
		if (samples == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580245271));
		}
		if (mask == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580245288));
		}
		if (width <= 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580245309));
		}
		if (height <= 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580245302));
		}
		if (components <= 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580245451));
		}
		// checked makes an overflowing pixel or byte count throw OverflowException instead of
		// wrapping.
		int pixelCount = checked(width * height);
		if (mask.Length != pixelCount)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580245468));
		}
		if (samples.Length != checked(pixelCount * components))
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580245377));
		}
		byte[] original = (byte[])samples.Clone();
		// A breadth-first search starts from all pixels with mask 255 at once, so each fully
		// transparent pixel takes the colour of the seed that reaches it first in four-neighbour
		// steps.
		int[] nearest = new int[pixelCount];
		int[] queue = new int[pixelCount];
		int head = 0;
		int tail = 0;
		// nearest holds the source pixel index for each pixel, or -1 while it is unreached. Seeds
		// point at themselves.
		for (int i = 0; i < pixelCount; i++)
		{
			if (mask[i] == byte.MaxValue)
			{
				nearest[i] = i;
				queue[tail++] = i;
			}
			else
			{
				nearest[i] = -1;
			}
		}
		// With no fully opaque pixel there is nothing to copy from, so samples stay unchanged.
		if (tail == 0)
		{
			return;
		}
		while (head < tail)
		{
			int index = queue[head++];
			int origin = nearest[index];
			int x = index % width;
			int y = index / width;
			// Neighbours are tried left, right, up, down, and this order breaks ties between
			// equally near seeds.
			Enqueue(x - 1, y, width, height, mask, nearest, queue, ref tail, origin);
			Enqueue(x + 1, y, width, height, mask, nearest, queue, ref tail, origin);
			Enqueue(x, y - 1, width, height, mask, nearest, queue, ref tail, origin);
			Enqueue(x, y + 1, width, height, mask, nearest, queue, ref tail, origin);
		}
		for (int j = 0; j < pixelCount; j++)
		{
			// Only mask-0 pixels are recoloured. Partially transparent pixels keep their own
			// colour and also block the search, so a transparent pixel walled off by them stays as
			// it is. Example: a row masked 255, 0, 0 gives pixels 1 and 2 the colour of pixel 0.
			if (mask[j] != 0)
			{
				continue;
			}
			int source = nearest[j];
			if (source >= 0)
			{
				int sourceOffset = source * components;
				int targetOffset = j * components;
				for (int k = 0; k < components; k++)
				{
					samples[targetOffset + k] = original[sourceOffset + k];
				}
			}
		}
	}

	private static void Enqueue(int x, int y, int width, int height, byte[] mask, int[] nearest, int[] queue, ref int tail, int origin)
	{
		if (x < 0 || y < 0 || x >= width || y >= height)
		{
			return;
		}
		int index = y * width + x;
		// Pixels with any nonzero mask are neither claimed nor expanded.
		if (mask[index] != 0)
		{
			return;
		}
		// A pixel is claimed before it is queued, so each pixel enters the queue at most once and
		// a queue of pixelCount entries cannot overflow.
		if (nearest[index] < 0)
		{
			nearest[index] = origin;
			queue[tail++] = index;
		}
	}

	private void WritePalette(Color[] colors)
	{
		paletteWriter = new ContentStreamWriter4(layoutHost);
		paletteSize = colors.Length;
		// Writes three bytes per entry, red, green and blue, dropping alpha.
		for (int i = 0; i < paletteSize; i++)
		{
			paletteWriter.WriteRawByte(colors[i].R);
			paletteWriter.WriteRawByte(colors[i].G);
			paletteWriter.WriteRawByte(colors[i].B);
		}
	}

	internal override StreamFilter5 CreateFilter()
	{
		switch (compression)
		{
		case MarkerStyle.Ccitt:
		case MarkerStyle.Jbig2:
			return new BilevelFilter(compression, bounds);
		case MarkerStyle.Flate:
			return new StreamFilter(layoutHost.GetTertiaryConfig());
		case MarkerStyle.Jpeg:
			return new ContentStreamFilter();
		case MarkerStyle.RawDeflate:
		case MarkerStyle.Deflate:
		{
			DeflateCompressionFormat deflate = new DeflateCompressionFormat();
			// Deflate filters take bitsPerComponent, the image width and the colour space's rank
			// through these setters. That is why SelectSmallestCompression sets those fields
			// before measuring.
			deflate.SetBlockSize(bitsPerComponent);
			deflate.SetMemoryLevel(bounds.GetWidth());
			deflate.SetWindowBits(colorSpace.GetRank());
			deflate.SetRawStrategy(compression == MarkerStyle.RawDeflate);
			return deflate;
		}
		case MarkerStyle.None:
			return null;
		case MarkerStyle.Lzw:
			return new StreamFilter4();
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580245066));
		}
	}

	internal override void OnPrepare(StreamTableWriter writer)
	{
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
		writer.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245113));
		writer.WriteNameInteger(StringDecoder2.GetString(1580245004), bounds.GetWidth());
		writer.WriteNameInteger(StringDecoder2.GetString(1580244995), bounds.GetHeight());
		// This branch reads paletteWriter and paletteSize, which only WritePalette sets.
		// paletteSize - 1 is the highest palette index, for example 255 for 256 colours.
		if (colorSpace == Edition.GetTrial())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580246129), string.Format(StringDecoder2.GetString(1580245009), colorSpace.GetDisplayName(), paletteSize - 1, paletteWriter.GetIdentifier()));
		}
		else
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580246129), string.Format(StringDecoder2.GetString(1580293588), colorSpace.GetDisplayName()));
		}
		writer.WriteNameInteger(StringDecoder2.GetString(1580290704), bitsPerComponent);
		// The mask entry is written only while a mask writer exists.
		if (maskWriter != null)
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245046), maskWriter.GetIdentifier());
		}
	}
}
