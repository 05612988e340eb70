/*
 * Static helpers for reading signed bit fields, scaling font units to a size, filtering glyphs,
 * and adding offset or transform deltas. Each method works only on its arguments and keeps no
 * state between calls.
 */
using System;

internal static class BitUtilities
{
	/// <summary>
	/// Reads length bits that start offset bits below the most significant bit of the 16-bit value,
	/// then sign-extends them. It throws when offset plus length passes 16.
	/// </summary>
	public static sbyte ExtractBits(ushort value, int offset, int length)
	{
		int end = offset + length;
		int mask = (int)(Math.Pow(2.0, (double)length) - 1.0);
		if (end > 16)
		{
			throw new ArgumentException(string.Format(StringDecoder.cnxq(-1297741612), (object)offset, (object)length));
		}
		sbyte bits = 0;
		if (end < 16)
		{
			bits = (sbyte)((uint)value >> 16 - end);
			bits = (sbyte)(bits & mask);
		}
		else
		{
			bits = (sbyte)(value & mask);
		}
		// The sign bit is the top bit of the field. For example, value 0xF000 with offset 0 and
		// length 4 gives 15; bit 8 is set, so 15 is negated, masked to 1 and returned as -1.
		int signBit = (int)Math.Pow(2.0, (double)(length - 1));
		if ((bits & signBit) == 0)
		{
			return bits;
		}
		bits = (sbyte)(~bits + 1);
		bits = (sbyte)(bits & mask);
		bits = (sbyte)(-bits);
		return bits;
	}

	public static void ScaleRatios(double x, double y, uint unitsPerEm, double size, out double scaledX, out double scaledY)
	{
		// Converts font units to the given size: 500 units at 1000 units per em and size 12 gives
		// 6.
		scaledX = x / unitsPerEm * size;
		scaledY = y / unitsPerEm * size;
	}

	public static double ScaleValue(double value, uint unitsPerEm, double size)
	{
		return value / unitsPerEm * size;
	}

	public static bool MatchesFilter(int glyphId, FontGlyphs glyphs, PositionInfo position, FilterOptions options)
	{
		// Only composite glyphs can match. The options are then checked in order: gbdn alone
		// accepts, gbdo looks up the entry indexed by fhvg, and a non-zero gbdp needs fiha and
		// rejects glyphs whose value equals it.
		if (glyphs == null)
		{
			return false;
		}
		CharMap charMap = glyphs.figy();
		if (FontGlyphs.fihf(charMap.gltb(glyphId)) != FontGlyphs.GlyphKind.Composite)
		{
			return false;
		}
		if (options.gbdn())
		{
			return true;
		}
		if (options.gbdo())
		{
			// An index past the end of the gsid array throws rather than returning false.
			if ((long)position.fhvg() > glyphs.fihc().gsid().Length - 1)
			{
				throw new InvalidOperationException(string.Format(StringDecoder.cnxq(-1297741671), (object)position.fhvg(), (object)position.fhvc()));
			}
			return glyphs.fihc().gsid()[position.fhvg()].glth(glyphId);
		}
		if (options.gbdp() != 0)
		{
			if (glyphs.fiha() == null)
			{
				throw new InvalidOperationException(string.Format(StringDecoder.cnxq(-1297741809), (object)options.gbdp(), (object)position.fhvc()));
			}
			return glyphs.fiha().gltb(glyphId) != options.gbdp();
		}
		return false;
	}

	internal static void ComputeOffsets(GlyphInfo glyph, PageContext context, out int offsetX, out int offsetY)
	{
		offsetX = glyph.ccnq();
		offsetY = glyph.ccnr();
		// Only case 3 adjusts the offsets; every other kind, including 1 and 2, keeps the glyph's
		// stored offsets.
		switch (glyph.ccnp())
		{
		case 1:
		case 2:
			break;
		case 3:
			if (context.eces() != 0)
			{
				offsetX += glyph.ccnt().gjqu(context.eces());
			}
			if (context.eceu() != 0)
			{
				offsetY += glyph.ccnt().gjqu(context.eceu());
			}
			break;
		}
	}

	internal static void ApplyTransform(ElementGraphicsState element, TransformState transform, PageContext context)
	{
		// Flags 1 to 8 add fixed deltas to four transform values. Flags 0x10 to 0x80 add to the
		// same four through gjqu, and each is skipped when the context value it uses is zero.
		if ((element.drhp() & 1) != 0)
		{
			transform.gbho(transform.gbhn() + element.drgz());
		}
		if ((element.drhp() & 2) != 0)
		{
			transform.gbhq(transform.gbhp() + element.drhb());
		}
		if ((element.drhp() & 4) != 0)
		{
			transform.gbhs(transform.gbhr() + element.drhd());
		}
		if ((element.drhp() & 8) != 0)
		{
			transform.gbhu(transform.gbht() + element.drhf());
		}
		if ((element.drhp() & 0x10) != 0 && context.eces() != 0)
		{
			transform.gbho(transform.gbhn() + element.drhh().gjqu(context.eces()));
		}
		if ((element.drhp() & 0x20) != 0 && context.eceu() != 0)
		{
			transform.gbhq(transform.gbhp() + element.drhj().gjqu(context.eceu()));
		}
		if ((element.drhp() & 0x40) != 0 && context.eces() != 0)
		{
			transform.gbhs(transform.gbhr() + element.drhl().gjqu(context.eces()));
		}
		if ((element.drhp() & 0x80) != 0 && context.eceu() != 0)
		{
			transform.gbhu(transform.gbht() + element.drhn().gjqu(context.eceu()));
		}
	}

	internal static bool IsBitSet(uint value, ushort bit)
	{
		if (bit > 31)
		{
			return false;
		}
		// Bit 3 gives mask 8; bits above 31 return false before any mask is built.
		int mask = (int)Math.Pow(2.0, (double)bit);
		return ((long)value & mask) != 0;
	}
}
