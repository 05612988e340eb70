/*
 * Collects up to 32 bytes in the inherited atxe buffer, counting them in atxf, and produces a
 * 32-byte result. The constructor copies atxd from the source object.
 */
using System;

internal sealed class Digest32Writer : BlockHashBase
{
	public Digest32Writer(ghr source)
	{
		atxd = source.atxd;
	}

	public string GetName()
	{
		return StringTable.xjd(-301615752);
	}

	public int HashSize()
	{
		return 32;
	}

	public void WriteByte(byte value)
	{
		// A count above 31 means all 32 slots are used, so one more byte throws.
		if (atxf > 31)
		{
			throw new ArgumentException(StringTable.xjd(-301819277));
		}
		atxe[atxf++] = value;
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		// Same limit for a block: for example, atxf 30 and count 3 give 30 > 29, which throws.
		if (atxf > 32 - count)
		{
			throw new ArgumentException(StringTable.xjd(-301819277));
		}
		Array.Copy(buffer, offset, atxe, atxf, count);
		atxf += count;
	}

	public int ComputeDigest(byte[] output, int offset)
	{
		// atxh fills a local 32-byte block, the static atxg writes 32 bytes to output at offset
		// from it and atxe, and the instance atxg is called last.
		byte[] digest = new byte[32];
		atxh(digest);
		BlockHashBase.atxg(digest, 0, atxe, 0, output, offset, 32);
		atxg();
		return 32;
	}
}
