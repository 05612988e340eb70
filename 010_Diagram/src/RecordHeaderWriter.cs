/*
 * Back-fills a six-byte record header: BeginBlock reserves it and EndBlock writes the flag and
 * payload length there.
 */
using System.IO;

internal sealed class RecordHeaderWriter : DocumentWrapper
{
	private long blockStart;

	public RecordHeaderWriter(PageWriter2 owner) : base(owner)
	{
	}

	public void BeginBlock()
	{
		this.blockStart = GetOwner().iid().BaseStream.Position;
		GetOwner().iic(new byte[6]);
	}

	public void EndBlock(EntryFlag2 flag)
	{
		// The length excludes the header; a single start field means blocks cannot nest.
		int num = (int)(GetOwner().iid().BaseStream.Position - this.blockStart - 6L);
		GetOwner().iid().Seek((int)this.blockStart, SeekOrigin.Begin);
		GetOwner().iic(flag, num);
		GetOwner().iid().Seek(0, SeekOrigin.End);
	}
}
