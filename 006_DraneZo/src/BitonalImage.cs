/*
 * Renders a one-bit-per-pixel image through the base filter. The public constructor fills a
 * two-entry palette and then precomputes ZeroPattern and OnePattern by decoding sample values 0
 * and 1 and passing them through the color space. CopyPixels picks one of those patterns for each
 * sample. SetBit sets a destination bit only when the pattern's first byte equals fallbackAlpha,
 * and counts those bits in nonOpaqueCount.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal class BitonalImage : ImageFilterBase {
	/// <summary>
	/// Output for sample values 0 and 1, computed once so CopyPixels does no per-pixel color
	/// conversion.
	/// </summary>
	protected readonly byte[] ZeroPattern;
	protected readonly byte[] OnePattern;

	public BitonalImage(ImageResourceBase source, int column, int row, int depth, IElementVisitor2 visitor, IVectorSource vectors, IIndexSource indices, double scaleX, double scaleY, Color? inkColor)
		: base(source, column, row, depth, PixelFormat.Format1bppIndexed, visitor, vectors, indices, scaleX, scaleY) {
		ColorPalette palette = GetBitmap().Palette;
		if (isImageMask) {
			palette.Entries[0] = Color.FromArgb(255, 255, 255, 255);
			palette.Entries[1] = Color.FromArgb(255, 0, 0, 0);
		} else {
			Color zeroColor, oneColor;
			ReadPaletteColors(source, out zeroColor, out oneColor);
			palette.Entries[0] = zeroColor;
			palette.Entries[1] = oneColor;
		}
		// The ink color replaces palette entry 1 at full alpha, discarding the ink color's own
		// alpha.
		if (inkColor.HasValue)
			palette.Entries[1] = Color.FromArgb(255, inkColor.Value.R, inkColor.Value.G, inkColor.Value.B);
		// Bitmap.Palette hands out a copy, so the edited palette has to be assigned back before
		// the bitmap uses it.
		GetBitmap().Palette = palette;
		// Must be set before BuildPattern runs, because BuildPattern calls Process, which uses
		// colorSpace.
		if (colorSpace == null)
			colorSpace = new GrayscaleColorSpace();
		pixelBuffer = new byte[1];
		rowBuffer = new byte[GetHeight()];
		ZeroPattern = BuildPattern(0);
		OnePattern = BuildPattern(1);
	}

	protected BitonalImage(ImageResourceBase source, int column, int row, int depth, PixelFormat format, IElementVisitor2 visitor, IVectorSource vectors, IIndexSource indices, double scaleX, double scaleY)
		: base(source, column, row, depth, format, visitor, vectors, indices, scaleX, scaleY) {
		pixelBuffer = new byte[1];
		rowBuffer = new byte[GetHeight()];
		ZeroPattern = BuildPattern(0);
		OnePattern = BuildPattern(1);
	}

	/// <summary>
	/// If value falls inside the color-key range, the pattern is a single zero byte. For example,
	/// with range [0,0], value 0 gives {0}.
	/// </summary>
	private byte[] BuildPattern(int value) {
		if (colorKeyMask != null && value >= colorKeyMask.GetRange()[0] && value <= colorKeyMask.GetRange()[1])
			return new byte[1];
		componentValues[0] = decoder.Decode(value, 0);
		byte[] converted = Process(componentValues);
		byte[] copy = new byte[converted.Length];
		// Copies the result into a new array, so each pattern keeps its own bytes rather than the
		// array that Process returned.
		Array.Copy(converted, copy, converted.Length);
		return copy;
	}

	/// <summary>
	/// Any color space other than SampledFunction gives white for 0 and black for 1. Otherwise
	/// entry 0 is resolved to RGB, and color 1 comes from the base decode parameters when the
	/// lookup is no longer than the base bits per component.
	/// </summary>
	protected void ReadPaletteColors(ImageResourceBase source, out Color zeroColor, out Color oneColor) {
		SampledFunction indexed = source.ColorSpace() as SampledFunction;
		if (indexed == null) {
			zeroColor = Color.FromArgb(255, 255, 255, 255);
			oneColor = Color.FromArgb(255, 0, 0, 0);
			return;
		}
		ColorResolver2 resolver = new ColorResolver2();
		IDataSource2 entry = indexed.GetEntry(0);
		byte[] rgb = (resolver.Resolve(entry, indexed.GetBaseColorSpace()) as ValueMapBase).ToBytes();
		zeroColor = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
		if (indexed.GetLookup().Length <= indexed.GetBaseColorSpace().GetBitsPerComponent())
			entry = indexed.GetBaseColorSpace().GetDecodeParms();
		else
			entry = indexed.GetEntry(1);
		rgb = (resolver.Resolve(entry, indexed.GetBaseColorSpace()) as ValueMapBase).ToBytes();
		oneColor = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
		fallbackAlpha = 1;
	}

	public Color GetInkColor() {
		return GetBitmap().Palette.Entries[1];
	}

	public void SetInkColor(Color color) {
		ColorPalette palette = GetBitmap().Palette;
		// Unlike the constructor's ink override, this keeps entry 1's existing alpha.
		byte alpha = palette.Entries[1].A;
		palette.Entries[1] = Color.FromArgb(alpha, color.R, color.G, color.B);
		GetBitmap().Palette = palette;
	}

	protected override bool IsWithoutOverlay() {
		return false;
	}

	protected override byte[] Process(double[] values) {
		return colorSpace.Multiply(values, pixelBuffer);
	}

	protected override byte[] Process(byte[] values) {
		return colorSpace.Multiply(values, pixelBuffer);
	}

	protected override byte[] ProcessMasked(double[] values, byte[] mask, int count) {
		return colorSpace.Blend(values, mask, count);
	}

	protected override byte[] ProcessMasked(byte[] values, byte[] mask, int count) {
		return colorSpace.Blend(values, mask, count);
	}

	/// <summary>
	/// A zero sample picks ZeroPattern and any other value picks OnePattern. The mask row is x
	/// scaled by maskScale, truncated and clamped. For example, with maskScale 2 and maskHeight 15,
	/// x=10 reads mask bit 14.
	/// </summary>
	public override void CopyPixels(byte[] source, Span<byte> destination, Span<byte> mask) {
		int stride = bytesPerPixel;
		if (hasMask && primarySource != null) {
			for (int x = 0; x < GetHeight(); x++) {
				if (PixelSource.TestBit(maskScale == 1d ? x : Math.Min((int)(x * maskScale), maskHeight - 1), mask)) {
					byte[] pattern = source[x * stride] == 0 ? ZeroPattern : OnePattern;
					SetBit(x, pattern, destination);
				}
			}
			return;
		}
		for (int x = 0; x < GetHeight(); x++) {
			byte[] pattern = source[x * stride] == 0 ? ZeroPattern : OnePattern;
			SetBit(x, pattern, destination);
		}
	}

	private void SetBit(int x, byte[] pattern, Span<byte> destination) {
		if (pattern[0] == fallbackAlpha) {
			// Bits are most-significant first: x=10 sets bit 128>>2 = 32 in byte 1.
			destination[x >> 3] |= (byte)(128 >> (x & 7));
			nonOpaqueCount++;
		}
	}
}
