/*
 * Holds the caller's byte array and a flag that is set when any byte lies between 129 and 191.
 * WriteHeader patches that same array in place. WriteBlock writes data to a stream, copies its
 * bytes into lengths and may invert the flag.
 */
using System.IO;

internal sealed class BlockHeader2
{
	private readonly byte[] header;
	private int[] lengths;
	private bool flag = false;

	internal BlockHeader2(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			if (bytes[i] > 128 && bytes[i] < 192)
			{
				this.flag = true;
				break;
			}
		}
		this.header = bytes;
	}

	internal void WriteHeader(int version, int size, bool moveOrCopy)
	{
		if (this.header.Length < 16)
		{
			return;
		}

		if (this.header[3] == version)
		{
			// Only the low 8 bits survive the cast, so size 16 gives 266, which is stored as 10.
			this.header[15] = (byte)ComputeOffset(size);
		}

		for (int index = 0; index < 10; index++)
		{
			this.header[index] = moveOrCopy ? (byte)3 : (byte)54;
		}
	}

	internal static int ComputeOffset(int value)
	{
		return value * value + 10;
	}

	internal bool WriteBlock(MemoryStream stream, byte[] data, int size)
	{
		if (size > 100)
		{
			// A size above 100 inverts the flag on each call, so two such calls restore it.
			this.flag = !this.flag;
		}

		if (stream != null && stream.CanWrite)
		{
			stream.Write(data, 0, data.Length);
		}

		this.lengths = new int[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			this.lengths[i] = data[i];
		}

		if (ErrorReporter2.gjjz() == 48)
		{
			ErrorReporter2.gjka(255);
		}

		return data.Length == 65535;
	}

	internal bool GetFlag()
	{
		return this.flag;
	}

	internal void SetFlag(bool value)
	{
		this.flag = value;
	}

	internal byte[] GetHeader()
	{
		return this.header;
	}

	internal int[] GetLengths()
	{
		return this.lengths;
	}

	internal void SetLengths(int[] value)
	{
		this.lengths = value;
	}
}
