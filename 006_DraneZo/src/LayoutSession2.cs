/*
 * Turns a layout node tree into grouped layouts and hands each one to a page device that is chosen
 * by the text mode. The constructor configures the shared AppContext instance and creates the
 * state and the device. Layout then builds the root node's GroupLayout, arranges the page, visits
 * the result, and descends through the children with LayoutRecursive. The static BuildLayout takes
 * one of two paths: in text mode it rasterises the item bounds and splits them into regions, and
 * otherwise it groups items through BuildGroups and Flatten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutSession2 : IDisposable
{
	private LayoutContext _context;

	private LayoutState _state;

	private PageLayoutBase _pageLayout;

	private ExportOptions2 _options;

	internal LayoutSession2(ExportOptions2 options)
	{
		_options = options;
		// Runs before anything else, because the static helpers later read their settings from
		// AppContext.GetInstance() rather than from this session.
		AppContext.GetInstance().Configure(_options.GetConfiguration());
		if (_options.GetTextMode() != BooleanFlag.True)
		{
			_options.SetSimpleLayout(true);
		}
		// The state is created from the context, and CreatePageLayout needs the state. These steps
		// must therefore stay in this order.
		_context = new LayoutContext();
		_state = new LayoutState(_context);
		_state.SetDirty(_options.GetForceRedraw());
		_state.SetTheme(_options.GetTextMode());
		CreatePageLayout();
	}

	/// <summary>
	/// Fills two parallel outputs from the same items: the returned rectangles are used for
	/// rasterising, and the entries are loaded into the spatial index.
	/// </summary>
	private static List<RectangleF> CollectBounds(PageLayout2 layout, List<SpatialIndex.IndexEntry> entries)
	{
		List<RectangleF> list = new List<RectangleF>();
		foreach (PositionedItem item in layout)
		{
			list.Add(item.GetItem().GetBounds2());
			entries.Add(new SpatialIndex.IndexEntry(item.GetItem().GetBounds2(), item.GetItem()));
		}
		return list;
	}

	/// <summary>
	/// A node that lacks either child counts as a leaf. Its pixel bounds are converted back to
	/// layout units and used to query the index, and the items found become one ShapeGroup. An
	/// empty group is still added when nothing is found. The method also recurses into whichever
	/// child exists.
	/// </summary>
	private static void CollectRegions(RegionSplitter.Node region, SpatialIndex index, PageLayout2 layout)
	{
		RectangleF bounds = RectangleF.FromLTRB((float)UnitConverter2.FromPixels(region.Bounds.Left), (float)UnitConverter2.FromPixels(region.Bounds.Top), (float)UnitConverter2.FromPixels(region.Bounds.Right), (float)UnitConverter2.FromPixels(region.Bounds.Bottom));
		if (region.First == null || region.Second == null)
		{
			List<object> found = new List<object>();
			index.Query(bounds, found);
			ShapeGroup group = new ShapeGroup();
			// Each object returned by the query is cast to LayoutItem3 by the foreach.
			foreach (LayoutItem3 item in found)
			{
				group.AddElement(item);
			}
			layout.AddElement(group);
		}
		if (region.First != null)
		{
			CollectRegions(region.First, index, layout);
		}
		if (region.Second != null)
		{
			CollectRegions(region.Second, index, layout);
		}
	}

	internal static GroupLayout BuildLayout(LayoutNode2 node, float height, float width, BooleanFlag textMode, bool preserveOrder, bool mergeLines, LayoutSession2 session)
	{
		// The page is rendered before RemoveSmallText runs, so the render still sees the small
		// text. Only the PageLayout2 that is built afterwards reflects the removal.
		node.Normalize();
		PageLayout2.PageBuilder page = PageLayout2.RenderPage(node.GetShape(), height, session, node.IsHidden());
		// Any rendered page with more than 500 elements is rejected through ThrowHelper before
		// further work is done.
		if (page.GetLayout().CountElements() > 500)
		{
			ThrowHelper.ThrowTooComplex(page.GetLayout());
		}
		RemoveSmallText(node, session._options.GetMinTextSize());
		GroupLayout result;
		PageLayout2 layout = new PageLayout2(node.GetShape(), textMode, page.GetLayout().GetBlocks(), page.GetLayout().GetClipRegions(), preserveOrder, mergeLines);
		if (textMode == BooleanFlag.True)
		{
			SpatialIndex index = new SpatialIndex();
			List<SpatialIndex.IndexEntry> entries = new List<SpatialIndex.IndexEntry>();
			List<RectangleF> bounds = CollectBounds(layout, entries);
			index.Load(entries);
			// The occupancy grid has one cell per pixel, indexed as [column, row].
			int columns = UnitConverter2.ToPixels(width);
			int rows = UnitConverter2.ToPixels(height);
			byte[,] array = new byte[columns, rows];
			foreach (RectangleF rect in bounds)
			{
				Rectangle pixels = Rectangle.FromLTRB(UnitConverter2.ToPixels(rect.Left), UnitConverter2.ToPixels(rect.Top), UnitConverter2.ToPixels(rect.Right), UnitConverter2.ToPixels(rect.Bottom));
				// Both loops include the Right and Bottom edges, so a rectangle spanning pixels 2
				// to 4 marks three columns. Cells that fall outside the grid are skipped instead
				// of being indexed.
				for (int i = pixels.Left; i <= pixels.Right; i++)
				{
					for (int j = pixels.Top; j <= pixels.Bottom; j++)
					{
						if (i >= 0 && i < columns && j >= 0 && j < rows)
						{
							array[i, j] = 1;
						}
					}
				}
			}
			RegionSplitter splitter = new RegionSplitter();
			splitter.Split(array);
			PageLayout2 regions = new PageLayout2();
			CollectRegions(splitter.Root, index, regions);
			layout = regions;
			// The flags are applied to the rendered page's markers, using the region groups that
			// have just replaced the layout.
			ApplyBoundaryFlags(page.GetLayout(), layout);
			RectangleTreePacker packer = new RectangleTreePacker();
			result = packer.Build(layout);
			LayoutOptimizer.GroupNodes(result);
			result.SetTree(page.GetLayout());
			result.AddElement(page.GetLayoutBuilder());
		}
		else
		{
			if (AppContext.GetInstance().GetOptions().IsSpacingEnabled())
			{
				LayoutHelper2.ApplyDefaultSpacing(layout);
				LayoutHelper2.ApplySpacing(layout);
			}
			// Flatten then inlines any nested GroupLayouts that the packer produced.
			result = BuildGroups(layout, page.GetLayout());
			result = Flatten(result);
			result.AddElement(page.GetLayoutBuilder());
		}
		return result;
	}

	/// <summary>
	/// The order of steps matters. Marker flags are set against the layout before the boundaries
	/// are appended. Children are merged and then appended after normalisation. Packing runs last,
	/// followed by the optional node normalisation and optimisation.
	/// </summary>
	private static GroupLayout BuildGroups(PageLayout2 layout, PageLayout2 boundaries, PageLayout2 children)
	{
		ExportOptions2 options = AppContext.GetInstance().GetOptions();
		ApplyBoundaryFlags(boundaries, layout);
		layout.AppendFrom(boundaries);
		if (options.IsSpacingEnabled())
		{
			LayoutHelper2.WrapContent(layout);
		}
		LayoutHelper2.NormalizeLayout(layout);
		MergeChildren(layout, children);
		layout.AppendFrom(children);
		RectangleTreePacker packer = new RectangleTreePacker();
		GroupLayout result = packer.Build(layout);
		if (options.IsSpacingEnabled())
		{
			LayoutOptimizer.NormalizeNodes(result);
		}
		if (options.IsOptimizationEnabled())
		{
			result = LayoutOptimizer.OptimizeLayout(result);
		}
		return result;
	}

	internal static void ApplyBoundaryFlags(PageLayout2 boundaries, PageLayout2 layout)
	{
		foreach (PositionedItem item in boundaries)
		{
			ContourMarker marker = item.GetItem() as ContourMarker;
			if (marker == null)
			{
				continue;
			}
			if (!marker.GetBounds2().IsEmpty)
			{
				// A marker is flagged only when SelectDeep, given a 0.75 threshold, returns at
				// least one item for its bounds.
				ElementCollection4 overlapping = layout.SelectDeep(marker.GetBounds2(), 0.75f);
				if (!overlapping.IsEmpty())
				{
					marker.SetOverlapping(true);
				}
			}
		}
	}

	/// <summary>
	/// For each child's bounds, every ShapeGroup2 found within them is dissolved: its members are
	/// copied into merged and the group itself is removed. The loose members are appended to the
	/// end of the layout.
	/// </summary>
	internal static void MergeChildren(PageLayout2 layout, PageLayout2 children)
	{
		PageLayout2 merged = new PageLayout2();
		foreach (PositionedItem child in children)
		{
			ElementCollection4 within = layout.SelectWithin(child.GetItem().GetBounds2());
			foreach (PositionedItem item in within)
			{
				ShapeGroup2 group = item.GetItem() as ShapeGroup2;
				if (group == null)
				{
					continue;
				}
				foreach (PositionedItem member in group)
				{
					merged.AddElement(member.GetItem());
				}
				item.Remove();
			}
		}
		layout.AppendFrom(merged);
	}

	private static GroupLayout BuildGroups(PageLayout2 layout, PageLayout2 boundaries)
	{
		return BuildGroups(layout, boundaries, new PageLayout2());
	}

	private void CreatePageLayout()
	{
		// Only True and False are accepted; any other BooleanFlag value throws.
		switch (_options.GetTextMode())
		{
		case BooleanFlag.True:
			_pageLayout = new CopyPdfWordDevice(_state);
			break;
		case BooleanFlag.False:
			_pageLayout = new ClipPdfWordDevice(_state);
			break;
		default:
			throw new InvalidOperationException(StringTable5.Lookup(-844710103));
		}
		_pageLayout.SetForceLayout(_options.GetForceLayout());
	}

	/// <summary>
	/// The session argument is not used, and this session's own options and instance are passed
	/// instead.
	/// </summary>
	private GroupLayout BuildLayout(LayoutNode2 node, float height, float width, LayoutSession2 session)
	{
		return BuildLayout(node, height, width, _options.GetTextMode(), _options.GetPreserveOrder(), _options.GetMergeLines(), this);
	}

	/// <summary>
	/// Recursively inlines nested GroupLayouts into a new GroupLayout(false), then splits
	/// marker-bearing groups in the flat result.
	/// </summary>
	private static GroupLayout Flatten(GroupLayout layout)
	{
		GroupLayout result = new GroupLayout(false);
		foreach (PositionedItem item in layout)
		{
			if (item.GetItem() is GroupLayout nested)
			{
				result.AddAll(Flatten(nested));
			}
			else
			{
				result.AddElement(item.GetItem());
			}
		}
		SplitGroups(result);
		return result;
	}

	/// <summary>
	/// Each ShapeGroup that contains a ContourMarker is split, row by row, into runs. For example,
	/// the items [a, M, b, c] become group{a}, then M on its own, then group{b, c}. The original
	/// group's rows are cleared. After Compact, the split pieces are appended at the end of the
	/// layout.
	/// </summary>
	internal static void SplitGroups(GroupLayout layout)
	{
		ShapeGroup pending;
		PageLayout2 split = new PageLayout2();
		foreach (PositionedItem item in layout)
		{
			ShapeGroup group = item.GetItem() as ShapeGroup;
			if (group == null)
			{
				continue;
			}
			bool hasMarker = false;
			foreach (PositionedItem member in group)
			{
				if (member.GetItem() is ContourMarker)
				{
					hasMarker = true;
					break;
				}
			}
			if (!hasMarker)
			{
				continue;
			}
			pending = new ShapeGroup();
			for (int i = 0; i < group.GetCount(); i++)
			{
				TextLineGroup line = group[i];
				for (int j = 0; j < line.GetItemCount(); j++)
				{
					LayoutItem3 element = line[j];
					if (element is ContourMarker)
					{
						if (pending.CountElements() != 0)
						{
							split.AddElement(pending);
							pending = new ShapeGroup();
						}
						split.AddElement(element);
					}
					else
					{
						pending.AddElement(element);
					}
				}
			}
			if (pending.CountElements() != 0)
			{
				split.AddElement(pending);
			}
			group.ClearRows();
		}
		layout.Compact();
		layout.AddAll(split);
	}

	internal void Layout(LayoutNode2 node, SizeF pageSize)
	{
		GroupLayout layout = BuildLayout(node, pageSize.Height, pageSize.Width, this);
		// In Content mode only the laid-out bounds are used. In any other mode, the shape's
		// calculated bounds are unioned with them.
		if (AppContext.GetInstance().GetOptions().GetBoundsMode() == BoundsMode.Content)
		{
			_pageLayout.Arrange(pageSize, layout.GetBounds2());
		}
		else
		{
			_pageLayout.Arrange(pageSize, RectangleF.Union(new BoundsCalculator().Calculate(node.GetShape()), layout.GetBounds2()));
		}
		// A false result from Visit aborts the whole layout with an exception.
		if (!_pageLayout.Visit(layout))
		{
			throw new InvalidOperationException(StringTable5.Lookup(-844709942));
		}
		foreach (LayoutNode2 child in node.GetChildren())
		{
			LayoutRecursive(child, pageSize.Height, pageSize.Width);
		}
	}

	internal void LayoutRecursive(LayoutNode2 node, float height, float width)
	{
		ContentNode layer = null;
		try
		{
			GroupLayout layout = BuildLayout(node, height, width, this);
			// A layer is added unless the node is expanded and its scale is exactly 0.
			if (!node.IsExpanded() || !node.GetScale().Equals(0f))
			{
				layer = _pageLayout.AddLayer(node);
			}
			if (!_pageLayout.Visit(layout))
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844709942));
			}
			foreach (LayoutNode2 child in node.GetChildren())
			{
				LayoutRecursive(child, height, width);
			}
		}
		finally
		{
			// The finally block re-tests the same condition and runs even when visiting or a child
			// fails. It passes SetActiveLayer the layer that AddLayer returned, or null if no
			// layer was added.
			if (!node.IsExpanded() || !node.GetScale().Equals(0f))
			{
				_pageLayout.SetActiveLayer(layer);
			}
		}
	}

	internal LayoutContext GetEngine()
	{
		return _state.GetRoot();
	}

	internal LayoutContext GetContext()
	{
		return _context;
	}

	/// <summary>
	/// Releases the state and clears every field, so the session cannot be used afterwards.
	/// </summary>
	public void Dispose()
	{
		_context = null;
		_state.Release();
		_state = null;
		_pageLayout = null;
		_options = null;
	}

	private static void RemoveSmallText(LayoutNode2 node, float? minTextSize)
	{
		if (!minTextSize.HasValue)
		{
			return;
		}
		AncestorNode shape = node.GetShape();
		// The loop runs backwards so that removing a child does not shift indices it has not yet
		// visited. With a minimum of 4, text of size 4 is removed and text of size 4.5 is kept.
		// Only the shape's direct children are checked.
		for (int num = shape.GetChildCount() - 1; num >= 0; num--)
		{
			Element4 element = shape[num];
			if (element is TextElement textElement && textElement.GetFontInfo().GetSize() <= minTextSize.Value)
			{
				shape.RemoveChild(element);
			}
		}
	}
}
