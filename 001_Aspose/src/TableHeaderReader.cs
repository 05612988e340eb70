/// <summary>
/// Reads a table header and its fixed-size entries from a little-endian stream. A null table leaves
/// all fields zero and Entries null. Otherwise the reader seeks to the table offset and reads
/// flags, count and entry size (8 bytes). Each entry i is then read from offset + 8 + i ×
/// EntrySize: two single bytes, then dataSize bytes. For example, with offset 100 and EntrySize 10,
/// entry 2 starts at 128. A negative count throws when the array is created.
/// </summary>
internal sealed class TableHeaderReader
{
	internal readonly ushort Flags;

	internal readonly short EntryCount;

	internal readonly int EntrySize;

	internal readonly ByteBuffer6[] Entries;

	internal TableHeaderReader(LittleEndianReader reader, TableRecord table, int dataSize)
	{
		if (table == null)
		{
			Flags = 0;
			EntryCount = 0;
			EntrySize = 0;
			Entries = null;
			return;
		}
		reader.GetStream().Position = table.GetOffset();
		Flags = reader.ReadUInt16Le();
		EntryCount = reader.ReadInt16Le();
		EntrySize = reader.ReadInt32Le();
		Entries = new ByteBuffer6[EntryCount];
		for (int i = 0; i < EntryCount; i++)
		{
			reader.GetStream().Position = table.GetOffset() + 8 + i * EntrySize;
			ByteBuffer6 entry = default(ByteBuffer6);
			entry.SetFirst(reader.ReadUInt8());
			entry.SetSecond(reader.ReadUInt8());
			entry.SetData(reader.ReadBytes(dataSize));
			Entries[i] = entry;
		}
	}
}
