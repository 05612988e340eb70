/*
 * Builds tag-133 records that hold an index and a string. The string is stored one byte per
 * character when every character is ASCII and as UTF-16 otherwise.
 */
using System;
using System.Text;

internal sealed class CompactStringRecord : TaggedBlock
{
	private int reserved;

	private short index;

	[BoolFlag(true)]
	internal CompactStringRecord(short index, string text)
	{
		SetTag(133);
		reserved = 0;
		this.index = index;
		byte[] bytes = Encoding.Unicode.GetBytes(text);
		bool wide = false;
		int i;
		// A character stays narrow only if its low UTF-16 byte is at most 127 and its high byte is
		// zero.
		for (i = 0; i < bytes.Length; i++)
		{
			if (i % 2 == 0)
			{
				if (bytes[i] <= 127)
				{
					continue;
				}
				wide = true;
				break;
			}
			if (bytes[i] != 0)
			{
				wide = true;
				break;
			}
		}
		if (wide)
		{
			Data = new byte[2 * text.Length + 2];
			// The length byte keeps only the low 8 bits of the character count.
			Data[0] = (byte)text.Length;
			Data[1] = 1;
			Array.Copy(bytes, 0, Data, 2, bytes.Length);
			SetSize((short)(8 + 2 * text.Length));
			return;
		}
		Data = new byte[text.Length + 2];
		Data[0] = (byte)text.Length;
		byte[] narrow = new byte[text.Length];
		Data[1] = 0;
		int j;
		for (j = 0; j < narrow.Length; j++)
		{
			narrow[j] = bytes[2 * j];
		}
		Array.Copy(narrow, 0, Data, 2, narrow.Length);
		// The size covers the reserved field (4), the index (2), the length and flag bytes (2) and
		// the text, so narrow "ab" gives 10.
		SetSize((short)(8 + text.Length));
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		writer.WriteShort(GetTag());
		writer.WriteShort(GetSize());
		writer.WriteInt(reserved);
		writer.WriteShort(index);
		writer.WriteBytes(Data);
	}
}
