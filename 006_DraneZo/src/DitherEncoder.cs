/*
 * Copies the first 8 bytes of data, then for each Scale/Offset pair read by the ojn header writes
 * one padded row. Each row holds the pair, then width bytes, and each of those is source.bfxu(j)
 * scaled by Scale/divisor plus a signed delta read from the yhh bits.
 */
using System;

internal sealed class DitherEncoder
{
	public static byte[] EncodeDithered(dot source, byte[] data, ushort width, ushort divisor)
	{
		int offset = 0;
		ojn header = new ojn(data);
		header.dtyd();
		ushort count = header.dtyd();
		header.dtyb();
		DitherEncoder.BytePair[] pairs = new DitherEncoder.BytePair[(int)count];
		for (int i = 0; i < (int)count; i++)
		{
			pairs[i] = default(DitherEncoder.BytePair);
			pairs[i].Scale = header.dtyf();
			pairs[i].Offset = header.dtyf();
		}
		yhh bits = new yhh(data, true);
		bits.gguq(header.dtxx());
		// Two pair bytes plus width samples, rounded up to a multiple of 4: width 5 gives (5+2+3)
		// & -4 = 8.
		int rowSize = (int)(width + 2 + 4 - 1 & -4);
		byte[] result = new byte[8 + pairs.Length * rowSize];
		while (offset < 8)
		{
			result[offset] = data[offset];
			offset++;
		}
		foreach (DitherEncoder.BytePair pair in pairs)
		{
			result[offset] = pair.Scale;
			result[offset + 1] = pair.Offset;
			offset += 2;
			for (int j = 0; j < (int)width; j++)
			{
				// This rounds Scale*sample/divisor: Scale 2, sample 10, divisor 4 gives
				// ((1280+2)/4+32)/64 = 5.5, truncated to 5.
				int value = (int)(((64.0 * (double)pair.Scale * (double)source.bfxu(j) + (double)divisor / 2.0) / (double)divisor + 32.0) / 64.0);
				int delta = DitherEncoder.ReadSignedRun(bits);
				result[j + offset] = (byte)(value + delta);
			}
			offset += rowSize - 2;
		}
		if (offset != result.Length)
		{
			throw new InvalidOperationException(StringTable2.ezih(936786061));
		}
		return result;
	}

	/// <summary>
	/// Counts how often bits.ggur() returns true before the first false. A nonzero count then
	/// consumes one sign bit, and false negates, so true,true,false,false gives -2.
	/// </summary>
	private static sbyte ReadSignedRun(yhh bits)
	{
		sbyte b = 0;
		while (bits.ggur())
		{
			b += 1;
		}
		if (b != 0 && !bits.ggur())
		{
			b *= -1;
		}
		return b;
	}

	private struct BytePair
	{
		public byte Scale;

		public byte Offset;
	}
}
