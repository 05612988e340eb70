/// <summary>
/// Represents one node of a tree written as linked objects: siblings are joined through previous
/// and next, and each parent keeps its first and last child. AddChild appends to the end of the
/// parent's list and sets the child's parent, and WriteTo reads the parent's object id
/// unconditionally, so a node must be attached this way before it is written. WriteTo emits the
/// node's dictionary with its title, the links that are present, a signed descendant count when it
/// has children, and its target's id. It then writes each child in order after closing its own
/// object. For example, an open node whose children are an open child with two childless children
/// and a closed child with three children writes a count of 4; if the node is closed, it writes -4.
/// </summary>
internal sealed class ElementNode2 : FontMetricsBase
{
	internal readonly string Title;
	internal readonly int Number;
	private readonly IDrawable target;
	private ElementNode2 parent;
	private ElementNode2 previous;
	private ElementNode2 next;
	private ElementNode2 first;
	private ElementNode2 last;
	private bool isOpen;

	internal ElementNode2(BlockStore store, string title, int number, IDrawable target, bool isOpen)
		: base(store)
	{
		Title = title;
		Number = number;
		this.target = target;
		this.isOpen = isOpen;
	}

	public override void WriteTo(PdfWriter2 writer)
	{
		writer.BeginObject(this);
		writer.BeginDictionary();
		if (ApplicationInfo2.GetSettings() != null)
		{
			ApplicationInfo2.GetSettings().Prepare(this);
			writer.WriteValue(ApplicationInfo2.GetSettings());
		}
		writer.WriteString(StringTable.Get(-301289847), Title);
		writer.WriteValue(StringTable.Get(-301289715), parent.GetObjectId());
		if (previous != null)
		{
			writer.WriteValue(StringTable.Get(-301289601), previous.GetObjectId());
		}
		if (next != null)
		{
			writer.WriteValue(StringTable.Get(-301289621), next.GetObjectId());
		}
		if (first != null)
		{
			writer.WriteValue(StringTable.Get(-301289690), first.GetObjectId());
		}
		if (last != null)
		{
			writer.WriteValue(StringTable.Get(-301289711), last.GetObjectId());
		}
		// Count is written only when there are children. It counts all descendants visible when
		// the item is open and is negated when the item is closed.
		if (first != null)
		{
			int count = GetCount();
			writer.WriteValue(StringTable.Get(-301289625), count);
		}
		writer.WriteValue(StringTable.Get(-301289876), target.GetObjectId());
		writer.EndDictionary();
		writer.EndObject(this);
		for (ElementNode2 child = first; child != null; child = child.next)
		{
			child.WriteTo(writer);
		}
	}

	internal void AddChild(ElementNode2 child)
	{
		if (first == null)
		{
			first = child;
		}
		else
		{
			last.next = child;
			child.previous = last;
		}
		last = child;
		child.parent = this;
	}

	private int GetCount()
	{
		int count = 0;
		for (ElementNode2 child = first; child != null; child = child.next)
		{
			count++;
			if (child.isOpen)
			{
				count += child.GetCount();
			}
		}
		if (isOpen)
		{
			return count;
		}
		return -count;
	}

	internal ElementNode2 GetParent()
	{
		return parent;
	}

	internal ElementNode2 GetNextSibling()
	{
		return next;
	}

	internal ElementNode2 GetFirstChild()
	{
		return first;
	}

	internal ElementNode2 GetLastChild()
	{
		return last;
	}
}
