/*
 * Holds a palette header as a 16-byte record. It has an int id, eight reserved bytes, an entry
 * count, a format byte, a channel byte and one padding byte. Reading allocates the entries array,
 * but neither reading nor writing touches the entries.
 */
using System.IO;

internal sealed class PaletteRecord : RecordBase
{
	private int id;

	private byte entryCount;

	private byte format;

	private byte channel;

	public PaletteEntry[] entries;

	public int GetId()
	{
		return id;
	}

	public void SetId(int id)
	{
		this.id = id;
	}

	public byte GetEntryCount()
	{
		return entryCount;
	}

	public void SetEntryCount(byte entryCount)
	{
		this.entryCount = entryCount;
	}

	public PaletteEntry[] GetEntries()
	{
		return entries;
	}

	public void SetEntries(PaletteEntry[] entries)
	{
		this.entries = entries;
	}

	public byte GetFormat()
	{
		return format;
	}

	public void SetFormat(byte format)
	{
		this.format = format;
	}

	public byte GetChannel()
	{
		return channel;
	}

	public void SetChannel(byte channel)
	{
		this.channel = channel;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		id = reader.ReadInt32();
		// Skips the eight reserved bytes, which WriteFields writes back as two zero ints.
		reader.ReadBytes(8);
		entryCount = reader.ReadByte();
		format = reader.ReadByte();
		channel = reader.ReadByte();
		reader.ReadByte();
		// Allocates one slot per counted entry but does not fill it. A count of 0 gives an empty
		// array.
		entries = new PaletteEntry[entryCount];
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		writer.Write(id);
		writer.Write(0);
		writer.Write(0);
		writer.Write(entryCount);
		writer.Write(format);
		writer.Write(channel);
		writer.Write((byte)0);
	}
}
