/*
 * Lays out a grid container and its children. Create normalises the container's tint values and
 * bounds, then either builds tracks and items from the children (TrackBuilder, then
 * BuildGridLayout) or reuses the track list of a GridContainer node. BuildGridLayout runs
 * PlacementSolver to assign items to row and column cells, GridLayoutPass to size the tracks in
 * stages, and AlignmentPass to position tracks and items. The nested helpers share state only
 * through the owning engine: the item list, the row and column track collections, the line lists,
 * the occupied-cell set and the template areas. Order matters: items must be collected before
 * placement, and placement must finish before sizing, because sizing reads each track's parts and
 * each item's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LayoutEngine2
{
	/// <summary>
	/// Parent property set; its Front/Host and style sizes are the reference sizes for
	/// available-space and percentage resolution.
	/// </summary>
	private IPropertySet container;
	/// <summary>
	/// Width handed unchanged to every measuring call in the nested passes.
	/// </summary>
	private CssValue availableWidth;
	private TextLayoutEngine3 textEngine;
	/// <summary>
	/// The grid's own layout object, taken from table.Next(); resolved sizes, track arrays and item
	/// markers are written into it.
	/// </summary>
	private ResponsiveLayout layout;
	/// <summary>
	/// Rectangles built from grid-template-areas by BuildTemplateAreas; null when the style
	/// declares no areas.
	/// </summary>
	private LayoutHandler[] areas;
	private TrackBuilder trackBuilder;
	private GridLayoutPass layoutPass;
	private AlignmentPass alignmentPass;
	/// <summary>
	/// Grid items, filled by CollectGridItems; only children that are not enabled become items.
	/// </summary>
	private List<ElementLayout2> items;
	/// <summary>
	/// Tracks are NodeCollection3 instances keyed by level: BuildTracks creates level 1 for columns
	/// and level 0 for rows.
	/// </summary>
	private NodeCollection3 columnTracks;
	private NodeCollection3 rowTracks;
	private EntryList columnLines;
	private EntryList rowLines;
	/// <summary>
	/// Cells taken by placed items, as (row track depth, column track depth) pairs; Solve replaces
	/// it with an empty set each run.
	/// </summary>
	private HashSet<Tuple<int, int>> occupiedCells;
	/// <summary>
	/// Wrappers for uncached split inline-block children, which are kept out of grid placement.
	/// </summary>
	private List<SpriteDecorator> decorators = new List<SpriteDecorator>();

	/// <summary>
	/// The three helpers copy references from this instance in their constructors, so container,
	/// availableWidth, textEngine and layout must be assigned before they are created.
	/// </summary>
	private LayoutEngine2(ITableData table, TextLayoutEngine3 engine, IPropertySet container, CssValue width, bool isDeferred)
	{
		this.container = container;
		availableWidth = width;
		textEngine = engine;
		layout = (ResponsiveLayout)table.Next();
		SetTrackBuilder(new TrackBuilder(this));
		SetLayoutPass(new GridLayoutPass(this));
		SetAlignmentPass(new AlignmentPass(this));
		// Any of the four tint values still set to inherit becomes zero; the edited record is
		// written back through Tint(tint) at the end.
		ValueRecord3 tint = layout.Tint();
		if (tint.Value03.IsInherit())
		{
			tint.Value03 = (CssValue)0;
		}
		if (tint.Value04.IsInherit())
		{
			tint.Value04 = (CssValue)0;
		}
		if (tint.Value01.IsInherit())
		{
			tint.Value01 = (CssValue)0;
		}
		if (tint.Value02.IsInherit())
		{
			tint.Value02 = (CssValue)0;
		}
		layout.Tint(tint);
	}

	private TrackBuilder GetTrackBuilder()
	{
		return trackBuilder;
	}

	private void SetTrackBuilder(TrackBuilder value)
	{
		trackBuilder = value;
	}

	private GridLayoutPass GetLayoutPass()
	{
		return layoutPass;
	}

	private void SetLayoutPass(GridLayoutPass value)
	{
		layoutPass = value;
	}

	private AlignmentPass GetAlignmentPass()
	{
		return alignmentPass;
	}

	private void SetAlignmentPass(AlignmentPass value)
	{
		alignmentPass = value;
	}

	private List<ElementLayout2> GetItems()
	{
		return items;
	}

	private void SetItems(List<ElementLayout2> value)
	{
		items = value;
	}

	private NodeCollection3 GetColumnTracks()
	{
		return columnTracks;
	}

	private void SetColumnTracks(NodeCollection3 value)
	{
		columnTracks = value;
	}

	private NodeCollection3 GetRowTracks()
	{
		return rowTracks;
	}

	private void SetRowTracks(NodeCollection3 value)
	{
		rowTracks = value;
	}

	private EntryList GetColumnLines()
	{
		return columnLines;
	}

	private void SetColumnLines(EntryList value)
	{
		columnLines = value;
	}

	private EntryList GetRowLines()
	{
		return rowLines;
	}

	private void SetRowLines(EntryList value)
	{
		rowLines = value;
	}

	private HashSet<Tuple<int, int>> GetOccupiedCells()
	{
		return occupiedCells;
	}

	private void SetOccupiedCells(HashSet<Tuple<int, int>> value)
	{
		occupiedCells = value;
	}

	/// <summary>
	/// Returns 0 before any row collection exists, so placement code can call it early.
	/// </summary>
	internal int GetRowCount()
	{
		if (GetRowTracks() == null)
		{
			return 0;
		}
		return GetRowTracks().GetCount();
	}

	internal int GetColumnCount()
	{
		if (GetColumnTracks() == null)
		{
			return 0;
		}
		return GetColumnTracks().GetCount();
	}

	/// <summary>
	/// The scope of this spec (Width or Height) decides which physical axis the rest of the engine
	/// treats as horizontal.
	/// </summary>
	internal ContextHolder12 GetHorizontalSpec()
	{
		return layout.ProxyFlow();
	}

	internal ContextHolder12 GetVerticalSpec()
	{
		return layout.ProxyBaseMetric();
	}

	/// <summary>
	/// Entry point: prepares the table, builds an engine, then finishes through CompleteLayout with
	/// the same arguments in both branches.
	/// </summary>
	public static RenderContext3 Create(TextLayoutEngine3 engine, ITableData table, CssValue width, TreeNode7 node, IPropertySet container, bool isDeferred, List<SpriteDecorator> primary, List<SpriteDecorator> secondary, List<SpriteDecorator> extra, List<CssValue> offsets)
	{
		engine.StartNewRun();
		// A missing node or a node without children counts as a leaf; only non-leaf tables get
		// flags set and the offsets list cleared.
		bool isLeaf = node == null || !node.HasChildren();
		if (!isLeaf)
		{
			table.SetFlags(!isLeaf, false);
			if (offsets != null)
			{
				offsets.Clear();
			}
		}
		ValueRecord3 tint = table.Tint();
		if (tint.Value03.IsInherit())
		{
			tint.Value03 = (CssValue)0;
		}
		if (tint.Value04.IsInherit())
		{
			tint.Value04 = (CssValue)0;
		}
		// Value01 and Value02 are zeroed only for IBoxContainer tables; Value03 and Value04 are
		// zeroed for every table.
		if (table is IBoxContainer)
		{
			if (tint.Value01.IsInherit())
			{
				tint.Value01 = (CssValue)0;
			}
			if (tint.Value02.IsInherit())
			{
				tint.Value02 = (CssValue)0;
			}
		}
		table.Tint(tint);
		// Bounds come from the container's Front and Host and are applied before the engine reads
		// the table.
		FilterLengthExtensions.ApplyBoundsPair((IPropertySet)table, Tuple.Create(container.Front(), container.Host()));
		LayoutEngine2 gridEngine = new LayoutEngine2(table, engine, container, width, isDeferred);
		GridContainer gridContainer = node as GridContainer;
		// Without a GridContainer node the tracks are built from the table's children and the
		// whole grid layout runs.
		if (gridContainer == null)
		{
			gridEngine.GetTrackBuilder().BuildTracks(table.Extent());
			gridEngine.BuildGridLayout();
		}
		else
		{
			// When both the host size and the style height are definite, the container's primary
			// length is subtracted and the result floored at zero, e.g. 100 - 30 gives 70, while
			// 100 - 120 gives 0.
			if (table.Host().IsNumericOrPercent() && table.Style().GetHeight().IsNumericOrPercent())
			{
				ResponsiveLayout gridLayout = gridEngine.layout;
				gridLayout.Host(gridLayout.Host() - gridContainer.GetPrimaryLength());
				if (gridEngine.layout.Host() < (CssValue)0)
				{
					gridEngine.layout.Host((CssValue)0);
				}
			}
			gridEngine.layout.Front(gridContainer.GetSecondaryLength());
			// The reused track list becomes the row collection when the horizontal spec's scope is
			// Width, otherwise the column collection.
			if (gridEngine.GetHorizontalSpec().GetScope() == AnchorFlags.Width)
			{
				gridEngine.SetRowTracks(gridContainer.GetTrackList());
			}
			else
			{
				gridEngine.SetColumnTracks(gridContainer.GetTrackList());
			}
			gridEngine.GetAlignmentPass().ApplyContainer(gridContainer);
		}
		return CompleteLayout(gridEngine, engine, container, width, node, isDeferred, primary, secondary, extra, offsets);
	}

	/// <summary>
	/// Runs placement, optional track publication and margins, then final sizing and alignment;
	/// returns the same layout object it mutated.
	/// </summary>
	internal ResponsiveLayout BuildGridLayout()
	{
		// Checked before Solve; if any item's context is split, implicit gap tracks, the track and
		// marker arrays and the margin step are all skipped.
		bool hasOutOfFlowItems = GetItems().Exists(item => item.GetContext().IsSplit());
		PlacementSolver solver = new PlacementSolver(this);
		solver.Solve(textEngine, availableWidth);
		if (!hasOutOfFlowItems)
		{
			GetTrackBuilder().EnsureImplicitTracks();
			layout.SetPrimaryItems(GetColumnTracks().ToArray());
			layout.SetSecondaryItems(GetRowTracks().ToArray());
			layout.SetMarkers(GetItems().ToArray());
			GetLayoutPass().ApplyMargins(textEngine, container);
		}
		// Sizing and alignment run in both cases, so they must cope with tracks that were not
		// published to the layout.
		GetLayoutPass().ApplyFinalLayout();
		GetAlignmentPass().AlignItems();
		// The layout's child list is replaced by the item contexts in item order, so inline
		// children appear as their wrappers.
		layout.Extent(new ElementNode5.ChildList(GetItems().Select(item => item.GetContext())));
		return layout;
	}

	/// <summary>
	/// Rebuilds the item list from scratch; every child first receives the layout's Delta and Gap
	/// as its horizontal and vertical values.
	/// </summary>
	internal void CollectGridItems(ElementNode5.ChildList children)
	{
		SetItems(new List<ElementLayout2>());
		foreach (IPropertySet child in children)
		{
			child.Horizontal(layout.Delta());
			child.Vertical(layout.Gap());
			// Uncached split children never become items; inline-block ones are kept as
			// decorators.
			if (!child.IsCached() && child.IsSplit())
			{
				if (child.Style().GetDisplay() == DisplayKind.InlineBlock)
				{
					decorators.Add(ObjectWrapperFactory.CreateWrapper(child));
				}
				continue;
			}
			// Only children for which IsEnabled() is false are laid out as grid items.
			if (!child.IsEnabled())
			{
				FilterLengthExtensions.ApplyNodeBounds(child, (IPropertySet)layout);
				// The style is replaced by a clone before any tint or size edits, so later style
				// writes go to this child's own copy.
				child.Style(child.Style().Clone());
				ValueRecord3 tint = child.Tint();
				if (tint.Value03.IsInherit())
				{
					tint.Value03 = (CssValue)0;
				}
				if (tint.Value04.IsInherit())
				{
					tint.Value04 = (CssValue)0;
				}
				if (tint.Value01.IsInherit())
				{
					tint.Value01 = (CssValue)0;
				}
				if (tint.Value02.IsInherit())
				{
					tint.Value02 = (CssValue)0;
				}
				child.Tint(tint);
				IPropertySet content = child;
				// Inline children are wrapped so the item always holds a box-like content object.
				if (child.Style().GetDisplay() == DisplayKind.Inline)
				{
					content = ObjectWrapperFactory.CreateWrapper(child);
				}
				ElementLayout2 item = new ElementLayout2(content);
				item.ApplyInsets();
				// Sizes are resolved on both axes, horizontal spec first, using the grid layout
				// and available width.
				item.ResolveSize(textEngine, GetHorizontalSpec().GetScope(), layout, availableWidth);
				item.ResolveSize(textEngine, GetVerticalSpec().GetScope(), layout, availableWidth);
				GetItems().Add(item);
			}
		}
	}

	/// <summary>
	/// Walks the item's tracks above the threshold on the cross axis and returns the depth of the
	/// track where accumulated size plus gaps stopped fitting within limit, or of the last one if
	/// all fit.
	/// </summary>
	private static int FindLastFittingTrack(int threshold, ElementLayout2 item, ResponsiveLayout gridLayout, CssValue limit)
	{
		AnchorFlags axis = gridLayout.ProxyFlow().GetScope();
		float gap = gridLayout.ProxyGap();
		CssValue used = CssValue.Initial;
		// Entries are taken from level 0 when the flow axis is Width and level 1 otherwise; the
		// span is read from the opposite spec to match.
		List<StyledRun> tracks = item.GetEntriesAboveThreshold((ushort)(axis == AnchorFlags.Width ? 0 : 1), threshold);
		int span = axis == AnchorFlags.Width ? item.GetHeightSpec().ComputeStep() : item.GetWidthSpec().ComputeStep();
		// Single-span items short-cut to the first candidate track without measuring.
		if (span == 1 && tracks.Count > 0)
		{
			return tracks[0].GetDepth();
		}
		StyledRun track = null;
		// The gap is added only between tracks, and each step checks it separately before adding
		// the track size; track is assigned before the checks, so a break leaves it pointing at
		// the track being examined.
		for (int index = 0; index < tracks.Count; index++)
		{
			track = tracks[index];
			CssValue size = track.GetFormat().GetInput();
			if (index > 0)
			{
				if (used + (CssValue)gap > limit)
				{
					break;
				}
				used += (CssValue)gap;
			}
			if (!(used + size <= limit))
			{
				break;
			}
			used += size;
		}
		if (track != null)
		{
			return track.GetDepth();
		}
		// -1 means the item has no track above the threshold.
		return -1;
	}

	/// <summary>
	/// Returns the offset of the first or last item along the cross edge, read from the first or
	/// last track on the axis whose scope is Height.
	/// </summary>
	private float GetEdgeOffset(bool first)
	{
		ContextHolder12 spec = GetHorizontalSpec().GetScope() == AnchorFlags.Height ? GetHorizontalSpec() : GetVerticalSpec();
		NodeCollection3 tracks = spec.GetScope() == AnchorFlags.Height ? GetRowTracks() : GetColumnTracks();
		// Missing tracks, an empty collection or a track without parts all yield 0.
		if (tracks == null)
		{
			return 0f;
		}
		if (tracks.GetCount() == 0)
		{
			return 0f;
		}
		ElementLayout2[] parts = (first ? tracks.First() : tracks.Last()).GetParts();
		if (!ArrayHelper.HasElements(parts))
		{
			return 0f;
		}
		// Items stretched on either axis take priority; the first one found supplies its stored
		// Opacity value (or axis offset when none is stored) plus its Horizontal value.
		List<ElementLayout2> stretched = parts.Where(part => part.GetContext().Style().GetAlignSelf() == JustifyMode.Stretch || part.GetContext().Style().GetJustifySelf() == JustifyMode.Stretch).ToList();
		if (stretched.Any())
		{
			ElementLayout2 part = stretched[0];
			float? stored = part.GetContext().Opacity();
			float offset = stored.HasValue ? stored.GetValueOrDefault() : GetAxisOffset(part.GetContext(), spec.GetScope());
			return (float)part.GetContext().Horizontal() + offset;
		}
		IEnumerable<ElementLayout2> ordered = null;
		DirectionKind direction = layout.Style().GetDirection();
		// Without a stretched item, parts are ordered by position along the writing direction,
		// ties broken by style order; right-to-left text sorts descending by end line so First()
		// is still the leading item.
		switch (direction)
		{
		case DirectionKind.LeftToRight:
			if (layout.Style().GetTextDirection() == Alignment7.LeftToRight)
			{
				ordered = parts.OrderBy(part => part.GetWidthSpec().GetFirstValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			else
			{
				ordered = parts.OrderByDescending(part => part.GetWidthSpec().GetSecondValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			break;
		case DirectionKind.RightToLeft:
			if (layout.Style().GetTextDirection() == Alignment7.LeftToRight)
			{
				ordered = parts.OrderBy(part => part.GetHeightSpec().GetFirstValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			else
			{
				ordered = parts.OrderByDescending(part => part.GetHeightSpec().GetSecondValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			break;
		default:
			if (layout.Style().GetTextDirection() == Alignment7.LeftToRight)
			{
				ordered = parts.OrderBy(part => part.GetHeightSpec().GetFirstValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			else
			{
				ordered = parts.OrderByDescending(part => part.GetHeightSpec().GetSecondValueInt()).ThenBy(part => part.GetContext().Style().GetOrder());
			}
			break;
		}
		if (ordered != null)
		{
			// The chosen edge item's stored Opacity value wins; otherwise its axis offset is
			// computed.
			ElementLayout2 edge = first ? ordered.First() : ordered.Last();
			float? stored = edge.GetContext().Opacity();
			if (!stored.HasValue)
			{
				return GetAxisOffset(edge.GetContext(), spec.GetScope());
			}
			return stored.GetValueOrDefault();
		}
		return 0f;
	}

	/// <summary>
	/// Width reads Pivot, Height reads Margin; any other axis throws NotSupportedException.
	/// </summary>
	private static float GetAxisOffset(IPropertySet node, AnchorFlags axis)
	{
		if (axis == AnchorFlags.Width)
		{
			return (float)node.Pivot();
		}
		if (axis == AnchorFlags.Height)
		{
			return (float)node.Margin();
		}
		throw new NotSupportedException();
	}

	/// <summary>
	/// Sizes the row and column tracks from item measurements and the container size, then writes
	/// the grid's final Front and Host and arranges the items.
	/// </summary>
	private sealed class GridLayoutPass
	{
		/// <summary>
		/// Selects which item measurement GrowTracksForItem uses as the space an item needs.
		/// </summary>
		private enum SizeSource
		{
			LeadingOffset = 0,
			Override = 1,
			Minimum = 2,
			Margin = 3,
			GroupSpan = 4
		}

		private ResponsiveLayout layout;
		private TextLayoutEngine3 textEngine;
		private CssValue availableWidth;
		private IPropertySet container;
		private LayoutEngine2 owner;

		/// <summary>
		/// Copies the owner's references once, so reassigning the owner's fields afterwards does
		/// not reach this pass.
		/// </summary>
		internal GridLayoutPass(LayoutEngine2 owner)
		{
			this.owner = owner;
			layout = owner.layout;
			textEngine = owner.textEngine;
			availableWidth = owner.availableWidth;
			container = owner.container;
		}

		/// <summary>
		/// Names and wraps items first, sizes columns then rows, and then repeats both only when a
		/// re-measure reports changed item sizes.
		/// </summary>
		public void ApplyFinalLayout()
		{
			AssignAreaNames(owner.GetItems());
			SizeTracks(owner.GetColumnTracks(), false);
			SizeTracks(owner.GetRowTracks(), false);
			SizeTracks(owner.GetColumnTracks(), true);
			SizeTracks(owner.GetRowTracks(), true);
			// A width of the four-integer kind takes the measured auto height as Front;
			// six-integer, inherit and length widths take the measured auto width.
			if (layout.Style().GetWidth().IsFourInteger())
			{
				layout.Front((CssValue)LayoutCalculator.MeasureAutoHeight(textEngine, layout, false));
			}
			else if (layout.Style().GetWidth().IsSixInteger() || layout.Style().GetWidth().IsInherit() || layout.Style().GetWidth().IsLength())
			{
				float width = LayoutCalculator.MeasureAutoWidth(textEngine, layout, false);
				// A length width never shrinks below the current Front; an inherit width with a
				// definite or length inset in left-to-right or top-to-bottom direction is raised
				// to Spacing and then passed through ResolveSize.
				if (layout.Style().GetWidth().IsLength())
				{
					width = Math.Max(width, (float)layout.Front());
				}
				else if (layout.Style().GetWidth().IsInherit() && (layout.Style().GetInset().IsNumericOrPercent() || layout.Style().GetInset().IsLength()) && (layout.Style().GetDirection() == DirectionKind.LeftToRight || layout.Style().GetDirection() == DirectionKind.TopToBottom))
				{
					width = Math.Max(width, (float)layout.Spacing());
					width = LayoutCalculator.ResolveSize((IPropertySet)layout, false, (CssValue)width);
				}
				layout.Front((CssValue)width);
			}
			// Host is derived from whichever collection lies on the Height axis according to the
			// vertical spec, and clamped.
			NodeCollection3 tracks = owner.GetVerticalSpec().GetScope() == AnchorFlags.Height ? owner.GetRowTracks() : owner.GetColumnTracks();
			layout.Host(ComputeContentSize(layout, tracks, true));
			// Content alignment must precede track alignment and item arrangement, since both read
			// the track positions it sets.
			owner.GetAlignmentPass().AlignContent();
			owner.GetAlignmentPass().AlignTracks(null);
			ArrangeItems(owner.GetItems());
		}

		/// <summary>
		/// Reversed layouts fill their container; others are arranged only when the parent's Front
		/// is definite. Host is then clamped into the min/max height range.
		/// </summary>
		public void ApplyMargins(TextLayoutEngine3 engine, IPropertySet parent)
		{
			CssValue value;
			if (layout.IsReversed())
			{
				FlowLayout2.FillContainer(layout, engine, parent);
			}
			else
			{
				value = parent.Front();
				if (!value.IsInherit())
				{
					LayoutArranger2.Arrange(engine, layout, parent);
				}
			}
			value = layout.MinHeight();
			// An inherit or four-integer min height counts as 0, and an inherit or six-integer max
			// height as unbounded; e.g. Host 500 with min 100 and max 300 becomes 300, and an
			// inherit Host is left alone.
			CssValue minHeight = (!value.IsInherit() && !value.IsFourInteger()) ? layout.MinHeight() : (CssValue)0;
			value = layout.MaxHeight();
			CssValue maxHeight = (!value.IsInherit() && !value.IsSixInteger()) ? layout.MaxHeight() : CssValue.PositiveInfinity;
			value = layout.Host();
			if (!value.IsInherit())
			{
				layout.Host(CssValue.Max(minHeight, CssValue.Min(layout.Host(), maxHeight)));
			}
		}

		/// <summary>
		/// A definite style size is returned as is. Otherwise width comes from a measure or from
		/// the parent's Front minus the node's edge values, and height from block size/limit or the
		/// parent's Host minus edge values, else unbounded. The result is clamped.
		/// </summary>
		public static CssValue ComputeAvailableSize(IPropertySet node, AnchorFlags axis, IPropertySet parent, TextLayoutEngine3 engine, CssValue width)
		{
			CssValue size = axis == AnchorFlags.Width ? node.Style().GetWidth() : node.Style().GetHeight();
			if (size.IsNumericOrPercent())
			{
				return size;
			}
			if (size.IsSixInteger() && axis == AnchorFlags.Width)
			{
				size = (CssValue)LayoutCalculator.MeasureMaxWidth(engine, node, false);
			}
			else if (size.IsFourInteger() && axis == AnchorFlags.Width)
			{
				size = (CssValue)LayoutCalculator.MeasureMinWidth(engine, node, false);
			}
			else if (axis == AnchorFlags.Width)
			{
				if (node.Spacing().IsNumericOrPercent() && node.Limit().IsNumericOrPercent())
				{
					size = (CssValue)LayoutCalculator.MeasureMaxWidth(engine, node, false);
				}
				else
				{
					// Inherit edge values count as zero, e.g. parent Front 400, Acceleration 10,
					// Friction inherit, and Span, Cursor, Size, Edge of 5 each give 400 - 10 - 0 -
					// 20 = 370.
					size = parent.Front() - (node.Acceleration().IsInherit() ? (CssValue)0 : node.Acceleration()) - (node.Friction().IsInherit() ? (CssValue)0 : node.Friction()) - node.Span() - node.Cursor() - node.Size() - node.Edge();
				}
			}
			else if (node.Style().GetBlockSize().IsNumericOrPercent() && node.Style().GetBlockLimit().IsNumericOrPercent())
			{
				// When both block size and block limit are definite, the smaller is used.
				size = CssValue.Min(node.Style().GetBlockSize(), node.Style().GetBlockLimit());
			}
			else if (parent.Host().IsNumericOrPercent())
			{
				size = parent.Host() - (node.Mass().IsInherit() ? (CssValue)0 : node.Mass()) - (node.Depth().IsInherit() ? (CssValue)0 : node.Depth()) - node.Ratio() - node.Step() - node.Skew() - node.Origin();
			}
			else
			{
				size = CssValue.PositiveInfinity;
			}
			size = ClampToBounds(node, axis, size);
			return size;
		}

		/// <summary>
		/// Clamps a definite size into the node's min/max on the axis; a min above the max lifts
		/// the max to it, e.g. min 200, max 150, size 100 gives 200. Non-definite sizes return
		/// unchanged.
		/// </summary>
		public static CssValue ClampToBounds(IPropertySet node, AnchorFlags axis, CssValue size)
		{
			CssValue maxSize = axis == AnchorFlags.Width ? node.Spacing() : node.MaxHeight();
			CssValue minSize = axis == AnchorFlags.Width ? node.Limit() : node.MinHeight();
			if (maxSize.IsNumericOrPercent() && minSize.IsNumericOrPercent() && minSize > maxSize)
			{
				maxSize = minSize;
			}
			if (size.IsNumericOrPercent())
			{
				size = CssValue.Max(minSize, CssValue.Min(size, maxSize));
			}
			return size;
		}

		/// <summary>
		/// With an indefinite style height, the sum of tracks whose Input is definite sets the
		/// height only when every track is definite; otherwise it raises the minimum, e.g. tracks
		/// 50, 60 and auto make the minimum 110 and keep Host.
		/// </summary>
		internal static CssValue ComputeContentSize(ResponsiveLayout gridLayout, IEnumerable<StyledRun> tracks, bool clamp)
		{
			CssValue value = gridLayout.MinHeight();
			CssValue minHeight = (!value.IsInherit() && !value.IsFourInteger()) ? gridLayout.MinHeight() : (CssValue)0;
			value = gridLayout.MaxHeight();
			CssValue maxHeight = (!value.IsInherit() && !value.IsSixInteger()) ? gridLayout.MaxHeight() : CssValue.PositiveInfinity;
			if (maxHeight.IsNumericOrPercent() && minHeight.IsNumericOrPercent() && minHeight > maxHeight)
			{
				maxHeight = minHeight;
			}
			CssValue height = gridLayout.Host();
			value = gridLayout.Style().GetHeight();
			if (!value.IsNumericOrPercent())
			{
				StyledRun[] sized = tracks.Where(track => track.GetFormat().GetInput().IsNumericOrPercent()).ToArray();
				float total = sized.Sum(track => (float)track.GetFormat().GetInput());
				if (sized.Length != 0)
				{
					if (sized.Length != SequenceHelpers.Count(tracks))
					{
						minHeight = (CssValue)total;
					}
					else
					{
						height = (CssValue)total;
					}
				}
			}
			// Clamping applies only when asked and when the height is not inherit.
			if (!height.IsInherit() & clamp)
			{
				height = CssValue.Max(minHeight, CssValue.Min(height, maxHeight));
			}
			return height;
		}

		/// <summary>
		/// Free space on an axis: the layout's Front or Host (or the computed available size when
		/// not definite) minus the tracks' ideal sizes, e.g. 600 - (100 + 200) = 300; an unbounded
		/// size stays unbounded.
		/// </summary>
		internal CssValue ComputeRemainingSpace(IEnumerable<StyledRun> tracks, AnchorFlags axis)
		{
			CssValue used = (CssValue)0;
			foreach (StyledRun track in tracks)
			{
				used += track.GetFormat().GetIdeal();
			}
			CssValue size = axis == AnchorFlags.Width ? layout.Front() : layout.Host();
			if (!size.IsNumericOrPercent())
			{
				size = ComputeAvailableSize(layout, axis, container, textEngine, availableWidth);
			}
			if (size.IsPositiveInfinity())
			{
				return CssValue.PositiveInfinity;
			}
			return size - used;
		}

		/// <summary>
		/// Items whose wrapper has no node are skipped; the rest get row layout, insets and
		/// arrangement on both axes.
		/// </summary>
		private void ArrangeItems(List<ElementLayout2> gridItems)
		{
			foreach (ElementLayout2 item in gridItems)
			{
				IPropertySet context = item.GetContext();
				IPropertySet node = item.GetOwner().GetNode();
				if (node == null)
				{
					continue;
				}
				TableLayout.ApplyRowLayout(item, layout, 0, false, textEngine);
				item.ApplyInsets();
				item.ArrangeElement(AnchorFlags.Width, (IContentWriter)node, layout, textEngine, null);
				item.ArrangeElement(AnchorFlags.Height, (IContentWriter)node, layout, textEngine, null);
				// For split contexts, when the pending target has no definite size and the item's
				// end line is open, the resolved Front or Host is written back as the style size.
				if (context.IsSplit())
				{
					IPropertySet target = ((IPendingTarget)context).ApplyPendingTarget();
					CssValue value = target.Style().GetWidth();
					if (!value.IsNumericOrPercent() && item.GetWidthSpec().IsSecondOpen())
					{
						context.Style().SetWidth(context.Front());
					}
					value = target.Style().GetHeight();
					if (!value.IsNumericOrPercent() && item.GetHeightSpec().IsSecondOpen())
					{
						context.Style().SetHeight(context.Host());
					}
				}
			}
		}

		/// <summary>
		/// Looks up the template area whose row start/end and column start/end equal the item's
		/// resolved lines; area fields hold row start in Left, row end in Top, column start in
		/// Right and column end in Bottom.
		/// </summary>
		private void AssignAreaNames(List<ElementLayout2> gridItems)
		{
			foreach (ElementLayout2 item in gridItems)
			{
				LayoutHandler area = null;
				if (owner.areas != null)
				{
					area = owner.areas.FirstOrDefault(candidate => candidate.GetLeft() == item.GetHeightSpec().GetFirstValueInt() && candidate.GetRight() == item.GetWidthSpec().GetFirstValueInt() && candidate.GetTop() == item.GetHeightSpec().GetSecondValueInt() && candidate.GetBottom() == item.GetWidthSpec().GetSecondValueInt());
				}
				string label = area == null ? null : area.GetLabel();
				// The wrapper is created for every item, and the label is null when no area
				// matches exactly.
				TableLayout.CreateWrapper(item, layout, textEngine);
				if (item.GetOwner() != null)
				{
					item.GetOwner().SetLabel(label);
				}
			}
		}

		/// <summary>
		/// Measures the items, then runs the sizing stages in order: initialise limits, intrinsic
		/// sizes, maximise, flexible expansion, auto stretch. In the re-measure pass it stops early
		/// when no item size changed.
		/// </summary>
		private void SizeTracks(NodeCollection3 tracks, bool remeasure)
		{
			ushort kind = tracks.GetLevel();
			bool changed = MeasureItems(kind, remeasure);
			if (remeasure && !changed)
			{
				return;
			}
			// An empty collection is skipped after measuring, so item measurements are still
			// refreshed.
			if (tracks.GetCount() == 0)
			{
				return;
			}
			// Level 0 is sized along the vertical spec's axis and other levels along the
			// horizontal spec's axis.
			ContextHolder12 spec = kind == 0 ? owner.GetVerticalSpec() : owner.GetHorizontalSpec();
			CssValue size = spec.GetScope() == AnchorFlags.Width ? layout.Style().GetWidth() : layout.Style().GetHeight();
			CssValue parentSize = spec.GetScope() == AnchorFlags.Width ? container.Style().GetWidth() : container.Style().GetHeight();
			// Length or reference sizes are resolved against the parent's definite style size; an
			// inherit width on an animated, non-enabled, non-split layout flowing along Width uses
			// the container's Front.
			if ((size.IsLength() || size.IsReference()) && parentSize.IsNumericOrPercent())
			{
				size = FilterLengthExtensions.ResolveLength(size, parentSize);
			}
			else if (size.IsInherit() && layout.IsAnimated() && !layout.IsEnabled() && !layout.IsSplit() && spec.GetScope() == layout.ProxyFlow().GetScope() && spec.GetScope() == AnchorFlags.Width)
			{
				size = container.Front();
			}
			InitializeTracks(tracks, size, spec.GetScope());
			ResolveIntrinsicSizes(tracks, size, spec.GetScope());
			MaximizeTracks(tracks, spec.GetScope());
			ExpandFlexibleTracks(tracks, size, spec.GetScope());
			StretchAutoTracks(tracks, size, spec.GetScope());
			// The ideal computed by the stages is committed as the track's Input, which later
			// stages and alignment read as its size.
			foreach (StyledRun track in tracks)
			{
				track.GetFormat().SetInput(track.GetFormat().GetIdeal());
			}
			// After sizing level 1, row layout is re-applied to every item so it sees the new
			// sizes.
			if (kind == 1)
			{
				foreach (ElementLayout2 item in owner.GetItems())
				{
					TableLayout.ApplyRowLayout(item, layout, 0, false, textEngine);
				}
			}
		}

		/// <summary>
		/// Resets each track's scratch state and sets Ideal to a lower bound and Fallback to an
		/// upper bound taken from its sizing values.
		/// </summary>
		private void InitializeTracks(NodeCollection3 tracks, CssValue percentBase, AnchorFlags axis)
		{
			foreach (StyledRun track in tracks)
			{
				track.GetFormat().SetInput(track.GetFormat().GetBaseValue());
				track.GetFormat().SetIdeal(CssValue.Zero);
				track.GetFormat().SetFallback(CssValue.Zero);
				track.SetSecondary(CssValue.Initial);
				track.SetPrimary(CssValue.Initial);
				track.SetIsHidden(false);
				track.SetIsLocked(false);
				CssValue lower = CssValue.Initial;
				CssValue upper = CssValue.PositiveInfinity;
				// Tracks with code 2 take Input as their lower bound and CssValue.Initial as their
				// upper.
				if (track.GetCode() == 2)
				{
					lower = track.GetFormat().GetInput();
					upper = CssValue.Initial;
				}
				else if (track.GetFormat().GetInput().IsNumericOrPercent())
				{
					lower = track.GetFormat().GetInput();
					upper = lower;
				}
				else if ((track.GetFormat().GetInput().IsLength() || track.GetFormat().GetInput().IsReference()) && percentBase.IsNumericOrPercent())
				{
					lower = FilterLengthExtensions.ResolveLength(track.GetFormat().GetInput(), percentBase);
					track.GetFormat().SetInput(lower);
					upper = lower;
				}
				else
				{
					if (track.GetFormat().GetLower().IsNumericOrPercent())
					{
						lower = track.GetFormat().GetLower();
					}
					else if ((track.GetFormat().GetLower().IsLength() || track.GetFormat().GetLower().IsReference()) && percentBase.IsNumericOrPercent())
					{
						lower = FilterLengthExtensions.ResolveLength(track.GetFormat().GetLower(), percentBase);
					}
					else
					{
						lower = CssValue.Initial;
					}
					if (track.GetFormat().GetUpper().IsNumericOrPercent())
					{
						upper = track.GetFormat().GetUpper();
					}
					else if ((track.GetFormat().GetUpper().IsLength() || track.GetFormat().GetUpper().IsReference()) && percentBase.IsNumericOrPercent())
					{
						upper = FilterLengthExtensions.ResolveLength(track.GetFormat().GetUpper(), percentBase);
					}
					else
					{
						upper = CssValue.PositiveInfinity;
					}
					// An upper bound below the lower is lifted to it, e.g. Lower 50 with Upper 30
					// gives 50 for both.
					if (!upper.IsPositiveInfinity() && upper < lower)
					{
						upper = lower;
					}
				}
				track.GetFormat().SetIdeal(lower);
				track.GetFormat().SetFallback(upper);
			}
		}

		/// <summary>
		/// Distributes the needs of a group of same-span items in phases: grow ideals for
		/// intrinsic-minimum tracks, then keyword-minimum tracks, then extra phases when
		/// percentBase is a six-integer keyword; then lift fallbacks to ideals and grow fallbacks.
		/// The parameter named minSize receives the caller's percent base.
		/// </summary>
		private void DistributeSpanningItems(ushort kind, List<ElementLayout2> gridItems, CssValue minSize, AnchorFlags axis, bool flexibleOnly)
		{
			foreach (ElementLayout2 item in gridItems)
			{
				List<StyledRun> entries = item.GetEntries(kind).ToList();
				SizeSource source = SizeSource.LeadingOffset;
				// A four- or six-integer size switches the first phase from the leading-offset
				// measure to the group-span measure.
				if (minSize.IsFourInteger() || minSize.IsSixInteger())
				{
					source = SizeSource.GroupSpan;
				}
				GrowTracksForItem(entries, item, axis, source, entry => entry.GetFormat().GetLower().IsSmallInteger() || entry.GetFormat().GetLower().IsLength() || entry.GetFormat().GetLower().IsReference(), true, flexibleOnly, false);
			}
			foreach (ElementLayout2 item in gridItems)
			{
				List<StyledRun> entries = item.GetEntries(kind).ToList();
				GrowTracksForItem(entries, item, axis, SizeSource.Override, entry => entry.GetFormat().GetLower().IsFourInteger() || entry.GetFormat().GetLower().IsSixInteger(), true, flexibleOnly, false);
			}
			if (minSize.IsSixInteger())
			{
				foreach (ElementLayout2 item in gridItems)
				{
					List<StyledRun> entries = item.GetEntries(kind).ToList();
					GrowTracksForItem(entries, item, axis, SizeSource.Minimum, entry => entry.GetFormat().GetLower().IsSixInteger() || entry.GetFormat().GetLower().IsInherit() || entry.GetFormat().GetLower().IsLength() || entry.GetFormat().GetLower().IsReference(), true, flexibleOnly, false);
				}
				foreach (ElementLayout2 item in gridItems)
				{
					List<StyledRun> entries = item.GetEntries(kind).ToList();
					GrowTracksForItem(entries, item, axis, SizeSource.Minimum, entry => entry.GetFormat().GetLower().IsSixInteger(), true, flexibleOnly, false);
				}
			}
			// Raises any fallback below its ideal, so the fallback-growing phases below start from
			// at least the ideal.
			foreach (ElementLayout2 item in gridItems)
			{
				foreach (StyledRun entry in item.GetEntries(kind).ToList().Where(entry => entry.GetFormat().GetFallback() < entry.GetFormat().GetIdeal()))
				{
					entry.GetFormat().SetFallback(entry.GetFormat().GetIdeal());
				}
			}
			foreach (ElementLayout2 item in gridItems)
			{
				List<StyledRun> entries = item.GetEntries(kind).ToList();
				// The first fallback phase marks tracks hidden when their fallback was unbounded,
				// which later excludes them from the fallback limit in DistributeExtraSpace.
				GrowTracksForItem(entries, item, axis, SizeSource.Override, entry => entry.GetFormat().GetUpper().IsSmallInteger() || entry.GetFormat().GetUpper().IsLength() || entry.GetFormat().GetUpper().IsReference(), false, flexibleOnly, true);
			}
			foreach (ElementLayout2 item in gridItems)
			{
				List<StyledRun> entries = item.GetEntries(kind).ToList();
				GrowTracksForItem(entries, item, axis, SizeSource.Minimum, entry => entry.GetFormat().GetUpper().IsSixInteger(), false, flexibleOnly, false);
			}
		}

		/// <summary>
		/// Gives an item's free space to the flexible tracks it spans, where free space is its
		/// leading-offset size minus the ideals of all its tracks; nothing happens when there is
		/// none.
		/// </summary>
		private void DistributeFlexibleSpace(ElementLayout2 item, ushort kind, AnchorFlags axis)
		{
			StyledRun[] entries = item.GetEntries(kind);
			StyledRun[] flexible = entries.Where(entry => entry.GetFormat().HasFixed()).ToArray();
			if (!ArrayHelper.HasElements(flexible))
			{
				return;
			}
			float used = entries.Sum(entry => (float)entry.GetFormat().GetIdeal());
			CssValue available = ElementLayout2.ComputeLeadingOffset(textEngine, item, axis, layout, availableWidth);
			if (available < (CssValue)used)
			{
				return;
			}
			float free = (float)available - used;
			if (free < 0f)
			{
				return;
			}
			float totalFactor = flexible.Sum(entry => (float)entry.GetFormat().Resolve());
			// Factors summing to 1 or more split the space proportionally, e.g. 90 with factors 1
			// and 2 gives 30 and 60.
			if (totalFactor >= 1f)
			{
				foreach (StyledRun entry in flexible)
				{
					CssValue factor = entry.GetFormat().Resolve();
					ConstraintSet format = entry.GetFormat();
					format.SetIdeal(format.GetIdeal() + factor * (CssValue)free / (CssValue)totalFactor);
				}
			}
			else
			{
				// Factors below 1 in total share only that fraction proportionally and the rest
				// equally, e.g. 90 with factors 0.2 and 0.4: 54 splits into 18 and 36, then 36
				// adds 18 each, giving 36 and 54.
				float remaining = free * totalFactor;
				foreach (StyledRun entry in flexible)
				{
					CssValue factor = entry.GetFormat().Resolve();
					ConstraintSet format = entry.GetFormat();
					format.SetIdeal(format.GetIdeal() + factor * (CssValue)remaining / (CssValue)totalFactor);
				}
				foreach (StyledRun entry in flexible)
				{
					ConstraintSet format = entry.GetFormat();
					format.SetIdeal(format.GetIdeal() + (CssValue)((free - remaining) / flexible.Count()));
				}
			}
			// Each flexible track's ideal is capped at its fallback afterwards.
			foreach (StyledRun entry in flexible)
			{
				entry.GetFormat().SetIdeal(CssValue.Min(entry.GetFormat().GetIdeal(), entry.GetFormat().GetFallback()));
			}
		}

		/// <summary>
		/// Sets intrinsic track sizes from items in three stages: single-span items per track,
		/// spanning items by increasing span, then items touching flexible tracks; any unbounded
		/// fallback is finally set to the ideal.
		/// </summary>
		private void ResolveIntrinsicSizes(NodeCollection3 tracks, CssValue percentBase, AnchorFlags axis)
		{
			ushort kind = tracks.GetLevel();
			bool isWidthAxis = axis == AnchorFlags.Width;
			Func<ElementLayout2, CssValue> startSize = part => isWidthAxis ? part.GetWidthOverride() : part.GetHeightOverride();
			Func<ElementLayout2, CssValue> endSize = part => isWidthAxis ? part.GetWidthMinimum() : part.GetHeightMinimum();
			// Only non-flexible tracks whose Input is a small integer, length or reference are
			// sized from their single-span items; tracks without such items keep their initial
			// limits.
			foreach (StyledRun track in tracks.Where(candidate => (candidate.GetFormat().GetInput().IsSmallInteger() || candidate.GetFormat().GetInput().IsLength() || candidate.GetFormat().GetInput().IsReference()) && !candidate.GetFormat().HasFixed()).ToList())
			{
				ElementLayout2[] parts = track.GetParts();
				if (parts.Length == 0)
				{
					continue;
				}
				List<ElementLayout2> singleSpan = parts.Where(part => (kind == 0 ? part.GetHeightSpec().ComputeStep() : part.GetWidthSpec().ComputeStep()) == 1).ToList();
				if (singleSpan.Count() == 0)
				{
					continue;
				}
				CssValue lower = track.GetFormat().GetIdeal();
				CssValue upper = track.GetFormat().GetFallback();
				CssValue minSizing = track.GetFormat().GetLower();
				CssValue maxSizing = track.GetFormat().GetUpper();
				// The minimum sizing keyword picks the measure: four-integer uses the items'
				// override size, six-integer their minimum, inherit/length/reference the group
				// span, anything else the leading offset but no less than Lower.
				if (minSizing.IsFourInteger())
				{
					lower = singleSpan.Max(startSize);
				}
				else if (minSizing.IsSixInteger())
				{
					lower = singleSpan.Max(endSize);
				}
				else if (minSizing.IsInherit() || minSizing.IsLength() || minSizing.IsReference())
				{
					lower = singleSpan.Max(part => ElementLayout2.ComputeGroupSpan(textEngine, part, axis, layout, availableWidth, kind));
				}
				else
				{
					lower = CssValue.Max(singleSpan.Max(part => ElementLayout2.ComputeLeadingOffset(textEngine, part, axis, layout, availableWidth)), track.GetFormat().GetLower());
				}
				// An inherit minimum with a definite maximum caps the lower bound at that maximum;
				// if an item's override size exceeds it, the upper bound becomes the largest item
				// minimum.
				if (minSizing.IsInherit() && maxSizing.IsNumericOrPercent())
				{
					CssValue largest = singleSpan.Max(startSize);
					lower = CssValue.Min(maxSizing, largest);
					if (largest > maxSizing)
					{
						upper = singleSpan.Max(endSize);
					}
				}
				if (maxSizing.IsFourInteger())
				{
					upper = singleSpan.Max(startSize);
				}
				else if (maxSizing.IsSmallInteger() || maxSizing.IsOther() || maxSizing.IsLength() || maxSizing.IsReference())
				{
					upper = singleSpan.Max(endSize);
					// A seven-integer maximum with a definite Extra clamps the upper bound to
					// Extra but not below lower, e.g. items 200, Extra 150, lower 100 gives 150.
					if (maxSizing.IsSevenInteger() && track.GetFormat().GetExtra().IsNumericOrPercent())
					{
						upper = CssValue.Max(CssValue.Min(upper, track.GetFormat().GetExtra()), lower);
					}
					else if ((maxSizing.IsLength() || maxSizing.IsReference()) && percentBase.IsNumericOrPercent())
					{
						upper = CssValue.Max(upper, FilterLengthExtensions.ResolveLength(maxSizing, percentBase));
					}
				}
				else
				{
					upper = CssValue.Max(upper, maxSizing);
				}
				// Keeps upper at least equal to lower before both are stored.
				if (upper < lower)
				{
					upper = lower;
				}
				track.GetFormat().SetIdeal(lower);
				track.GetFormat().SetFallback(upper);
			}
			// Spanning items are those covering more than one track with none of them flexible;
			// narrower spans are processed first so their results feed wider ones.
			List<ElementLayout2> spanning = owner.GetItems().Where(item => (kind == 0 ? item.GetHeightSpec().ComputeStep() : item.GetWidthSpec().ComputeStep()) > 1).Where(item => item.GetEntries(kind).All(entry => !entry.GetFormat().HasFixed())).ToList();
			if (spanning.Count > 0)
			{
				int maxSpan = spanning.Max(item => kind == 0 ? item.GetHeightSpec().ComputeStep() : item.GetWidthSpec().ComputeStep());
				for (int span = 2; span <= maxSpan; span++)
				{
					List<ElementLayout2> group = spanning.Where(item => (kind == 0 ? item.GetHeightSpec().ComputeStep() : item.GetWidthSpec().ComputeStep()) == span && item.GetEntries(kind).All(entry => !entry.GetFormat().HasFixed())).ToList();
					if (group.Count() != 0)
					{
						DistributeSpanningItems(kind, group, percentBase, axis, false);
					}
				}
			}
			foreach (ElementLayout2 item in owner.GetItems().Where(item => item.GetEntries(kind).Any(entry => entry.GetFormat().HasFixed())))
			{
				DistributeFlexibleSpace(item, kind, axis);
			}
			// Tracks still unbounded after all stages fall back to their ideal, giving every track
			// a finite fallback.
			foreach (StyledRun track in tracks.Where(candidate => candidate.GetFormat().GetFallback().IsPositiveInfinity()))
			{
				track.GetFormat().SetFallback(track.GetFormat().GetIdeal());
			}
		}

		/// <summary>
		/// Stores each item's trailing extent and minimum extent for the axis on the item and
		/// reports whether any extent differs from the stored one; changes are detected only when
		/// asked.
		/// </summary>
		private bool MeasureItems(ushort kind, bool detectChanges)
		{
			AnchorFlags axis = (kind == 0 ? owner.GetVerticalSpec() : owner.GetHorizontalSpec()).GetScope();
			bool changed = false;
			foreach (ElementLayout2 item in owner.GetItems())
			{
				IPropertySet host = layout;
				// Level 0 measures against the item's wrapper node when it exists; otherwise the
				// grid layout is the host.
				if (kind == 0 && item.GetOwner() != null && item.GetOwner().GetNode() != null)
				{
					host = item.GetOwner().GetNode();
				}
				CssValue extent = ElementLayout2.MeasureTrailingExtent(textEngine, axis, item.GetContext(), host, availableWidth);
				CssValue minimum = ElementLayout2.MeasureExtent(textEngine, axis, item.GetContext(), host, availableWidth);
				CssValue previous = axis == AnchorFlags.Width ? item.GetWidthOverride() : item.GetHeightOverride();
				// A stored zero counts as Initial, so a first measurement compares against
				// Initial.
				if (previous.IsZero())
				{
					previous = CssValue.Initial;
				}
				if (detectChanges && extent != previous && !changed)
				{
					changed = true;
				}
				if (axis == AnchorFlags.Width)
				{
					item.SetWidthOverride(extent);
					item.SetWidthMinimum(minimum);
				}
				else
				{
					item.SetHeightOverride(extent);
					item.SetHeightMinimum(minimum);
				}
			}
			return changed;
		}

		/// <summary>
		/// Adds an equal share of space to each track's Primary into Secondary, capped by its
		/// limit, and returns the space not absorbed; e.g. 90 over three tracks with Primary 0 and
		/// limits 20, unbounded, unbounded gives 20, 30, 30 and returns 10.
		/// </summary>
		private float DistributeExtraSpace(float space, List<StyledRun> tracks, bool growIdeal)
		{
			if (tracks.Count == 0)
			{
				return space;
			}
			float share = space / tracks.Count;
			foreach (StyledRun track in tracks)
			{
				CssValue limit = CssValue.PositiveInfinity;
				bool hasExtra = track.GetFormat().GetInput().IsSevenInteger() && track.GetFormat().GetExtra().IsNumericOrPercent();
				// When growing ideals the limit is the fallback (or the smaller of fallback and
				// Extra for seven-integer tracks); when growing fallbacks it is Extra, or a
				// non-hidden definite fallback, else unbounded.
				if (growIdeal)
				{
					limit = hasExtra ? CssValue.Min(track.GetFormat().GetFallback(), track.GetFormat().GetExtra()) : track.GetFormat().GetFallback();
				}
				else if (hasExtra)
				{
					limit = track.GetFormat().GetExtra();
				}
				else if (track.GetFormat().GetFallback().IsNumericOrPercent() && !track.GetIsHidden())
				{
					limit = track.GetFormat().GetFallback();
				}
				CssValue grown = track.GetPrimary() + (CssValue)share;
				if (grown > limit)
				{
					grown = limit;
				}
				track.SetSecondary(grown);
			}
			CssValue total = (CssValue)0;
			foreach (StyledRun track in tracks)
			{
				total += track.GetSecondary();
			}
			// The returned value is never negative.
			return Math.Max(0f, space - (float)total);
		}

		/// <summary>
		/// Grows the chosen tracks of one item so their sizes cover what the item needs; Primary
		/// accumulates the planned growth, Secondary holds each round's trial, and the totals are
		/// committed to Ideal or Fallback at the end.
		/// </summary>
		private void GrowTracksForItem(List<StyledRun> entries, ElementLayout2 item, AnchorFlags axis, SizeSource source, Func<StyledRun, bool> filter, bool growIdeal, bool flexibleOnly, bool markHidden)
		{
			if (entries.Count() == 0)
			{
				return;
			}
			List<StyledRun> targets = null;
			// When flexibleOnly is set, the filter is ignored and only flexible tracks are
			// targets.
			if (flexibleOnly)
			{
				targets = entries.Where(entry => entry.GetFormat().HasFixed()).ToList();
			}
			else
			{
				targets = entries.Where(filter).ToList();
			}
			foreach (StyledRun target in targets)
			{
				target.SetPrimary((CssValue)0);
			}
			foreach (StyledRun current in targets)
			{
				foreach (StyledRun target in targets)
				{
					target.SetSecondary((CssValue)0);
				}
				CssValue size = CssValue.Initial;
				switch (source)
				{
				case SizeSource.LeadingOffset:
					size = ElementLayout2.ComputeLeadingOffset(textEngine, item, axis, layout, availableWidth);
					break;
				case SizeSource.Override:
					size = axis == AnchorFlags.Width ? item.GetWidthOverride() : item.GetHeightOverride();
					break;
				case SizeSource.Minimum:
					size = axis == AnchorFlags.Width ? item.GetWidthMinimum() : item.GetHeightMinimum();
					break;
				case SizeSource.GroupSpan:
					size = ElementLayout2.ComputeGroupSpan(textEngine, item, axis, layout, availableWidth, current.GetCode());
					break;
				case SizeSource.Margin:
					size = ElementLayout2.ComputeMargin(textEngine, item, axis, layout, availableWidth);
					break;
				}
				// Used space counts ideals when growing ideals, or finite fallbacks (ideals where
				// unbounded) when growing fallbacks; if the item already fits, the method returns
				// at once.
				float used = entries.Sum(entry => (float)(growIdeal ? entry.GetFormat().GetIdeal() : (entry.GetFormat().GetFallback().IsPositiveInfinity() ? entry.GetFormat().GetIdeal() : entry.GetFormat().GetFallback())));
				float space = Math.Max(0f, (float)size - used);
				if (space <= 0f)
				{
					return;
				}
				// Space goes to the targets first, then any leftover to the item's other tracks,
				// then whatever remains back to the targets.
				float left = DistributeExtraSpace(space, targets, growIdeal);
				if (!flexibleOnly && left > 0f)
				{
					List<StyledRun> others = entries.Where(entry => !targets.Contains(entry)).ToList();
					if (others.Count > 0)
					{
						left = DistributeExtraSpace(left, others, growIdeal);
					}
				}
				if (left > 0f)
				{
					DistributeExtraSpace(left, targets, growIdeal);
				}
				// Primary keeps the largest trial amount reached so far for each target.
				foreach (StyledRun target in targets.Where(entry => entry.GetSecondary() > entry.GetPrimary()))
				{
					target.SetPrimary(target.GetSecondary());
				}
			}
			// Growth is added to Ideal, or to Fallback; an unbounded fallback becomes ideal plus
			// growth and takes the markHidden flag.
			foreach (StyledRun target in targets)
			{
				if (growIdeal)
				{
					ConstraintSet format = target.GetFormat();
					format.SetIdeal(format.GetIdeal() + target.GetPrimary());
				}
				else if (target.GetFormat().GetFallback().IsPositiveInfinity())
				{
					target.GetFormat().SetFallback(target.GetFormat().GetIdeal() + target.GetPrimary());
					target.SetIsHidden(markHidden);
				}
				else
				{
					ConstraintSet format = target.GetFormat();
					format.SetFallback(format.GetFallback() + target.GetPrimary());
				}
			}
		}

		/// <summary>
		/// Grows tracks into the free space; if the result exceeds a definite maximum, ideals are
		/// restored and grown only into maximum minus their total, e.g. max 500, saved total 400,
		/// grown total 650 leads to regrowth with 100.
		/// </summary>
		private void MaximizeTracks(NodeCollection3 tracks, AnchorFlags axis)
		{
			CssValue[] saved = tracks.Select(track => track.GetFormat().GetIdeal()).ToArray();
			CssValue free = ComputeRemainingSpace(tracks, axis);
			// A four-integer style size on the axis replaces the free space with CssValue.Initial
			// before growth.
			if ((axis == AnchorFlags.Width && layout.Style().GetWidth().IsFourInteger()) || (axis == AnchorFlags.Height && layout.Style().GetHeight().IsFourInteger()))
			{
				free = CssValue.Initial;
			}
			MaximizeTracks(tracks, free);
			CssValue maxSize = axis == AnchorFlags.Width ? layout.Spacing() : layout.MaxHeight();
			if (!maxSize.IsNumericOrPercent())
			{
				return;
			}
			CssValue total = CssValue.Initial;
			foreach (StyledRun track in tracks)
			{
				total += track.GetFormat().GetIdeal();
			}
			if (total <= maxSize)
			{
				return;
			}
			for (int index = 0; index < tracks.GetCount(); index++)
			{
				tracks[index].GetFormat().SetIdeal(saved[index]);
				tracks[index].SetIsLocked(false);
			}
			CssValue restored = CssValue.Initial;
			foreach (StyledRun track in tracks)
			{
				restored += track.GetFormat().GetIdeal();
			}
			CssValue remaining = maxSize - restored;
			if (remaining <= (CssValue)0)
			{
				return;
			}
			MaximizeTracks(tracks, remaining);
		}

		/// <summary>
		/// Shares free space equally among unlocked tracks (code 2 tracks excluded), locking each
		/// that reaches its fallback; e.g. 90 over fallbacks 10, unbounded, unbounded: 10, 30, 30,
		/// then a second round adds 10 each to the two open tracks.
		/// </summary>
		private void MaximizeTracks(NodeCollection3 tracks, CssValue free)
		{
			if (free <= (CssValue)0)
			{
				return;
			}
			List<StyledRun> candidates = tracks.Where(track => !(track.GetCode() == 2)).ToList();
			while (free > (CssValue)0 && candidates.Any(track => !track.GetIsLocked()))
			{
				List<StyledRun> open = candidates.Where(track => !track.GetIsLocked()).ToList();
				int count = open.Count;
				if (count == 0)
				{
					break;
				}
				CssValue share = free / (CssValue)count;
				bool reachedLimit = false;
				foreach (StyledRun track in open)
				{
					// A non-definite fallback is treated as CssValue.MaxValue, so such tracks
					// never lock.
					CssValue limit = track.GetFormat().GetFallback().IsNumericOrPercent() ? track.GetFormat().GetFallback() : CssValue.MaxValue;
					CssValue grown = track.GetFormat().GetIdeal() + share;
					if (grown >= limit)
					{
						free -= limit - track.GetFormat().GetIdeal();
						track.GetFormat().SetIdeal(limit);
						track.SetIsLocked(true);
						reachedLimit = true;
					}
					else
					{
						track.GetFormat().SetIdeal(grown);
						free -= share;
					}
				}
				// Another round runs only when some track locked, because otherwise all the free
				// space was handed out.
				if (!reachedLimit)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Finds a size per flex unit and raises each flexible track to fraction × factor when that
		/// is larger than its ideal.
		/// </summary>
		private void ExpandFlexibleTracks(NodeCollection3 tracks, CssValue size, AnchorFlags axis)
		{
			CssValue fraction = (CssValue)0;
			List<StyledRun> flexible = tracks.Where(track => track.GetFormat().HasFixed()).ToList();
			if (!flexible.Any())
			{
				return;
			}
			CssValue available = ComputeAvailableSize(layout, axis, container, textEngine, availableWidth);
			float gap = tracks.GetLevel() == 1 ? owner.layout.ProxyScale() : owner.layout.ProxyGap();
			CssValue fixedTotal = (CssValue)0;
			foreach (StyledRun track in tracks.Where(track => !track.GetFormat().HasFixed()))
			{
				fixedTotal += track.GetFormat().GetIdeal();
			}
			CssValue space = size;
			bool repeat;
			do
			{
				repeat = false;
				// With a definite size the fraction comes from FindFlexFraction, or is 0 when
				// fixed tracks already fill the size.
				CssValue free = space.IsNumericOrPercent() ? space - fixedTotal : CssValue.Inherit;
				if (free.IsNumericOrPercent())
				{
					if (free <= (CssValue)0)
					{
						fraction = (CssValue)0;
					}
					else
					{
						fraction = FindFlexFraction(tracks, tracks.GetLevel(), space);
					}
				}
				else
				{
					// With an indefinite size the fraction is the largest of each flexible track's
					// ideal divided by its factor (the ideal itself when the factor is at most 1)
					// and each item's minimum less its inner gaps spread over its tracks.
					fraction = (CssValue)0;
					foreach (StyledRun track in flexible)
					{
						CssValue factor = track.GetFormat().Resolve();
						CssValue candidate = factor > (CssValue)1 ? track.GetFormat().GetIdeal() / factor : track.GetFormat().GetIdeal();
						if (candidate > fraction)
						{
							fraction = candidate;
						}
					}
					foreach (ElementLayout2 item in owner.GetItems())
					{
						StyledRun[] entries = item.GetEntries(tracks.GetLevel());
						space = (axis == AnchorFlags.Width ? item.GetWidthMinimum() : item.GetHeightMinimum()) - (CssValue)((entries.Length - 1) * gap);
						CssValue itemFraction = FindFlexFraction(entries, tracks.GetLevel(), space);
						fraction = CssValue.Max(fraction, itemFraction);
					}
					CssValue total = (CssValue)0;
					foreach (StyledRun track in tracks)
					{
						if (track.GetFormat().HasFixed())
						{
							CssValue grown = fraction * track.GetFormat().Resolve();
							total += grown > track.GetFormat().GetIdeal() ? grown : track.GetFormat().GetIdeal();
						}
						else
						{
							total += track.GetFormat().GetIdeal();
						}
					}
					// If the resulting total exceeds the limit (available width, or the clamped
					// total on Height), the loop repeats with that limit as a definite size.
					CssValue limit = axis == AnchorFlags.Width ? available : ClampToBounds(layout, axis, total);
					if (total > limit)
					{
						space = limit;
						repeat = true;
					}
				}
			}
			while (repeat);
			foreach (StyledRun track in flexible)
			{
				CssValue grown = fraction * track.GetFormat().Resolve();
				if (grown > track.GetFormat().GetIdeal())
				{
					track.GetFormat().SetIdeal(grown);
				}
			}
		}

		/// <summary>
		/// Under auto or normal content alignment, tracks whose maximum is inherit share the space
		/// left after all ideals, e.g. size 600, used 400 and two such tracks add 100 each.
		/// </summary>
		private void StretchAutoTracks(NodeCollection3 tracks, CssValue size, AnchorFlags axis)
		{
			JustifyMode mode = axis == AnchorFlags.Height ? layout.Style().GetAlignContent() : layout.Style().GetJustifyContent();
			if (mode != JustifyMode.Auto && mode != JustifyMode.Normal)
			{
				return;
			}
			IEnumerable<StyledRun> autoTracks = tracks.Where(track => track.GetFormat().GetUpper().IsInherit());
			if (!autoTracks.Any())
			{
				return;
			}
			CssValue used = (CssValue)0;
			foreach (StyledRun track in tracks)
			{
				used += track.GetFormat().GetIdeal();
			}
			CssValue parentSize = axis == AnchorFlags.Width ? container.Front() : container.Host();
			// An indefinite size is replaced by content size (max-content width, or content
			// height); unless the layout is enabled or reversed, the parent's size is used when it
			// is larger.
			if (size.IsInherit())
			{
				CssValue content = CssValue.Initial;
				if (axis == AnchorFlags.Width)
				{
					content = (CssValue)LayoutCalculator.MeasureMaxWidth(textEngine, (IPropertySet)layout, false);
				}
				else
				{
					content = ComputeContentSize(layout, tracks.ToArray(), true);
				}
				if (layout.IsEnabled() || layout.IsReversed())
				{
					size = content;
				}
				else if (content.IsNumericOrPercent() && parentSize.IsNumericOrPercent())
				{
					size = CssValue.Max(content, parentSize);
				}
				else
				{
					size = content;
				}
				if (!layout.IsReversed() && size.IsInherit() && content.IsNumericOrPercent() && parentSize.IsNumericOrPercent())
				{
					size = CssValue.Max(content, parentSize);
				}
				else if (size.IsInherit())
				{
					size = content;
				}
			}
			if (!size.IsNumericOrPercent())
			{
				return;
			}
			CssValue free = size - used;
			if (free <= (CssValue)0)
			{
				return;
			}
			if (autoTracks.Any() && (mode == JustifyMode.Auto || mode == JustifyMode.Normal))
			{
				if (!free.IsNumericOrPercent())
				{
					if (axis == AnchorFlags.Width && layout.Limit().IsNumericOrPercent())
					{
						free = layout.Limit();
					}
					else if (axis == AnchorFlags.Height && layout.MinHeight().IsNumericOrPercent())
					{
						free = layout.MinHeight();
					}
				}
				CssValue share = free / (CssValue)autoTracks.Count();
				foreach (StyledRun track in autoTracks)
				{
					ConstraintSet format = track.GetFormat();
					format.SetIdeal(format.GetIdeal() + share);
				}
			}
		}

		/// <summary>
		/// Divides the space left after non-flexible ideals by the summed flex factors, floored at
		/// 1; factors totalling 0.5 therefore give fraction = leftover.
		/// </summary>
		private CssValue FindFlexFraction(IEnumerable<StyledRun> tracks, ushort kind, CssValue space)
		{
			CssValue fixedTotal = CssValue.Initial;
			CssValue factorTotal = CssValue.Initial;
			foreach (StyledRun track in tracks)
			{
				if (track.GetFormat().HasFixed())
				{
					factorTotal += (CssValue)(float)track.GetFormat().Resolve();
				}
				else
				{
					fixedTotal += (CssValue)(float)track.GetFormat().GetIdeal();
				}
			}
			if (factorTotal < (CssValue)1)
			{
				factorTotal = (CssValue)1;
			}
			CssValue leftover = space - fixedTotal;
			if (leftover <= (CssValue)0)
			{
				return (CssValue)0;
			}
			CssValue fraction = leftover / factorTotal;
			bool adjusted = false;
			List<StyledRun> next = tracks.Where(candidate => !candidate.GetFormat().HasFixed()).ToList();
			// A flexible track whose share would fall below its ideal is replaced in the next list
			// by a new StyledRun built from that ideal, and the fraction is recomputed; e.g. space
			// 300, factors 1 and 1, ideals 200 and 0: 150 is too small for the first, so the rerun
			// gives 100.
			foreach (StyledRun track in tracks.Where(candidate => candidate.GetFormat().HasFixed()))
			{
				if (fraction * track.GetFormat().Resolve() < track.GetFormat().GetIdeal())
				{
					adjusted = true;
					StyledRun frozen = new StyledRun(track.GetFormat().GetIdeal(), kind, false, Array.Empty<ElementLayout2>());
					frozen.GetFormat().SetIdeal(track.GetFormat().GetIdeal());
					next.Add(frozen);
				}
				else
				{
					next.Add(track);
				}
			}
			if (adjusted)
			{
				fraction = FindFlexFraction(next, kind, space);
			}
			return fraction;
		}
	}

	/// <summary>
	/// Assigns every item a row and column range and records taken cells, creating implicit tracks
	/// as ranges extend past the explicit grid.
	/// </summary>
	private sealed class PlacementSolver
	{
		private ResponsiveLayout layout;
		private LayoutEngine2 owner;
		/// <summary>
		/// Upper bound on positions tried per item in AutoPlaceRowFlow.
		/// </summary>
		private int maxAttempts = 1000;

		internal PlacementSolver(LayoutEngine2 owner)
		{
			layout = owner.layout;
			this.owner = owner;
		}

		/// <summary>
		/// Resolves item line ranges, occupies items placed on both axes, places items fixed on one
		/// axis, expands implicit tracks, then auto-places the rest in flow or dense order.
		/// </summary>
		public void Solve(TextLayoutEngine3 engine, CssValue width)
		{
			owner.SetOccupiedCells(new HashSet<Tuple<int, int>>());
			foreach (ElementLayout2 item in owner.GetItems())
			{
				item.GetHeightSpec().ResolveRange(owner, owner.GetRowLines());
				item.GetWidthSpec().ResolveRange(owner, owner.GetColumnLines());
			}
			// OrderBy is stable, so items with equal order values keep their document order.
			List<ElementLayout2> ordered = owner.GetItems().Select(item => Tuple.Create(item, item.GetContext().Style().GetOrder())).OrderBy(pair => pair.Item2).Select(pair => pair.Item1).ToList();
			foreach (ElementLayout2 item in ordered.Where(candidate => candidate.GetHeightSpec().IsFirstOpen() && candidate.GetWidthSpec().IsFirstOpen()))
			{
				bool occupied = IsOccupied(item, item.GetHeightSpec().GetFirstValueInt(), item.GetWidthSpec().GetFirstValueInt());
				if (occupied && ordered.Any(other => other.GetWidthSpec().GetFirstValueInt() == item.GetWidthSpec().GetFirstValueInt() && other.GetWidthSpec().GetSecondValueInt() == item.GetWidthSpec().GetSecondValueInt() && other.GetHeightSpec().GetFirstValueInt() == item.GetHeightSpec().GetFirstValueInt() && other.GetHeightSpec().GetSecondValueInt() == item.GetHeightSpec().GetSecondValueInt()))
				{
					occupied = false;
				}
				if (!occupied)
				{
					Occupy(item);
				}
			}
			// ProxyEnabled selects row-major placement; otherwise placement is column-major.
			if (layout.ProxyEnabled())
			{
				PlaceRowFixedItems(ordered);
			}
			else
			{
				PlaceColumnFixedItems(ordered);
			}
			// Items with a negative line sort first, so tracks created before the first line exist
			// before other items are placed.
			ordered = ordered.OrderByDescending(item => HasNegativeLine(item)).ThenBy(item => item.GetContext().Style().GetOrder()).ToList();
			ExpandImplicitTracks(ordered, owner.GetRowTracks(), owner.GetRowLines());
			ExpandImplicitTracks(ordered, owner.GetColumnTracks(), owner.GetColumnLines());
			if (layout.ProxyEnabled())
			{
				// Items already placed (dirty) are dropped; the remainder are sorted by their
				// start line on the cross axis with unknown lines last.
				ordered = ordered.Where(item => !item.IsDirty()).OrderByDescending(item => HasNegativeLine(item)).ThenBy(item => GetOrderKey(item.GetHeightSpec().GetFirstValue())).ThenBy(item => item.GetContext().Style().GetOrder()).ToList();
				// HasTrailingBreak selects dense placement, which restarts each search at the
				// first cell.
				if (layout.HasTrailingBreak())
				{
					AutoPlaceRowDense(ordered);
					return;
				}
				AutoPlaceRowFlow(ordered);
				return;
			}
			ordered = ordered.Where(item => !item.IsDirty()).OrderByDescending(item => HasNegativeLine(item)).ThenBy(item => GetOrderKey(item.GetWidthSpec().GetFirstValue())).ThenBy(item => item.GetContext().Style().GetOrder()).ToList();
			if (layout.HasTrailingBreak())
			{
				AutoPlaceColumnDense(ordered);
				return;
			}
			AutoPlaceColumnFlow(ordered);
		}

		/// <summary>
		/// Missing or non-numeric lines sort after every numeric line.
		/// </summary>
		private int GetOrderKey(StyleSet line)
		{
			if (line == null)
			{
				return int.MaxValue;
			}
			if (!line.GetKind().IsNumericOrPercent())
			{
				return int.MaxValue;
			}
			return line.GetKind().GetIntValue();
		}

		/// <summary>
		/// True when any of the item's four lines is a non-inherit value below zero.
		/// </summary>
		private bool HasNegativeLine(ElementLayout2 item)
		{
			if (item.GetHeightSpec().GetFirstValue().GetKind().IsInherit() || !(item.GetHeightSpec().GetFirstValue().GetKind() < (CssValue)0))
			{
				if (item.GetHeightSpec().GetSecondValue().GetKind().IsInherit() || !(item.GetHeightSpec().GetSecondValue().GetKind() < (CssValue)0))
				{
					if (item.GetWidthSpec().GetFirstValue().GetKind().IsInherit() || !(item.GetWidthSpec().GetFirstValue().GetKind() < (CssValue)0))
					{
						return !item.GetWidthSpec().GetSecondValue().GetKind().IsInherit() && item.GetWidthSpec().GetSecondValue().GetKind() < (CssValue)0;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Marks every cell in the half-open ranges [start, end) on both axes, creating tracks on
		/// demand and skipping index 0, then registers the item as a part of its start row and
		/// start column tracks.
		/// </summary>
		private void Occupy(ElementLayout2 item)
		{
			int rowStart = item.GetHeightSpec().GetFirstValueInt();
			int rowEnd = item.GetHeightSpec().GetSecondValueInt();
			int columnStart = item.GetWidthSpec().GetFirstValueInt();
			int columnEnd = item.GetWidthSpec().GetSecondValueInt();
			for (int row = rowStart; row < rowEnd; row++)
			{
				if (row == 0)
				{
					continue;
				}
				StyledRun rowTrack = owner.GetRowTracks().FindById(row);
				if (rowTrack == null)
				{
					rowTrack = owner.GetTrackBuilder().CreateTrack((ushort)0, row);
				}
				for (int column = columnStart; column < columnEnd; column++)
				{
					if (column == 0)
					{
						continue;
					}
					StyledRun columnTrack = owner.GetColumnTracks().FindById(column);
					if (columnTrack == null)
					{
						columnTrack = owner.GetTrackBuilder().CreateTrack((ushort)1, column);
					}
					// Cells are keyed by track depth, so tracks created before the first line
					// still get distinct keys.
					owner.GetOccupiedCells().Add(new Tuple<int, int>(rowTrack.GetDepth(), columnTrack.GetDepth()));
					item.AddPair(rowTrack, columnTrack);
				}
			}
			owner.GetRowTracks().FindById(rowStart).AddPart(item);
			owner.GetColumnTracks().FindById(columnStart).AddPart(item);
		}

		/// <summary>
		/// Checks the item's span from the given start; a missing track means the cell is free, and
		/// the first taken cell returns true.
		/// </summary>
		private bool IsOccupied(ElementLayout2 item, int rowStart, int columnStart)
		{
			int rowSpan = item.GetHeightSpec().ComputeStep();
			int columnSpan = item.GetWidthSpec().ComputeStep();
			for (int row = rowStart; row < rowStart + rowSpan; row++)
			{
				StyledRun rowTrack = owner.GetRowTracks().FindById(row);
				if (rowTrack == null)
				{
					return false;
				}
				for (int column = columnStart; column < columnStart + columnSpan; column++)
				{
					StyledRun columnTrack = owner.GetColumnTracks().FindById(column);
					if (columnTrack == null)
					{
						return false;
					}
					Tuple<int, int> cell = new Tuple<int, int>(rowTrack.GetDepth(), columnTrack.GetDepth());
					if (owner.GetOccupiedCells().Contains(cell))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Places items whose row is known: the row comes from the start line or from end minus
		/// span; the column scans right from 1, or from the row's cursor in non-dense mode, to the
		/// first free position.
		/// </summary>
		private void PlaceRowFixedItems(List<ElementLayout2> ordered)
		{
			Dictionary<int, int> nextColumn = new Dictionary<int, int>();
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && candidate.GetHeightSpec().IsSecondOpen() && !candidate.GetWidthSpec().IsSecondOpen()))
			{
				int row = !item.GetHeightSpec().GetFirstValue().GetKind().IsInherit() ? item.GetHeightSpec().GetFirstValueInt() : (item.GetHeightSpec().GetSecondValueInt() - item.GetHeightSpec().ComputeStep());
				int column = 1;
				if (!layout.HasTrailingBreak())
				{
					int stored;
					if (nextColumn.TryGetValue(row, out stored))
					{
						column = stored;
					}
				}
				while (IsOccupied(item, row, column))
				{
					column++;
				}
				item.GetWidthSpec().SetStart(column);
				Occupy(item);
				if (!layout.HasTrailingBreak())
				{
					// The row cursor becomes the item's column end, e.g. an item occupying columns
					// 1–3 makes the next item in that row start scanning at 3.
					nextColumn[row] = item.GetWidthSpec().GetSecondValueInt();
				}
			}
		}

		/// <summary>
		/// Mirror of PlaceRowFixedItems for items with a known column, scanning rows downward and
		/// keeping a per-column row cursor.
		/// </summary>
		private void PlaceColumnFixedItems(List<ElementLayout2> ordered)
		{
			Dictionary<int, int> nextRow = new Dictionary<int, int>();
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && candidate.GetWidthSpec().IsSecondOpen() && !candidate.GetHeightSpec().IsSecondOpen()))
			{
				int column = !item.GetWidthSpec().GetFirstValue().GetKind().IsInherit() ? item.GetWidthSpec().GetFirstValueInt() : (item.GetWidthSpec().GetSecondValueInt() - item.GetWidthSpec().ComputeStep());
				int row = 1;
				if (!layout.HasTrailingBreak())
				{
					int stored;
					if (nextRow.TryGetValue(column, out stored))
					{
						row = stored;
					}
				}
				while (IsOccupied(item, row, column))
				{
					row++;
				}
				item.GetHeightSpec().SetStart(row);
				Occupy(item);
				if (!layout.HasTrailingBreak())
				{
					nextRow[column] = item.GetHeightSpec().GetSecondValueInt();
				}
			}
		}

		/// <summary>
		/// Row-major sparse flow: one row/column cursor is shared across items, so placement never
		/// moves back to earlier holes.
		/// </summary>
		private void AutoPlaceRowFlow(List<ElementLayout2> ordered)
		{
			int row = 1;
			int column = 1;
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty()))
			{
				if (item.GetWidthSpec().IsSecondOpen())
				{
					if (column >= owner.GetColumnCount())
					{
						row++;
					}
					CssValue start = item.GetWidthSpec().GetFirstValue().GetKind();
					column = !start.IsInherit() ? item.GetWidthSpec().GetFirstValueInt() : (item.GetWidthSpec().GetSecondValueInt() - item.GetWidthSpec().ComputeStep());
					// A computed start of 0 is replaced by -1 before the end track is ensured.
					if (column == 0)
					{
						column = -1;
					}
					owner.GetTrackBuilder().CreateTrack((ushort)1, column + item.GetWidthSpec().ComputeStep() - 1);
					if (item.GetHeightSpec().IsSecondOpen())
					{
						start = item.GetHeightSpec().GetFirstValue().GetKind();
						row = !start.IsInherit() ? item.GetHeightSpec().GetFirstValueInt() : (item.GetHeightSpec().GetSecondValueInt() - item.GetHeightSpec().ComputeStep());
						if (row == 0)
						{
							row = -1;
						}
						owner.GetTrackBuilder().CreateTrack((ushort)0, row + item.GetHeightSpec().ComputeStep() - 1);
					}
					// Items with a known column move down row by row until free, creating each row
					// track as they go.
					while (IsOccupied(item, row, column))
					{
						row++;
						owner.GetTrackBuilder().CreateTrack((ushort)0, row);
					}
					if (!item.GetWidthSpec().IsFirstOpen())
					{
						item.GetWidthSpec().SetStart(column);
					}
					if (!item.GetHeightSpec().IsFirstOpen())
					{
						item.GetHeightSpec().SetStart(row);
					}
					Occupy(item);
					continue;
				}
				if (item.GetHeightSpec().IsSecondOpen() || item.GetWidthSpec().IsSecondOpen())
				{
					continue;
				}
				for (int attempt = 0; attempt < maxAttempts; attempt++)
				{
					// Fully automatic items take the first free position whose span fits the
					// column count; with 3 columns an item spanning 2 does not fit at column 3 (3
					// + 2 - 1 = 4), so the cursor wraps to column 1 of the next row.
					if (!IsOccupied(item, row, column) && column + item.GetWidthSpec().ComputeStep() - 1 <= owner.GetColumnCount())
					{
						owner.GetTrackBuilder().CreateTrack((ushort)0, row);
						item.GetHeightSpec().SetStart(row);
						item.GetWidthSpec().SetStart(column);
						Occupy(item);
						// Placed items are marked dirty and the cursor moves one column right.
						item.SetDirty(true);
						column++;
						break;
					}
					column++;
					if (column + item.GetWidthSpec().ComputeStep() - 1 > owner.GetColumnCount())
					{
						column = 1;
						row++;
					}
				}
			}
		}

		/// <summary>
		/// Column-major sparse flow: the cursor moves down rows and wraps to row 1 of the next
		/// column, creating column tracks as needed.
		/// </summary>
		private void AutoPlaceColumnFlow(List<ElementLayout2> ordered)
		{
			int row = 1;
			int column = 1;
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty()))
			{
				if (item.GetHeightSpec().IsSecondOpen())
				{
					CssValue start = item.GetHeightSpec().GetFirstValue().GetKind();
					row = !start.IsInherit() ? item.GetHeightSpec().GetFirstValueInt() : (item.GetHeightSpec().GetSecondValueInt() - item.GetHeightSpec().ComputeStep());
					if (row == 0)
					{
						row = -1;
					}
					owner.GetTrackBuilder().CreateTrack((ushort)0, row + item.GetHeightSpec().ComputeStep() - 1);
					while (IsOccupied(item, row, column))
					{
						column++;
						owner.GetTrackBuilder().CreateTrack((ushort)1, column);
					}
					if (!item.GetHeightSpec().IsFirstOpen())
					{
						item.GetHeightSpec().SetStart(row);
					}
					if (!item.GetWidthSpec().IsFirstOpen())
					{
						item.GetWidthSpec().SetStart(column);
					}
					Occupy(item);
					// After a placement the row cursor moves past the item; past the last row it
					// wraps to a new column.
					row += item.GetHeightSpec().ComputeStep();
					if (row <= owner.GetRowCount())
					{
						continue;
					}
					row = 1;
					column++;
					owner.GetTrackBuilder().CreateTrack((ushort)1, column);
					continue;
				}
				while (true)
				{
					owner.GetTrackBuilder().CreateTrack((ushort)0, row);
					owner.GetTrackBuilder().CreateTrack((ushort)1, column + item.GetWidthSpec().ComputeStep() - 1);
					bool fits = row + item.GetHeightSpec().ComputeStep() - 1 <= owner.GetRowCount();
					bool occupied = IsOccupied(item, row, column);
					if (fits && !occupied)
					{
						item.GetHeightSpec().SetStart(row);
						item.GetWidthSpec().SetStart(column);
						Occupy(item);
						row += item.GetHeightSpec().ComputeStep();
						if (row <= owner.GetRowCount())
						{
							break;
						}
						row = 1;
						column++;
						break;
					}
					row++;
					if (row + item.GetHeightSpec().ComputeStep() - 1 > owner.GetRowCount())
					{
						row = 1;
						column++;
					}
				}
			}
		}

		/// <summary>
		/// Dense row placement: items with a known column are placed first at the lowest free row,
		/// then every fully automatic item searches from row 1, column 1, filling earlier holes.
		/// </summary>
		private void AutoPlaceRowDense(List<ElementLayout2> ordered)
		{
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && candidate.GetWidthSpec().IsSecondOpen()))
			{
				int row = 1;
				int column;
				if (!item.GetWidthSpec().GetFirstValue().GetKind().IsInherit())
				{
					column = item.GetWidthSpec().GetFirstValueInt();
				}
				else
				{
					column = item.GetWidthSpec().GetSecondValueInt() - item.GetWidthSpec().ComputeStep();
				}
				// A computed column of 0 becomes 1 here, unlike the flow algorithms, which use -1.
				if (column == 0)
				{
					column = 1;
				}
				while (IsOccupied(item, row, column))
				{
					row++;
				}
				item.GetHeightSpec().SetStart(row);
				if (!item.GetWidthSpec().IsSecondOpen())
				{
					item.GetWidthSpec().SetStart(column);
				}
				Occupy(item);
			}
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && !candidate.GetHeightSpec().IsSecondOpen() && !candidate.GetWidthSpec().IsSecondOpen()))
			{
				int row = 1;
				int column = 1;
				while (true)
				{
					if (!IsOccupied(item, row, column) && column + item.GetWidthSpec().ComputeStep() - 1 <= owner.GetColumnCount())
					{
						item.GetHeightSpec().SetStart(row);
						item.GetWidthSpec().SetStart(column);
						Occupy(item);
						break;
					}
					column++;
					if (column + item.GetWidthSpec().ComputeStep() - 1 > owner.GetColumnCount())
					{
						column = 1;
						row++;
					}
				}
			}
		}

		/// <summary>
		/// Dense column placement, the mirror of AutoPlaceRowDense with rows and columns swapped.
		/// </summary>
		private void AutoPlaceColumnDense(List<ElementLayout2> ordered)
		{
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && candidate.GetHeightSpec().IsSecondOpen()))
			{
				int column = 1;
				int row;
				if (!item.GetHeightSpec().GetFirstValue().GetKind().IsInherit())
				{
					row = item.GetHeightSpec().GetFirstValueInt();
				}
				else
				{
					row = item.GetHeightSpec().GetSecondValueInt() - item.GetHeightSpec().ComputeStep();
				}
				if (row == 0)
				{
					row = 1;
				}
				while (IsOccupied(item, row, column))
				{
					column++;
				}
				item.GetWidthSpec().SetStart(column);
				Occupy(item);
			}
			foreach (ElementLayout2 item in ordered.Where(candidate => !candidate.IsDirty() && !candidate.GetHeightSpec().IsSecondOpen() && !candidate.GetWidthSpec().IsSecondOpen()))
			{
				int row = 1;
				int column = 1;
				while (true)
				{
					if (!IsOccupied(item, row, column) && row + item.GetHeightSpec().ComputeStep() - 1 <= owner.GetRowCount())
					{
						item.GetHeightSpec().SetStart(row);
						item.GetWidthSpec().SetStart(column);
						Occupy(item);
						break;
					}
					row++;
					if (row + item.GetHeightSpec().ComputeStep() - 1 > owner.GetRowCount())
					{
						row = 1;
						column++;
					}
				}
			}
		}

		/// <summary>
		/// Extends the track collection on one axis: items with an explicit line on this axis have
		/// their lines resolved by EnsureLine, and others make the grid at least as many lines wide
		/// as their largest span.
		/// </summary>
		private void ExpandImplicitTracks(List<ElementLayout2> ordered, NodeCollection3 tracks, EntryList lines)
		{
			ushort kind = tracks.GetLevel();
			List<ElementLayout2> placed = new List<ElementLayout2>();
			List<ElementLayout2> unplaced = new List<ElementLayout2>();
			foreach (ElementLayout2 item in ordered)
			{
				if (item.IsDirty())
				{
					continue;
				}
				if (kind == 0)
				{
					if (item.GetHeightSpec().IsSecondOpen())
					{
						placed.Add(item);
					}
					else
					{
						unplaced.Add(item);
					}
				}
				else if (item.GetWidthSpec().IsSecondOpen())
				{
					placed.Add(item);
				}
				else
				{
					unplaced.Add(item);
				}
			}
			int first = lines.GetFirstEnabledValue();
			int last = lines.GetLastEnabledValue();
			foreach (ElementLayout2 item in placed)
			{
				AxisRangeResolver spec = kind == 1 ? item.GetWidthSpec() : item.GetHeightSpec();
				EnsureLine(kind, spec.GetFirstValue(), ref first, ref last);
				EnsureLine(kind, spec.GetSecondValue(), ref first, ref last);
			}
			if (unplaced.Count > 0)
			{
				first = lines.GetFirstEnabledValue();
				last = lines.GetLastEnabledValue();
				for (int maxSpan = unplaced.Max(item => kind == 0 ? item.GetHeightSpec().ComputeStep() : item.GetWidthSpec().ComputeStep()); last - first < maxSpan; last++)
				{
					owner.GetTrackBuilder().CreateTrack(kind);
				}
			}
		}

		/// <summary>
		/// Resolves one line value to an existing line index, adding tracks at either end until a
		/// line with that index exists, and writes the index back into the line.
		/// </summary>
		private void EnsureLine(ushort kind, StyleSet line, ref int first, ref int last)
		{
			if (line.GetKind().IsInherit())
			{
				return;
			}
			EntryList lines = kind == 0 ? owner.GetRowLines() : owner.GetColumnLines();
			int value = line.GetKind().GetIntValue();
			int target = value;
			// -1 means the last line and other negatives count back from it, e.g. last 5 and -3
			// give 2.
			if (value == -1)
			{
				target = last;
			}
			else if (value < 0)
			{
				target = last + value;
			}
			if (!lines.Any(entry => entry.GetLimit() == target))
			{
				// Lines before the first are created by CreateTrackAtEnd, which inserts at the
				// start; lines after the last by CreateTrack, which appends.
				while (target < first)
				{
					owner.GetTrackBuilder().CreateTrackAtEnd(kind);
					first = first - 1;
					if (lines.Any(entry => entry.GetLimit() == target))
					{
						break;
					}
				}
				while (target > last)
				{
					owner.GetTrackBuilder().CreateTrack(kind);
					last = last + 1;
					if (lines.Any(entry => entry.GetLimit() == target))
					{
						break;
					}
				}
			}
			line.SetKind((CssValue)target);
		}
	}

	/// <summary>
	/// Tree node that carries a ready track list and two lengths, letting Create skip track
	/// building and item placement.
	/// </summary>
	private sealed class GridContainer : TreeNode7
	{
		private NodeCollection3 trackList;
		private TreeNode7 parentNode;
		private CssValue primaryLength;
		private CssValue secondaryLength;

		public GridContainer(int level, IEnumerable<TreeNode7> children, TreeNode7 parent, NodeCollection3 tracks, CssValue secondary, CssValue primary) : base(level, children)
		{
			SetSecondaryLength(secondary);
			SetPrimaryLength(primary);
			SetTrackList(tracks);
			SetParentNode(parent);
		}

		internal NodeCollection3 GetTrackList()
		{
			return trackList;
		}

		internal void SetTrackList(NodeCollection3 value)
		{
			trackList = value;
		}

		internal TreeNode7 GetParentNode()
		{
			return parentNode;
		}

		internal void SetParentNode(TreeNode7 value)
		{
			parentNode = value;
		}

		internal CssValue GetPrimaryLength()
		{
			return primaryLength;
		}

		private void SetPrimaryLength(CssValue value)
		{
			primaryLength = value;
		}

		internal CssValue GetSecondaryLength()
		{
			return secondaryLength;
		}

		private void SetSecondaryLength(CssValue value)
		{
			secondaryLength = value;
		}
	}

	/// <summary>
	/// Builds the row and column tracks and line lists from the template styles, template areas and
	/// auto-track patterns.
	/// </summary>
	private sealed class TrackBuilder
	{
		private LayoutEngine2 owner;

		public TrackBuilder(LayoutEngine2 owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Collects items first, then resets tracks and line lists, clamps the layout's Front and
		/// Host, and builds rows, columns and areas in that order; an axis still without tracks
		/// gets one implicit track behind a disabled line.
		/// </summary>
		public void BuildTracks(ElementNode5.ChildList children)
		{
			owner.CollectGridItems(children);
			owner.SetColumnTracks(new NodeCollection3((ushort)1));
			owner.SetRowTracks(new NodeCollection3((ushort)0));
			owner.SetRowLines(new EntryList());
			owner.SetColumnLines(new EntryList());
			owner.SetRowTracks(new NodeCollection3((ushort)0));
			owner.SetColumnTracks(new NodeCollection3((ushort)1));
			// When the container width is definite but the layout's Front is not, the layout is
			// arranged against the container first.
			if (!owner.container.Front().IsInherit() && !owner.layout.Front().IsNumericOrPercent())
			{
				LayoutArranger2.Arrange(owner.textEngine, owner.layout, owner.container);
			}
			owner.layout.Front(GridLayoutPass.ClampToBounds(owner.layout, AnchorFlags.Width, owner.layout.Front()));
			owner.layout.Host(GridLayoutPass.ClampToBounds(owner.layout, AnchorFlags.Height, owner.layout.Host()));
			BuildRowTemplate();
			BuildColumnTemplate();
			BuildTemplateAreas();
			if (owner.GetRowTracks().GetCount() == 0)
			{
				owner.GetRowLines().AddEntry(false, Array.Empty<string>());
				CreateTrack((ushort)0);
			}
			if (owner.GetColumnTracks().GetCount() == 0)
			{
				owner.GetColumnLines().AddEntry(false, Array.Empty<string>());
				CreateTrack((ushort)1);
			}
		}

		public StyledRun CreateTrack(ushort kind)
		{
			return AppendTrack(kind, false);
		}

		/// <summary>
		/// Returns the track with this index, creating tracks at the start (negative index) or at
		/// the end until it exists.
		/// </summary>
		public StyledRun CreateTrack(ushort kind, int index)
		{
			StyledRun track = null;
			NodeCollection3 tracks = kind == 1 ? owner.GetColumnTracks() : owner.GetRowTracks();
			track = tracks.FindById(index);
			if (track != null)
			{
				return track;
			}
			if (index < 0)
			{
				while (tracks.FindById(index) == null)
				{
					track = owner.GetTrackBuilder().CreateTrackAtEnd(kind);
				}
			}
			else
			{
				while (tracks.FindById(index) == null)
				{
					track = owner.GetTrackBuilder().CreateTrack(kind);
				}
			}
			return track;
		}

		public StyledRun CreateTrackAtEnd(ushort kind)
		{
			return AppendTrack(kind, true);
		}

		/// <summary>
		/// Largest absolute numeric end line (or start line when the end is not numeric) among
		/// non-split nodes, at least 1; e.g. an end of -3 counts as 3.
		/// </summary>
		internal static int ComputeMaxSpan(IEnumerable<IPropertySet> nodes, AnchorFlags axis)
		{
			int span = 1;
			foreach (IPropertySet node in nodes.Where(candidate => !candidate.IsSplit()))
			{
				StyleSet start = axis == AnchorFlags.Width ? node.Style().GetGridColumnStart() : node.Style().GetGridRowStart();
				StyleSet end = axis == AnchorFlags.Width ? node.Style().GetGridColumnEnd() : node.Style().GetGridRowEnd();
				if (end.GetKind().IsNumericOrPercent())
				{
					span = Math.Max(span, Math.Abs((int)end.GetKind()));
				}
				else if (start.GetKind().IsNumericOrPercent())
				{
					span = Math.Max(span, Math.Abs((int)start.GetKind()));
				}
			}
			return Math.Max(1, span);
		}

		/// <summary>
		/// When a gap is set and no track has code 2, rebuilds the collection with a GapRun of the
		/// gap size between each pair of tracks, e.g. three rows become five entries; rows use
		/// ProxyGap and columns ProxyScale.
		/// </summary>
		internal void EnsureImplicitTracks()
		{
			if (owner.layout.ProxyGap() > 0f && !owner.GetRowTracks().Any(track => track.GetCode() == 2) && !owner.GetRowTracks().Any(track => track.GetCode() == 2))
			{
				NodeCollection3 spacedRows = new NodeCollection3((ushort)0);
				for (int index = 0; index < owner.GetRowTracks().GetCount(); index++)
				{
					spacedRows.AppendNode(owner.GetRowTracks()[index]);
					if (index < owner.GetRowTracks().GetCount() - 1)
					{
						spacedRows.AppendNode(new GapRun(new ConstraintSet((CssValue)owner.layout.ProxyGap())));
					}
				}
				owner.SetRowTracks(spacedRows);
			}
			if (owner.layout.ProxyScale() > 0f && !owner.GetColumnTracks().Any(track => track.GetCode() == 2) && !owner.GetColumnTracks().Any(track => track.GetCode() == 2))
			{
				NodeCollection3 spacedColumns = new NodeCollection3((ushort)1);
				for (int index = 0; index < owner.GetColumnTracks().GetCount(); index++)
				{
					spacedColumns.AppendNode(owner.GetColumnTracks()[index]);
					if (index < owner.GetColumnTracks().GetCount() - 1)
					{
						spacedColumns.AppendNode(new GapRun(new ConstraintSet((CssValue)owner.layout.ProxyScale())));
					}
				}
				owner.SetColumnTracks(spacedColumns);
			}
		}

		/// <summary>
		/// Creates a track between two lines, either before the first line or after the last, and
		/// gives it an auto-track pattern when its input is inherit.
		/// </summary>
		private StyledRun AppendTrack(ushort kind, bool atStart)
		{
			bool enabled = true;
			ConstraintSet format = new ConstraintSet(CssValue.Inherit);
			ConstraintSet[] autoTracks = null;
			NodeCollection3 tracks = null;
			EntryList lines = null;
			if (kind == 1)
			{
				tracks = owner.GetColumnTracks();
				autoTracks = owner.layout.Style().GetGridAutoColumns();
				lines = owner.GetColumnLines();
			}
			else
			{
				tracks = owner.GetRowTracks();
				autoTracks = owner.layout.Style().GetGridAutoRows();
				lines = owner.GetRowLines();
			}
			// The explicit count is read before lines are added, so it reflects the grid before
			// this track.
			int explicitCount = lines.GetLastEnabledValue() - 1;
			NameFilter4 startLine = null;
			NameFilter4 endLine = null;
			if (atStart)
			{
				if (lines.GetCount() == 0)
				{
					startLine = lines.AddEntry(enabled, Array.Empty<string>());
					endLine = lines.AddEntry(enabled, Array.Empty<string>());
				}
				else
				{
					endLine = lines.First();
					startLine = lines.PrependEntry(Array.Empty<string>());
				}
			}
			else
			{
				startLine = lines.GetCount() == 0 ? lines.AddEntry(enabled, Array.Empty<string>()) : lines.Last();
				endLine = lines.AddEntry(enabled, Array.Empty<string>());
			}
			StyledRun track = new StyledRun(startLine, endLine, format, kind, enabled);
			if (atStart)
			{
				tracks.InsertFirst(track);
			}
			else
			{
				tracks.AppendNode(track);
			}
			if (format.GetInput().IsInherit() && autoTracks != null)
			{
				int count = autoTracks.Count();
				ConstraintSet pattern = null;
				// Positive depths cycle the pattern after the explicit tracks, e.g. 3 explicit
				// tracks, 2 patterns and depth 5 give position 4 - 3 = 1, pattern 1.
				if (track.GetDepth() >= 0)
				{
					int position = track.GetDepth() - 1;
					if (position >= explicitCount)
					{
						position -= explicitCount;
					}
					pattern = autoTracks[position % count];
				}
				else
				{
					// Negative depths cycle backwards from the last pattern, e.g. with 2 patterns
					// depth -1 takes slot 1 and depth -2 slot 0.
					int distance = -track.GetDepth();
					int slot = (count - distance % count) % count;
					pattern = autoTracks[slot];
				}
				// The pattern is cloned so the track's later edits do not change the style's
				// pattern.
				format = pattern.Clone();
			}
			track.SetFormat(format);
			return track;
		}

		/// <summary>
		/// Pads the line list with disabled entries to track count + 2, attaches the spec's start
		/// names to the line before the last and its end names to the last line, and appends a
		/// track only when the spec has a format.
		/// </summary>
		private void AddTemplateTrack(EntryList lines, NodeCollection3 tracks, FilterSpec spec)
		{
			bool enabled = false;
			ushort kind = tracks.GetLevel();
			for (int count = lines.GetCount(); count < tracks.GetCount() + 2; count++)
			{
				lines.AddEntry(enabled, Array.Empty<string>());
			}
			int lastValue = lines.GetLastEnabledValue();
			NameFilter4 endLine = lines.Last();
			NameFilter4 startLine = lines.FindByOrdinal(endLine.GetLimit() - 1, lastValue);
			if (spec.GetTags() != null)
			{
				startLine.AddNames(spec.GetTags().ToArray());
			}
			if (spec.GetAliases() != null)
			{
				endLine.AddNames(spec.GetAliases().ToArray());
			}
			if (spec.GetOwner() != null)
			{
				StyledRun track = new StyledRun(startLine, endLine, spec.GetOwner(), kind, enabled);
				tracks.AppendNode(track);
			}
		}

		/// <summary>
		/// Expands a track template into a flat list of cloned specs, turning each repeat entry
		/// into its declarations repeated a fixed or fitted number of times.
		/// </summary>
		internal static PaintValue ExpandTrackTemplate(ITableData table, ushort kind, AnchorFlags axis, bool useFallback)
		{
			CssValue gap = (CssValue)(kind == 1 ? table.ProxyScale() : table.ProxyGap());
			PaintValue result = new PaintValue();
			PaintValue template = kind == 1 ? table.Style().GetGridTemplateColumns() : table.Style().GetGridTemplateRows();
			if (template == null)
			{
				return result;
			}
			CssValue size = axis == AnchorFlags.Width ? table.Style().GetWidth() : table.Style().GetHeight();
			size = LayoutCalculator.SubtractOuterSpacing(size, table, axis);
			CssValue maxSize = axis == AnchorFlags.Width ? table.Spacing() : table.MaxHeight();
			CssValue minSize = axis == AnchorFlags.Width ? table.Limit() : table.MinHeight();
			if (maxSize.IsNumericOrPercent() && minSize.IsNumericOrPercent() && minSize > maxSize)
			{
				maxSize = minSize;
			}
			CssValue available = CssValue.Inherit;
			bool exact = true;
			// Available space is the definite size, else the max size, else a non-zero min size;
			// from a min, the repeat count rounds up instead of down.
			if (size.IsNumericOrPercent())
			{
				available = size;
			}
			else if (maxSize.IsNumericOrPercent())
			{
				available = maxSize;
			}
			else if (minSize.IsNumericOrPercent() && minSize != (CssValue)0)
			{
				available = minSize;
				exact = false;
			}
			if (available.IsNumericOrPercent())
			{
				CssValue fixedTotal = (CssValue)0;
				foreach (FilterSpec entry in template)
				{
					if (!(entry is Binding2))
					{
						CssValue entrySize = entry.GetOwner().ResolveFor(useFallback);
						if (entrySize.IsNumericOrPercent())
						{
							fixedTotal += entrySize;
						}
					}
				}
				// Sizes of non-repeat entries are removed from the available space before it is
				// clamped.
				available -= fixedTotal;
				available = GridLayoutPass.ClampToBounds(table, axis, available);
			}
			foreach (FilterSpec entry in template)
			{
				Binding2 repeat = entry as Binding2;
				if (repeat == null)
				{
					result.Add(entry.Clone());
					continue;
				}
				int repetitions = 1;
				// A numeric repeat scope gives the count directly; scopes of integer kind 8 or 9
				// fit as many repetitions as the space allows, and only when some declaration has
				// a sized value.
				if (repeat.GetScope().IsNumericOrPercent())
				{
					repetitions = repeat.GetScope().GetIntValue();
				}
				else if (repeat.GetScope().IsInteger(8) || repeat.GetScope().IsInteger(9))
				{
					IEnumerable<FilterSpec> sized = repeat.GetDeclaration().Where(candidate => candidate.GetOwner().GetInput().IsNumericOrPercent() || candidate.GetOwner().GetInput().IsLength() || candidate.GetOwner().GetLower().IsNumericOrPercent() || candidate.GetOwner().GetLower().IsLength() || candidate.GetOwner().GetUpper().IsNumericOrPercent() || candidate.GetOwner().GetUpper().IsLength());
					if (sized.Any())
					{
						if (!available.IsNumericOrPercent() || available <= (CssValue)0)
						{
							repetitions = 1;
						}
						else
						{
							CssValue trackTotal = CssValue.Initial;
							foreach (FilterSpec candidate in sized)
							{
								ConstraintSet format = candidate.GetOwner();
								if (format.GetInput().IsNumericOrPercent())
								{
									trackTotal += format.GetInput();
								}
								else if ((format.GetInput().IsLength() || format.GetInput().IsReference()) && available.IsNumericOrPercent())
								{
									// Resolved lengths are written back into the declaration
									// formats, so the clones made below carry resolved values.
									format.SetInput(FilterLengthExtensions.ResolveLength(format.GetInput(), available));
									trackTotal += format.GetInput();
								}
								else if (format.GetLower().IsNumericOrPercent())
								{
									trackTotal += format.GetLower();
								}
								else if ((format.GetLower().IsLength() || format.GetLower().IsReference()) && available.IsNumericOrPercent())
								{
									format.SetLower(FilterLengthExtensions.ResolveLength(format.GetLower(), available));
									trackTotal += format.GetLower();
								}
								else if (format.GetUpper().IsNumericOrPercent())
								{
									trackTotal += format.GetUpper();
								}
								else if ((format.GetUpper().IsLength() || format.GetUpper().IsReference()) && available.IsNumericOrPercent())
								{
									format.SetUpper(FilterLengthExtensions.ResolveLength(format.GetUpper(), available));
									trackTotal += format.GetUpper();
								}
							}
							int repeatedCount = repeat.GetDeclaration().Count();
							// The count is (available + gap) / (track total + declarations × gap),
							// e.g. 500 available, gap 10 and one 100 track give 510 / 110 = 4.6,
							// so 4, or 5 when sizing from a min.
							float ratio = (float)((available + gap) / (trackTotal + (CssValue)repeatedCount * gap));
							int fitted;
							if (exact)
							{
								fitted = Math.Max((int)ratio, 1);
							}
							else
							{
								fitted = Math.Max((int)Math.Ceiling((double)ratio), 1);
							}
							// Kind 9 is further capped at the number of entries in ProxyRanges,
							// but never below 1.
							if (repeat.GetScope().IsInteger(9) && table.ProxyRanges() != null)
							{
								fitted = Math.Min(fitted, Math.Max(1, table.ProxyRanges().Count()));
							}
							repetitions = fitted;
						}
					}
					else
					{
						repetitions = 1;
					}
				}
				for (int index = 0; index < repetitions; index++)
				{
					foreach (FilterSpec candidate in repeat.GetDeclaration())
					{
						result.Add(candidate.Clone());
						CssValue entrySize = candidate.GetOwner().ResolveFor(useFallback);
						if (entrySize.IsNumericOrPercent() && available.IsNumericOrPercent())
						{
							available -= entrySize;
						}
					}
					if (available.IsNumericOrPercent() && gap > (CssValue)0)
					{
						available -= (CssValue)repeat.GetDeclaration().Count * gap;
					}
				}
				// A repeat's start names go onto the first entry of the result so far and its end
				// names onto the last.
				if (repeat.GetTags() != null)
				{
					FilterSpec firstEntry = result.First();
					if (firstEntry.GetTags() == null)
					{
						firstEntry.SetTags(repeat.GetTags());
					}
					else
					{
						firstEntry.GetTags().AddRange(repeat.GetTags());
					}
				}
				if (repeat.GetAliases() != null)
				{
					FilterSpec lastEntry = result.Last();
					if (lastEntry.GetAliases() == null)
					{
						lastEntry.SetAliases(repeat.GetAliases());
					}
					else
					{
						lastEntry.GetAliases().AddRange(repeat.GetAliases());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Parses grid-template-areas into one bounding rectangle per name, adds tracks so every
		/// rectangle fits, and names the lines at each rectangle's edges.
		/// </summary>
		private void BuildTemplateAreas()
		{
			owner.areas = null;
			if (owner.layout.Style().GetGridTemplateAreas() == null || owner.layout.Style().GetGridTemplateAreas().Length == 0)
			{
				return;
			}
			string[] rows = owner.layout.Style().GetGridTemplateAreas();
			int rowCount = rows.Length;
			string[][] cells = rows.Select(row => row.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
			Dictionary<string, LayoutHandler> areasByName = new Dictionary<string, LayoutHandler>();
			for (int row = 0; row < rowCount; row++)
			{
				for (int column = 0; column < cells[row].Length; column++)
				{
					string name = cells[row][column];
					// Cells equal to the string returned by StringDecoder2 are skipped and belong
					// to no area.
					if (!(name == StringDecoder2.GetString(1580704052)))
					{
						int rowStart = row + 1;
						int columnStart = column + 1;
						int rowEnd = row + 2;
						int columnEnd = column + 2;
						LayoutHandler area;
						if (!areasByName.TryGetValue(name, out area))
						{
							area = new LayoutHandler(rowStart, rowEnd, columnStart, columnEnd);
							area.SetLabel(name);
							areasByName.Add(name, area);
						}
						else
						{
							area.SetLeft(Math.Min(area.GetLeft(), rowStart));
							area.SetTop(Math.Max(area.GetTop(), rowEnd));
							area.SetRight(Math.Min(area.GetRight(), columnStart));
							area.SetBottom(Math.Max(area.GetBottom(), columnEnd));
						}
					}
				}
			}
			owner.areas = areasByName.Values.ToArray();
			// Row tracks are added until there are as many as the largest row end minus 1, and
			// columns likewise.
			int rowLimit = owner.areas.Max(area => area.GetTop() - 1);
			for (int index = owner.GetRowTracks().GetCount(); index < rowLimit; index++)
			{
				CreateTrack((ushort)0);
			}
			int columnLimit = owner.areas.Max(area => area.GetBottom() - 1);
			for (int index = owner.GetColumnTracks().GetCount(); index < columnLimit; index++)
			{
				CreateTrack((ushort)1);
			}
			foreach (LayoutHandler area in owner.areas)
			{
				// Each area's start and end lines on both axes get its name plus a suffix from
				// StringDecoder2.
				owner.GetRowLines().FindById(area.GetLeft()).AddNames(new string[] { area.GetLabel() + StringDecoder2.GetString(1580288452) });
				owner.GetRowLines().FindById(area.GetTop()).AddNames(new string[] { area.GetLabel() + StringDecoder2.GetString(1580288475) });
				owner.GetColumnLines().FindById(area.GetRight()).AddNames(new string[] { area.GetLabel() + StringDecoder2.GetString(1580288452) });
				owner.GetColumnLines().FindById(area.GetBottom()).AddNames(new string[] { area.GetLabel() + StringDecoder2.GetString(1580288475) });
			}
		}

		/// <summary>
		/// Clears the row tracks and rebuilds them from the expanded row template along the
		/// vertical spec's axis.
		/// </summary>
		private void BuildRowTemplate()
		{
			owner.GetRowTracks().ClearItems();
			if (owner.layout.Style().GetGridTemplateRows() != null)
			{
				if (owner.GetRowTracks() == null)
				{
					owner.SetRowTracks(new NodeCollection3((ushort)0));
				}
				foreach (FilterSpec spec in ExpandTrackTemplate(owner.layout, 0, owner.GetVerticalSpec().GetScope(), false))
				{
					AddTemplateTrack(owner.GetRowLines(), owner.GetRowTracks(), spec);
				}
			}
		}

		/// <summary>
		/// Clears the column tracks and rebuilds them from the expanded column template along the
		/// horizontal spec's axis.
		/// </summary>
		private void BuildColumnTemplate()
		{
			owner.GetColumnTracks().ClearItems();
			if (owner.layout.Style().GetGridTemplateColumns() != null)
			{
				if (owner.GetColumnTracks() == null)
				{
					owner.SetColumnTracks(new NodeCollection3((ushort)1));
				}
				foreach (FilterSpec spec in ExpandTrackTemplate(owner.layout, 1, owner.GetHorizontalSpec().GetScope(), false))
				{
					AddTemplateTrack(owner.GetColumnLines(), owner.GetColumnTracks(), spec);
				}
			}
		}
	}

	private sealed partial class AlignmentPass
	{
		/// <summary>
		/// Like GridLayoutPass, copies the owner's layout and text engine once at construction.
		/// </summary>
		private ResponsiveLayout layout;
		private TextLayoutEngine3 textEngine;
		private LayoutEngine2 owner;

		internal AlignmentPass(LayoutEngine2 owner)
		{
			this.owner = owner;
			layout = owner.layout;
			textEngine = owner.textEngine;
		}

		/// <summary>
		/// Positions tracks along the horizontal axis according to justify-content, storing each
		/// start in Tertiary, its accumulated offset in Weight and the layout Gap in Quaternary.
		/// </summary>
		internal void AlignContent()
		{
			NodeCollection3 tracks = owner.GetHorizontalSpec().GetScope() == AnchorFlags.Width ? owner.GetColumnTracks() : owner.GetRowTracks();
			float free = (float)owner.GetLayoutPass().ComputeRemainingSpace(tracks, AnchorFlags.Width);
			CssValue width = layout.Front();
			CssValue position = layout.Delta();
			// In right-to-left text or direction, positions run leftwards from the layout's right
			// edge.
			bool reversed = layout.Style().GetTextDirection() == Alignment7.RightToLeft || layout.Style().GetDirection() == DirectionKind.RightToLeft;
			if (reversed)
			{
				position += width;
			}
			JustifyMode mode = layout.Style().GetJustifyContent();
			// Tracks with code 2 are not counted for the distribution modes and add no step after
			// them.
			int count = tracks.Where(track => !(track.GetCode() == 2)).ToList().Count;
			float step = 0f;
			float offset = 0f;
			mode = NodeOptions.NormalizeAlignment(mode, (CssValue)free);
			switch (mode)
			{
			case JustifyMode.End:
			case JustifyMode.FlexEnd:
			case JustifyMode.Right:
				offset = reversed ? 0f : free;
				break;
			case JustifyMode.Center:
			case JustifyMode.SafeCenter:
				offset = free / 2f;
				break;
			// E.g. 120 free over three tracks: space-around gives step 40 and start 20,
			// space-evenly 30 and 30, space-between 60 and 0.
			case JustifyMode.SpaceAround:
				step = free / count;
				offset = step / 2f;
				break;
			case JustifyMode.SpaceEvenly:
				step = free / (count + 1);
				offset = step;
				break;
			case JustifyMode.SpaceBetween:
				step = free / (count - 1);
				break;
			case JustifyMode.Start:
			case JustifyMode.SelfEnd:
			case JustifyMode.FlexStart:
			case JustifyMode.Left:
				break;
			}
			CssValue start = reversed ? position - (CssValue)offset : position + (CssValue)offset;
			// Safe centering falls back to start alignment when the centred start would be
			// negative.
			if (mode == JustifyMode.SafeCenter && start < (CssValue)0)
			{
				mode = JustifyMode.FlexStart;
				offset = 0f;
			}
			// E.g. space-evenly, three 100-wide tracks, 120 free, Delta 0: starts at 30, 160 and
			// 290.
			for (int index = 0; index < tracks.GetCount(); index++)
			{
				StyledRun track = tracks[index];
				track.SetQuaternary(layout.Gap());
				track.SetWeight(offset);
				if (reversed)
				{
					position -= track.GetFormat().GetInput();
				}
				if (reversed)
				{
					track.SetTertiary(position - (CssValue)offset);
				}
				else
				{
					track.SetTertiary(position + (CssValue)offset);
				}
				if (track.GetCode() != 2 && (mode != JustifyMode.SpaceBetween || (mode == JustifyMode.SpaceBetween && count > 1)))
				{
					offset += step;
				}
				if (!reversed)
				{
					position += track.GetFormat().GetInput();
				}
			}
		}

		/// <summary>
		/// Positions each item horizontally inside its cell node by its resolved self-alignment,
		/// then finishes alignment.
		/// </summary>
		internal void AlignItems()
		{
			foreach (ElementLayout2 item in owner.GetItems())
			{
				TableLayout wrapper = item.GetOwner();
				IPropertySet context = item.GetContext();
				IPropertySet node = wrapper.GetNode();
				if (node == null)
				{
					continue;
				}
				CssValue position = node.Delta();
				CssValue width = node.Front();
				bool reversed = layout.Style().GetTextDirection() == Alignment7.RightToLeft || layout.Style().GetDirection() == DirectionKind.RightToLeft;
				if (reversed)
				{
					position += width;
				}
				AxisRangeResolver spec = owner.GetHorizontalSpec().GetScope() == AnchorFlags.Width ? item.GetWidthSpec() : item.GetHeightSpec();
				// Split items with an open end line keep their position when Center is set and
				// non-zero; otherwise they sit at the cell start.
				if (context.IsSplit() && spec.IsSecondOpen())
				{
					CssValue center = context.Center();
					if (!center.IsInherit() && !center.IsZero())
					{
						continue;
					}
					context.Horizontal(position);
				}
				else
				{
					// Free space is the cell width minus the item's Weight, floored at 0, e.g. 200
					// and 150 centred give an offset of 25.
					CssValue free = width - context.Weight();
					if (free < (CssValue)0)
					{
						free = (CssValue)0;
					}
					JustifyMode mode = item.ResolveOverflow(layout, AnchorFlags.Width);
					float offset = 0f;
					switch (mode)
					{
					case JustifyMode.End:
					case JustifyMode.SelfEnd:
					case JustifyMode.FlexEnd:
					case JustifyMode.Right:
						offset = (float)free;
						break;
					case JustifyMode.Center:
						offset = (float)free / 2f;
						break;
					}
					if (reversed)
					{
						// Reversed layouts place the item's right edge at the cell's right edge
						// minus the offset.
						position -= context.Weight();
					}
					context.Horizontal(reversed ? position - (CssValue)offset : position + (CssValue)offset);
				}
			}
			FinishAlignment(null);
		}

		/// <summary>
		/// Returns the value cached in Opacity; without one, takes the largest child value plus the
		/// child's Offset, recursively, and caches it, e.g. children with offsets 10 and 40 and
		/// fallback 5 give 45. Leaves cache the fallback.
		/// </summary>
		private float ResolveCachedValue(IPropertySet node, float fallback)
		{
			if (node.Opacity().HasValue)
			{
				return node.Opacity().Value;
			}
			if (node.Extent().Any())
			{
				float largest = 0f;
				foreach (IPropertySet child in node.Extent())
				{
					float value = ResolveCachedValue(child, fallback) + (float)child.Offset();
					largest = Math.Max(largest, value);
				}
				node.Opacity((float?)largest);
				return largest;
			}
			node.Opacity((float?)fallback);
			return node.Opacity().Value;
		}
	}
}
