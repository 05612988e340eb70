/*
 * Reads and writes a record body of three fixed integers (65535, 18, 0), followed by 18
 * length-prefixed UTF-16 strings, where a length of zero marks an empty slot.
 */
using System;
using System.IO;
using System.Text;

internal sealed class Header2 : RecordBase
{
	private string[] entries = new string[18];

	public Header2()
	{
	}

	internal string[] GetEntries()
	{
		return entries;
	}

	internal void SetEntries(string[] values)
	{
		entries = values;
	}

	protected override void ReadBody(BinaryReader reader)
	{
		// The || short-circuits, so reading stops at the first integer that does not match.
		if (BinaryHelper.ReadInt(reader) != 65535 || BinaryHelper.ReadInt(reader) != 18 || BinaryHelper.ReadInt(reader) != 0)
		{
			throw new Exception(StringTable5.Lookup(-843756016));
		}
		for (int i = 0; i < 18; i++)
		{
			int length = BinaryHelper.ReadInt(reader);
			if (length != 0)
			{
				// The length counts UTF-16 characters, so twice as many bytes are read; a length
				// of 5 reads 10 bytes. Slots with length zero keep their previous value, which is
				// null for a new instance.
				byte[] bytes = reader.ReadBytes(length * 2);
				entries[i] = Encoding.Unicode.GetString(bytes);
			}
		}
	}

	protected override void WriteBody(BinaryWriter writer)
	{
		BinaryHelper.WriteInt(writer, 65535);
		BinaryHelper.WriteInt(writer, 18);
		BinaryHelper.WriteInt(writer, 0);
		// Slots 6 and 7 are overwritten with a table string on every write, which also changes the
		// instance's own array.
		entries[6] = StringTable5.Lookup(-844729238);
		entries[7] = StringTable5.Lookup(-844729238);
		for (int i = 0; i < 18; i++)
		{
			if (entries[i] != null)
			{
				// The prefix is the character count, matching what ReadBody expects.
				BinaryHelper.WriteInt(writer, entries[i].Length);
				writer.Write(Encoding.Unicode.GetBytes(entries[i]));
			}
			else
			{
				BinaryHelper.WriteInt(writer, 0);
			}
		}
	}
}
