/*
 * Moves shapes from source to target by id. The segment's bytes, with any extension bytes
 * appended, hold an int32 count at offset chunkSize (default 20) and int32 ids starting at
 * startOffset (default 32).
 */
using System;

internal sealed class RecordPruner : ExecutableStep
{
	private BlockSegment segment;

	private ShapeList4 source;

	private ShapeList4 target;

	private int startOffset = 32;

	private int chunkSize = 20;

	public int GetStartOffset()
	{
		return this.startOffset;
	}

	public void SetStartOffset(int value)
	{
		this.startOffset = value;
	}

	public int GetChunkSize()
	{
		return this.chunkSize;
	}

	public void SetChunkSize(int value)
	{
		this.chunkSize = value;
	}

	protected override void Execute2()
	{
		byte[] array = this.segment.GetData();
		if (this.segment.GetHeader().HasExtension())
		{
			// Data and extension are joined so the ids can run past the end of the main data.
			array = new byte[this.segment.GetData().Length + this.segment.GetExtension().GetBytes().Length];
			Array.Copy(this.segment.GetData(), array, this.segment.GetData().Length);
			Array.Copy(this.segment.GetExtension().GetBytes(), 0, array, this.segment.GetData().Length, this.segment.GetExtension().GetBytes().Length);
		}
		// The buffer is too short to reach the count field, so nothing moves.
		if (array.Length <= this.GetChunkSize())
		{
			return;
		}
		int num = BinaryConverter.ReadInt32(array, this.GetChunkSize());
		int i = this.GetStartOffset();
		// With a count of 2, ids are read at bytes 32 and 36; the loop also stops once the offset
		// reaches the end of the buffer.
		for (int j = 0; j < num; j++)
		{
			if (i >= array.Length)
			{
				break;
			}
			int id = BinaryConverter.ReadInt32(array, i);
			foreach (BlockSegment item in this.source)
			{
				if (item.GetHeader().GetId() == id)
				{
					this.target.AddShape(item);
					// The foreach ends right after the removal so the changed list is not
					// enumerated again; an id with no match moves nothing.
					this.source.RemoveShape(item);
					break;
				}
			}
			i += 4;
		}
	}

	public RecordPruner(ParentContext parent, BlockSegment segment, ShapeList4 source, ShapeList4 target) : base(parent)
	{
		this.segment = segment;
		this.source = source;
		this.target = target;
	}
}
