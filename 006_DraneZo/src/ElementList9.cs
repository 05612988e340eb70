/*
 * Reads a list record: it seeks to the position held in Checksum, reads an unsigned 16-bit count,
 * and then builds that many items, each sharing that position and the owner. A count of zero
 * yields no items.
 */
using System.Collections.Generic;

internal sealed class ElementList9 : BinaryRecordBase
{
	private ushort count;
	private StyleState3 owner;
	private List<ItemStore3> items = new List<ItemStore3>();
	internal ElementList9(long pos, StyleState3 establisher) : base(pos)
	{
		owner = establisher;
	}
	public ItemStore3[] GetItems()
	{
		return items.ToArray();
	}
	internal override void ReadContent(BigEndianReader stream)
	{
		stream.Seek(Checksum);
		count = stream.ReadUInt16();
		for (int i = 0; i < count; i++)
		{
			items.Add(new ItemStore3(Checksum, owner, stream));
		}
	}
}
