using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

internal abstract class DataBlock6 : BinaryRecord10
{
	/// <summary>
	/// Size in bytes of this structure
	/// </summary>
	protected long totalSize;

	/// <summary>
	/// Bytes each child adds per entry; zero means the block holds entries only.
	/// </summary>
	private long extraSize; // default: 0L

	public long GetExtraSize()
	{
		return this.extraSize;
	}

	public void SetExtraSize(long value)
	{
		this.extraSize = value;
	}

	/// <summary>
	/// Reads structure from stream
	/// </summary>
	/// <param name="reader">Reader to read from</param>
	protected override void ReadContent(BinaryReader reader)
	{
		// Each entry takes 4 bytes plus GetExtraSize() bytes of child data after a 4-byte lead, so
		// a 20-byte block with extra size 4 gives (20-4)/8 = 2 children and 3 entries.
		long count = (this.totalSize - 4L) / (4L + this.GetExtraSize());
		// One more entry than children is read; with extra size 0 the children loop below is
		// skipped entirely.
		for (long index = 0L; index < count + 1; index++)
		{
			this.Entries.Add((long)ReadEntry(reader));
		}
		// Children are only present when each entry carries extra bytes; a zero extra size means
		// entries only.
		if (this.GetExtraSize() > 0L)
		{
			for (long childIndex = 0L; childIndex < count; childIndex++)
			{
				this.Children.Add((BinaryRecord10)ReadChild(reader));
			}
		}
	}

	/// <summary>
	/// Writes structure to stream
	/// </summary>
	/// <param name="writer">Writer to write to</param>
	protected override void WriteContent(BinaryWriter writer)
	{
		long entry = default;
		foreach (long item in this.Entries)
		{
			entry = item;
			WriteEntry(writer, (object)entry);
		}
		foreach (object child in this.Children)
		{
			WriteChild(writer, child);
		}
	}

	protected System.Collections.Generic.List<long> Entries = new System.Collections.Generic.List<long>();

	protected System.Collections.Generic.List<BinaryRecord10> Children = new System.Collections.Generic.List<BinaryRecord10>();

	protected abstract object ReadEntry(System.IO.BinaryReader reader);
	protected abstract object ReadChild(System.IO.BinaryReader reader);
	protected abstract void WriteEntry(System.IO.BinaryWriter writer, object value);
	protected abstract void WriteChild(System.IO.BinaryWriter writer, object value);

	/// <summary>Initializes a new instance of the <see cref="DataBlock6"/> class. </summary>
	public DataBlock6(long size)
	{
		this.totalSize = size;
	}

	/// <summary>Initializes a new instance of the <see cref="DataBlock6"/> class. </summary>
	public DataBlock6()
	{
	}
}
