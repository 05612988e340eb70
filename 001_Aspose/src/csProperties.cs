/*
 * Decompresses a stream of length-prefixed compressed blocks into one byte array, alongside a few
 * small helpers: a resolver-based blob loader, a cell value matcher and two plain records.
 * DecompressStream reads each block, and DecompressBlock reads the output size and allocates the
 * buffer. DecompressChunk then decodes tag-driven literal and back-reference elements into that
 * buffer through the copy helpers, and the last few input bytes go through a slower bounds-checked
 * path. Bad lengths and offsets throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;

internal sealed class ChunkEntry
{
	internal ChunkEntry()
	{
	}

	internal long Offset;

	internal ChartPropertyRecord Chunk;
}

internal sealed class LzDecompressor
{
	/// <summary>
	/// Reads blocks until fewer than four header bytes remain, so 1 to 3 trailing bytes are
	/// ignored. No blocks give an empty array, and a single block is returned without copying.
	/// </summary>
	public byte[] DecompressStream(Stream c)
	{
		List<byte[]> list = new List<byte[]>();
		int num;
		while (true)
		{
			byte[] array = new byte[4];
			int got = 0;
			int n;
			while (got < 4 && (n = c.Read(array, got, 4 - got)) > 0)
			{
				got += n;
			}
			if (got < 4)
			{
				break;
			}
			// The header's low byte is dropped and its upper 24 bits give the block size: read
			// little-endian, bytes 00 10 00 00 give 16. A header with the top bit set shifts to a
			// negative size and is rejected.
			num = BitConverter.ToInt32(array, 0) >> 8;
			if (num < 0)
			{
				throw new InvalidOperationException("Invalid block length specified to decompressor.");
			}
			array = new byte[num];
			int read = 0;
			while (read < num)
			{
				int count = c.Read(array, read, num - read);
				if (count <= 0)
				{
					break;
				}
				read += count;
			}
			// A short read inside a block is an error, unlike a short header.
			if (read < num)
			{
				throw new InvalidOperationException("Unexpected end of compressed stream.");
			}
			byte[] item = this.DecompressBlock(array, 0, num);
			list.Add(item);
		}
		if (list.Count == 1)
		{
			return list[0];
		}
		int num3 = 0;
		foreach (byte[] array2 in list)
		{
			num3 += array2.Length;
		}
		byte[] array3 = new byte[num3];
		num3 = 0;
		foreach (byte[] array4 in list)
		{
			Buffer.BlockCopy(array4, 0, array3, num3, array4.Length);
			num3 += array4.Length;
		}
		return array3;
	}

	/// <summary>
	/// Reads the output size as a base-128 varint of at most five bytes, low seven bits first,
	/// where bit 128 means another byte follows: 0x96 0x01 gives 22 + 128 = 150.
	/// </summary>
	internal byte[] DecompressBlock(byte[] c, int e, int g)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int end = Math.Min(e + g, c.Length);
		do
		{
			if (num3 >= end || num2 > 28)
			{
				throw new InvalidOperationException("Invalid length header specified to decompressor.");
			}
			num |= (int)(c[num3] & 127) << num2;
			num2 += 7;
		}
		while ((c[num3++] & 128) != 0);
		// Sizes larger than 22 times the remaining input are rejected before any allocation.
		if (num < 0 || (long)num > (long)(end - num3) * 22L)
		{
			throw new InvalidOperationException("Invalid decompressed length specified to decompressor.");
		}
		byte[] array = new byte[num];
		this.DecompressChunk(c, num3, g + e - num3, array, 0, array.Length);
		return array;
	}

	/// <summary>
	/// Decodes the input range e to e+g into i starting at o, with v as the output limit, and
	/// returns the output position after the last byte written.
	/// </summary>
	internal int DecompressChunk(byte[] c, int e, int g, byte[] i, int o, int v)
	{
		int num = e + g;
		int num2 = o;
		int num3 = e;
		// The fast loop runs while at least six bytes remain, so the four-byte read after the tag
		// byte stays inside the array; the rest goes through DecodeTrailingElement.
		while (num3 < num - 5)
		{
			byte b = c[num3++];
			// The top five bits of a table entry give how many extra bytes follow the tag, and
			// WordMasks keeps only those bytes of the four read; the entry's low eight bits are a
			// length.
			ushort num4 = LzDecompressor.TagTable[(int)b];
			byte b2 = (byte)(num4 >> 11);
			uint num5 = BitConverter.ToUInt32(c, num3) & LzDecompressor.WordMasks[(int)b2];
			num3 += (int)(num4 >> 11);
			int num6 = num4 & 255;
			// Tag bytes whose low two bits are zero are literals whose length is the entry length
			// plus the extra value. Other tag bytes are back-references with offset (entry & 1792)
			// plus the extra value.
			if ((b & 3) == 0)
			{
				int num7 = (int)((long)num6 + (long)((ulong)num5));
				LzDecompressor.CopyLiteral(c, num3, i, num2, num7);
				num3 += num7;
				num2 += num7;
			}
			else
			{
				int num8 = num4 & 1792;
				num8 += (int)num5;
				LzDecompressor.CopyMatch(i, num6, num2, v, num8);
				num2 += num6;
			}
		}
		while (num3 < num)
		{
			int[] array = LzDecompressor.DecodeTrailingElement(c, num3, i, v, o, num2);
			num3 = array[0];
			num2 = array[1];
		}
		return num2;
	}

	/// <summary>
	/// Decodes one element the same way as the fast loop, but reads the extra bytes one by one
	/// after a bounds check. The new input and output positions come back as a two-element array.
	/// </summary>
	private static int[] DecodeTrailingElement(byte[] c, int e, byte[] g, int i, int o, int v)
	{
		byte b = c[e++];
		ushort num = LzDecompressor.TagTable[(int)b];
		byte b2 = (byte)(num >> 11);
		uint num2 = 0u;
		if (e + (int)b2 > c.Length)
		{
			throw new InvalidOperationException("Invalid source buffer length specified to decompressor.");
		}
		if (b2 >= 4)
		{
			num2 = (uint)((long)(c[e + 3] & 255) << 24);
		}
		if (b2 >= 3)
		{
			num2 |= (uint)((long)(c[e + 2] & 255) << 16);
		}
		if (b2 >= 2)
		{
			num2 |= (uint)((long)(c[e + 1] & 255) << 8);
		}
		if (b2 >= 1)
		{
			num2 |= (uint)(c[e] & 255);
		}
		e += (int)b2;
		int num3 = num & 255;
		if ((b & 3) == 0)
		{
			int num4 = (int)((long)num3 + (long)((ulong)num2));
			LzDecompressor.CopyLiteral(c, e, g, v, num4);
			e += num4;
			v += num4;
		}
		else
		{
			int num5 = num & 1792;
			num5 += (int)num2;
			LzDecompressor.CopyMatch(g, num3, v, i, num5);
			v += num3;
		}
		return new int[]
		{
			e,
			v
		};
	}

	/// <summary>
	/// Checks that o bytes fit in both buffers before copying. It copies 16 bytes in two 8-byte
	/// pieces when o is at most 16 and both sides have 16 bytes of room; otherwise eight-byte
	/// pieces plus a byte tail up to 64 rounded bytes, else one BlockCopy. The 16-byte path can
	/// write past o, but the caller advances only by o, so later output overwrites the extra.
	/// </summary>
	private static void CopyLiteral(byte[] c, int e, byte[] g, int i, int o)
	{
		int num = g.Length - i;
		int num2 = c.Length - e;
		if (num2 < o || num < o)
		{
			throw new InvalidOperationException("Invalid source and / or destination buffer length specified to decompressor.");
		}
		if (o <= 16 && num >= 16 && num2 >= 16)
		{
			Buffer.BlockCopy(c, e, g, i, 8);
			Buffer.BlockCopy(c, e + 8, g, i + 8, 8);
			return;
		}
		int num3 = o & -8;
		if (num3 <= 64)
		{
			for (int j = 0; j < num3; j += 8)
			{
				Buffer.BlockCopy(c, e + j, g, i + j, 8);
			}
			int num4 = o & 7;
			for (int k = 0; k < num4; k++)
			{
				g[i + num3 + k] = c[e + num3 + k];
			}
			return;
		}
		Buffer.BlockCopy(c, e, g, i, o);
	}

	/// <summary>
	/// Copies e bytes from o bytes back in output c to position g, with i as the limit. The offset
	/// must be positive and must not point before the start, and the length must fit. With an
	/// offset of at least 8, each 8-byte piece of the fast path reads bytes that are already
	/// written, so repeating patterns come out right.
	/// </summary>
	private static void CopyMatch(byte[] c, int e, int g, int i, int o)
	{
		int num = i - g;
		int num2 = g - o;
		if (o <= 0 || num2 < 0 || e > num)
		{
			throw new InvalidOperationException("Invalid copy offset and / or length specified to decompressor.");
		}
		if (e <= 16 && o >= 8 && num >= 16)
		{
			Buffer.BlockCopy(c, num2, c, g, 8);
			Buffer.BlockCopy(c, num2 + 8, c, g + 8, 8);
			return;
		}
		// When at least 10 spare bytes follow the match, CopyOverlapping may write past the match
		// end; otherwise the bytes go one at a time.
		if (num >= e + 10)
		{
			LzDecompressor.CopyOverlapping(c, num2, g, e);
			return;
		}
		LzDecompressor.CopyBytewise(c, num2, c, g, e);
	}

	/// <summary>
	/// Forward byte order lets a source that overlaps the destination repeat bytes just written, so
	/// offset 1 repeats one byte. The do-while copies at least one byte.
	/// </summary>
	private static void CopyBytewise(byte[] c, int e, byte[] g, int i, int o)
	{
		int num;
		do
		{
			g[i++] = c[e++];
			num = o - 1;
			o = num;
		}
		while (num > 0);
	}

	/// <summary>
	/// Widens the gap between source and destination by copying 8 bytes and advancing by the gap
	/// until the gap reaches 8; offset 2 copies at 0 and 2, then stops at gap 8. The rest moves in
	/// 8-byte pieces.
	/// </summary>
	private static void CopyOverlapping(byte[] c, int e, int g, int i)
	{
		int num = 0;
		while (g + num - e < 8)
		{
			Buffer.BlockCopy(c, e, c, g + num, 8);
			num += g + num - e;
		}
		for (int j = 0; j < i - num; j += 8)
		{
			Buffer.BlockCopy(c, e + j, c, g + num + j, 8);
		}
	}

	/// <summary>
	/// Indexed by extra-byte count from 0 to 4; each mask keeps that many low bytes, so 2 gives
	/// 65535.
	/// </summary>
	private static readonly uint[] WordMasks = new uint[]
	{
		0u,
		255u,
		65535u,
		16777215u,
		uint.MaxValue
	};

	/// <summary>
	/// Looked up by tag byte; DecompressChunk and DecodeTrailingElement split each entry into an
	/// extra-byte count, offset high bits and a length.
	/// </summary>
	private static readonly ushort[] TagTable = new ushort[]
	{
		1,
		2052,
		4097,
		8193,
		2,
		2053,
		4098,
		8194,
		3,
		2054,
		4099,
		8195,
		4,
		2055,
		4100,
		8196,
		5,
		2056,
		4101,
		8197,
		6,
		2057,
		4102,
		8198,
		7,
		2058,
		4103,
		8199,
		8,
		2059,
		4104,
		8200,
		9,
		2308,
		4105,
		8201,
		10,
		2309,
		4106,
		8202,
		11,
		2310,
		4107,
		8203,
		12,
		2311,
		4108,
		8204,
		13,
		2312,
		4109,
		8205,
		14,
		2313,
		4110,
		8206,
		15,
		2314,
		4111,
		8207,
		16,
		2315,
		4112,
		8208,
		17,
		2564,
		4113,
		8209,
		18,
		2565,
		4114,
		8210,
		19,
		2566,
		4115,
		8211,
		20,
		2567,
		4116,
		8212,
		21,
		2568,
		4117,
		8213,
		22,
		2569,
		4118,
		8214,
		23,
		2570,
		4119,
		8215,
		24,
		2571,
		4120,
		8216,
		25,
		2820,
		4121,
		8217,
		26,
		2821,
		4122,
		8218,
		27,
		2822,
		4123,
		8219,
		28,
		2823,
		4124,
		8220,
		29,
		2824,
		4125,
		8221,
		30,
		2825,
		4126,
		8222,
		31,
		2826,
		4127,
		8223,
		32,
		2827,
		4128,
		8224,
		33,
		3076,
		4129,
		8225,
		34,
		3077,
		4130,
		8226,
		35,
		3078,
		4131,
		8227,
		36,
		3079,
		4132,
		8228,
		37,
		3080,
		4133,
		8229,
		38,
		3081,
		4134,
		8230,
		39,
		3082,
		4135,
		8231,
		40,
		3083,
		4136,
		8232,
		41,
		3332,
		4137,
		8233,
		42,
		3333,
		4138,
		8234,
		43,
		3334,
		4139,
		8235,
		44,
		3335,
		4140,
		8236,
		45,
		3336,
		4141,
		8237,
		46,
		3337,
		4142,
		8238,
		47,
		3338,
		4143,
		8239,
		48,
		3339,
		4144,
		8240,
		49,
		3588,
		4145,
		8241,
		50,
		3589,
		4146,
		8242,
		51,
		3590,
		4147,
		8243,
		52,
		3591,
		4148,
		8244,
		53,
		3592,
		4149,
		8245,
		54,
		3593,
		4150,
		8246,
		55,
		3594,
		4151,
		8247,
		56,
		3595,
		4152,
		8248,
		57,
		3844,
		4153,
		8249,
		58,
		3845,
		4154,
		8250,
		59,
		3846,
		4155,
		8251,
		60,
		3847,
		4156,
		8252,
		2049,
		3848,
		4157,
		8253,
		4097,
		3849,
		4158,
		8254,
		6145,
		3850,
		4159,
		8255,
		8193,
		3851,
		4160,
		8256
	};
}

internal static class ContentLoader
{
	/// <summary>
	/// Resolves e through g and builds the bytes from the result and c; a null resolution throws
	/// ConversionException.
	/// </summary>
	internal static byte[] LoadBlob(WritableContent c, FunctionWrapper e, IResolver g)
	{
		return ConversionHelper2.CreateWriterForSource(g.Resolve(e) ?? throw new ConversionException(StringTable.xjd(-301788260)), c);
	}
}

internal sealed class CellValueFilter : IMatcher
{
	public CellValueFilter(bool c)
	{
		this.requireText = c;
		this.checkFormulas = false;
	}

	public CellValueFilter(bool c, bool e)
	{
		this.requireText = c;
		this.checkFormulas = e;
	}

	/// <summary>
	/// With neither option set, any non-Null kind matches. Otherwise Null fails, and strings need
	/// non-empty text only when requireText is set. With checkFormulas, formulas need a non-Null
	/// avcz kind and, for strings, a non-empty avda. Every other kind matches, including formulas
	/// when checkFormulas is off.
	/// </summary>
	public bool Matches(TreeNode c, int e)
	{
		if (this.requireText || this.checkFormulas)
		{
			ValueKind5 kind = c.GetColumn(e);
			if (kind == ValueKind5.Null)
			{
				return false;
			}
			if (kind == ValueKind5.String)
			{
				return !this.requireText || ((CellText)c.GetItem(e)).Text.Length > 0;
			}
			if (this.checkFormulas && kind == ValueKind5.Formula)
			{
				FormulaCell formulaCell = (FormulaCell)c.GetItem(e);
				return formulaCell.avcz != ValueKind5.Null && (formulaCell.avcz != ValueKind5.String || ((string)formulaCell.avda).Length > 0);
			}
			return true;
		}
		else
		{
			return c.GetColumn(e) != ValueKind5.Null;
		}
	}

	private readonly bool requireText;

	private readonly bool checkFormulas;
}

internal sealed class CellAreaInfo
{
	internal int Position;

	internal CellArea Area;
}
