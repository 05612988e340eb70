/*
 * Keeps archive entry headers in index order, finds them by name through their left and right
 * links, and serializes them into a padded stream.
 */
using System.IO;
using System.Text;
using System.Collections;

internal sealed class NodeTree2
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
	internal ArchiveEntryHeader this[uint index]
	{
		get
		{
			return (ArchiveEntryHeader)nodes[(int)index];
		}
		set
		{
			nodes[(int)index] = value;
		}
	}

	/// <summary>
	/// A position in this list is the entry number that the link fields refer to.
	/// </summary>
	private readonly ArrayList nodes = new ArrayList();

	internal int GetCount()
	{
		return this.nodes.Count;
	}

	internal void AddNode(ArchiveEntryHeader node)
	{
		this.nodes.Add(node);
	}

	internal ArchiveEntryHeader FindByName(string name)
	{
		// The search starts at the entry linked from entry 0's thirdOffset, so entry 0 itself is
		// never compared. An empty list throws here.
		ArchiveEntryHeader start = this.GetAtIndex(this[0U], this[0U].thirdOffset);
		return this.FindInSubtree(start, name);
	}

	/// <summary>
	/// Depth-first: the node itself, then its left subtree, then its right; the first match wins.
	/// </summary>
	private ArchiveEntryHeader FindInSubtree(ArchiveEntryHeader node, string name)
	{
		if (node.name == name)
		{
			return node;
		}
		ArchiveEntryHeader left = this.GetAtIndex(node, node.leftSibling);
		if (left != null)
		{
			ArchiveEntryHeader found = this.FindInSubtree(left, name);
			if (found != null)
			{
				return found;
			}
		}
		ArchiveEntryHeader right = this.GetAtIndex(node, node.rightSibling);
		if (right != null)
		{
			ArchiveEntryHeader found2 = this.FindInSubtree(right, name);
			if (found2 != null)
			{
				return found2;
			}
		}
		return null;
	}

	internal ArchiveEntryHeader GetAtIndex(ArchiveEntryHeader node, uint index)
	{
		// uint.MaxValue, an index past the end, or a link back to the same node yields null, which
		// ends that branch.
		if (index != 4294967295u && index >= 0u && (long)((ulong)index) < (long)this.nodes.Count && node != this[index])
		{
			return this[index];
		}
		return null;
	}

	internal MemoryStream ToStream()
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
		uint i;
		for (i = 0u; (long)((ulong)i) < (long)this.nodes.Count; i += 1u)
		{
			this[i].WriteTo(binaryWriter);
		}
		ArchiveEntryHeader padding = new ArchiveEntryHeader();
		// Blank headers are appended until the length is a multiple of 512. The stream is returned
		// positioned at its end, so reset Position before reading it.
		while (memoryStream.Length % 512L != 0L)
		{
			padding.WriteTo(binaryWriter);
		}
		return memoryStream;
	}
}
