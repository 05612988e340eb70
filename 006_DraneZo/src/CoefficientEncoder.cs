/*
 * Expands packed rows into fixed-stride byte rows. The input holds an 8-byte header whose second
 * ushort is the row count, a key/value byte pair per row, then a bit stream of signed deltas;
 * ReadSignedRun decodes each delta and adds it to a value predicted from table and the row's key.
 */
using System;

internal sealed class CoefficientEncoder
{
	public static byte[] Encode(LookupTable table, byte[] data, ushort count, ushort scale)
	{
		int i;
		BigEndianReader2 br;
		br = new BigEndianReader2(data);
		br.ReadUInt16();
		ushort num;
		num = br.ReadUInt16();
		br.ReadUInt32();
		CoefficientEncoder.TileEntry[] entries = new CoefficientEncoder.TileEntry[num];
		for (i = 0; i < num; i++)
		{
			entries[i] = new CoefficientEncoder.TileEntry();
			entries[i].Key = br.ReadByte();
			entries[i].Value = br.ReadByte();
		}
		BitReader2 bits;
		bits = new BitReader2(data, true);
		int stride;
		bits.SetBytePosition(br.GetPosition());
		// count + 2 rounded up to a multiple of 4: count 5 gives 8, leaving one zero padding byte
		// per row.
		stride = count + 2 + 4 - 1 & ~(4 - 1);
		int j;
		byte[] result = new byte[8 + entries.Length * stride];
		int pos;
		pos = 0;
		for (; pos < 8; pos++)
		{
			result[pos] = data[pos];
		}
		foreach (CoefficientEncoder.TileEntry t in entries)
		{
			result[pos] = t.Key;
			result[pos + 1] = t.Value;
			pos += 2;
			for (j = 0; j < count; j++)
			{
				int value;
				// Fixed-point rounding of Key × value / scale: Key 2, value 100 and scale 50 give
				// 4.
				value = (int)(((64d * t.Key * table.GetUnsignedValue(j) + scale / 2d) / scale + 32d) / 64d);
				int delta;
				delta = CoefficientEncoder.ReadSignedRun(bits);
				result[j + pos] = (byte)(value + delta);
			}
			pos += stride - 2;
		}
		if (pos != result.Length)
		{
			throw new System.InvalidOperationException(StringDecoder2.GetString(
				1580591537));
		}
		return result;
	}

	private static sbyte ReadSignedRun(BitReader2 bits)
	{
		sbyte b;
		b = 0;
		// Unary run of 1 bits ended by a 0; a nonzero run is followed by a sign bit where 0 means
		// negative, so bits 1,1,0,0 give -2.
		for (; bits.ReadBit(); b++)
		{
		}
		if (b != 0 && !bits.ReadBit())
		{
			b *= -1;
		}
		return b;
	}

	private struct TileEntry
	{
		public byte Key;

		public byte Value;
	}
}
