/*
 * Reads a variable-length list of big-endian 16-bit entries and a flags word for a named record,
 * starting at a stored offset.
 */
using System.Collections.Generic;

internal sealed class ArrayRecord : NamedObject2
{
	private ushort flags;

	private List<ushort> entries;

	internal ArrayRecord(long offset, string name)
		: base(offset, name)
	{
		entries = new List<ushort>();
	}

	public ushort GetFlags()
	{
		return flags;
	}

	public ushort[] GetEntries()
	{
		return entries.ToArray();
	}

	internal override void Read(BigEndianReader reader)
	{
		// Skips one leading 16-bit word before the flags; then a count of N is followed by exactly
		// N entries, e.g. count 3 reads three more words.
		reader.Seek(base.Checksum);
		reader.ReadUInt16();
		flags = reader.ReadUInt16();
		ushort count = reader.ReadUInt16();
		entries.Capacity = count;
		for (int i = 0; i < count; i++)
		{
			entries.Add(reader.ReadUInt16());
		}
	}
}
