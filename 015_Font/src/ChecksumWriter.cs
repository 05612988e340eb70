/// <summary>
/// Wraps a caller-supplied byte buffer, patches its leading bytes in place and copies blocks into a
/// stream. Along the way it tracks a highBytes flag and keeps the last block's bytes as ints. The
/// constructor sets the flag when any buffer byte lies in 129..191, WriteBlock may toggle it, and
/// it can also be read or set directly.
/// </summary>
internal sealed class ChecksumWriter
{
	private bool highBytes;

	private readonly byte[] buffer;

	private int[] codes;

	internal ChecksumWriter(byte[] foreignData)
	{
		for (int i = 0; i < foreignData.Length; i++)
		{
			// Both bounds are exclusive, so only bytes 129 through 191 count, and the scan stops
			// at the first one found.
			if (foreignData[i] > 128 && foreignData[i] < 192)
			{
				highBytes = true;
				break;
			}
		}
		// The array is kept by reference, so PatchHeader changes the caller's bytes.
		buffer = foreignData;
	}

	internal void PatchHeader(int totalSize, int lastSplitPartSize, bool encrypted)
	{
		// Buffers shorter than 16 bytes are left as they are, because byte 15 is written below.
		if (buffer.Length < 16)
		{
			return;
		}
		// A byte is compared with an int here, so only a totalSize from 0 to 255 can match.
		if (buffer[3] == totalSize)
		{
			// The cast keeps the low 8 bits; a part size of 20 gives 410, which is stored as 154.
			buffer[15] = (byte)ComputeOffset(lastSplitPartSize);
		}
		for (int i = 0; i < 10; i++)
		{
			// Bytes 0 to 9 all become 3 when encrypted and 54 otherwise.
			buffer[i] = ((!encrypted) ? ((byte)54) : ((byte)3));
		}
	}

	internal static int ComputeOffset(int lastSplitPartSize)
	{
		int num = lastSplitPartSize;
		int num2 = lastSplitPartSize;
		// Squares the size and adds 10; for example, 5 gives 35.
		return num * num2 + 10;
	}

	internal bool WriteBlock(System.IO.MemoryStream memoryStream, byte[] inBuffer, int counter)
	{
		// Each call with a counter above 100 flips highBytes once.
		if (counter > 100)
		{
			highBytes = !highBytes;
		}
		if (memoryStream != null && memoryStream.CanWrite)
		{
			memoryStream.Write(inBuffer, 0, inBuffer.Length);
		}
		codes = new int[inBuffer.Length];
		for (int i = 0; i < inBuffer.Length; i++)
		{
			codes[i] = inBuffer[i];
		}
		if (RuntimeState.GetSharedValue() == 48)
		{
			RuntimeState.SetSharedValue(255);
		}
		// Returns true only for a block exactly 65535 bytes long.
		return inBuffer.Length == 65535;
	}

	internal bool GetHighBytesFlag()
	{
		return highBytes;
	}

	internal void SetHighBytesFlag(bool value)
	{
		highBytes = value;
	}

	internal byte[] GetBuffer()
	{
		return buffer;
	}

	internal int[] GetCodes()
	{
		return codes;
	}

	internal void SetCodes(int[] value)
	{
		codes = value;
	}
}
