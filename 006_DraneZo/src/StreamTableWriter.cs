/*
 * Records each written node's ordinal with the stream position captured before its entry is
 * written. WriteTable then emits those positions and returns where the table starts. The map is
 * seeded with 0→0, which counts toward the written total but is skipped by the loop from position
 * 1, so one position fewer than the count is listed.
 */
using System.IO;

internal sealed class StreamTableWriter : ContentWriter8
{
	public StreamTableWriter(Stream stream) : base(stream)
	{
		this.offsets = new SortedIntMap();
		this.offsets.Add(0, 0);
	}

	internal int GetEntryCount()
	{
		return this.offsets.GetCount();
	}

	public void WriteNode(ItemBase item)
	{
		this.offsets.Add(item.GetOrdinal(), (int)this.GetOutputStream().Position);
		this.erjs(StringDecoder2.GetString(1580248991), ValueConverter6.ToInvariantText(item.GetOrdinal()));
	}

	public void WriteEnd()
	{
		this.WriteEndEntry();
		this.WriteNamedEntry(StringDecoder2.GetString(1580249007));
	}

	public int WriteTable()
	{
		int position = (int)this.GetOutputStream().Position;
		this.WriteNamedEntry(StringDecoder2.GetString(1580468544));
		this.erjs(StringDecoder2.GetString(1580248994), ValueConverter6.ToInvariantText(this.offsets.GetCount()));
		this.WriteNamedEntry(StringDecoder2.GetString(1580249014));
		for (int i = 1; i < this.offsets.GetCount(); i++)
		{
			this.erjs(StringDecoder2.GetString(1580248665), ValueConverter6.FormatIntegerFour((int)this.offsets.GetValueAt(i)));
		}
		return position;
	}

	private readonly SortedIntMap offsets;
}
