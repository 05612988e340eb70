/*
 * Reads and writes a count-prefixed table: the uint count, then every record's header, then for
 * each record a uint offset followed by that record's entries. Write mirrors this layout and takes
 * the count from the entry list.
 */
using System.Collections.Generic;
using System.IO;
sealed class RecordTable : RecordBase
{
	private uint count;
	private List<PaletteRecord> entries = new List<PaletteRecord>();
	private uint[] offsets;
	public uint[] GetOffsets()
	{
		return offsets;
	}
	public void SetOffsets(uint[] value)
	{
		offsets = value;
	}
	public List<PaletteRecord> GetEntries()
	{
		return entries;
	}
	public void SetEntries(List<PaletteRecord> value)
	{
		entries = value;
	}
	protected override void Read(BinaryReader reader)
	{
		count = reader.ReadUInt32();
		Stream stream = reader.BaseStream;
		// Each record needs at least a four-byte offset. On seekable streams, a count above the
		// remaining bytes divided by 4 is therefore rejected before any record is read.
		if (stream.CanSeek && count > (stream.Length - stream.Position) / 4)
		{
			throw new EndOfStreamException();
		}
		for (int i = 0; i < count; i++)
		{
			PaletteRecord record = new PaletteRecord();
			record.Load(reader);
			entries.Add(record);
		}
		offsets = new uint[count];
		for (int j = 0; j < count; j++)
		{
			offsets[j] = reader.ReadUInt32();
			for (int k = 0; k < entries[j].GetEntryCount(); k++)
			{
				PaletteEntry entry = new PaletteEntry();
				entry.Load(reader);
				// Entries are stored into the record's own array, so that array must already hold
				// GetEntryCount slots.
				entries[j].GetEntries()[k] = entry;
			}
		}
	}
	protected override void Write(BinaryWriter writer)
	{
		count = (uint)entries.Count;
		writer.Write(count);
		foreach (PaletteRecord item in entries)
		{
			item.Save(writer);
		}
		// Example: three records with a one-element offsets array get [old[0], uint.MaxValue,
		// uint.MaxValue]. An empty table leaves offsets untouched, and offsets beyond count are
		// not written.
		if ((offsets == null || offsets.Length < count) && count > 0)
		{
			uint[] old = offsets;
			offsets = new uint[count];
			for (int i = 0; i < count; i++)
			{
				// Missing offsets are written as uint.MaxValue for each record that lacks one.
				offsets[i] = (old != null && i < old.Length) ? old[i] : uint.MaxValue;
			}
		}
		for (int j = 0; j < count; j++)
		{
			writer.Write(offsets[j]);
			for (int k = 0; k < entries[j].GetEntryCount(); k++)
			{
				entries[j].GetEntries()[k].Save(writer);
			}
		}
	}
}
