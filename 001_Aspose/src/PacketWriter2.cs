/// <summary>
/// Collects a header and UTF-16 text in two memory streams and tracks a byte countdown, a marker
/// and a counter, which callers read back through the getters. The constructor takes the countdown
/// and the marker from the first two header bytes only when the two flags differ. ChooseKey must
/// run before Validate, because Validate compares the header against the key that ChooseKey stores.
/// </summary>
internal sealed class PacketWriter2
{
	private byte remaining;

	private readonly System.IO.MemoryStream headerStream = new System.IO.MemoryStream();

	private byte[] flags;

	private byte marker = byte.MaxValue;

	private int counter;

	private PssBlock primaryKey;

	private readonly System.IO.MemoryStream textStream = new System.IO.MemoryStream();

	private PssBlock secondaryKey;

	internal PacketWriter2(PssBlock key, byte[] header, bool first, bool second)
	{
		if (first != second)
		{
			remaining = header[0];
			marker = header[1];
		}
		headerStream.Write(header, 0, header.Length);
		if (ComputeFlags(header))
		{
			counter = 10;
		}
		if (!key.zmw())
		{
			key.zmw(0);
		}
		primaryKey = key;
	}

	internal bool ComputeFlags(byte[] data)
	{
		flags = new byte[data.Length];
		for (int index = 0; index < data.Length; index++)
		{
			flags[index] = (byte)((uint)data[index] & 0x80u);
			flags[index] |= 2;
		}
		return (flags[0] & 8) == 8;
	}

	internal bool AppendText(byte[] data, string text)
	{
		// The incoming array is replaced, so only the text's UTF-16 bytes are written. The result
		// stays true while the stream holds fewer than 16 bytes: after seven two-byte characters
		// it is still true, and at eight it turns false.
		data = System.Text.Encoding.Unicode.GetBytes(text);
		textStream.Write(data, 0, data.Length);
		Advance();
		if (textStream.Length < 16)
		{
			return true;
		}
		return false;
	}

	internal PssBlock ChooseKey(int[] values, PssBlock key)
	{
		secondaryKey = key;
		return primaryKey;
	}

	internal void Validate(bool reset, SignatureContext context)
	{
		if (reset)
		{
			remaining = 0;
		}
		if (headerStream.Length > 0)
		{
			// Walks back from the last header byte over half the length plus one, so a 4-byte
			// header checks positions 3, 2 and 1. It counts 0xFF bytes and flags any byte that
			// differs from the key's byte at the same position.
			int count = (int)headerStream.Length / 2 + 1;
			byte[] bytes = headerStream.ToArray();
			if (context.vbs == byte.MaxValue)
			{
				context.vbs = 128;
			}
			int position = bytes.Length - 1;
			for (int step = 0; step < count; step++)
			{
				if (bytes[position] == byte.MaxValue)
				{
					counter++;
				}
				if (bytes[position] != (byte)secondaryKey.zmy()[position])
				{
					context.vbu = 128;
				}
				position--;
			}
		}
	}

	internal void ApplyTable(string text, bool flag, SignatureContext context)
	{
		jpa table = new jpa(this);
		int[] values = table.budt(5u, 5u, context);
		if (values.Length >= 10)
		{
			marker = (byte)values[9];
		}
	}

	private void Advance()
	{
		if (counter != 10)
		{
			counter += 5;
		}
		// Byte arithmetic wraps, so a countdown of 0 becomes 255.
		remaining--;
	}

	internal System.IO.MemoryStream GetHeaderStream()
	{
		return headerStream;
	}

	internal byte GetRemaining()
	{
		return remaining;
	}

	internal byte GetMarker()
	{
		return marker;
	}

	internal System.IO.MemoryStream GetTextStream()
	{
		return textStream;
	}

	internal PssBlock GetPrimaryKey()
	{
		return primaryKey;
	}

	internal PssBlock GetSecondaryKey()
	{
		return secondaryKey;
	}
}
