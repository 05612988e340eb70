/*
 * Composites 8-bit pixel buffers with premultiplied alpha. BlendRegion is the entry point: it may
 * scale the source by opacity and lines up source, destination and an optional mask at the
 * destination's top-left. It then walks rows, sending each to a per-channel routine or, for 4-byte
 * pixels in mode 14 or above, to a per-pixel routine that works on whole RGB triples through
 * SetLuminosity and SetSaturation. Each routine un-premultiplies colours, applies a mode function
 * and recombines the result with the alpha-weighted compositing formula. Multiply is the
 * fixed-point x*y/255 shared by all of them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal sealed class BlendModes
{
	/// <summary>
	/// OffsetX/OffsetY place the surface in a shared coordinate space; Pixels holds
	/// Width*Height*BytesPerPixel bytes row by row, with alpha as the last byte of each pixel and
	/// colour bytes premultiplied by it, which is how the blend routines read them.
	/// </summary>
	internal sealed class Surface
	{
		internal int OffsetX;

		internal int OffsetY;

		internal int Width;

		internal int Height;

		internal int BytesPerPixel;

		internal byte[] Pixels = new byte[0];

		internal Surface Parent;

		internal int Opacity;

		internal int BlendMode;

		internal int Visibility;

		internal int Mask;
	}

	/// <summary>
	/// Edges in the surfaces' shared coordinates; Right and Bottom are exclusive, being offset plus
	/// size.
	/// </summary>
	internal struct Bounds
	{
		internal int Left;

		internal int Top;

		internal int Right;

		internal int Bottom;
	}

	/// <summary>
	/// Sixteen strings indexed by mode number; IndexOfName and NameAt translate between a string
	/// and its index.
	/// </summary>
	internal List<string> Names = new List<string>(new string[]
	{
		StringDecoder2.GetString(1580714667), StringDecoder2.GetString(1581203484), StringDecoder2.GetString(1581219232), StringDecoder2.GetString(1581179738),
		StringDecoder2.GetString(1581179719), StringDecoder2.GetString(1581179752), StringDecoder2.GetString(1581179774), StringDecoder2.GetString(1581179672),
		StringDecoder2.GetString(1581179688), StringDecoder2.GetString(1581179704), StringDecoder2.GetString(1581179657), StringDecoder2.GetString(1581179848),
		StringDecoder2.GetString(1581179864), StringDecoder2.GetString(1580222339), StringDecoder2.GetString(1580723133), StringDecoder2.GetString(1581165207)
	});

	internal static int Lighten(int backdrop, int source)
	{
		return Math.Max(backdrop, source);
	}

	/// <summary>
	/// Inverts source, then returns about backdrop*255/(255-source), rounded, saturating at 255
	/// once backdrop reaches the inverted source; e.g. backdrop 50, source 155 gives
	/// (25500+100)/200 = 128.
	/// </summary>
	internal static int ColorDodge(int backdrop, int source)
	{
		source = 255 - source;
		if (backdrop == 0)
		{
			return 0;
		}
		if (backdrop >= source)
		{
			return 255;
		}
		return (510 * backdrop + source) / (source << 1);
	}

	/// <summary>
	/// Blends source into destination over the destination's own rectangle and writes the result
	/// back into destination.Pixels. flags 0 selects the masked path, which reads mask as one byte
	/// per pixel; any other value ignores mask. The destination's top-left must lie inside source
	/// and mask so the computed offsets are not negative.
	/// </summary>
	internal static void BlendRegion(ref Surface destination, ref Surface source, int opacity, int mode, int flags, ref Surface mask)
	{
		byte[] sourcePixels;
		// Any result below 255, e.g. flags 0 or opacity 128, scales every source byte, alpha
		// included, by opacity in place, so source.Pixels itself changes; with premultiplied
		// colour this fades the layer uniformly.
		if ((flags & opacity) < 255)
		{
			sourcePixels = source.Pixels;
			int count = source.Width * source.Height * source.BytesPerPixel;
			for (int i = 0; count-- > 0; i++)
			{
				sourcePixels[i] = Convert.ToByte(Multiply(sourcePixels[i], opacity));
			}
		}
		// Bounds come from destination, so destinationOffset works out to 0 and sourceOffset is
		// the destination's top-left inside source; e.g. destination at (10,5), source at (0,0)
		// with width 100 and 4 bytes per pixel gives (5*100+10)*4 = 2040.
		Bounds bounds = GetBounds(ref destination);
		int left = bounds.Left;
		int top = bounds.Top;
		int width = bounds.Right - bounds.Left;
		int height = bounds.Bottom - bounds.Top;
		int bytesPerPixel = source.BytesPerPixel;
		int sourceOffset = ((top - source.OffsetY) * source.Width + (left - source.OffsetX)) * bytesPerPixel;
		// Copying the tails from those offsets lets the row offsets start at 0.
		sourcePixels = new byte[source.Pixels.Length - sourceOffset];
		Buffer.BlockCopy(source.Pixels, sourceOffset, sourcePixels, 0, sourcePixels.Length);
		int destinationOffset = ((top - destination.OffsetY) * destination.Width + (left - destination.OffsetX)) * bytesPerPixel;
		byte[] destinationPixels = new byte[destination.Pixels.Length - destinationOffset];
		Buffer.BlockCopy(destination.Pixels, destinationOffset, destinationPixels, 0, destinationPixels.Length);
		if (flags == 0)
		{
			// The mask has one byte per pixel, hence the factor 1.
			int maskOffset = ((top - mask.OffsetY) * mask.Width + (left - mask.OffsetX)) * 1;
			byte[] maskPixels = new byte[mask.Pixels.Length - maskOffset];
			Buffer.BlockCopy(mask.Pixels, maskOffset, maskPixels, 0, mask.Pixels.Length - maskOffset);
			int sourceRow = 0;
			int destinationRow = 0;
			int maskRow = 0;
			// Each row goes into row-sized arrays because the masked routines index from 0; only
			// the destination row is copied back.
			while (height-- > 0)
			{
				byte[] rowDestination = new byte[width * bytesPerPixel];
				byte[] rowSource = new byte[width * bytesPerPixel];
				byte[] rowMask = new byte[width];
				Buffer.BlockCopy(destinationPixels, destinationRow, rowDestination, 0, rowDestination.Length);
				Buffer.BlockCopy(sourcePixels, sourceRow, rowSource, 0, rowSource.Length);
				Buffer.BlockCopy(maskPixels, maskRow, rowMask, 0, rowMask.Length);
				// Modes 14 and up need a whole RGBA pixel; with other pixel sizes they reach the
				// per-channel routine, whose switch has no such case and uses 255 as the blended
				// value.
				if (bytesPerPixel == 4 && mode >= 14)
				{
					BlendPixelRowWithMask(ref rowDestination, ref rowSource, width, mode, ref rowMask, opacity);
				}
				else
				{
					BlendRowWithMask(ref rowDestination, ref rowSource, bytesPerPixel, width, mode, ref rowMask, opacity);
				}
				Buffer.BlockCopy(rowDestination, 0, destinationPixels, destinationRow, rowDestination.Length);
				// Each buffer moves by its own stride, since the three surfaces can differ in
				// width.
				sourceRow += source.Width * bytesPerPixel;
				destinationRow += destination.Width * bytesPerPixel;
				maskRow += mask.Width;
			}
		}
		else
		{
			int start = 0;
			int startSource = 0;
			while (height-- > 0)
			{
				if (bytesPerPixel == 4 && mode >= 14)
				{
					BlendPixelRow(ref destinationPixels, ref sourcePixels, width, mode, start, startSource);
				}
				else
				{
					BlendRow(ref destinationPixels, ref sourcePixels, bytesPerPixel, width, mode, start, startSource);
				}
				// start indexes the source copy and startSource the destination copy, each moved
				// by its own surface's stride.
				start += source.Width * bytesPerPixel;
				startSource += destination.Width * bytesPerPixel;
			}
		}
		// Writes the blended rows back at the offset they were taken from.
		Buffer.BlockCopy(destinationPixels, 0, destination.Pixels, destinationOffset, destinationPixels.Length);
	}

	/// <summary>
	/// ColorDodge mirrored on the inverted backdrop: a white backdrop gives 255, an inverted
	/// backdrop at or above source gives 0; e.g. backdrop 200, source 110 gives 255 -
	/// (28050+110)/220 = 127.
	/// </summary>
	internal static int ColorBurn(int backdrop, int source)
	{
		backdrop = 255 - backdrop;
		if (backdrop == 0)
		{
			return 255;
		}
		if (backdrop >= source)
		{
			return 0;
		}
		return 255 - (510 * backdrop + source) / (source << 1);
	}

	/// <summary>
	/// Below source 128 the backdrop is darkened by (255-2*source) times b*(255-b), in Multiply
	/// units; otherwise it moves toward a target curve by 2*source-255.
	/// </summary>
	internal static int SoftLight(int backdrop, int source)
	{
		if (source < 128)
		{
			return backdrop - Multiply(Multiply(255 - (source << 1), backdrop), 255 - backdrop);
		}
		int target;
		if (backdrop < 64)
		{
			// Computes 255*((16x-12)x+4)x for x = backdrop/255, the constants scaled by 255 so
			// each Multiply stays in the 0-255 range; 64 is about a quarter of 255.
			target = Multiply(Multiply((backdrop << 4) - 12 * 255, backdrop) + 4 * 255, backdrop);
		}
		else
		{
			// sqrt(255*backdrop) equals 255*sqrt(backdrop/255); e.g. backdrop 64 gives about 127.
			target = (int)Math.Sqrt(255f * (float)backdrop);
		}
		return backdrop + Multiply((source << 1) - 255, target - backdrop);
	}

	internal static int Difference(int backdrop, int source)
	{
		return Math.Abs(backdrop - source);
	}

	/// <summary>
	/// b + s - 2bs/255; e.g. 255 and 255 give 255+255-510 = 0.
	/// </summary>
	internal static int Exclusion(int backdrop, int source)
	{
		return backdrop + source - (Multiply(backdrop, source) << 1);
	}

	/// <summary>
	/// Gives the colour (gr,gg,gb) the luminance of (rr,rg,rb), using weights 77/151/28 out of 256
	/// with +128 to round. Adding delta can push a channel out of 0-255, so scale, in 16.16 fixed
	/// point, pulls all three toward luma just far enough. E.g. (100,100,100) with reference
	/// (200,200,200) gives delta 100, luma 200 and result (200,200,200).
	/// </summary>
	internal static void SetLuminosity(ref int r, ref int g, ref int b, int gr, int gg, int gb, int rr, int rg, int rb)
	{
		int delta = (rr - gr) * 77 + (rg - gg) * 151 + (rb - gb) * 28 + 128 >> 8;
		int red = gr + delta;
		int green = gg + delta;
		int blue = gb + delta;
		int luma = rr * 77 + rg * 151 + rb * 28 + 128 >> 8;
		int scale;
		if (delta > 0)
		{
			int max = Math.Max(red, Math.Max(green, blue));
			// For inputs in 0-255 a positive delta can only overflow 255 and a non-positive one
			// only drop below 0, so one side is checked.
			scale = ((max <= 255) ? 65536 : ((255 - luma << 16) / (max - luma)));
		}
		else
		{
			int min = Math.Min(red, Math.Min(green, blue));
			scale = ((min >= 0) ? 65536 : ((luma << 16) / (luma - min)));
		}
		red = luma + ((red - luma) * scale + 32768 >> 16);
		green = luma + ((green - luma) * scale + 32768 >> 16);
		blue = luma + ((blue - luma) * scale + 32768 >> 16);
		r = red;
		g = green;
		b = blue;
	}

	/// <summary>
	/// Keeps the luminance and channel order of (gr,gg,gb) but stretches its max-minus-min range to
	/// that of (rr,rg,rb), rescaling toward luma if a channel leaves 0-255; grey input returns gg
	/// in all three. E.g. (50,100,150) with reference (0,0,200): scale 131072 (2.0), luma 90,
	/// result (10,110,210).
	/// </summary>
	internal static void SetSaturation(ref int r, ref int g, ref int b, int gr, int gg, int gb, int rr, int rg, int rb)
	{
		int max = Math.Max(gr, Math.Max(gg, gb));
		int min = Math.Min(gr, Math.Min(gg, gb));
		if (min == max)
		{
			r = gg;
			g = gg;
			b = gg;
			return;
		}
		int referenceMin = Math.Min(rr, Math.Min(rg, rb));
		int scale = (Math.Max(rr, Math.Max(rg, rb)) - referenceMin << 16) / (max - min);
		int luma = gr * 77 + gg * 151 + gb * 28 + 128 >> 8;
		int red = luma + ((gr - luma) * scale + 32768 >> 16);
		int green = luma + ((gg - luma) * scale + 32768 >> 16);
		int blue = luma + ((gb - luma) * scale + 32768 >> 16);
		int newMin = Math.Min(red, Math.Min(green, blue));
		int newMax = Math.Max(red, Math.Max(green, blue));
		// Each scale fits one side, 65536 meaning that side needs none; the smaller fits both.
		int lowScale = ((newMin >= 0) ? 65536 : ((luma << 16) / (luma - newMin)));
		int highScale = ((newMax <= 255) ? 65536 : ((255 - luma << 16) / (newMax - luma)));
		scale = Math.Min(lowScale, highScale);
		red = luma + ((red - luma) * scale + 32768 >> 16);
		green = luma + ((green - luma) * scale + 32768 >> 16);
		blue = luma + ((blue - luma) * scale + 32768 >> 16);
		r = red;
		g = green;
		b = blue;
	}

	/// <summary>
	/// Swaps the roles: the second triple's colour with the first triple's luminance.
	/// </summary>
	internal static void Luminosity(ref int r, ref int g, ref int b, int gr, int gg, int gb, int rr, int rg, int rb)
	{
		SetLuminosity(ref r, ref g, ref b, rr, rg, rb, gr, gg, gb);
	}

	/// <summary>
	/// Gives the second triple the first's luminance, then sets that result's saturation range to
	/// the first triple's.
	/// </summary>
	internal static void Color(ref int r, ref int g, ref int b, int gr, int gg, int gb, int rr, int rg, int rb)
	{
		int red = 0;
		int green = 0;
		int blue = 0;
		SetLuminosity(ref red, ref green, ref blue, rr, rg, rb, gr, gg, gb);
		SetSaturation(ref r, ref g, ref b, red, green, blue, gr, gg, gb);
	}

	/// <summary>
	/// Ordinal search; an unknown name returns 0, the same as the first entry.
	/// </summary>
	internal int IndexOfName(string name)
	{
		for (int i = 0; i < Names.Count; i++)
		{
			if (name == Names[i].ToString())
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Out-of-range modes fall back to the same string as Names[0].
	/// </summary>
	internal string NameAt(int mode)
	{
		if (mode >= 0 && mode < Names.Count)
		{
			return Names[mode].ToString();
		}
		return StringDecoder2.GetString(1580714667);
	}

	/// <summary>
	/// Rounded x*y/255 in integers: adding product&gt;&gt;8 before the final shift turns the shift
	/// by 8 into division by 255. E.g. 255*255 gives 65153, plus 254, shifted to 255; 128*255 gives
	/// 128.
	/// </summary>
	internal static int Multiply(int x, int y)
	{
		int product = x * y + 128;
		return product + (product >> 8) >> 8;
	}

	internal static int Screen(int backdrop, int source)
	{
		return backdrop + source - Multiply(backdrop, source);
	}

	/// <summary>
	/// Source up to 127 multiplies by twice the source; above it screens with 2*source-255, e.g.
	/// 145 for source 200.
	/// </summary>
	internal static int HardLight(int backdrop, int source)
	{
		int doubled = source << 1;
		if (source <= 127)
		{
			return Multiply(backdrop, doubled);
		}
		return Screen(backdrop, doubled - 255);
	}

	/// <summary>
	/// Hard light with operands swapped, so the backdrop picks multiply or screen.
	/// </summary>
	internal static int Overlay(int backdrop, int source)
	{
		return HardLight(source, backdrop);
	}

	internal static Bounds GetBounds(ref Surface surface)
	{
		Bounds result = default(Bounds);
		result.Left = surface.OffsetX;
		result.Top = surface.OffsetY;
		result.Right = surface.OffsetX + surface.Width;
		result.Bottom = surface.OffsetY + surface.Height;
		return result;
	}

	internal static int Darken(int backdrop, int source)
	{
		return Math.Min(backdrop, source);
	}

	/// <summary>
	/// Per-channel blend of width pixels of wp bytes, alpha last; start indexes toBlend and
	/// startSource target. Colours are un-premultiplied by 65280/alpha (c*scale&gt;&gt;8 is about
	/// c*255/alpha), blended, then composited as (255-sa)*dst + (255-da)*src + sa*da*blended, each
	/// divided by 255, the first two using stored bytes. Modes without a case use 255; with wp 1
	/// only alpha changes.
	/// </summary>
	internal static void BlendRow(ref byte[] target, ref byte[] toBlend, int wp, int width, int mode, int start, int startSource)
	{
		int alphaIndex = wp - 1;
		while (width-- > 0)
		{
			int srcAlpha = toBlend[alphaIndex + start];
			int dstAlpha = target[alphaIndex + startSource];
			int shared = Multiply(srcAlpha, dstAlpha);
			// Zero alpha gives scale 0, so a transparent pixel reads as black without dividing by
			// zero.
			int srcScale = ((srcAlpha > 0) ? (65280 / srcAlpha) : 0);
			int dstScale = ((dstAlpha > 0) ? (65280 / dstAlpha) : 0);
			int i;
			for (i = 0; i < alphaIndex; i++)
			{
				int src = toBlend[i + start] * srcScale >> 8;
				int dst = target[i + startSource] * dstScale >> 8;
				int blended = 255;
				switch (mode)
				{
				case 0:
					blended = src;
					break;
				case 1:
					blended = Multiply(dst, src);
					break;
				case 2:
					blended = Screen(dst, src);
					break;
				case 3:
					blended = Overlay(dst, src);
					break;
				case 4:
					blended = Darken(dst, src);
					break;
				case 5:
					blended = Lighten(dst, src);
					break;
				case 7:
					blended = ColorDodge(dst, src);
					break;
				case 8:
					blended = ColorBurn(dst, src);
					break;
				case 10:
					blended = HardLight(dst, src);
					break;
				case 11:
					blended = SoftLight(dst, src);
					break;
				case 12:
					blended = Difference(dst, src);
					break;
				case 13:
					blended = Exclusion(dst, src);
					break;
				}
				// E.g. both alphas 255: the first two terms vanish and the channel becomes the
				// blended value.
				target[i + startSource] = (byte)(Multiply(255 - srcAlpha, target[i + startSource]) + Multiply(255 - dstAlpha, toBlend[i + start]) + Multiply(shared, blended));
			}
			// Alpha becomes the union sa + da - sa*da/255; after the loop i is the alpha byte.
			target[i + startSource] = (byte)(dstAlpha + srcAlpha - shared);
			start += wp;
			startSource += wp;
		}
	}

	/// <summary>
	/// RGBA form of BlendRow for modes 14-17, which need all three channels at once; other modes
	/// leave r, g and b at 0, so the shared term adds nothing.
	/// </summary>
	internal static void BlendPixelRow(ref byte[] target, ref byte[] toBlend, int width, int mode, int start, int startSource)
	{
		while (width-- > 0)
		{
			int srcAlpha = toBlend[3 + start];
			int dstAlpha = target[3 + startSource];
			int shared = Multiply(srcAlpha, dstAlpha);
			int srcScale = ((srcAlpha > 0) ? (65280 / srcAlpha) : 0);
			int dstScale = ((dstAlpha > 0) ? (65280 / dstAlpha) : 0);
			int r = 0;
			int g = 0;
			int b = 0;
			int srcR = toBlend[start] * srcScale >> 8;
			int srcG = toBlend[1 + start] * srcScale >> 8;
			int srcB = toBlend[2 + start] * srcScale >> 8;
			int dstR = target[startSource] * dstScale >> 8;
			int dstG = target[1 + startSource] * dstScale >> 8;
			int dstB = target[2 + startSource] * dstScale >> 8;
			switch (mode)
			{
			case 14:
				Color(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
				break;
			case 15:
				SetSaturation(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
				break;
			case 16:
				Luminosity(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
				break;
			case 17:
				SetLuminosity(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
				break;
			}
			target[startSource] = (byte)(Multiply(255 - srcAlpha, target[startSource]) + Multiply(255 - dstAlpha, toBlend[start]) + Multiply(shared, r));
			target[1 + startSource] = (byte)(Multiply(255 - srcAlpha, target[1 + startSource]) + Multiply(255 - dstAlpha, toBlend[1 + start]) + Multiply(shared, g));
			target[2 + startSource] = (byte)(Multiply(255 - srcAlpha, target[2 + startSource]) + Multiply(255 - dstAlpha, toBlend[2 + start]) + Multiply(shared, b));
			target[3 + startSource] = (byte)(dstAlpha + srcAlpha - shared);
			start += 4;
			startSource += 4;
		}
	}

	/// <summary>
	/// Masked row blend: coverage is the mask value scaled by alpha and zero coverage leaves the
	/// pixel untouched. The mask byte is found from the pixel's running position.
	/// </summary>
	internal static void BlendRowWithMask(ref byte[] target, ref byte[] toBlend, int wp, int width, int mode, ref byte[] mask, int alphaValue)
	{
		int alphaIndex = wp - 1;
		int pos = 0;
		// Opacity 255 with mode 0 becomes a copy: any mask byte above 0 gives non-zero coverage
		// and the whole source pixel, alpha included, replaces the destination.
		if (alphaValue == 255 && mode == 0)
		{
			while (width-- > 0)
			{
				int coverage = Multiply(mask[pos / wp], alphaValue);
				if (coverage != 0)
				{
					for (int k = 0; k < wp; k++)
					{
						target[k + pos] = toBlend[k + pos];
					}
				}
				pos += wp;
			}
			return;
		}
		while (width-- > 0)
		{
			int maskAlpha = mask[pos / wp];
			int coverage = Multiply(maskAlpha, alphaValue);
			if (coverage != 0)
			{
				int srcAlpha = toBlend[alphaIndex + pos];
				int dstAlpha = target[alphaIndex + pos];
				// Alpha follows the union rule with coverage in place of source alpha and is
				// stored before the loop, which only reads colour bytes.
				int dstCoverage = Multiply(dstAlpha, coverage);
				int srcScale = ((srcAlpha > 0) ? (65280 / srcAlpha) : 0);
				int dstScale = ((dstAlpha > 0) ? (65280 / dstAlpha) : 0);
				int newAlpha = (target[alphaIndex + pos] = Convert.ToByte(dstAlpha - dstCoverage + coverage));
				// 255*256/mask: mask 255 gives 256 and leaves src unchanged; mask 128 gives 510
				// and about doubles src's distance from dst before clamping.
				int maskScale = ((maskAlpha > 0) ? (65280 / maskAlpha) : 0);
				// A new alpha of 0 leaves the colour bytes as they were.
				if (newAlpha != 0)
				{
					for (int k = 0; k < alphaIndex; k++)
					{
						int src = toBlend[k + pos] * srcScale >> 8;
						int dst = target[k + pos] * dstScale >> 8;
						int blended = 255;
						src = ((src - dst) * maskScale >> 8) + dst;
						if (src < 0)
						{
							src = 0;
						}
						if (src > 255)
						{
							src = 255;
						}
						switch (mode)
						{
						case 0:
							blended = src;
							break;
						case 1:
							blended = Multiply(dst, src);
							break;
						case 2:
							blended = Screen(dst, src);
							break;
						case 3:
							blended = Overlay(dst, src);
							break;
						case 4:
							blended = Darken(dst, src);
							break;
						case 5:
							blended = Lighten(dst, src);
							break;
						case 7:
							blended = ColorDodge(dst, src);
							break;
						case 8:
							blended = ColorBurn(dst, src);
							break;
						case 10:
							blended = HardLight(dst, src);
							break;
						case 11:
							blended = SoftLight(dst, src);
							break;
						case 12:
							blended = Difference(dst, src);
							break;
						case 13:
							blended = Exclusion(dst, src);
							break;
						}
						// Composites in un-premultiplied terms; the clamp keeps Convert.ToByte,
						// which throws outside 0-255, in range before premultiplying by newAlpha.
						blended = Multiply(255 - coverage, dst) + Multiply(Multiply(255 - dstAlpha, src), coverage) + Multiply(dstCoverage, blended);
						if (blended < 0)
						{
							blended = 0;
						}
						if (blended > 255)
						{
							blended = 255;
						}
						target[k + pos] = Convert.ToByte(Multiply(blended, newAlpha));
					}
				}
			}
			pos += wp;
		}
	}

	/// <summary>
	/// RGBA, modes 14-17 form of BlendRowWithMask with the same coverage, alpha and mask-scaling
	/// steps applied to the whole triple.
	/// </summary>
	internal static void BlendPixelRowWithMask(ref byte[] target, ref byte[] toBlend, int width, int mode, ref byte[] mask, int alphaValue)
	{
		int pos = 0;
		while (width-- > 0)
		{
			int maskAlpha = Convert.ToInt32(mask[pos / 4]);
			int coverage = Multiply(maskAlpha, alphaValue);
			if (coverage != 0)
			{
				int srcAlpha = toBlend[3 + pos];
				int dstAlpha = target[3 + pos];
				int dstCoverage = Multiply(dstAlpha, coverage);
				byte newAlpha = Convert.ToByte(dstAlpha - dstCoverage + coverage);
				target[3 + pos] = newAlpha;
				if (newAlpha != 0)
				{
					int maskScale = ((maskAlpha > 0) ? (65280 / maskAlpha) : 0);
					int r = 0;
					int g = 0;
					int b = 0;
					int srcScale = ((srcAlpha > 0) ? (65280 / srcAlpha) : 0);
					int dstScale = ((dstAlpha > 0) ? (65280 / dstAlpha) : 0);
					int srcR = toBlend[pos] * srcScale >> 8;
					int srcG = toBlend[1 + pos] * srcScale >> 8;
					int srcB = toBlend[2 + pos] * srcScale >> 8;
					int dstR = target[pos] * dstScale >> 8;
					int dstG = target[1 + pos] * dstScale >> 8;
					int dstB = target[2 + pos] * dstScale >> 8;
					srcR = Math.Min(255, Math.Max(0, ((srcR - dstR) * maskScale >> 8) + dstR));
					srcG = Math.Min(255, Math.Max(0, ((srcG - dstG) * maskScale >> 8) + dstG));
					srcB = Math.Min(255, Math.Max(0, ((srcB - dstB) * maskScale >> 8) + dstB));
					switch (mode)
					{
					case 14:
						Color(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
						break;
					case 15:
						SetSaturation(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
						break;
					case 16:
						Luminosity(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
						break;
					case 17:
						SetLuminosity(ref r, ref g, ref b, dstR, dstG, dstB, srcR, srcG, srcB);
						break;
					}
					// The first term uses the stored premultiplied destination byte; Math.Abs
					// makes each channel non-negative before premultiplying by newAlpha.
					r = Multiply(255 - coverage, target[pos]) + Multiply(Multiply(255 - dstAlpha, srcR), coverage) + Multiply(dstCoverage, r);
					g = Multiply(255 - coverage, target[1 + pos]) + Multiply(Multiply(255 - dstAlpha, srcG), coverage) + Multiply(dstCoverage, g);
					b = Multiply(255 - coverage, target[2 + pos]) + Multiply(Multiply(255 - dstAlpha, srcB), coverage) + Multiply(dstCoverage, b);
					target[pos] = Convert.ToByte(Multiply(newAlpha, Math.Abs(r)));
					target[1 + pos] = Convert.ToByte(Multiply(newAlpha, Math.Abs(g)));
					target[2 + pos] = Convert.ToByte(Multiply(newAlpha, Math.Abs(b)));
				}
			}
			pos += 4;
		}
	}
}
