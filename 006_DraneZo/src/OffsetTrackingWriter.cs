/*
 * Appends byte arrays to a memory buffer and records a running end offset, starting at 1, after
 * each array. Build then packs the bytes, offsets, count and flags into a NoteRecord. For writes
 * of 3 and 5 bytes the offsets are 1, 4, 9 and the count is 2. Build closes the stream, so it must
 * be the last call.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class OffsetTrackingWriter {
	private MemoryStream stream;

	private List<int> offsets = new List<int>();

	private byte flags;

	private DataBlock block;

	private int position = 1;

	public OffsetTrackingWriter(DataBlock block, byte flags)
	{
		stream = new MemoryStream();
		this.flags = flags;
		this.block = block;
	}

	public void Write(byte[] data)
	{
		if (offsets.Count == 0)
		{
			offsets.Add(1);
		}
		stream.Write(data, 0, data.Length);
		position += data.Length;
		offsets.Add(position);
	}

	public NoteRecord Build()
	{
		var record = new NoteRecord(block);
		if (offsets.Count == 0)
		{
			offsets.Add(1);
		}
		stream.Close();
		record.fagp(stream.ToArray());
		record.fagh(offsets.Count - 1);
		record.fagm(offsets.ToArray());
		record.fagj(flags);
		return record;
	}
}
