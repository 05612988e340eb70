/*
 * Holds directory entries in index order; entries link to one another by uint indexes, forming a
 * binary tree under the child of entry 0. FindByName walks that tree through GetOtherNode, and
 * Serialize writes every entry in index order and pads the stream to whole sectors.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Collections;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Diagnostics.CodeAnalysis;

internal sealed class NodeCollection
{
	private readonly ArrayList nodes = new ArrayList();

	public NodeCollection()
	{
	}

	[IndexerName("Entry")]
	internal DirectoryEntry this[uint c]
	{
		get
		{
			return (DirectoryEntry)nodes[(int)c];
		}
		set
		{
			nodes[(int)c] = value;
		}
	}

	internal int GetCount()
	{
		return nodes.Count;
	}

	internal void AddNode(DirectoryEntry c)
	{
		nodes.Add(c);
	}

	/// <summary>
	/// Entry 0 must exist, since the indexer throws on an empty collection. The search is preorder
	/// (node, left subtree, right subtree) with exact, case-sensitive name equality.
	/// </summary>
	internal DirectoryEntry FindByName(string c)
	{
		DirectoryEntry dpm = GetOtherNode(this[0u], this[0u].ChildId);
		return dpm == null ? null : FindInTree(dpm, c);
	}

	private DirectoryEntry FindInTree(DirectoryEntry c, string e)
	{
		if (c.Name == e)
		{
			return c;
		}
		DirectoryEntry dpm = GetOtherNode(c, c.LeftSiblingId);
		if (dpm != null)
		{
			DirectoryEntry dpm2 = FindInTree(dpm, e);
			if (dpm2 != null)
			{
				return dpm2;
			}
		}
		DirectoryEntry dpm3 = GetOtherNode(c, c.RightSiblingId);
		if (dpm3 != null)
		{
			DirectoryEntry dpm4 = FindInTree(dpm3, e);
			if (dpm4 != null)
			{
				return dpm4;
			}
		}
		return null;
	}

	/// <summary>
	/// Gives null for uint.MaxValue, an index past the end, or an index pointing back at c itself,
	/// so a self-link cannot make FindInTree recurse forever.
	/// </summary>
	internal DirectoryEntry GetOtherNode(DirectoryEntry c, uint e)
	{
		if (e != uint.MaxValue && e >= 0 && (long)(ulong)e < nodes.Count && c != this[e])
		{
			return this[e];
		}
		return null;
	}

	internal MemoryStream Serialize(ChainWriteContext c)
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
		uint num = 0u;
		while ((long)(ulong)num < nodes.Count)
		{
			this[num].Write(binaryWriter);
			num++;
		}
		DirectoryEntry dpm = new DirectoryEntry();
		// Blank entries are appended until the length is a multiple of SectorSize; the stream is
		// returned positioned at its end, not rewound.
		while (memoryStream.Length % c.Header.SectorSize != 0L)
		{
			dpm.Write(binaryWriter);
		}
		return memoryStream;
	}
}
