/*
 * Turns a styled element tree into placed items. A collector gathers shape groups, and each group
 * is clustered by repeated overlap queries on a spatial tree. The merged items are sorted by order
 * and clustered again. Every cluster becomes one item holding the element FindOwner picks and its
 * union bounds clipped to the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class LineLayout2
{
	/// <summary>
	/// Returns the stack's items top-first, each rewrapped in a new LayoutNode built from the
	/// original; copying into a new stack, popping and the final Reverse together give that order.
	/// </summary>
	private static List<SpatialPartitioner.Item> CloneStack(Stack<SpatialPartitioner.Item> stack)
	{
		if (stack == null)
			return null;

		var result = new List<SpatialPartitioner.Item>();
		var newStack = new Stack<SpatialPartitioner.Item>(stack);
		while (newStack.Count > 0)
		{
			var item = (LayoutNode)newStack.Pop().GetData();
			result.Add(new SpatialPartitioner.Item(item.Bounds(), new LayoutNode(item)));
		}

		result.Reverse();
		return result;
	}

	/// <summary>
	/// True when the element is found in the node's pending stack.
	/// </summary>
	private bool IsPending(StyledElement3 element, LayoutNode node)
	{
		StyledElement3 last = null;

		bool flag = false;
		foreach (StyledElement3 item in node.Pending())
		{
			last = item;

			if (element == last)
			{
				flag = true;
				break;
			}
		}
		return flag;
	}

	/// <summary>
	/// Example: left -5 and right 120 on a page 100 wide become left 0 and right 100.
	/// </summary>
	private static RectangleF ClipToPage(RectangleF rect, SizeF pageSize)
	{
		return RectangleF.FromLTRB(Math.Max(0f, rect.Left), Math.Max(0f, rect.Top), Math.Min(pageSize.Width, rect.Right), Math.Min(pageSize.Height, rect.Bottom));
	}

	/// <summary>
	/// Grows the query to the union of its hits until a query returns no more hits than the one
	/// before; e.g. B, which touches A but not r, is found on the second query and forces another
	/// round.
	/// </summary>
	internal List<Object> LayoutPass(RectangleF r, SpatialPartitioner tree)
	{
		var objs = new List<Object>();
		tree.CollectIntersecting(r, objs);
		var newR = LayoutNode.UnionBounds(objs);
		int num2 = objs.Count;
		objs.Clear();
		tree.CollectIntersecting(newR, objs);
		if (num2 == objs.Count)
			return objs;
		return LayoutPass(LayoutNode.UnionBounds(objs), tree);
	}

	internal List<PlacedItem> BuildLines(StyledElement3 rootElement, SizeF pageSize, bool checkLineBreaks)
	{
		var list2 = new List<PlacedItem>();
		var collector = new LayoutCollector(checkLineBreaks);
		rootElement.__n8434553e4cedd6c23429b2a2(collector);
		// Groups are walked last to first and the result is reversed at the end; marked entries
		// are skipped in both passes.
		for (int i = collector.Groups().Count - 1; i >= 0; i--)
		{
			var group = collector.Groups()[i];

			var tree = new SpatialPartitioner();
			tree.BuildTree(new List<SpatialPartitioner.Item>(group));
			var merged = new List<SpatialPartitioner.Item>();

			foreach (var entry in group)
			{
				if (!((LayoutNode)entry.GetData()).IsMarked())
				{
					var hits = LayoutPass(entry.GetBounds(), tree);
					CollectGroup(hits, merged);
				}
			}

			tree = new SpatialPartitioner();
			merged.Sort(new EntryComparer());
			tree.BuildTree(new List<SpatialPartitioner.Item>(merged));

			foreach (var entry in merged)
			{
				if (!((LayoutNode)entry.GetData()).IsMarked())
				{
					var hits = LayoutPass(entry.GetBounds(), tree);
					list2.Add(new PlacedItem(FindOwner(hits), ClipToPage(LayoutNode.UnionBounds(hits), pageSize)));
				}
			}
		}
		list2.Reverse();
		return list2;
	}

	internal sealed class PlacedItem
	{
		private StyledElement3 node = null;
		private RectangleF bounds = RectangleF.Empty;

		public PlacedItem(StyledElement3 node, RectangleF bounds)
		{
			this.node = node;
			this.bounds = bounds;
		}

		public StyledElement3 Node()
		{
			return node;
		}

		public RectangleF Bounds()
		{
			return bounds;
		}
	}
}
