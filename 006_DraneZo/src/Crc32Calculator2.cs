/*
 * Computes a standard CRC-32 over byte arrays or streams, optionally copying a stream to an output
 * while hashing it. A static lookup table is built once and drives every update. Each instance
 * keeps a running register that starts at all ones, is inverted when read, and carries over across
 * AddBytes and stream calls.
 */
using System.IO;

internal sealed class Crc32Calculator2
{
	private long totalBytes;

	private static uint[] crcTable;

	private uint crcValue = 4294967295u;

	public Crc32Calculator2()
	{
	}

	static Crc32Calculator2()
	{
		// Reflected CRC-32 polynomial. Each entry starts as its byte value and is shifted right
		// eight times, xoring this in whenever the dropped low bit was set.
		uint polynomial = 3988292384u;
		crcTable = new uint[256];
		for (uint index = 0u; index < 256; index++)
		{
			uint entry = index;
			for (uint bit = 8u; bit > 0; bit--)
			{
				if ((entry & 1u) == 1u)
				{
					entry = (entry >> 1) ^ polynomial;
				}
				else
				{
					entry >>= 1;
				}
			}
			crcTable[index] = entry;
		}
	}

	internal long GetTotalBytes()
	{
		return totalBytes;
	}

	internal int GetCrcValue()
	{
		return (int)(~crcValue);
	}

	public int ComputeChecksum(Stream input)
	{
		return ComputeChecksumCopy(input, null);
	}

	public int ComputeChecksumCopy(Stream input, Stream output)
	{
		if (input == null)
		{
			throw new CompressionException(StringDecoder2.GetString(1580253661));
		}
		byte[] buffer = new byte[8192];
		int readSize = 8192;
		totalBytes = 0L;
		int count = input.Read(buffer, 0, readSize);
		if (output != null)
		{
			output.Write(buffer, 0, count);
		}
		totalBytes += count;
		while (count > 0)
		{
			AddBytes(buffer, 0, count);
			count = input.Read(buffer, 0, readSize);
			if (output != null)
			{
				output.Write(buffer, 0, count);
			}
			totalBytes += count;
		}
		return (int)(~crcValue);
	}

	public int UpdateChecksum(int crc, byte value)
	{
		return UpdateCrcByte((uint)crc, value);
	}

	internal static int UpdateCrcByte(uint crc, byte value)
	{
		// Performs one table step on a register the caller holds, with no initial or final
		// inversion applied.
		return (int)(crcTable[(int)(crc ^ value) & 0xFF] ^ (crc >> 8));
	}

	public void AddBytes(byte[] buffer, int offset, int count)
	{
		if (buffer == null)
		{
			throw new CompressionException(StringDecoder2.GetString(1580253684));
		}
		for (int i = 0; i < count; i++)
		{
			int position = offset + i;
			// Indexes the table by the register's low byte xor the data byte, then shifts the
			// register right by eight and xors in the entry.
			crcValue = (crcValue >> 8) ^ crcTable[(int)((uint)buffer[position] ^ (crcValue & 0xFF))];
		}
		totalBytes += count;
	}
}
