/*
 * Splits a page's element tree into layout regions of overlapping content. LayoutVisitor walks the
 * tree and gives each clip path, shape and text a LayoutEntry with a running order number, a copy
 * of its enclosing groups and its bounds, wrapped as spatial index items. ComputeRegions clusters
 * entries that overlap directly or through a chain (SplitRegions) and rewrites each cluster with
 * CollectEntries, which turns clip paths into clip groups stacked on the entries that follow. It
 * then indexes the results, clusters them again and makes each cluster a LayoutRegion clamped to
 * the page. The processed flag keeps a cluster from being handled twice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class LayoutEngine
{
	/// <summary>
	/// Orders index items by the order number of the LayoutEntry they carry, and fails with a cast
	/// error if an item holds anything else.
	/// </summary>
	internal sealed class LayoutItemComparer : IComparer<SpatialIndex.IndexItem>
	{
		public int Compare(SpatialIndex.IndexItem x, SpatialIndex.IndexItem y)
		{
			LayoutEntry obj = (LayoutEntry)x.GetData();
			LayoutEntry obj2 = (LayoutEntry)y.GetData();
			EntryOrderComparer obj3 = new EntryOrderComparer();
			return obj3.Compare(obj, obj2);
		}
	}

	internal sealed class EntryOrderComparer : IComparer<LayoutEntry>
	{
		public int Compare(LayoutEntry x, LayoutEntry y)
		{
			return x.GetOrder().CompareTo(y.GetOrder());
		}
	}

	internal sealed partial class LayoutEntry
	{
		private EntryKind kind;

		private Stack<GroupNode[]> ancestors;

		private object content;

		private bool processed;

		private int order;

		/// <summary>
		/// The initializer's TransformData is replaced by whatever the constructor receives.
		/// </summary>
		private TransformData transform = new TransformData();

		private RectangleF bounds;

		public LayoutEntry(object content, EntryKind kind, Stack<GroupNode[]> ancestors, TransformData transform, int order, RectangleF bounds)
		{
			this.content = content;
			this.kind = kind;
			this.order = order;
			this.ancestors = ancestors;
			this.transform = transform;
			this.bounds = bounds;
		}

		public RectangleF GetBounds2()
		{
			return bounds;
		}

		/// <summary>
		/// A zero width or height becomes 1, so each entry keeps a non-empty area in the spatial
		/// index. For example, (5, 5, 0, 10) is stored as (5, 5, 1, 10). Only an exact zero is
		/// changed, and negative sizes are kept.
		/// </summary>
		public void SetBounds(RectangleF rect)
		{
			float height = rect.Height;
			if (!height.Equals(0f))
			{
				float width = rect.Width;
				if (!width.Equals(0f))
				{
					bounds = rect;
					return;
				}
			}
			bounds = new RectangleF(rect.X, rect.Y, rect.Width.Equals(0f) ? 1f : rect.Width, height.Equals(0f) ? 1f : rect.Height);
		}

		public Stack<GroupNode[]> GetAncestors()
		{
			return ancestors;
		}

		public TransformData GetTransform()
		{
			return transform;
		}

		public int GetOrder()
		{
			return order;
		}

		public void SetOrder(int value)
		{
			order = value;
		}

		public bool IsProcessed()
		{
			return processed;
		}

		public void SetProcessed(bool value)
		{
			processed = value;
		}

		public EntryKind GetKind()
		{
			return kind;
		}

		public object GetContent()
		{
			return content;
		}

		/// <summary>
		/// Returns the smallest rectangle covering every entry's bounds, or RectangleF.Empty for an
		/// empty list. For example, (0,0,2,2) and (5,1,1,4) give left 0, top 0, right 6 and bottom
		/// 5.
		/// </summary>
		internal static RectangleF UnionBounds(List<LayoutEntry> entries)
		{
			if (entries.Count == 0)
			{
				return RectangleF.Empty;
			}
			LayoutEntry first = entries[0];
			RectangleF rectangleF = first.GetBounds2();
			float left = rectangleF.Left;
			float top = rectangleF.Top;
			float right = rectangleF.Right;
			float bottom = rectangleF.Bottom;
			for (int i = 1; i < entries.Count; i++)
			{
				rectangleF = entries[i].GetBounds2();
				left = Math.Min(left, rectangleF.Left);
				top = Math.Min(top, rectangleF.Top);
				right = Math.Max(right, rectangleF.Right);
				bottom = Math.Max(bottom, rectangleF.Bottom);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}
	}

	internal sealed class LayoutRegion
	{
		private GroupNode node;

		private RectangleF region;

		public LayoutRegion(GroupNode node, RectangleF region)
		{
			this.node = node;
			this.region = region;
		}

		public GroupNode GetNode()
		{
			return node;
		}

		public RectangleF GetRegion()
		{
			return region;
		}
	}

	internal sealed class LayoutVisitor : ElementVisitor
	{
		/// <summary>
		/// Each frame is a one-element array holding an open group, and the frame for the innermost
		/// group is on top.
		/// </summary>
		private Stack<GroupNode[]> groups = new Stack<GroupNode[]>();

		private List<SpatialIndex.IndexItem> entries = new List<SpatialIndex.IndexItem>();

		/// <summary>
		/// The order number last issued. Numbers start at 1 and rise by one for each entry in
		/// visiting order.
		/// </summary>
		private int counter;

		private TextMarkerMap markers;

		public LayoutVisitor(TextMarkerMap markers)
		{
			this.markers = markers;
		}

		internal List<SpatialIndex.IndexItem> GetEntries()
		{
			return entries;
		}

		private void AddPath(PathResult path, EntryKind kind)
		{
			// ToArray lists the top of the stack first, so reversing it before rebuilding leaves
			// the innermost group on top of the copy, which CollectEntries depends on for clip
			// entries.
			GroupNode[][] frames = groups.ToArray();
			Array.Reverse(frames);
			Stack<GroupNode[]> stack = new Stack<GroupNode[]>(frames);
			// The entry works on a clone or a new TransformData rather than on the path's own
			// object.
			TransformData transform = ((path.GetTransform() != null) ? path.GetTransform().Clone() : new TransformData());
			int num = counter + 1;
			counter = num;
			LayoutEntry entry = new LayoutEntry(path, kind, stack, transform, num);
			PathCollector collector = new PathCollector();
			path.Accept(collector);
			entry.SetBounds(collector.GetPath().GetBounds(MatrixConverter.ToMatrix(entry.GetTransform())));
			// A negative height under the current transform is handled by multiplying in a
			// vertical flip and measuring again.
			if (entry.GetBounds2().Height < 0f)
			{
				entry.GetTransform().Multiply(new TransformData(1f, 0f, 0f, -1f, 0f, 0f));
				entry.SetBounds(collector.GetPath().GetBounds(MatrixConverter.ToMatrix(entry.GetTransform())));
			}
			entries.Add(new SpatialIndex.IndexItem(entry.GetBounds2(), entry));
		}

		public override void VisitBeginGroup(GroupNode group)
		{
			// The marker records the counter before this group's entries are added. If counter is
			// 3, the marker text is "3" and the group's first entry gets order 4.
			group.SetMarker(new GroupMarker(RectangleF.Empty, counter.ToString()));
			groups.Push(new GroupNode[1] { group });
			if (group.GetClipPath() != null)
			{
				// The group is already on the stack at this point, so it is the top ancestor of
				// its own clip entry.
				AddPath(group.GetClipPath(), EntryKind.Clip);
			}
		}

		public override void VisitEndGroup(GroupNode group)
		{
			groups.Pop();
		}

		public override void VisitShape(PathResult shape)
		{
			AddPath(shape, EntryKind.Shape);
		}

		public override void VisitText(TextElement text)
		{
			Stack<GroupNode[]> stack = new Stack<GroupNode[]>(groups.ToArray());
			TransformData transform = new TransformData();
			int num = counter + 1;
			counter = num;
			LayoutEntry obj = new LayoutEntry(text, EntryKind.Text, stack, transform, num);
			obj.SetBounds(obj.GetTransform().TransformRect(new RectangleF(text.GetLocation(), text.GetSize())));
			RectangleF bounds = obj.GetBounds2();
			if (!string.IsNullOrEmpty(text.GetTag()))
			{
				// The tag must parse as an integer, or int.Parse throws. The marker keeps the
				// bounds as they are before the sign correction below.
				markers.GetMarkers().Add(new TextMarkerMap.Marker(int.Parse(text.GetTag()), bounds));
			}
			// A negative size is turned into a positive rectangle with the same edges. X 10 with
			// width -4 becomes X 6 with width 4.
			if (obj.GetBounds2().Width < 0f || obj.GetBounds2().Height < 0f)
			{
				obj.SetBounds(RectangleF.FromLTRB(Math.Min(obj.GetBounds2().Left, obj.GetBounds2().Right), Math.Min(obj.GetBounds2().Top, obj.GetBounds2().Bottom), Math.Max(obj.GetBounds2().Left, obj.GetBounds2().Right), Math.Max(obj.GetBounds2().Top, obj.GetBounds2().Bottom)));
			}
			entries.Add(new SpatialIndex.IndexItem(obj.GetBounds2(), obj));
		}
	}

	/// <summary>
	/// Tests whether the group is the first element of any frame in the entry's ancestor stack.
	/// </summary>
	private static bool IsAncestor(GroupNode group, LayoutEntry entry)
	{
		bool result = false;
		foreach (GroupNode[] item in entry.GetAncestors())
		{
			if (group == item[0])
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Sorts the caller's list by order, then walks it while keeping a stack of [new clip group,
	/// group that owns the clip] pairs. Clip entries add no result item of their own and show up
	/// only in the ancestors of later entries. Every entry, clip or not, is marked processed.
	/// </summary>
	private static void CollectEntries(List<LayoutEntry> entries, List<SpatialIndex.IndexItem> result)
	{
		LayoutEntry current = null;
		entries.Sort(new EntryOrderComparer());
		Stack<GroupNode[]> stack = new Stack<GroupNode[]>();
		foreach (LayoutEntry entry in entries)
		{
			current = entry;
			// Pairs are popped once the entry no longer lies inside the group that owned the clip,
			// which ends that clip's scope.
			while (stack.Count > 0)
			{
				if (IsAncestor(stack.Peek()[1], current))
				{
					break;
				}
				stack.Pop();
			}
			if (current.GetKind() == EntryKind.Clip)
			{
				GroupNode group = new GroupNode();
				group.SetClipPath((PathResult)current.GetContent());
				if (!current.GetTransform().IsIdentity())
				{
					group.GetClipPath().SetTransform(current.GetTransform());
				}
				GroupNode[] pair = new GroupNode[2]
				{
					group,
					current.GetAncestors().Peek()[0]
				};
				stack.Push(pair);
				current.SetProcessed(true);
			}
			else
			{
				RectangleF rectangleF = current.GetBounds2();
				rectangleF.Inflate(1f, 1f);
				// The item is indexed under bounds that are one unit larger on every side, while
				// the new entry keeps the original bounds. For example, (10,10,5,5) is indexed as
				// (9,9,7,7).
				result.Add(new SpatialIndex.IndexItem(rectangleF, new LayoutEntry(current.GetContent(), current.GetKind(), new Stack<GroupNode[]>(stack.ToArray()), current.GetTransform(), current.GetOrder(), current.GetBounds2())));
				current.SetProcessed(true);
			}
		}
	}

	/// <summary>
	/// Moves a negative X or Y to 0 and caps the width and height at the page size. On a 600×800
	/// page, (-5,10,900,50) becomes (0,10,600,50).
	/// </summary>
	private static RectangleF ClampToPage(RectangleF rect, SizeF pageSize)
	{
		if (rect.X < 0f || rect.Y < 0f || rect.Width > pageSize.Width || rect.Height > pageSize.Height)
		{
			return new RectangleF((rect.X < 0f) ? 0f : rect.X, (rect.Y < 0f) ? 0f : rect.Y, (rect.Width > pageSize.Width) ? pageSize.Width : rect.Width, (rect.Height > pageSize.Height) ? pageSize.Height : rect.Height);
		}
		return rect;
	}

	/// <summary>
	/// Grows the query area until it no longer picks up more entries. If A overlaps B and B
	/// overlaps C, a query on A returns {A,B}, the union of A and B returns {A,B,C}, the counts
	/// differ, and the call repeats on the union of all three, where both counts are 3.
	/// </summary>
	internal List<LayoutEntry> SplitRegions(RectangleF area, SpatialIndex index)
	{
		List<object> list = new List<object>();
		index.Query(area, list);
		List<LayoutEntry> list2 = new List<LayoutEntry>();
		// Every object in the index must be a LayoutEntry, or this cast throws.
		foreach (LayoutEntry item in list)
		{
			list2.Add(item);
		}
		RectangleF rectangleF = LayoutEntry.UnionBounds(list2);
		int count = list2.Count;
		list2.Clear();
		list.Clear();
		index.Query(rectangleF, list);
		list2 = new List<LayoutEntry>();
		foreach (LayoutEntry item2 in list)
		{
			list2.Add(item2);
		}
		if (count == list2.Count)
		{
			return list2;
		}
		return SplitRegions(LayoutEntry.UnionBounds(list2), index);
	}

	internal List<LayoutRegion> ComputeRegions(GroupNode root, SizeF pageSize, TextMarkerMap markers)
	{
		List<LayoutRegion> list = new List<LayoutRegion>();
		LayoutVisitor visitor = new LayoutVisitor(markers);
		root.Accept(visitor);
		SpatialIndex index = new SpatialIndex();
		index.Build(visitor.GetEntries());
		List<SpatialIndex.IndexItem> list2 = new List<SpatialIndex.IndexItem>();
		// Entries already swept into an earlier cluster are marked processed and are skipped here.
		foreach (SpatialIndex.IndexItem item in visitor.GetEntries())
		{
			if (!((LayoutEntry)item.GetData()).IsProcessed())
			{
				CollectEntries(SplitRegions(item.GetBounds(), index), list2);
			}
		}
		index = new SpatialIndex();
		// The collected items are put back into order-number order before the second index is
		// built.
		list2.Sort(new LayoutItemComparer());
		index.Build(new List<SpatialIndex.IndexItem>(list2));
		foreach (SpatialIndex.IndexItem item2 in list2)
		{
			if (!((LayoutEntry)item2.GetData()).IsProcessed())
			{
				List<LayoutEntry> list3 = SplitRegions(item2.GetBounds(), index);
				LayoutRegion region = new LayoutRegion(BuildGroup(list3), ClampToPage(LayoutEntry.UnionBounds(list3), pageSize));
				// Earlier regions that lie entirely inside the new region are dropped before it is
				// added.
				for (int num = list.Count - 1; num >= 0; num--)
				{
					if (region.GetRegion().Contains(list[num].GetRegion()))
					{
						list.Remove(list[num]);
					}
				}
				list.Add(region);
			}
		}
		return list;
	}
}
