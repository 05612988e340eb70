/*
 * Produces an image object from image bytes. The constructor may re-encode the image over a
 * background colour and resolves which compression to use. Write then decodes the image, sets
 * size, colour space, bit depth, an optional palette and an optional soft mask, and writes the
 * pixels through the filter that CreateCodec builds. The fields bounds, colorSpace,
 * bitsPerComponent, palette, paletteSize and softMask are shared state: encoding sets them, the
 * dictionary method reads them, and trial measurements save and restore them. If writing throws,
 * Write retries once with substitute bytes.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;
using System.IO;

internal sealed class ColorPaletteEncoder : ElementBase7
{
	 private byte[] imageData;
	 
	 /// <summary>
	 /// The constructor resolves this so that neither Default nor Auto remains. WriteImage may
	 /// still turn Jpeg into Flate for indexed images, and MeasureCompressed swaps it briefly.
	 /// </summary>
	 private mci compression;
	 
	 private ScaledRectangle bounds = null;
	 
	 private BlendMode colorSpace = null;
	 
	 private int bitsPerComponent = 0;
	 
	 private ByteContentWriter softMask = null;
	 
	 private FunctionObject palette = null;
	 
	 /// <summary>
	 /// The dictionary writes paletteSize - 1 as the highest index, so 256 colours give 255.
	 /// </summary>
	 private int paletteSize = 0;
	 
	 internal ColorPaletteEncoder(DocumentContext5 context, byte[] data) : base(context)
	 {
		imageData = PrepareImage(data);
		compression = gqpi.GetOptions().bppj();
		if (compression == mci.Default)
		{
		   // Default follows the source's codec: JPEG input gives Jpeg, and anything else gives
		   // Flate.
		   using (ResourceScope scope = gqpi.GetStyles().CreateBrush(imageData))
				compression = scope.__nf4f98bfb671bc6b66eb261e2() == CodecKind.Jpeg ? mci.Jpeg : mci.Flate;
		}
		else if (compression == mci.Auto)
		{
			compression = ChooseSmallestCompression();
		}
	 }

	 private byte[] PrepareImage(byte[] data)
	 {
		// With the option off, the input comes back untouched. With it on, the image is drawn over
		// the configured background and re-encoded at quality 100. JPEG input stays JPEG and every
		// other input becomes PNG.
		if (gqpl().GetOptions().bppz())
		{
			using (ResourceScope scope = gqpi.GetStyles().CreateBrush(data))
			{
				using (IBitmapCanvas canvas = gqpi.GetStyles().DrawImage(data))
				{
					canvas.SetBackground(gqpl().GetOptions().bppx());
					using (System.IO.MemoryStream output = new System.IO.MemoryStream())
					{
						if (scope.__nf4f98bfb671bc6b66eb261e2() == CodecKind.Jpeg)
						{
							canvas.__nc5d92b3d009a72596504da34(output, CodecKind.Jpeg, 100);
						}
						else
						{
							canvas.__nc5d92b3d009a72596504da34(output, CodecKind.Png, 100);
						}
						data = output.ToArray();
					}
				}
			}
		}

		return data;
	 }

	 private mci ChooseSmallestCompression()
	 {
		mci best;
		// With tracking enabled no trial encodes run, and the choice follows the source codec just
		// as it does for Default.
		if (gqpi.IsTrackingEnabled())
		{
			using (ResourceScope scope = gqpi.GetStyles().CreateBrush(imageData))
			{
				best = scope.__nf4f98bfb671bc6b66eb261e2() == CodecKind.Jpeg ? mci.Jpeg : mci.Flate;
			}
		}
		else
		{
			using (IBitmapCanvas canvas = CreateCanvas())
			{
				ScaledRectangle savedBounds;
				long size;
				BlendMode savedColorSpace;
				int savedBits;
				// CreateCodec reads bounds, colorSpace and bitsPerComponent for FlatePng. They are
				// therefore set from the decoded canvas for the trials and restored afterwards.
				savedBounds = bounds;
				savedColorSpace = colorSpace;
				savedBits = bitsPerComponent;
				bounds = ScaledRectangle.CreateFromSize(canvas.__n82ebfe51149e986c07e88cc6(), canvas.__n075407b7edde781406566adf(), (double)canvas.__ncfbbee35ed8f0cebb98cd5e7(), (double)canvas.GetVerticalResolution());
				ISecurityInfo snapshot;
				snapshot = canvas.CreateSnapshot(false, false);
				colorSpace = BlendMode.fyag(snapshot.GetCertificate());
				bitsPerComponent = snapshot.GetVersion();
				long smallest;
				mci candidate;
				candidate = mci.Jpeg;
				// Candidates are tried as Jpeg, Flate, FlatePng, and a later one replaces the best
				// only when strictly smaller. Sizes 900, 900, 850 choose FlatePng, while 900, 900,
				// 950 stay Jpeg. JPEG is measured on re-encoded bytes, and both Flate variants on
				// raw snapshot pixels.
				using (System.IO.MemoryStream jpegData = new System.IO.MemoryStream())
				{
					canvas.__nc5d92b3d009a72596504da34(jpegData, CodecKind.Jpeg, gqpi.GetOptions().bppl());
					smallest = MeasureCompressed(jpegData.ToArray(), candidate);
				}

				size = MeasureCompressed(snapshot.__ndba6bac5e058b3544352f6b6(), mci.Flate);
				if (size < smallest)
				{
					smallest = size;
					candidate = mci.Flate;
				}

				size = MeasureCompressed(snapshot.__ndba6bac5e058b3544352f6b6(), mci.FlatePng);
				if (size < smallest)
				{
					smallest = size;
					candidate = mci.FlatePng;
				}

				bounds = savedBounds;
				colorSpace = savedColorSpace;
				bitsPerComponent = savedBits;
				best = candidate;
			}
		}

		return best;
	 }

	 private long MeasureCompressed(byte[] data, mci candidate)
	 {
		// The candidate is swapped in so CreateCodec builds its filter, and finally restores the
		// old value even when encoding throws.
		mci saved = compression;
		compression = candidate;
		try
		{
			StreamFilter codec = CreateCodec();
			using (System.IO.MemoryStream output = new System.IO.MemoryStream())
			{
				using (System.IO.Stream stream = codec.Wrap(output))
				{
					stream.Write(data, 0, data.Length);
					return stream.Length;
				}
			}
		}
		finally
		{
			compression = saved;
		}
	 }

	 public override void Write(AttributeWriter writer)
	 {
		// Any exception, including the one EncodeJpeg throws for unsupported formats, replaces
		// imageData with NumberConverter.ctwx() and runs WriteImage again. A failure on the retry
		// propagates.
		try
		{
			WriteImage(writer);
		}
		catch (System.Exception)
		{
			imageData = NumberConverter.ctwx();
			WriteImage(writer);
		}
	 }

	 private void WriteImage(AttributeWriter writer)
	 {
		using (IBitmapCanvas canvas = CreateCanvas())
		{
			bounds = ScaledRectangle.CreateFromSize(canvas.__n82ebfe51149e986c07e88cc6(), canvas.__n075407b7edde781406566adf(), (double)canvas.__ncfbbee35ed8f0cebb98cd5e7(), (double)canvas.GetVerticalResolution());
			if (canvas.GetPixelFormat() == SecurityCertificate.Indexed)
			{
				System.Drawing.Color[] colors = canvas.__n21a06dabaaaded95d3efd26e();
				BuildPalette(colors);
				// EncodeJpeg throws for indexed formats, so an indexed image set for Jpeg is
				// switched to Flate here.
				if (compression == mci.Jpeg)
				{
					compression = mci.Flate;
				}
			}

			EncodePixels(canvas);
		}

		// After the base class writes the object, the palette and soft mask are written and
		// cleared, so a later write does not emit them again.
		base.Write(writer);
		if (palette != null)
		{
			palette.__n0d7556d7fe68a8f641a0dc24(writer);
			palette = null;
		}

		if (softMask != null)
		{
			softMask.WriteContent(writer);
			softMask = null;
		}
	 }

	 private IBitmapCanvas CreateCanvas()
	 {
		return gqpi.GetStyles().DrawImage(imageData);
	 }

	 private void EncodePixels(IBitmapCanvas canvas)
	 {
		switch (compression)
		{
			case mci.Jpeg:
				EncodeJpeg(canvas);
				break;
			case mci.Jpeg2000Lossless:
			case mci.Jpeg2000:
				EncodeRaw(canvas, true);
				break;
			default:
				EncodeRaw(canvas, false);
				break;
		}
	 }

	 private void EncodeJpeg(IBitmapCanvas canvas)
	 {
		canvas.__nc5d92b3d009a72596504da34(gqua(), CodecKind.Jpeg, gqpi.GetOptions().bppl());
		// With tracking disabled, alpha becomes a separate soft mask. Otherwise the snapshot is
		// requested with its second flag set and no soft mask is built.
		bool separateMask = !gqpi.IsTrackingEnabled();
		ISecurityInfo snapshot = canvas.CreateSnapshot(false, !separateMask);
		if (snapshot.IsValid() && separateMask)
		{
			softMask = new ByteContentWriter(gqpi, snapshot.GetHash(), bounds.GetWidth(), bounds.GetHeight());
		}

		switch (canvas.GetPixelFormat())
		{
			case SecurityCertificate.Rgb:
				colorSpace = BlendMode.fyai();
				bitsPerComponent = 8;
				break;
			case SecurityCertificate.Gray:
				colorSpace = BlendMode.fyah();
				bitsPerComponent = 8;
				break;
			case SecurityCertificate.Indexed:
			default:
				throw new System.InvalidOperationException(StringTable5.Lookup(-845087909));
		}
	 }

	 private void EncodeRaw(IBitmapCanvas canvas, bool includeAlpha)
	 {
		bool separateMask = !gqpi.IsTrackingEnabled();
		ISecurityInfo snapshot;
		snapshot = canvas.CreateSnapshot(includeAlpha, !separateMask);
		byte[] pixels = snapshot.__ndba6bac5e058b3544352f6b6();
		byte[] mask = snapshot.GetHash();
		if (snapshot.IsValid() && mask != null && mask.Length > 0)
		{
			// Cloning keeps the snapshot's own array unmodified. Bytes per pixel comes from
			// integer division: 100 x 50 pixels with 15000 bytes gives 3.
			pixels = (byte[])pixels.Clone();
			int pixelCount = bounds.GetWidth() * bounds.GetHeight();
			int bytesPerPixel = pixels.Length / pixelCount;
			FillTransparentPixels(pixels, mask, bounds.GetWidth(), bounds.GetHeight(), bytesPerPixel);
		}

		gquc(pixels, 0, pixels.Length);
		colorSpace = BlendMode.fyag(snapshot.GetCertificate());
		bitsPerComponent = snapshot.GetVersion();
		if (snapshot.IsValid() && separateMask)
		{
			softMask = new ByteContentWriter(gqpi, mask, bounds.GetWidth(), bounds.GetHeight());
		}
	 }

	 /// <summary>
	 /// Gives each fully transparent pixel (mask 0) the colour of the nearest fully opaque pixel
	 /// (mask 255). It does this with a breadth-first search over 4-connected neighbours that
	 /// starts from every opaque pixel at once. Pixels with mask 1 to 254 neither seed nor receive
	 /// a colour and they block the spread; transparent pixels cut off from every opaque one keep
	 /// their bytes. Example: width 3 with mask 255,0,0 gives both right pixels the bytes of pixel
	 /// 0.
	 /// </summary>
	 private static void FillTransparentPixels(byte[] pixels, byte[] mask, int width, int height, int bytesPerPixel)
	 {
		if (pixels == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-845087875));
		}

		if (mask == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-845087998));
		}

		if (width <= 0)
		{
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845087977));
		}

		if (height <= 0)
		{
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845087972));
		}

		if (bytesPerPixel <= 0)
		{
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845087967));
		}

		int[] sources;
		int index;
		int pixelCount = checked(width * height);
		if (mask.Length != pixelCount)
		{
			throw new System.InvalidOperationException(StringTable5.Lookup(-845087946));
		}

		if (pixels.Length != checked(pixelCount * bytesPerPixel))
		{
			throw new System.InvalidOperationException(StringTable5.Lookup(-845087765));
		}

		int[] queue;
		byte[] original = (byte[])pixels.Clone();
		sources = new int[pixelCount];
		// A pixel gets its source before it is queued, so it is queued at most once and pixelCount
		// slots suffice.
		queue = new int[pixelCount];
		int head = 0;
		int tail = 0;
		for (index = 0; index < pixelCount; index++)
		{
			if (mask[index] != 255)
			{
				sources[index] = -1;
				continue;
			}

			sources[index] = index;
			queue[tail++] = index;
		}

		if (tail == 0)
		{
			return;
		}

		do
		{
			int current = queue[head++];
			int source = sources[current];
			int x = current % width;
			int y = current / width;
			EnqueueNeighbor(x - 1, y, width, height, mask, sources, queue, ref tail, source);
			EnqueueNeighbor(x + 1, y, width, height, mask, sources, queue, ref tail, source);
			EnqueueNeighbor(x, y - 1, width, height, mask, sources, queue, ref tail, source);
			EnqueueNeighbor(x, y + 1, width, height, mask, sources, queue, ref tail, source);
		} while (head < tail);
		for (int target = 0; target < pixelCount; target++)
		{
			if (mask[target] != 0)
			{
				continue;
			}

			int source = sources[target];
			if (source < 0)
			{
				continue;
			}

			int from = source * bytesPerPixel;
			int to = target * bytesPerPixel;
			for (int offset = 0; offset < bytesPerPixel; offset++)
			{
				pixels[to + offset] = original[from + offset];
			}
		}
	 }

	 private static void EnqueueNeighbor(int x, int y, int width, int height, byte[] mask, int[] sources, int[] queue, ref int queueLength, int source)
	 {
		if (x < 0 || y < 0 || x >= width || y >= height)
		{
			return;
		}

		int index = y * width + x;
		// The first source to reach a pixel keeps it, which is the nearest in steps, with ties
		// settled by queue order.
		if (mask[index] != 0)
		{
			return;
		}

		if (sources[index] >= 0)
		{
			return;
		}

		sources[index] = source;
		queue[queueLength++] = index;
	 }

	 private void BuildPalette(System.Drawing.Color[] colors)
	 {
		// Each entry adds red, green and blue bytes and drops alpha, so 16 colours give 48 bytes.
		palette = new FunctionObject(gqpi);
		paletteSize = colors.Length;
		for (int index = 0; index < paletteSize; index++)
		{
			palette.gquf(colors[index].R);
			palette.gquf(colors[index].G);
			palette.gquf(colors[index].B);
		}
	 }

	 internal override StreamFilter CreateCodec()
	 {
		switch (compression)
		{
			case mci.Flate:
				hcv flate = new hcv(gqpi.GetFontTable());
				return flate;
			case mci.FlatePng:
			case mci.FlateTiff:
				DeflateOptions options = new DeflateOptions();
				options.SetStrategyBits(bitsPerComponent);
				options.SetMemoryLevel(bounds.GetWidth());
				options.SetWindowSize(colorSpace.fyao());
				options.SetStrictMode(compression == mci.FlatePng);
				return options;
			case mci.Jpeg:
				ContentFilter2 jpeg = new ContentFilter2();
				return jpeg;
			case mci.Jpeg2000Lossless:
			case mci.Jpeg2000:
				kaj jpeg2000 = new kaj(compression, bounds);
				return jpeg2000;
			case mci.None:
				return null;
			case mci.Lzw:
				StreamWrapper wrapper = new StreamWrapper();
				return wrapper;
			default:
				throw new System.InvalidOperationException(StringTable5.Lookup(-845087840));
		}
	 }

	 internal override void __nd8dcb6e2fef8d83e92e32add(AttributeWriter writer)
	 {
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087283));
		writer.fjjo(StringTable5.Lookup(-845088995), StringTable5.Lookup(-845085613));
		writer.fjjo(StringTable5.Lookup(-845085594), bounds.GetWidth());
		writer.fjjo(StringTable5.Lookup(-845085591), bounds.GetHeight());
		if (colorSpace == BlendMode.fyak())
		{
			writer.fjjo(StringTable5.Lookup(-845088677), string.Format(StringTable5.Lookup(-845085573), colorSpace.fyam(), paletteSize - 1, palette.gqpn()));
		}
		else
		{
			writer.fjjo(StringTable5.Lookup(-845088677), string.Format(StringTable5.Lookup(-845088962), colorSpace.fyam()));
		}

		writer.fjjo(StringTable5.Lookup(-845089030), bitsPerComponent);
		// The soft mask entry appears only when encoding built one, which needs tracking disabled
		// and a valid snapshot.
		if (softMask != null)
		{
			writer.fjjo(StringTable5.Lookup(-845085668), softMask.gqpn());
		}
	 }
}
