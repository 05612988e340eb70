/*
 * Extends SizedDigest so that a prefix is fed through bsfo before any data and again after each
 * Flush, but only when a function name or customization is given. The prefix joins LengthEncoder's
 * encoding of bsfk / 8 with the name and the customization. Each of those two is prefixed by its
 * length in bits. The result is zero-padded to a multiple of bsfk / 8 bytes. When neither is
 * given, prefix stays null and WriteBlock and Flush act as in the base.
 */
using System.Runtime.CompilerServices;

using Aspose.Cells;

sealed internal class SeededStream : SizedDigest
{
	private readonly byte[] prefix;

	private static readonly byte[] padding = new byte[100];

	[SpecialName]
	public override string ReadText()
	{
		return StringTable.xjd(-301819211) + bsfm;
	}

	public override int WriteBlock(byte[] buffer, int offset, int count)
	{
		if (prefix == null)
		{
			return base.WriteBlock(buffer, offset, count);
		}
		if (!bsfn)
		{
			bsfo(0, 2);
		}
		// With a prefix set, the length goes to bsfo in bits (count << 3), and count is returned.
		bsfo(buffer, offset, (long)count << 3);
		return count;
	}

	public override void Flush()
	{
		base.Flush();
		if (prefix != null)
		{
			WritePrefix();
		}
	}

	public SeededStream(int size, byte[] functionName, byte[] customization)
		: base(size)
	{
		if ((functionName == null || functionName.Length == 0) && (customization == null || customization.Length == 0))
		{
			prefix = null;
			return;
		}
		prefix = ArrayCopier.acro(new byte[3][]
		{
			LengthEncoder.EncodeLength((long)(bsfk / 8)),
			EncodeWithLength(functionName),
			EncodeWithLength(customization)
		});
		WritePrefix();
	}

	public SeededStream(SeededStream other)
		: base(other)
	{
		prefix = ArrayCopier.acrp(other.prefix);
	}

	private static byte[] EncodeWithLength(byte[] data)
	{
		if (ArrayCopier.acrt(data))
		{
			return LengthEncoder.EncodeLength(0L);
		}
		return ArrayCopier.acrt(LengthEncoder.EncodeLength(data.Length * 8L), data);
	}

	private void WritePrefix()
	{
		// Example: block size 136 with a 10-byte prefix leaves remainder 10, so 126 zero bytes
		// follow, 100 in the loop and then 26.
		int blockSize = bsfk / 8;
		bsfo(prefix, 0, prefix.Length);
		int remainder = prefix.Length % blockSize;
		if (remainder != 0)
		{
			int i;
			for (i = blockSize - remainder; i > padding.Length; i -= padding.Length)
			{
				bsfo(padding, 0, padding.Length);
			}
			bsfo(padding, 0, i);
		}
	}
}
