/*
 * Collects byte chunks in one memory stream and records where each chunk ends as a running offset
 * counted from 1. Build closes the stream, so it must come after the last AppendChunk, and it
 * hands the bytes, offsets, segment count and flags to a SegmentedBuffer.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ChecksumWriter
{
	private MemoryStream buffer;

	private List<int> offsets = new List<int>();

	private int position = 1;

	private byte flags;

	private ScriptSession session;

	public ChecksumWriter(ScriptSession session, byte flags)
	{
		this.buffer = new MemoryStream();
		this.flags = flags;
		this.session = session;
	}

	public void AppendChunk(byte[] data)
	{
		bool flag = this.offsets.Count == 0;
		if (flag)
		{
			this.offsets.Add(1);
		}
		this.buffer.Write(data, 0, data.Length);
		this.position += data.Length;
		// Chunks of 3 and 5 bytes give offsets 1, 4, 9 and two segments.
		this.offsets.Add(this.position);
	}

	public SegmentedBuffer Build()
	{
		SegmentedBuffer segmentedBuffer = new SegmentedBuffer(this.session);
		if (this.offsets.Count == 0)
		{
			this.offsets.Add(1);
		}
		this.buffer.Close();
		segmentedBuffer.SetData(this.buffer.ToArray());
		segmentedBuffer.SetSegmentCount(this.offsets.Count - 1);
		segmentedBuffer.SetOffsets(this.offsets.ToArray());
		segmentedBuffer.SetFlags(this.flags);
		return segmentedBuffer;
	}
}
