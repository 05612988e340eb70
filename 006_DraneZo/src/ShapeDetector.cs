/*
 * Finds visual shapes on a page by walking a styled element tree, clustering drawn items that
 * touch, and wrapping each cluster as a new element. DetectShapes drives it. An ElementCollector
 * visitor records every path, clip path and image with its bounds, draw order and ancestor frames,
 * and FindBackground may pull out one large page-covering rectangle and keep its colour. A
 * SpatialPartitioner over the rest lets FindElements grow a region until no new items intersect
 * it, and CollectGroups rebuilds the clip nesting for each cluster. A second round merges the
 * regrouped items into DetectedShape results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class ShapeDetector
{
	/// <summary>
	/// Tests by reference whether the element is the first entry of any frame on the item's
	/// ancestor stack, which is the styled element that frame stands for.
	/// </summary>
	private static bool ContainsAncestor(StyledElement3 element, ShapeDetector.DetectedItem item)
	{
		StyledElement3[] ancestors = null;
		bool found = false;
		foreach (StyledElement3[] entry in item.GetAncestors())
		{
			ancestors = entry;
			if ((object)element == (object)ancestors[0])
			{
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Items are handled in draw order while a stack holds the clip groups still open. Before each
	/// item, frames whose owning element (entry 1) is not among the item's ancestors are popped,
	/// closing clips that no longer apply. A clip item opens a new group element, pushing [group,
	/// its nearest ancestor]. Any other item is copied into result with a snapshot of the open clip
	/// stack and its bounds grown by 1 on each side, so items that only touch still intersect in
	/// the next partition. Every input item is marked processed.
	/// </summary>
	private static void CollectGroups(List<ShapeDetector.DetectedItem> items, List<SpatialPartitioner.Item> result)
	{
		ShapeDetector.DetectedItem current = null;
		items.Sort(new ShapeDetector.ElementOrderComparer());
		Stack<StyledElement3[]> stack = new Stack<StyledElement3[]>();
		foreach (ShapeDetector.DetectedItem item in items)
		{
			current = item;
			while (stack.Count > 0 && !ShapeDetector.ContainsAncestor(stack.Peek()[1], current))
			{
				stack.Pop();
			}
			if (current.GetKind() == ShapeDetector.ElementKind.Clip)
			{
				StyledElement3 group = new StyledElement3();
				group.SetNode((GraphicsPath2)current.GetSource());
				// The matrix is copied onto the group only when ffry() returns false on the clip's
				// transform.
				if (!current.GetTransform().ffry())
				{
					group.__n9706d7f453362f6b42adca51().SetMatrix(current.GetTransform());
				}
				StyledElement3[] entry = new StyledElement3[]
				{
					group,
					current.GetAncestors().Peek()[0]
				};
				stack.Push(entry);
				current.SetProcessed(true);
			}
			else
			{
				RectangleF bounds = current.GetBounds3();
				bounds.Inflate(1f, 1f);
				result.Add(new SpatialPartitioner.Item(bounds, new ShapeDetector.DetectedItem(current.GetSource(), current.GetKind(), new Stack<StyledElement3[]>(stack.ToArray()), current.GetTransform(), current.GetOrder(), current.GetBounds3(), current.GetAttributes())));
				current.SetProcessed(true);
			}
		}
	}

	/// <summary>
	/// Moves a negative X or Y to 0 and caps the width and height at the page size. For example,
	/// (-5, 10, 700, 50) on a 600x800 page becomes (0, 10, 600, 50).
	/// </summary>
	private static RectangleF ClampToPage(RectangleF bounds, SizeF pageSize)
	{
		if (bounds.X < 0f || bounds.Y < 0f || bounds.Width > pageSize.Width || bounds.Height > pageSize.Height)
		{
			return new RectangleF((bounds.X < 0f) ? 0f : bounds.X, (bounds.Y < 0f) ? 0f : bounds.Y, (bounds.Width > pageSize.Width) ? pageSize.Width : bounds.Width, (bounds.Height > pageSize.Height) ? pageSize.Height : bounds.Height);
		}
		return bounds;
	}

	/// <summary>
	/// Grows a search area to a fixed point. It takes the items that intersect the area, then
	/// queries again with their union. If that finds the same number of items the set is closed and
	/// is returned. Otherwise it recurses on the larger union, so chains of touching items end up
	/// in one list.
	/// </summary>
	internal List<ShapeDetector.DetectedItem> FindElements(RectangleF area, SpatialPartitioner partitioner)
	{
		List<object> list = new List<object>();
		partitioner.CollectIntersecting(area, list);
		List<ShapeDetector.DetectedItem> items = new List<ShapeDetector.DetectedItem>();
		foreach (object obj in list)
		{
			items.Add((ShapeDetector.DetectedItem)obj);
		}
		RectangleF union = ShapeDetector.DetectedItem.UnionBounds(items);
		int count = items.Count;
		items.Clear();
		list.Clear();
		partitioner.CollectIntersecting(union, list);
		items = new List<ShapeDetector.DetectedItem>();
		foreach (object obj2 in list)
		{
			items.Add((ShapeDetector.DetectedItem)obj2);
		}
		if (count == items.Count)
		{
			return items;
		}
		return this.FindElements(ShapeDetector.DetectedItem.UnionBounds(items), partitioner);
	}

	/// <summary>
	/// Picks the earliest drawn non-clip item and accepts it as the page background only if every
	/// test passes. It must be a path with no collected attributes, carry the marker that HasMarker
	/// looks for, use a solid brush whose ggdn() is 255, and return null from
	/// __n667b7d698a93aeaba841b06a. It must also be large enough and form an axis-aligned
	/// rectangle. Any failure returns null.
	/// </summary>
	private static SpatialPartitioner.Item FindBackground(List<SpatialPartitioner.Item> elements, SizeF pageSize)
	{
		SpatialPartitioner.Item best = null;
		ShapeDetector.DetectedItem data = null;
		foreach (SpatialPartitioner.Item element in elements)
		{
			data = (ShapeDetector.DetectedItem)element.GetData();
			if (data.GetKind() != ShapeDetector.ElementKind.Clip && (best == null || data.GetOrder() < ((ShapeDetector.DetectedItem)best.GetData()).GetOrder()))
			{
				best = element;
			}
		}
		if (best == null)
		{
			return null;
		}
		ShapeDetector.DetectedItem candidate = (ShapeDetector.DetectedItem)best.GetData();
		if (candidate.GetKind() != ShapeDetector.ElementKind.Path || candidate.GetAttributes().Count > 0)
		{
			return null;
		}
		GraphicsPath2 path = (GraphicsPath2)candidate.GetSource();
		SolidFillBrush brush = path.GetStrokePaint() as SolidFillBrush;
		if (!ShapeDetector.HasMarker(path) || brush == null || brush.GetSource3().ggdn() != 255 || path.__n667b7d698a93aeaba841b06a() != null)
		{
			return null;
		}
		RectangleF bounds = candidate.GetBounds3();
		float pageArea = pageSize.Width * pageSize.Height;
		float area = bounds.Width * bounds.Height;
		// Each side must reach 60% of the page and the area 50%. For example, on a 600x800 page a
		// 400x500 box passes the width (400 ≥ 360) and height (500 ≥ 480) tests but fails on area
		// (200000 < 240000).
		if (pageArea <= 0f || bounds.Width < pageSize.Width * 0.6f || bounds.Height < pageSize.Height * 0.6f || area < pageArea * 0.5f)
		{
			return null;
		}
		if (!ShapeDetector.IsAxisAlignedRectangle(path, candidate.GetTransform()))
		{
			return null;
		}
		return best;
	}

	/// <summary>
	/// Walks up from the path through its parents. The first node holding the resource key decides
	/// the result by a case-insensitive match against the expected value, and nodes further up are
	/// not checked.
	/// </summary>
	private static bool HasMarker(GraphicsPath2 path)
	{
		for (Node5 node = path; node != null; node = node.GetParent())
		{
			if (node.GetResources().eqvt(StringDecoder2.GetString(1580669378)))
			{
				return string.Equals(node.GetResources()[StringDecoder2.GetString(1580669378)], StringDecoder2.GetString(1580455488), StringComparison.OrdinalIgnoreCase);
			}
		}
		return false;
	}

	/// <summary>
	/// Accepts a path whose single child is a closed subpath made only of point runs. Once points
	/// within 0.1 of each other are merged, exactly four distinct points must remain. After the
	/// transform is applied, each point must sit on the min or max X and on the min or max Y, and
	/// together they must fill all four corners.
	/// </summary>
	private static bool IsAxisAlignedRectangle(GraphicsPath2 path, TransformMatrix4 transform)
	{
		if (path.GetChildCount() != 1)
		{
			return false;
		}
		ClosedPath closedPath = path[0] as ClosedPath;
		if (closedPath == null || !closedPath.IsClosed() || closedPath.GetChildCount() == 0)
		{
			return false;
		}
		List<PointF> points = new List<PointF>();
		for (int i = 0; i < closedPath.GetChildCount(); i++)
		{
			PointPath pointPath = closedPath[i] as PointPath;
			if (pointPath == null)
			{
				return false;
			}
			foreach (PointF point in pointPath.GetPoints())
			{
				bool flag = false;
				foreach (PointF known in points)
				{
					if (ShapeDetector.AreClose(point, known))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					points.Add(point);
				}
			}
		}
		if (points.Count != 4)
		{
			return false;
		}
		PointF[] array = points.ToArray();
		if (transform != null && !transform.ffry())
		{
			transform.ffsc(array);
		}
		float minX = array[0].X;
		float maxX = array[0].X;
		float minY = array[0].Y;
		float maxY = array[0].Y;
		for (int j = 1; j < array.Length; j++)
		{
			minX = Math.Min(minX, array[j].X);
			maxX = Math.Max(maxX, array[j].X);
			minY = Math.Min(minY, array[j].Y);
			maxY = Math.Max(maxY, array[j].Y);
		}
		// A box with no width or no height cannot be a rectangle, and without this check one point
		// could match both minX and maxX.
		if (ShapeDetector.AreClose(minX, maxX) || ShapeDetector.AreClose(minY, maxY))
		{
			return false;
		}
		// Position bits are minX=1, maxX=2, minY=4 and maxY=8, so 5, 6 and 9 name three corners
		// and the remaining case, 10, names the fourth. For example, (0,0), (10,0), (10,5) and
		// (0,5) give positions 5, 6, 10 and 9, which set corner bits 1, 2, 8 and 4 for a total of
		// 15. A repeated corner returns false.
		int corners = 0;
		foreach (PointF corner in array)
		{
			int position = 0;
			if (ShapeDetector.AreClose(corner.X, minX))
			{
				position |= 1;
			}
			else if (ShapeDetector.AreClose(corner.X, maxX))
			{
				position |= 2;
			}
			else
			{
				return false;
			}
			if (ShapeDetector.AreClose(corner.Y, minY))
			{
				position |= 4;
			}
			else if (ShapeDetector.AreClose(corner.Y, maxY))
			{
				position |= 8;
			}
			else
			{
				return false;
			}
			int cornerBit;
			if (position == 5)
			{
				cornerBit = 1;
			}
			else if (position == 6)
			{
				cornerBit = 2;
			}
			else if (position == 9)
			{
				cornerBit = 4;
			}
			else
			{
				cornerBit = 8;
			}
			if ((corners & cornerBit) != 0)
			{
				return false;
			}
			corners |= cornerBit;
		}
		return corners == 15;
	}

	private static bool AreClose(PointF first, PointF second)
	{
		return ShapeDetector.AreClose(first.X, second.X) && ShapeDetector.AreClose(first.Y, second.Y);
	}

	/// <summary>
	/// Absolute tolerance of 0.1 in page units, used for both point merging and corner matching.
	/// </summary>
	private static bool AreClose(float first, float second)
	{
		return Math.Abs(first - second) <= 0.1f;
	}

	/// <summary>
	/// True when at least 95% of area lies inside cover. For example, a 100x100 area overlapping by
	/// 96x100 gives 9600 ≥ 9500. An empty area is never counted as covered.
	/// </summary>
	private static bool IsMostlyCovered(RectangleF area, RectangleF cover)
	{
		RectangleF rectangleF = RectangleF.Intersect(area, cover);
		float areaSize = area.Width * area.Height;
		float overlapSize = rectangleF.Width * rectangleF.Height;
		return areaSize > 0f && overlapSize >= areaSize * 0.95f;
	}

	internal List<ShapeDetector.DetectedShape> DetectShapes(StyledElement3 root, SizeF pageSize, FlowContainer container)
	{
		List<ShapeDetector.DetectedShape> list = new List<ShapeDetector.DetectedShape>();
		ShapeDetector.ElementCollector collector = new ShapeDetector.ElementCollector(container);
		root.__n8434553e4cedd6c23429b2a2(collector);
		SpatialPartitioner.Item backgroundItem = ShapeDetector.FindBackground(collector.GetElements(), pageSize);
		ShapeDetector.DetectedItem background = null;
		Color color = Color.White;
		if (backgroundItem != null)
		{
			background = (ShapeDetector.DetectedItem)backgroundItem.GetData();
			// Once a background is accepted its colour is the default for covered shapes, and it
			// is taken out of the list so it cannot join every cluster on the page.
			color = ((SolidFillBrush)((GraphicsPath2)background.GetSource()).GetStrokePaint()).GetSource3().ggdj();
			collector.GetElements().Remove(backgroundItem);
		}
		SpatialPartitioner partitioner = new SpatialPartitioner();
		partitioner.BuildTree(collector.GetElements());
		List<SpatialPartitioner.Item> groups = new List<SpatialPartitioner.Item>();
		// First round: each unprocessed item seeds a closed cluster, and CollectGroups marks the
		// whole cluster processed so later seeds in the same cluster are skipped.
		foreach (SpatialPartitioner.Item element in collector.GetElements())
		{
			if (!((ShapeDetector.DetectedItem)element.GetData()).IsProcessed())
			{
				ShapeDetector.CollectGroups(this.FindElements(element.GetBounds(), partitioner), groups);
			}
		}
		// Second round over the regrouped copies, with a fresh partition sorted by draw order so
		// clusters are seeded from their earliest items.
		partitioner = new SpatialPartitioner();
		groups.Sort(new ShapeDetector.ElementComparer());
		partitioner.BuildTree(new List<SpatialPartitioner.Item>(groups));
		foreach (SpatialPartitioner.Item group in groups)
		{
			if (!((ShapeDetector.DetectedItem)group.GetData()).IsProcessed())
			{
				List<ShapeDetector.DetectedItem> members = this.FindElements(group.GetBounds(), partitioner);
				RectangleF rectangleF = ShapeDetector.ClampToPage(ShapeDetector.DetectedItem.UnionBounds(members), pageSize);
				Color shapeColor;
				// Only a shape lying almost fully on the background inherits its colour. All other
				// shapes default to white.
				if (background != null && ShapeDetector.IsMostlyCovered(rectangleF, background.GetBounds3()))
				{
					shapeColor = color;
				}
				else
				{
					shapeColor = Color.White;
				}
				ShapeDetector.DetectedShape shape = new ShapeDetector.DetectedShape(MergeElements(members), rectangleF, shapeColor);
				// Walks backwards because entries are removed while looping. Any earlier shape
				// whose bounds lie fully inside the new one is replaced by it.
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (shape.GetBounds4().Contains(list[i].GetBounds4()))
					{
						list.Remove(list[i]);
					}
				}
				list.Add(shape);
			}
		}
		return list;
	}

	internal enum ElementKind
	{
		Path,
		Clip,
		Image
	}

	internal sealed class ElementOrderComparer : IComparer<ShapeDetector.DetectedItem>
	{
		public int Compare(ShapeDetector.DetectedItem first, ShapeDetector.DetectedItem second)
		{
			return first.GetOrder().CompareTo(second.GetOrder());
		}
	}

	internal sealed class ElementComparer : IComparer<SpatialPartitioner.Item>
	{
		public int Compare(SpatialPartitioner.Item first, SpatialPartitioner.Item second)
		{
			ShapeDetector.DetectedItem x = (ShapeDetector.DetectedItem)first.GetData();
			ShapeDetector.DetectedItem y = (ShapeDetector.DetectedItem)second.GetData();
			ShapeDetector.ElementOrderComparer comparer = new ShapeDetector.ElementOrderComparer();
			return comparer.Compare(x, y);
		}
	}

	internal sealed class DetectedItem
	{
		/// <summary>
		/// The attribute nodes are cloned, so later changes to the caller's list or its nodes do
		/// not reach this item.
		/// </summary>
		public DetectedItem(object source, ShapeDetector.ElementKind kind, Stack<StyledElement3[]> ancestors, TransformMatrix4 transform, int order, RectangleF bounds, List<ElementNode6> attributes = null)
		{
			this.source = source;
			this.kind = kind;
			this.order = order;
			this.ancestors = ancestors;
			this.transform = transform;
			this.bounds = bounds;
			this.attributes = ShapeDetector.DetectedItem.CloneAttributes(attributes);
		}

		public RectangleF GetBounds3()
		{
			return this.bounds;
		}

		/// <summary>
		/// A zero width or height is replaced by 1, so a horizontal or vertical line still has
		/// extent. For example, (5, 5, 0, 20) is stored as (5, 5, 1, 20).
		/// </summary>
		public void SetBounds(RectangleF bounds)
		{
			if (bounds.Height.Equals(0f) || bounds.Width.Equals(0f))
			{
				float x = bounds.X;
				float y = bounds.Y;
				float width = bounds.Width.Equals(0f) ? 1f : bounds.Width;
				float height = bounds.Height.Equals(0f) ? 1f : bounds.Height;
				this.bounds = new RectangleF(x, y, width, height);
				return;
			}
			this.bounds = bounds;
		}

		public Stack<StyledElement3[]> GetAncestors()
		{
			return this.ancestors;
		}

		public List<ElementNode6> GetAttributes()
		{
			return this.attributes;
		}

		public TransformMatrix4 GetTransform()
		{
			return this.transform;
		}

		public int GetOrder()
		{
			return this.order;
		}

		public void SetOrder(int order)
		{
			this.order = order;
		}

		public bool IsProcessed()
		{
			return this.processed;
		}

		public void SetProcessed(bool processed)
		{
			this.processed = processed;
		}

		public ShapeDetector.ElementKind GetKind()
		{
			return this.kind;
		}

		public object GetSource()
		{
			return this.source;
		}

		private static List<ElementNode6> CloneAttributes(List<ElementNode6> attributes)
		{
			List<ElementNode6> list = new List<ElementNode6>();
			if (attributes == null || attributes.Count == 0)
			{
				return list;
			}
			for (int i = 0; i < attributes.Count; i++)
			{
				list.Add(attributes[i].Clone());
			}
			return list;
		}

		/// <summary>
		/// Returns the smallest box holding every item's bounds, or RectangleF.Empty for an empty
		/// list. For example, (0,0,10,10) and (5,20,10,5) give (0,0,15,25).
		/// </summary>
		internal static RectangleF UnionBounds(List<ShapeDetector.DetectedItem> items)
		{
			if (items.Count == 0)
			{
				return RectangleF.Empty;
			}
			ShapeDetector.DetectedItem first = items[0];
			RectangleF rectangleF = first.GetBounds3();
			float left = rectangleF.Left;
			RectangleF rectangleF2 = first.GetBounds3();
			float top = rectangleF2.Top;
			rectangleF2 = first.GetBounds3();
			float right = rectangleF2.Right;
			rectangleF2 = first.GetBounds3();
			float bottom = rectangleF2.Bottom;
			for (int i = 1; i < items.Count; i++)
			{
				ShapeDetector.DetectedItem item = items[i];
				left = Math.Min(left, item.GetBounds3().Left);
				top = Math.Min(top, item.GetBounds3().Top);
				right = Math.Max(right, item.GetBounds3().Right);
				bottom = Math.Max(bottom, item.GetBounds3().Bottom);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		private ShapeDetector.ElementKind kind;

		private Stack<StyledElement3[]> ancestors;

		private object source;

		private bool processed;

		private int order;

		private RectangleF bounds;

		private List<ElementNode6> attributes = new List<ElementNode6>();

		private TransformMatrix4 transform = new TransformMatrix4();
	}

	internal sealed class ElementCollector : NodeVisitor8
	{
		public ElementCollector(FlowContainer container)
		{
			this.container = container;
		}

		internal List<SpatialPartitioner.Item> GetElements()
		{
			return this.elements;
		}

		/// <summary>
		/// ToArray lists a stack from top to bottom, and the Stack constructor pushes in array
		/// order. Reversing first keeps the innermost ancestor on top of the copy. The counter is
		/// pre-incremented, so orders start at 1 and follow visit order.
		/// </summary>
		private void AddPath(GraphicsPath2 path, ShapeDetector.ElementKind kind)
		{
			StyledElement3[][] frames = this.ancestors.ToArray();
			Array.Reverse(frames);
			Stack<StyledElement3[]> stack = new Stack<StyledElement3[]>(frames);
			TransformMatrix4 transform = path.GetTree() != null ? path.GetTree().ffsu() : new TransformMatrix4();
			ShapeDetector.DetectedItem item = new ShapeDetector.DetectedItem(path, kind, stack, transform, ++this.counter, ShapeDetector.ElementCollector.CollectAttributes(path));
			PathRecorder3 recorder = new PathRecorder3();
			path.__n8434553e4cedd6c23429b2a2(recorder);
			item.SetBounds(recorder.GetPath().GetBounds(MatrixConverter.bvlf(item.GetTransform())));
			// A negative height means the transform flips the Y axis. The bounds are recomputed
			// after composing a (1, 0, 0, -1, 0, 0) matrix through ffsh.
			if (item.GetBounds3().Height < 0f)
			{
				item.GetTransform().ffsh(new TransformMatrix4(1f, 0f, 0f, -1f, 0f, 0f));
				item.SetBounds(recorder.GetPath().GetBounds(MatrixConverter.bvlf(item.GetTransform())));
			}
			this.elements.Add(new SpatialPartitioner.Item(item.GetBounds3(), item));
		}

		/// <summary>
		/// The key stores the counter as it stands on entry, before any child item is numbered. The
		/// element's own clip path is recorded as a Clip item while the element's frame is on the
		/// stack, so the clip lists the element among its ancestors.
		/// </summary>
		public override void EnterRwd(StyledElement3 element)
		{
			element.SetFill(new ElementKey(RectangleF.Empty, this.counter.ToString()));
			this.ancestors.Push(new StyledElement3[]
			{
				element
			});
			if (element.__n9706d7f453362f6b42adca51() != null)
			{
				this.AddPath(element.__n9706d7f453362f6b42adca51(), ShapeDetector.ElementKind.Clip);
			}
		}

		public override void LeaveRwd(StyledElement3 element)
		{
			this.ancestors.Pop();
		}

		public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
		{
			this.AddPath(path, ShapeDetector.ElementKind.Path);
		}

		public override void VisitHk(EditableImage image)
		{
			Stack<StyledElement3[]> stack = new Stack<StyledElement3[]>(this.ancestors.ToArray());
			TransformMatrix4 transform = new TransformMatrix4();
			ShapeDetector.DetectedItem item = new ShapeDetector.DetectedItem(image, ShapeDetector.ElementKind.Image, stack, transform, ++this.counter, ShapeDetector.ElementCollector.CollectAttributes(image));
			item.SetBounds(item.GetTransform().ffse(new RectangleF(image.GetLocation(), image.GetSize())));
			RectangleF bounds = item.GetBounds3();
			// A named image adds a segment to the container using its name as an integer.
			// int.Parse throws on a name that is not numeric, and the segment gets the bounds
			// before they are normalised below.
			if (!string.IsNullOrEmpty(image.GetName()))
			{
				this.container.GetSegments().Add(new FlowContainer.Segment(int.Parse(image.GetName()), bounds));
			}
			// Negative extents are turned into an ordinary box by taking the min and max of each
			// pair of edges.
			if (item.GetBounds3().Width < 0f || item.GetBounds3().Height < 0f)
			{
				item.SetBounds(RectangleF.FromLTRB(Math.Min(item.GetBounds3().Left, item.GetBounds3().Right), Math.Min(item.GetBounds3().Top, item.GetBounds3().Bottom), Math.Max(item.GetBounds3().Left, item.GetBounds3().Right), Math.Max(item.GetBounds3().Top, item.GetBounds3().Bottom)));
			}
			this.elements.Add(new SpatialPartitioner.Item(item.GetBounds3(), item));
		}

		/// <summary>
		/// Collects ancestor element nodes that carry effective attributes. Inserting at index 0
		/// while walking up leaves the outermost node first.
		/// </summary>
		private static List<ElementNode6> CollectAttributes(Node5 element)
		{
			List<ElementNode6> list = new List<ElementNode6>();
			ElementNode6 candidate = null;
			for (Node5 node = element.GetParent(); node != null; node = node.GetParent())
			{
				candidate = node as ElementNode6;
				if (candidate == null)
				{
					continue;
				}
				if (ShapeDetector.ElementCollector.HasEffectiveAttributes(candidate))
				{
					list.Insert(0, candidate);
				}
			}
			return list;
		}

		/// <summary>
		/// A node counts if it has a spacing value, a nonzero fill, or an opacity below 1. Failing
		/// all three, it counts only when its resources hold the checked key.
		/// </summary>
		private static bool HasEffectiveAttributes(ElementNode6 node)
		{
			if (!node.GetSpacing().HasValue)
			{
				if (node.GetFill() == 0)
				{
					if (!node.GetOpacity().HasValue || !(node.GetOpacity().Value < 1f))
					{
						return node.GetResources().eqvt(StringDecoder2.GetString(1580725613));
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Last draw-order number handed out. It is shared by paths, clips and images, so orders
		/// from all three kinds can be compared.
		/// </summary>
		private int counter;

		private FlowContainer container;

		/// <summary>
		/// One single-entry frame is pushed per styled element entered, and it is popped on leave.
		/// </summary>
		private Stack<StyledElement3[]> ancestors = new Stack<StyledElement3[]>();

		private List<SpatialPartitioner.Item> elements = new List<SpatialPartitioner.Item>();
	}

	/// <summary>
	/// Result of DetectShapes: the merged element, its page-clamped bounds and the colour chosen
	/// from the background test.
	/// </summary>
	internal sealed class DetectedShape
	{
		public DetectedShape(StyledElement3 shape, RectangleF bounds, Color color)
		{
			this.shape = shape;
			this.bounds = bounds;
			this.color = color;
		}

		public StyledElement3 GetShape()
		{
			return this.shape;
		}

		public RectangleF GetBounds4()
		{
			return this.bounds;
		}

		public Color GetColor()
		{
			return this.color;
		}

		private StyledElement3 shape;

		private RectangleF bounds;

		private Color color;
	}
}
