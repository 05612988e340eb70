/*
 * Lays out a block element. Layout first makes sure an ItemLayout exists through Resolve, then
 * scans the children. It notes the first and last nodes with a non-negative index and collects
 * nested and proxy nodes, then lays out the collected nodes between two RaiseBoundary calls. The
 * ItemLayout is created lazily, its width is resolved through the cache, and it is added as a
 * child. ApplyContent appends only while that layout exists, and Layout clears it at the end so
 * that the next call builds a new one.
 */
using System.Collections.Generic;

internal sealed class LayoutNode5 : ContentElement
{
	private ItemLayout layout;

	private int operatorCounter;

	private int width;

	internal LayoutOwner GetOwner()
	{
		return (LayoutOwner)base.Owner;
	}

	/// <summary>
	/// Stores the value used as the depth state of the next ItemLayout that Resolve creates; a
	/// layout that already exists is not affected.
	/// </summary>
	public void SetWidth(int globalOperatorCounter)
	{
		operatorCounter = globalOperatorCounter;
	}

	public override void Layout(ICursor2<NodeBase6> children, RenderOptions6 __cparams)
	{
		Resolve(null);
		BeginLayout();
		NodeBase6 firstEndNode = null;
		ILayoutNode2 firstEnd = null;
		ILayoutNode2 firstFootnoteNode = null;
		NodeBase6 lastFootnoteNode = null;
		List<NodeBase6> footnotes = new List<NodeBase6>();
		while (children.MoveNext())
		{
			NodeBase6 child;
			if ((child = children.Next()) == null)
			{
				continue;
			}
			// Only nodes with an index of 0 or more set the range passed to RaiseBoundary, the
			// first such node and the last.
			if (child.GetIndex() >= 0)
			{
				if (firstEndNode == null)
				{
					firstEndNode = child;
				}
				lastFootnoteNode = child;
			}
			// For a nested node, the node after it is queued instead of the node itself, and that
			// node's parent is tracked: firstEnd keeps the first such parent, while
			// firstFootnoteNode ends up holding the last.
			if (child is NestedNode)
			{
				footnotes.Add(child.GetNext());
				firstFootnoteNode = child.GetNext().GetParent();
				if (firstEnd == null)
				{
					firstEnd = firstFootnoteNode;
				}
			}
			else if (child is SegmentMerger2.ProxyNode)
			{
				footnotes.Add(child);
			}
		}
		RaiseBoundary(true, GetFirstMarker(firstEndNode), GetLastMarker(lastFootnoteNode));
		DeferredValue<NodeBase6> children2 = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(footnotes));
		RenderOptions6 __cparams2 = new RenderOptions6(0, __cparams);
		ILayoutNode2 current;
		// children2 is passed to each node's Layout as its cursor over the collected nodes.
		while ((current = children2.GetValue()) != null)
		{
			// Flags 32 and 128 mark whether the current node is firstEnd or firstFootnoteNode, and
			// the offset and parse mode are copied again from the caller's options on every pass.
			__cparams2.SetFlag(32, current == firstEnd);
			__cparams2.SetFlag(128, current == firstFootnoteNode);
			__cparams2.SetOffset(__cparams.GetOffset());
			__cparams2.SetParseMode(__cparams.GetParseMode());
			current.Layout(children2, __cparams2);
		}
		RaiseBoundary(false, GetFirstMarker(firstEndNode), GetLastMarker(lastFootnoteNode));
		EndLayout();
		// Cleared so that a later Layout or Resolve builds a new ItemLayout; until then
		// ApplyContent does nothing.
		layout = null;
		Complete(lastFootnoteNode);
	}

	public override LayoutBox7 Resolve(LayoutBox7 ASTNode)
	{
		if (layout == null)
		{
			layout = new ItemLayout();
			layout.SetLevel(2);
			layout.SetDepthState(operatorCounter, false, false);
			layout.SetWidth(width);
			CacheWriter.Store(layout, GetOwner().GetCacheKey());
			// The width set before caching is replaced by the width that CacheEvents.Resolve
			// reports for the stored layout.
			int num = CacheEvents.Resolve(layout).GetWidth();
			layout.SetWidth(num);
			AddChild(layout);
		}
		return layout;
	}

	public override void ApplyContent(LayoutBox7 ASTNode)
	{
		if (layout != null)
		{
			layout.Append2((ItemLayout)ASTNode);
		}
	}

	public override Node6 GetResult()
	{
		return GetOwner().GetNode();
	}

	public override AlignmentKind GetKind()
	{
		return AlignmentKind.Block;
	}

	public override AlignmentKind GetCategory()
	{
		return AlignmentKind.Block;
	}
}
