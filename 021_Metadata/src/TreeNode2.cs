/*
 * Describes one directory record at a given offset: it keeps an index and a tag collection,
 * derives its byte length from the tag count, and points to at most one following record.
 */
using GalnoRas.Metadata;
using GalnoRas.Metadata.Exceptions;

internal sealed class TreeNode2 : AlignedRecord, INode
{
	private readonly int index;

	private readonly TiffTagCollection tags;

	private TreeNode2 next;

	public TreeNode2(uint offset, int index, TiffTagCollection tags)
		: base(offset)
	{
		this.index = index;
		this.tags = tags;
	}

	public override ItemState Alignment()
	{
		return ItemState.Directory;
	}

	public override uint Length()
	{
		return TiffValueHelper.GetEntrySize(GetTagCount());
	}

	public int GetIndex()
	{
		return index;
	}

	public TiffTagCollection GetTags()
	{
		return tags;
	}

	public ushort GetTagCount()
	{
		// The cast keeps only the low 16 bits, so a collection of 65536 tags would count as 0.
		return (ushort)GetTags().GetTags().Count;
	}

	public uint GetNextOffset()
	{
		if (GetNext() == null)
		{
			// A zero offset stands for no following record.
			return 0u;
		}
		return GetNext().CurrentOffset();
	}

	public override bool IsNode()
	{
		return true;
	}

	private TreeNode2 GetNext()
	{
		return next;
	}

	private void SetNext(TreeNode2 node)
	{
		next = node;
	}

	public void LinkNext(TreeNode2 node)
	{
		// A node can be linked only once; a second call throws instead of replacing the existing
		// link.
		if (GetNext() == null)
		{
			SetNext(node);
			return;
		}
		throw new GalnoRasMetadataException(StringTable.GetTagName(-510299631));
	}

	public override string ToString()
	{
		return string.Format(StringTable.GetTagName(-510299656), GetIndex(), GetTags(), base.CurrentOffset(), Length(), GetNextOffset());
	}
}
