/*
 * Holds a kind byte, start and end indices, a count, a Spacing2 writer and a child list behind
 * get/set pairs. WriteTo prints the scalar fields and the writer's output through a
 * DocumentPrinter. Copy builds a new node that shares the writer and the child nodes but gets its
 * own list. Dispose drops the writer and the list, so WriteTo and Copy need to run before it.
 */
using System.Collections.Generic;

internal sealed class ContextRef : Node2
{
	private byte kind;

	private int startIndex;

	private int endIndex;

	private Spacing2 writer;

	private int count;

	private List<Node2> children = new List<Node2>();

	internal ContextRef()
		: base(NodeKind4.ContextRef)
	{
	}

	internal byte GetKind()
	{
		return kind;
	}

	internal void SetKind(byte value)
	{
		kind = value;
	}

	internal int GetStartIndex()
	{
		return startIndex;
	}

	internal void SetStartIndex(int value)
	{
		startIndex = value;
	}

	internal int GetEndIndex()
	{
		return endIndex;
	}

	internal void SetEndIndex(int value)
	{
		endIndex = value;
	}

	internal Spacing2 GetWriter()
	{
		return writer;
	}

	internal void SetWriter(Spacing2 value)
	{
		writer = value;
	}

	internal int GetCount()
	{
		return count;
	}

	internal void SetCount(int value)
	{
		count = value;
	}

	internal List<Node2> GetChildren()
	{
		return children;
	}

	internal void SetChildren(List<Node2> value)
	{
		children = value;
	}

	/// <summary>
	/// The child list is not printed, only the scalar fields and what the writer emits.
	/// </summary>
	internal override void WriteTo(DocumentPrinter printer)
	{
		printer.AppendPrefixed(StringTable5.Lookup(-843661073)).AppendInt(kind)
			.AppendText(StringTable5.Lookup(-843645437))
			.AppendFixed(startIndex)
			.AppendText(StringTable5.Lookup(-843645411));
		writer.Apply(printer, null).AppendChar(',').AppendFixed(endIndex)
			.AppendText(StringTable5.Lookup(-843645394))
			.AppendInt(count);
	}

	/// <summary>
	/// After this call WriteTo would dereference a null writer, and Copy would pass a null list to
	/// the List constructor, which throws.
	/// </summary>
	public override void Dispose()
	{
		writer = null;
		children = null;
	}

	/// <summary>
	/// Uses a fresh list, so adding or removing children on the copy leaves the source's list
	/// untouched; the nodes themselves are shared.
	/// </summary>
	internal override Node2 Copy()
	{
		return new ContextRef
		{
			kind = GetKind(),
			startIndex = GetStartIndex(),
			endIndex = GetEndIndex(),
			writer = writer,
			count = count,
			children = new List<Node2>(children)
		};
	}
}
