/*
 * Collects field descriptors and serializes them as one table. Entries are numbered from 1 in the
 * order they are added. WriteTable frames the output with a size placeholder that is written first
 * and patched last, so the placeholder must come before the body for the length to cover it.
 */
using System.Collections.Generic;

internal sealed class TableWriter2 : SessionHolder
{
	private short nextIndex = 1;

	private List<FieldDescriptor> entries = new List<FieldDescriptor>();

	private short tableIndex;

	public TableWriter2(PageBuilder2 A_0, short A_1)
		: base(A_0)
	{
		tableIndex = A_1;
	}

	public void AddEntry(short A_0, TransformMatrix4 A_1, string A_2)
	{
		AddEntry(A_0, A_1, A_2, A_3: false);
	}

	public void AddEntry(short A_0, TransformMatrix4 A_1, string A_2, bool A_3)
	{
		// Post-increment: the first entry gets 1, the second 2, and so on.
		short index = nextIndex;
		nextIndex = (short)(index + 1);
		FieldDescriptor item = new FieldDescriptor(A_0, A_1, index, A_2, A_3);
		entries.Add(item);
	}

	public void WriteTable()
	{
		SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
		// Reserves the size slot before the header, table index, entries and the two closing
		// records are written.
		sizeWriter.WritePlaceholder();
		GetSnapshot().gfkg(tableIndex);
		GetSnapshot().gfkg(1);
		PacketEncoder encoder = new PacketEncoder(GetInner());
		foreach (FieldDescriptor entry in entries)
		{
			encoder.WriteStatusFlags(entry);
		}
		GetSnapshot().gfkw((ContentType2)1, 0);
		GetSnapshot().gfkw((ContentType2)0, 0);
		// Fills the reserved slot once the body length is known.
		sizeWriter.PatchLength((ContentType2)39);
	}

	public short GetTableIndex()
	{
		return tableIndex;
	}
}
