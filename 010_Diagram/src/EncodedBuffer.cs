/*
 * Holds a byte array, a flag set at construction when any byte lies between 129 and 191, and an
 * int copy of the last buffer given to WriteBuffer. PatchHeader edits the held array in place, so
 * callers of GetData see the change.
 */
using System.IO;

internal sealed class EncodedBuffer
{
	private bool flagged;
	private byte[] data;
	private int[] values;

	internal EncodedBuffer(byte[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i] > 128 && data[i] < 192)
			{
				flagged = true;
				break;
			}
		}
		this.data = data;
	}

	internal void PatchHeader(int marker, int offset, bool compact)
	{
		if (data.Length < 16)
		{
			return;
		}
		if (data[3] == marker)
		{
			// The cast keeps the low 8 bits: offset 5 stores 35, while offset 16 gives 266 and
			// stores 10.
			data[15] = (byte)ComputeOffset(offset);
		}
		for (int i = 0; i < 10; i++)
		{
			data[i] = compact ? (byte)3 : (byte)54;
		}
	}

	internal int ComputeOffset(int value)
	{
		return value * value + 10;
	}

	internal bool WriteBuffer(MemoryStream stream, byte[] buffer, int length)
	{
		if (length > 100)
		{
			// Each call with a length over 100 flips the flag, so two such calls restore it.
			flagged = !flagged;
		}
		if (stream != null && stream.CanWrite)
		{
			stream.Write(buffer, 0, buffer.Length);
		}
		values = new int[buffer.Length];
		for (int i = 0; i < buffer.Length; i++)
		{
			values[i] = buffer[i];
		}
		if (ReaderSettings.GetDefaultValue() == 48)
		{
			ReaderSettings.SetDefaultValue(255);
		}
		return buffer.Length == 65535;
	}

	internal bool IsFlagged()
	{
		return flagged;
	}

	internal void SetFlagged(bool value)
	{
		flagged = value;
	}

	internal byte[] GetData()
	{
		return data;
	}

	internal int[] GetValues()
	{
		return values;
	}

	internal void SetValues(int[] values)
	{
		this.values = values;
	}
}
