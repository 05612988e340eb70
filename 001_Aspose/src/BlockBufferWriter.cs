/*
 * Keeps two SizedDigest instances, sized 128 and 256, and feeds bytes into either one. The range
 * methods pass bytes straight to WriteBlock. The checksum methods call Flush first, then write the
 * whole array and a two-byte suffix built from the value.
 */
using System.Security.Cryptography;
using Aspose.Cells.Utility;

internal sealed class BlockBufferWriter : BinaryRecordBase2
{
	private readonly SizedDigest primary = new SizedDigest(128);

	private readonly SizedDigest secondary = new SizedDigest(256);

	public int PrimaryBlockSize
	{
		get
		{
			return 168;
		}
	}

	public int SecondaryBlockSize
	{
		get
		{
			return 136;
		}
	}

	public void AppendPrimaryChecksum(byte[] data, ushort value)
	{
		AppendChecksum(primary, data, value);
	}

	public void AppendSecondaryChecksum(byte[] data, ushort value)
	{
		AppendChecksum(secondary, data, value);
	}

	public void AppendPrimaryRange(byte[] data, int offset, int count)
	{
		primary.WriteBlock(data, offset, count);
	}

	public void AppendSecondaryRange(byte[] data, int offset, int count)
	{
		secondary.WriteBlock(data, offset, count);
	}

	private static void AppendChecksum(SizedDigest digest, byte[] data, ushort value)
	{
		// The value is split low byte first; for example 0x1234 gives the suffix bytes 0x34 then
		// 0x12.
		byte[] suffix = new byte[2]
		{
			(byte)value,
			(byte)(value >> 8)
		};
		digest.Flush();
		digest.WriteBytes(data, 0, data.Length);
		digest.WriteBytes(suffix, 0, suffix.Length);
	}
}
