/*
 * Computes a grid layout for a layer's children and writes the resulting sizes and positions back
 * onto the style object. ComputeLayout normalizes the layout state and creates a LayoutEngine. It
 * then either builds tracks from templates and places items (TrackBuilder.Build, then PlaceItems),
 * or reuses the track list of a NestedLayoutSpec, and hands the engine to gosm. PlaceItems runs
 * GridPlacer to give each GridSizer a row and column range, lets TrackBuilder insert gap tracks,
 * and has ContentArranger size columns then rows, position the tracks and align every item inside
 * its cell. The engine fields (item list, row and column tracks, line lists, occupied cell set,
 * template areas) are shared state that TrackBuilder, GridPlacer and ContentArranger read and
 * replace through their engine reference, and LINQ filters and keys are cached in static delegate
 * fields filled on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LayoutEngine
{
	/// <summary>
	/// Containing layer; its scale, ruler and alignment sizes are the reference for parent-relative
	/// sizes in SizeTracks, StretchTracks and ComputeAvailableSize.
	/// </summary>
	private ILayer _parent;

	/// <summary>
	/// Available size, handed unchanged to every sizing and measuring call.
	/// </summary>
	private LayoutLength _availableSize;

	/// <summary>
	/// Context passed to every helper that resolves lengths.
	/// </summary>
	private LayoutContext2 _context;

	/// <summary>
	/// Forwarded to GridSizer.MeasureAxis in MeasureItems.
	/// </summary>
	private bool _measureOnly;

	/// <summary>
	/// Layout node taken from the layout's GetNext(); the published track arrays, the final scale
	/// and ruler and the new child list are all written to it.
	/// </summary>
	private IStyleSource _style;

	/// <summary>
	/// Named areas built by ResolveTemplateAreas from the template strings; null when there are
	/// none, and matched against item placements in AssignSpacing.
	/// </summary>
	private vcr[] _areas;

	/// <summary>
	/// Helpers created in the constructor; each keeps a reference back to this engine.
	/// </summary>
	private LayoutEngine.TrackBuilder _trackBuilder;

	private LayoutEngine.ContentArranger _arranger;

	/// <summary>
	/// One GridSizer per child that takes part in the grid, filled by CollectItems; hidden and
	/// italic children are left out.
	/// </summary>
	private List<GridSizer> _items;

	/// <summary>
	/// Column tracks use direction 1 and rows direction 0; PrepareFlexTracks may replace either
	/// list with a new one that has gap tracks between entries.
	/// </summary>
	private etf _columns;

	private etf _rows;

	/// <summary>
	/// Lines between tracks; tracks take their start and end lines from these lists, and template
	/// areas add names to them.
	/// </summary>
	private abgq _columnLines;

	private abgq _rowLines;

	/// <summary>
	/// Cells already claimed during placement, keyed by the eiro() values of the row and column
	/// tracks; reset at the start of GridPlacer.Place.
	/// </summary>
	private HashSet<Tuple<int, int>> _occupiedCells;

	/// <summary>
	/// Wrappers made with ifd.ckmg for children that CollectItems skips as hidden but whose
	/// alignment is Absolute.
	/// </summary>
	private List<ContentItem2> _contentItems = new List<ContentItem2>();

	/// <summary>
	/// The fields are assigned before the helpers are created because the ContentArranger
	/// constructor copies _style, _context, _availableSize and _parent from this engine at that
	/// moment. Afterwards, any of the four state values gtsl, gtsm, gtsj and gtsk that reports
	/// efbb() is replaced with 0, and the state is passed back through SetGradient.
	/// </summary>
	private LayoutEngine(ITextLayout2 layout, LayoutContext2 context, ILayer parent, LayoutLength availableSize, bool measureOnly)
	{
		_parent = parent;
		_availableSize = availableSize;
		_measureOnly = measureOnly;
		_context = context;
		// The cast throws InvalidCastException if GetNext() returns something that is not an
		// IStyleSource.
		_style = (IStyleSource)layout.GetNext();
		SetTrackBuilder(new LayoutEngine.TrackBuilder(this));
		SetArranger(new LayoutEngine.ContentArranger(this));
		ElementLayoutState state = _style.GetGradient();
		if (state.gtsl.efbb())
		{
			state.gtsl = (LayoutLength)0;
		}
		if (state.gtsm.efbb())
		{
			state.gtsm = (LayoutLength)0;
		}
		if (state.gtsj.efbb())
		{
			state.gtsj = (LayoutLength)0;
		}
		if (state.gtsk.efbb())
		{
			state.gtsk = (LayoutLength)0;
		}
		_style.SetGradient(state);
	}

	private LayoutEngine.TrackBuilder GetTrackBuilder()
	{
		return _trackBuilder;
	}

	private void SetTrackBuilder(LayoutEngine.TrackBuilder value)
	{
		_trackBuilder = value;
	}

	private LayoutEngine.ContentArranger GetArranger()
	{
		return _arranger;
	}

	private void SetArranger(LayoutEngine.ContentArranger value)
	{
		_arranger = value;
	}

	private List<GridSizer> GetItems()
	{
		return _items;
	}

	private void SetItems(List<GridSizer> value)
	{
		_items = value;
	}

	private etf GetColumns()
	{
		return _columns;
	}

	private void SetColumns(etf value)
	{
		_columns = value;
	}

	private etf GetRows()
	{
		return _rows;
	}

	private void SetRows(etf value)
	{
		_rows = value;
	}

	private abgq GetColumnLines()
	{
		return _columnLines;
	}

	private void SetColumnLines(abgq value)
	{
		_columnLines = value;
	}

	private abgq GetRowLines()
	{
		return _rowLines;
	}

	private void SetRowLines(abgq value)
	{
		_rowLines = value;
	}

	private HashSet<Tuple<int, int>> GetOccupiedCells()
	{
		return _occupiedCells;
	}

	private void SetOccupiedCells(HashSet<Tuple<int, int>> value)
	{
		_occupiedCells = value;
	}

	/// <summary>
	/// Reports 0 while no row list exists, so callers can compare counts before TrackBuilder.Build
	/// has run.
	/// </summary>
	internal int GetRowCount()
	{
		if (GetRows() != null)
		{
			return GetRows().bpjl();
		}
		return 0;
	}

	internal int GetColumnCount()
	{
		if (GetColumns() != null)
		{
			return GetColumns().bpjl();
		}
		return 0;
	}

	/// <summary>
	/// The main axis's cuei() decides which track list lines up with Width; SizeTracks sizes rows
	/// along the cross axis and columns along the main axis.
	/// </summary>
	internal jvd GetMainAxis()
	{
		return _style.Left();
	}

	internal jvd GetCrossAxis()
	{
		return _style.__n1d101e5ab70debe28a3dfb24();
	}

	/// <summary>
	/// Entry point. It resets the context through eram(), zeroes efbb() values in the layout state
	/// and applies the parent's scale and ruler with LengthMath.amcx. It then either builds the
	/// grid from the layout's children or, for a NestedLayoutSpec, reuses that spec's tracks,
	/// extent and offset. Both paths finish in gosm with the same arguments.
	/// </summary>
	public static MeasureResult ComputeLayout(LayoutContext2 context, ITextLayout2 layout, LayoutLength available, uji spec, ILayer parent, bool measureOnly, List<ContentItem2> leadingItems, List<ContentItem2> trailingItems, List<ContentItem2> floatingItems, List<LayoutLength> breaks)
	{
		context.eram();
		// A null spec, or one whose flge() is false, counts as fresh; only a spec that is not
		// fresh switches options through SetOptions and empties the breaks list.
		bool isFresh = spec == null || !spec.flge();
		if (!isFresh)
		{
			layout.SetOptions(!isFresh, false);
			if (breaks != null)
			{
				breaks.Clear();
			}
		}
		ElementLayoutState state = layout.GetGradient();
		if (state.gtsl.efbb())
		{
			state.gtsl = (LayoutLength)0;
		}
		if (state.gtsm.efbb())
		{
			state.gtsm = (LayoutLength)0;
		}
		// gtsj and gtsk are zeroed here only for kvl layouts; the engine constructor repeats the
		// full four-value reset on the style returned by GetNext().
		if (layout is kvl)
		{
			if (state.gtsj.efbb())
			{
				state.gtsj = (LayoutLength)0;
			}
			if (state.gtsk.efbb())
			{
				state.gtsk = (LayoutLength)0;
			}
		}
		layout.SetGradient(state);
		// Gives the layout the parent's scale and ruler as a pair before the engine reads any size
		// from it.
		LengthMath.amcx((ILayer)layout, Tuple.Create<LayoutLength, LayoutLength>(parent.GetScale(), parent.GetRuler()));
		LayoutEngine engine = new LayoutEngine(layout, context, parent, available, measureOnly);
		LayoutEngine.NestedLayoutSpec nested = spec as LayoutEngine.NestedLayoutSpec;
		if (nested == null)
		{
			// Build collects the items and creates the track and line lists that PlaceItems reads,
			// so it has to run first.
			engine.GetTrackBuilder().Build(layout.GetLayout());
			engine.PlaceItems();
		}
		else
		{
			// When both the layout ruler and its giem() alignment report efbp(), the nested offset
			// is taken off the style ruler and a negative result is raised to 0. For example, a
			// ruler of 100 with offset 30 gives 70, and with offset 120 gives 0.
			if (layout.GetRuler().efbp())
			{
				if (layout.GetAlignment().giem().efbp())
				{
					IStyleSource style = engine._style;
					style.SetRuler(style.GetRuler() - nested.GetOffset());
					if (engine._style.GetRuler() < (LayoutLength)0)
					{
						engine._style.SetRuler((LayoutLength)0);
					}
				}
			}
			engine._style.SetScale(nested.GetExtent());
			// The supplied tracks become the rows when the main axis is Width and the columns
			// otherwise; only that one list is set on this path before gotb receives the spec.
			if (engine.GetMainAxis().cuei() == BoundsKind.Width)
			{
				engine.SetRows(nested.GetTracks());
			}
			else
			{
				engine.SetColumns(nested.GetTracks());
			}
			engine.GetArranger().gotb(nested);
		}
		return gosm(engine, context, parent, available, spec, measureOnly, leadingItems, trailingItems, floatingItems, breaks);
	}

	/// <summary>
	/// Runs placement and sizing for an engine whose tracks were built. GridPlacer assigns cells
	/// first. When no item host reports IsHidden(), gap tracks are inserted, the column, row and
	/// item arrays are published to the style and the style's offsets are resolved. ArrangeContent
	/// and AlignItems then size tracks and position items. Finally the style's child list is
	/// replaced by the item hosts, so children left out by CollectItems drop out and Relative
	/// children are replaced by their wrappers.
	/// </summary>
	internal IStyleSource PlaceItems()
	{
		List<GridSizer> items = GetItems();
		Predicate<GridSizer> hiddenCheck = LayoutEngine.LayoutSelectors.TrackItemPredicate;
		if (hiddenCheck == null)
		{
			hiddenCheck = (LayoutEngine.LayoutSelectors.TrackItemPredicate = (GridSizer a) => a.GetHost().IsHidden());
		}
		// Checked before placement; a single hidden host is enough to skip gap insertion,
		// publishing and ResolveOffsets below.
		bool hasHidden = items.Exists(hiddenCheck);
		LayoutEngine.GridPlacer placer = new LayoutEngine.GridPlacer(this);
		placer.Place(_context, _availableSize);
		if (!hasHidden)
		{
			// Gap tracks are inserted after placement, so the cells recorded by GridPlacer refer
			// to the track lists without gaps, while items and tracks stay linked to each other
			// through the objects OccupyCells joined.
			GetTrackBuilder().PrepareFlexTracks();
			_style.cjaw(Enumerable.ToArray<LayoutItem2>(GetColumns()));
			_style.cjax(Enumerable.ToArray<LayoutItem2>(GetRows()));
			_style.cjay(GetItems().ToArray());
			GetArranger().ResolveOffsets(_context, _parent);
		}
		// Columns are sized before rows inside ArrangeContent; AlignItems then measures each item
		// in its cell and sets its position.
		GetArranger().ArrangeContent();
		GetArranger().AlignItems();
		Func<GridSizer, ILayer> toHost = LayoutEngine.LayoutSelectors.TrackItemToItem;
		if (toHost == null)
		{
			toHost = (LayoutEngine.LayoutSelectors.TrackItemToItem = LayoutEngine.LayoutSelectors.Instance.GetItemOfTrackItem);
		}
		_style.SetLayout(new ynm.ynp(Enumerable.Select<GridSizer, ILayer>(GetItems(), toHost)));
		return _style;
	}

	/// <summary>
	/// Turns the style's children into GridSizer items. Each child first gets the style's
	/// __n9d2baba6c6b41bf2f993d453() and GetFooterBox() values as its starting coordinates.
	/// Children that are not expanded and are hidden are left out, although Absolute ones are
	/// wrapped and kept in _contentItems; italic children are left out as well. Every other child
	/// takes the style's values through amcx, has its alignment replaced by gire(), gets its efbb()
	/// state values zeroed, is wrapped when Relative, and is pre-arranged along both axes.
	/// </summary>
	internal void CollectItems(ynm.ynp children)
	{
		// A new list on each call, so a rebuild never keeps items from an earlier pass.
		SetItems(new List<GridSizer>());
		foreach (ILayer child in children)
		{
			child.SetSize(_style.__n9d2baba6c6b41bf2f993d453());
			child.SetWeight(_style.GetFooterBox());
			if (!child.IsExpanded() && child.IsHidden())
			{
				if (child.GetAlignment().gifx() == ljm.Absolute)
				{
					_contentItems.Add(ifd.ckmg(child));
				}
				continue;
			}
			if (!child.IsItalic())
			{
				LengthMath.amcx(child, (ILayer)_style);
				child.SetAlignment(child.GetAlignment().gire());
				ElementLayoutState state = child.GetGradient();
				if (state.gtsl.efbb())
				{
					state.gtsl = (LayoutLength)0;
				}
				if (state.gtsm.efbb())
				{
					state.gtsm = (LayoutLength)0;
				}
				if (state.gtsj.efbb())
				{
					state.gtsj = (LayoutLength)0;
				}
				if (state.gtsk.efbb())
				{
					state.gtsk = (LayoutLength)0;
				}
				child.SetGradient(state);
				ILayer host = child;
				// Relative children are represented by an ifd.ckmg wrapper, and that wrapper, not
				// the child, becomes the item's host.
				if (child.GetAlignment().gifx() == ljm.Relative)
				{
					host = ifd.ckmg(child);
				}
				GridSizer sizer = new GridSizer(host);
				// Main axis first, then cross axis, both against the style and the engine's
				// available size.
				sizer.ArrangeAxis(_context, GetMainAxis().cuei(), _style, _availableSize);
				sizer.ArrangeAxis(_context, GetCrossAxis().cuei(), _style, _availableSize);
				GetItems().Add(sizer);
			}
		}
	}

	/// <summary>
	/// Finds the offset at the first or last track along the Height axis: the main axis if its kind
	/// is Height, otherwise the cross axis, with rows chosen when that axis is Height. It returns 0
	/// for missing or empty tracks, or when CollectionHelpers.eifc reports no items. If any item in
	/// the edge track matches IsSpanTwoLink, the first such item's GetSize() is returned, plus its
	/// opacity value or, when none is set, its leading margin. Otherwise the items are ordered by
	/// writing mode and direction, and the first or last item's opacity value or leading margin is
	/// returned.
	/// </summary>
	private float GetEdgeOffset(bool first)
	{
		jvd axis = (GetMainAxis().cuei() == BoundsKind.Height) ? GetMainAxis() : GetCrossAxis();
		etf tracks = (axis.cuei() == BoundsKind.Height) ? GetRows() : GetColumns();
		if (tracks == null)
		{
			return 0f;
		}
		if (tracks.bpjl() == 0)
		{
			return 0f;
		}
		GridSizer[] sizers = (first ? Enumerable.First<LayoutItem2>(tracks) : Enumerable.Last<LayoutItem2>(tracks)).eisp();
		if (!CollectionHelpers.eifc<GridSizer>(sizers))
		{
			return 0f;
		}
		Func<GridSizer, bool> baselineFilter = LayoutEngine.LayoutSelectors.TrackItemFilter;
		if (baselineFilter == null)
		{
			baselineFilter = (LayoutEngine.LayoutSelectors.TrackItemFilter = LayoutEngine.LayoutSelectors.Instance.IsSpanTwoLink);
		}
		List<GridSizer> baselineItems = Enumerable.ToList<GridSizer>(Enumerable.Where<GridSizer>(sizers, baselineFilter));
		if (CollectionHelpers.eifb<GridSizer>(baselineItems))
		{
			GridSizer item = baselineItems[0];
			float? opacity = item.GetHost().GetOpacity();
			float offset = opacity.HasValue ? opacity.GetValueOrDefault() : GetLeadingMargin(item.GetHost(), axis.cuei());
			return (float)item.GetHost().GetSize() + offset;
		}
		IOrderedEnumerable<GridSizer> ordered = null;
		// HorizontalTb sorts by the secondary metrics (eeuo() ascending, or eeuq() descending when
		// gigv() is not Normal); VerticalRl and the default case sort by the primary metrics in
		// the same way. Each ordering is then refined by the host's gioz().
		lsg mode = _style.GetAlignment().gihd();
		switch (mode)
		{
		case lsg.HorizontalTb:
			if (_style.GetAlignment().gigv() == jhp.Normal)
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderBy<GridSizer, int>(sizers, LayoutEngine.LayoutSelectors.ItemColumnOrderKey ?? (LayoutEngine.LayoutSelectors.ItemColumnOrderKey = LayoutEngine.LayoutSelectors.Instance.GetColumnOrder)), (GridSizer a) => a.GetHost().GetAlignment().gioz());
			}
			else
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, int>(sizers, (GridSizer a) => a.GetSecondaryMetrics().eeuq()), LayoutEngine.LayoutSelectors.ItemEndKey ?? (LayoutEngine.LayoutSelectors.ItemEndKey = LayoutEngine.LayoutSelectors.Instance.GetRowSpanOrder));
			}
			break;
		case lsg.VerticalRl:
			if (_style.GetAlignment().gigv() == jhp.Normal)
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderBy<GridSizer, int>(sizers, (GridSizer a) => a.GetPrimaryMetrics().eeuo()), LayoutEngine.LayoutSelectors.ItemStartOrderKey ?? (LayoutEngine.LayoutSelectors.ItemStartOrderKey = LayoutEngine.LayoutSelectors.Instance.GetRowStartOrder));
			}
			else
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, int>(sizers, LayoutEngine.LayoutSelectors.ItemReverseOrderKey ?? (LayoutEngine.LayoutSelectors.ItemReverseOrderKey = LayoutEngine.LayoutSelectors.Instance.GetColumnEnd)), (GridSizer a) => a.GetHost().GetAlignment().gioz());
			}
			break;
		default:
			if (_style.GetAlignment().gigv() == jhp.Normal)
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderBy<GridSizer, int>(sizers, LayoutEngine.LayoutSelectors.ItemLeadKey ?? (LayoutEngine.LayoutSelectors.ItemLeadKey = LayoutEngine.LayoutSelectors.Instance.GetRowEnd)), (GridSizer a) => a.GetHost().GetAlignment().gioz());
			}
			else
			{
				ordered = Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, int>(sizers, LayoutEngine.LayoutSelectors.ItemTailKey ?? (LayoutEngine.LayoutSelectors.ItemTailKey = LayoutEngine.LayoutSelectors.Instance.GetColumnStart)), (GridSizer a) => a.GetHost().GetAlignment().gioz());
			}
			break;
		}
		if (ordered != null)
		{
			GridSizer edgeItem = first ? Enumerable.First<GridSizer>(ordered) : Enumerable.Last<GridSizer>(ordered);
			float? edgeOpacity = edgeItem.GetHost().GetOpacity();
			if (!edgeOpacity.HasValue)
			{
				return GetLeadingMargin(edgeItem.GetHost(), axis.cuei());
			}
			return edgeOpacity.GetValueOrDefault();
		}
		return 0f;
	}

	/// <summary>
	/// Width maps to GetHeader() and Height to GetBottomMargin(); any other kind throws
	/// NotSupportedException.
	/// </summary>
	private static float GetLeadingMargin(ILayer layer, BoundsKind kind)
	{
		switch (kind)
		{
		case BoundsKind.Width:
			return (float)layer.GetHeader();
		case BoundsKind.Height:
			return (float)layer.GetBottomMargin();
		default:
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Holds selector methods on a single Instance, plus static delegate fields that cache them;
	/// each use site assigns the field when it is still null and reuses it afterwards.
	/// </summary>
	[Serializable]
	private sealed class LayoutSelectors
	{
		/// <summary>
		/// Shared instance that the cached delegates are bound to.
		/// </summary>
		public static readonly LayoutEngine.LayoutSelectors Instance = new LayoutEngine.LayoutSelectors();

		public static Func<ILayer, bool> NonEmptyItemFilter;

		public static Func<LayoutItem2, bool> PositiveSizeFilter;

		public static Func<LayoutItem2, float> CellSizeFunc;

		public static Predicate<GridSizer> TrackItemPredicate;

		public static Func<GridSizer, ILayer> TrackItemToItem;

		public static Func<ILayer, IEnumerable<ILayer>> ItemChildren;

		public static Func<ILayer, bool> ItemNotEmpty;

		public static Func<ILayer, float> ItemMarginSelector;

		public static Func<ILayer, LayoutLength> ItemOffsetSelector;

		public static Func<ILayer, GridSizer> ItemToTrackItem;

		public static Func<Tuple<ILayer, uji>, uji> TupleItemSelector;

		public static Func<LayoutItem2, float> CellSizeSelector;

		public static Func<GridSizer, bool> TrackItemFilter;

		public static Func<GridSizer, int> ItemColumnOrderKey;

		public static Func<GridSizer, int> ItemSpanKey;

		public static Func<GridSizer, int> ItemStartKey;

		public static Func<GridSizer, int> ItemEndKey;

		public static Func<GridSizer, int> ItemEndOrderKey;

		public static Func<GridSizer, int> ItemStartOrderKey;

		public static Func<GridSizer, int> ItemReverseOrderKey;

		public static Func<GridSizer, int> ItemReverseSpanKey;

		public static Func<GridSizer, int> ItemLeadKey;

		public static Func<GridSizer, int> ItemTrailKey;

		public static Func<GridSizer, int> ItemTailKey;

		public static Func<GridSizer, int> ItemHeadKey;

		internal bool IsItemNotEmpty(ILayer layer)
		{
			return !layer.IsHidden();
		}

		internal bool HasPositiveSize(LayoutItem2 cell)
		{
			return cell.eirs().auac().efbp();
		}

		internal float GetCellSize(LayoutItem2 cell)
		{
			return (float)cell.eirs().auac();
		}

		internal ILayer GetItemOfTrackItem(GridSizer sizer)
		{
			return sizer.GetHost();
		}

		/// <summary>
		/// Hidden or italic layers contribute an empty array instead of their GetLayout() children.
		/// </summary>
		internal IEnumerable<ILayer> GetChildItems(ILayer layer)
		{
			if (!layer.IsHidden() && !layer.IsItalic())
			{
				return layer.GetLayout();
			}
			return new ILayer[0];
		}

		internal bool IsItemEmptyFalse(ILayer layer)
		{
			return !layer.IsHidden();
		}

		internal float GetItemMargin(ILayer layer)
		{
			return (float)layer.GetRuler();
		}

		internal LayoutLength GetItemSizeValue(ILayer layer)
		{
			return layer.GetClipPath();
		}

		internal GridSizer WrapItem(ILayer layer)
		{
			return new GridSizer(layer);
		}

		internal uji GetTupleBox(Tuple<ILayer, uji> pair)
		{
			return pair.Item2;
		}

		internal float GetCellStart(LayoutItem2 cell)
		{
			return (float)cell.eirs().atzu();
		}

		/// <summary>
		/// True when either of the host's giop() or giov() alignments is Baseline; GetEdgeOffset
		/// uses this to prefer baseline-aligned items.
		/// </summary>
		internal bool IsSpanTwoLink(GridSizer sizer)
		{
			return sizer.GetHost().GetAlignment().giop() == AlignmentMode.Baseline || sizer.GetHost().GetAlignment().giov() == AlignmentMode.Baseline;
		}

		internal int GetColumnOrder(GridSizer sizer)
		{
			return sizer.GetSecondaryMetrics().eeuo();
		}

		internal int GetRowSpanOrder(GridSizer sizer)
		{
			return sizer.GetHost().GetAlignment().gioz();
		}

		internal int GetRowStartOrder(GridSizer sizer)
		{
			return sizer.GetHost().GetAlignment().gioz();
		}

		internal int GetColumnEnd(GridSizer sizer)
		{
			return sizer.GetPrimaryMetrics().eeuq();
		}

		internal int GetRowEnd(GridSizer sizer)
		{
			return sizer.GetPrimaryMetrics().eeuo();
		}

		internal int GetColumnStart(GridSizer sizer)
		{
			return sizer.GetPrimaryMetrics().eeuq();
		}
	}

	private sealed partial class ContentArranger
	{
		/// <summary>
		/// Chooses the target size DistributeSpace fills. BaseSize comes from
		/// GridSizer.ComputeBaseSize, BaseOffset and TrailingOffset from the values
		/// ResolveIntrinsicSizes stores on the sizer, EndOffset from ComputeEndOffset, and Extent
		/// from ComputeExtent for the current track's eirq().
		/// </summary>
		internal enum SizeSource
		{
			BaseSize = 0,
			BaseOffset = 1,
			TrailingOffset = 2,
			EndOffset = 3,
			Extent = 4
		}

		private IStyleSource _style;

		private LayoutContext2 _context;

		private LayoutLength _availableSize;

		private ILayer _parent;

		private LayoutEngine _engine;

		/// <summary>
		/// Copies the engine's style, context, available size and parent at construction; the
		/// engine creates this helper after assigning those fields.
		/// </summary>
		internal ContentArranger(LayoutEngine engine)
		{
			_engine = engine;
			_style = engine._style;
			_context = engine._context;
			_availableSize = engine._availableSize;
			_parent = engine._parent;
		}

		/// <summary>
		/// Sizes the columns, attaches SpacingOptions to every item, then sizes the rows. Rows come
		/// after AssignSpacing because row sizing in ResolveIntrinsicSizes measures against each
		/// item's spacing cell. The style's scale is then recomputed from its giek() kind, the
		/// ruler is set from the extent of the tracks lying along Height, and both track lists are
		/// positioned.
		/// </summary>
		public void ArrangeContent()
		{
			SizeTracks(_engine.GetColumns());
			AssignSpacing(_engine.GetItems());
			SizeTracks(_engine.GetRows());
			// An efbk() width takes gztb. efbl(), efbb() and efbf() widths take gzta, where efbf()
			// keeps the scale from dropping below its current value, and an efbb() width in a
			// horizontal writing mode with an efbp() or efbf() gieq() is raised to at least
			// GetAscent() and then adjusted by gzsn.
			if (_style.GetAlignment().giek().efbk())
			{
				_style.SetScale((LayoutLength)LayoutHelpers.gztb(_context, _style, false));
			}
			else if (_style.GetAlignment().giek().efbl() || _style.GetAlignment().giek().efbb() || _style.GetAlignment().giek().efbf())
			{
				float size = LayoutHelpers.gzta(_context, _style, false);
				if (_style.GetAlignment().giek().efbf())
				{
					size = Math.Max(size, (float)_style.GetScale());
				}
				else if (_style.GetAlignment().giek().efbb() && (_style.GetAlignment().gieq().efbp() || _style.GetAlignment().gieq().efbf()) && (_style.GetAlignment().gihd() == lsg.HorizontalTb || _style.GetAlignment().gihd() == lsg.HorizontalBt))
				{
					size = Math.Max(size, (float)_style.GetAscent());
					size = LayoutHelpers.gzsn((ILayer)_style, false, (LayoutLength)size);
				}
				_style.SetScale((LayoutLength)size);
			}
			// The track list sized along Height (rows when the cross axis is Height) supplies the
			// clamped ruler and is positioned by PositionTracks; PositionColumns handles the other
			// list.
			LayoutItem2[] tracks = Enumerable.ToArray<LayoutItem2>((_engine.GetCrossAxis().cuei() == BoundsKind.Height) ? _engine.GetRows() : _engine.GetColumns());
			_style.SetRuler(ComputeTrackExtent(_style, tracks, true));
			PositionColumns();
			PositionTracks(tracks);
		}

		/// <summary>
		/// Lets the style resolve its offsets against the parent: through brx.aubp when
		/// IsVisibleOnPrint() is true, otherwise through LayoutPass.dize unless the parent scale
		/// reports efbb(). The ruler is then combined through efay with a lower value (the
		/// __ncb6339123d5c366436beacc6() length, or 0 when that reports efbb() or efbk()) and
		/// through efaz with an upper value (GetBaseline(), or efaq when that reports efbb() or
		/// efbl()). An efbb() ruler is left as it is.
		/// </summary>
		public void ResolveOffsets(LayoutContext2 context, ILayer parent)
		{
			if (_style.IsVisibleOnPrint())
			{
				brx.aubp(_style, context, parent);
			}
			else
			{
				LayoutLength parentWidth = parent.GetScale();
				if (!parentWidth.efbb())
				{
					LayoutPass.dize(context, _style, parent);
				}
			}
			LayoutLength minHeight;
			if (!_style.__ncb6339123d5c366436beacc6().efbb() && !_style.__ncb6339123d5c366436beacc6().efbk())
			{
				minHeight = _style.__ncb6339123d5c366436beacc6();
			}
			else
			{
				minHeight = (LayoutLength)0;
			}
			LayoutLength maxHeight;
			if (!_style.GetBaseline().efbb() && !_style.GetBaseline().efbl())
			{
				maxHeight = _style.GetBaseline();
			}
			else
			{
				maxHeight = LayoutLength.efaq;
			}
			LayoutLength height = _style.GetRuler();
			if (!height.efbb())
			{
				_style.SetRuler(LayoutLength.efay(minHeight, LayoutLength.efaz(_style.GetRuler(), maxHeight)));
			}
		}

		/// <summary>
		/// Returns the size a layer can use along one axis; an efbp() alignment size is returned as
		/// is, without ClampToBounds. For Width, efbl() and efbk() sizes come from gzry and gzrx,
		/// as does the case where GetAscent() and __n0600f826d19aece11d58b691() both report efbc();
		/// otherwise the parent scale minus the layer's edge lengths is used. For Height, gies()
		/// and gieu() are combined with efaz when both report efbc(); otherwise the result is the
		/// available size minus __n286c6dc27240edbd447da74c() and the edge lengths, limited by the
		/// parent ruler unless that is efbb().
		/// </summary>
		public static LayoutLength ComputeAvailableSize(ILayer layer, BoundsKind kind, ILayer parent, LayoutContext2 context, LayoutLength available)
		{
			LayoutLength size = (kind == BoundsKind.Width) ? layer.GetAlignment().giek() : layer.GetAlignment().giem();
			if (size.efbp())
			{
				return size;
			}
			if (size.efbl() && kind == BoundsKind.Width)
			{
				size = (LayoutLength)LayoutHelpers.gzry(context, layer, false);
			}
			else if (size.efbk() && kind == BoundsKind.Width)
			{
				size = (LayoutLength)LayoutHelpers.gzrx(context, layer, false);
			}
			else if (kind == BoundsKind.Width)
			{
				if (layer.GetAscent().efbc() && layer.__n0600f826d19aece11d58b691().efbc())
				{
					size = (LayoutLength)LayoutHelpers.gzry(context, layer, false);
				}
				else
				{
					// Highlight and underline are subtracted only when they don't report efbb().
					// For example, a parent scale of 500 with highlight efbb(), underline 10,
					// outdent 5, left margin 20 and the other lengths 0 gives 465.
					size = parent.GetScale() - (layer.GetHighlight().efbb() ? ((LayoutLength)0) : layer.GetHighlight()) - (layer.GetUnderline().efbb() ? ((LayoutLength)0) : layer.GetUnderline()) - layer.GetOutdent() - layer.GetFirstLine() - layer.GetSidebar() - layer.GetLeftMargin();
				}
			}
			else if (layer.GetAlignment().gies().efbc() && layer.GetAlignment().gieu().efbc())
			{
				size = LayoutLength.efaz(layer.GetAlignment().gies(), layer.GetAlignment().gieu());
			}
			else
			{
				LayoutLength remaining = available - layer.__n286c6dc27240edbd447da74c();
				if (!parent.GetRuler().efbb())
				{
					remaining = LayoutLength.efaz(remaining, parent.GetRuler());
				}
				size = remaining - (layer.GetStrikeLine().efbb() ? ((LayoutLength)0) : layer.GetStrikeLine()) - (layer.GetGlow().efbb() ? ((LayoutLength)0) : layer.GetGlow()) - layer.__nbc6e7a86a9ca9021fbed5e73() - layer.GetKerning() - layer.GetRightMargin() - layer.GetBorder();
			}
			// Every computed result, unlike an efbp() alignment size, goes through ClampToBounds.
			size = ClampToBounds(layer, kind, size);
			return size;
		}

		/// <summary>
		/// Bounds a value by the layer's limits for one axis: GetAscent() and
		/// __n0600f826d19aece11d58b691() for Width, GetBaseline() and __ncb6339123d5c366436beacc6()
		/// for Height. When both limits report efbp() and the lower exceeds the upper, the upper is
		/// raised to the lower, so the lower limit wins. Values that don't report efbp() pass
		/// through unchanged.
		/// </summary>
		public static LayoutLength ClampToBounds(ILayer layer, BoundsKind kind, LayoutLength value)
		{
			LayoutLength max = (kind == BoundsKind.Width) ? layer.GetAscent() : layer.GetBaseline();
			LayoutLength min = (kind == BoundsKind.Width) ? layer.__n0600f826d19aece11d58b691() : layer.__ncb6339123d5c366436beacc6();
			if (max.efbp() && min.efbp() && min > max)
			{
				max = min;
			}
			if (value.efbp())
			{
				value = LayoutLength.efay(min, LayoutLength.efaz(value, max));
			}
			return value;
		}

		/// <summary>
		/// Positions each track of the Height-axis list from the style's giol() alignment and the
		/// free space left after the tracks' auac() sizes. Tracks reporting eirq() 2 are not
		/// counted by the spacing modes and add no step after themselves.
		/// </summary>
		internal void PositionTracks(LayoutItem2[] tracks)
		{
			float freeSpace = (float)GetFreeSpace(tracks, BoundsKind.Height);
			AlignmentMode mode = _style.GetAlignment().giol();
			Func<LayoutItem2, bool> movable = SizingPredicates.IsMovableFilter;
			if (movable == null)
			{
				movable = (SizingPredicates.IsMovableFilter = SizingPredicates.Instance.IsNotHiddenCell);
			}
			int count = Enumerable.Count<LayoutItem2>(tracks, movable);
			float step = 0f;
			float offset = 0f;
			// ymi.gits may change the mode depending on the free space before the switch chooses
			// the start offset and the step between tracks.
			mode = ymi.gits(mode, (LayoutLength)freeSpace);
			switch (mode)
			{
			case AlignmentMode.FlexEnd:
			case AlignmentMode.End:
			case AlignmentMode.SelfEnd:
				offset = freeSpace;
				break;
			case AlignmentMode.SafeCenter:
			case AlignmentMode.Center:
				offset = freeSpace / 2f;
				break;
			// With 60 free and 3 counted tracks: SpaceAround gives step 20 and offsets 10, 30, 50;
			// SpaceEvenly gives step 15 and offsets 15, 30, 45; SpaceBetween gives step 30 and
			// offsets 0, 30, 60. SpaceAround with no counted tracks keeps step and offset at 0.
			case AlignmentMode.SpaceAround:
				if (count > 0)
				{
					step = freeSpace / (float)count;
					offset = step / 2f;
				}
				break;
			case AlignmentMode.SpaceEvenly:
				step = freeSpace / (float)(count + 1);
				offset = step;
				break;
			// With one counted track the step stays 0, so that track stays at the start.
			case AlignmentMode.SpaceBetween:
				if (count > 1)
				{
					step = freeSpace / (float)(count - 1);
				}
				break;
			}
			// SafeCenter falls back to FlexStart with no offset when centering would push the
			// tracks before the start.
			if (mode == AlignmentMode.SafeCenter && offset < 0f)
			{
				mode = AlignmentMode.FlexStart;
				offset = 0f;
			}
			// Each track gets the style's __n9d2baba6c6b41bf2f993d453() as its other coordinate,
			// its start at the running position plus the accumulated offset, and the offset itself
			// through eisn; the running position then advances by the track's atzu().
			LayoutLength position = _style.GetFooterBox();
			for (int i = 0; i < tracks.Length; i++)
			{
				LayoutItem2 track = tracks[i];
				track.eisd(_style.__n9d2baba6c6b41bf2f993d453());
				track.eisf(position + (LayoutLength)offset);
				track.eisn(offset);
				position += (LayoutLength)(float)track.eirs().atzu();
				if (track.eirq() != 2 && ((mode != AlignmentMode.SpaceBetween) || (mode == AlignmentMode.SpaceBetween && count > 1)))
				{
					offset += step;
				}
			}
		}

		/// <summary>
		/// Returns the extent of a track list along Height. When the style's giem() does not report
		/// efbp(), the atzu() sizes of tracks reporting efbp() are summed. If every track
		/// qualifies, the sum replaces the style ruler; if only some do, the sum becomes the lower
		/// bound instead; if none do, the ruler stays. Tracks of 40 and 60 that both qualify give
		/// an extent of 100.
		/// </summary>
		internal static LayoutLength ComputeTrackExtent(IStyleSource style, LayoutItem2[] tracks, bool clamp)
		{
			LayoutLength min;
			if (!style.__ncb6339123d5c366436beacc6().efbb() && !style.__ncb6339123d5c366436beacc6().efbk())
			{
				min = style.__ncb6339123d5c366436beacc6();
			}
			else
			{
				min = (LayoutLength)0;
			}
			LayoutLength max;
			if (!style.GetBaseline().efbb() && !style.GetBaseline().efbl())
			{
				max = style.GetBaseline();
			}
			else
			{
				max = LayoutLength.efaq;
			}
			// A lower limit above the upper one raises the upper to match, so the lower limit
			// wins.
			if (max.efbp() && min.efbp() && min > max)
			{
				max = min;
			}
			LayoutLength extent = style.GetRuler();
			if (!style.GetAlignment().giem().efbp())
			{
				LayoutItem2[] sized = Enumerable.ToArray<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, SizingPredicates.PositiveBaseFilter ?? (SizingPredicates.PositiveBaseFilter = SizingPredicates.Instance.HasPositiveBase)));
				float sum = Enumerable.Sum<LayoutItem2>(sized, (LayoutItem2 track) => (float)track.eirs().atzu());
				if (sized.Length != 0)
				{
					if (sized.Length != tracks.Length)
					{
						min = (LayoutLength)sum;
					}
					else
					{
						extent = (LayoutLength)sum;
					}
				}
			}
			// When clamp is set, an extent that isn't efbb() is combined with the lower value
			// through efay and the upper value through efaz, the same form ResolveOffsets uses.
			if (!extent.efbb() & clamp)
			{
				extent = LayoutLength.efay(min, LayoutLength.efaz(extent, max));
			}
			return extent;
		}

		/// <summary>
		/// Sets each item's position along Height inside its cell. For every cross-axis track of
		/// every item, each of the track's items gets its opacity value from ResolveOpacity
		/// (falling back to the host's GetClipPath()), and the largest value is kept. Items with a
		/// spacing cell then have their giil() and giin() lengths resolved against the cell's ruler
		/// and receive a position from their Height alignment. A track shared by several items is
		/// visited once for each item that lists it.
		/// </summary>
		internal void ResolveSpanSizes(List<GridSizer> items)
		{
			foreach (LayoutItem2 track in Enumerable.SelectMany<GridSizer, LayoutItem2>(items, new Func<GridSizer, IEnumerable<LayoutItem2>>(GetCrossItems)))
			{
				GridSizer[] sizers = track.eisp();
				float maxOpacity = 0f;
				foreach (GridSizer sizer in sizers)
				{
					sizer.GetHost().__ncfbaa65b07e4faba5f4807c0(new float?(ResolveOpacity(sizer.GetHost(), (float)sizer.GetHost().GetClipPath())));
					float? opacity = sizer.GetHost().GetOpacity();
					maxOpacity = Math.Max(maxOpacity, opacity.GetValueOrDefault());
				}
				foreach (GridSizer sizer in sizers)
				{
					ILayer cell = sizer.GetSpacing().gmnb();
					if (cell == null)
					{
						continue;
					}
					ILayer host = sizer.GetHost();
					LayoutLength cellHeight = cell.GetRuler();
					// Only efbf() or efbd() lengths are resolved with amcu against the cell's
					// ruler; other values stay on the host as they are.
					if (host.GetAlignment().giil().efbf() || host.GetAlignment().giil().efbd())
					{
						host.SetStrikeLine(LengthMath.amcu(host.GetAlignment().giil(), cellHeight));
					}
					if (host.GetAlignment().giin().efbf() || host.GetAlignment().giin().efbd())
					{
						host.__n59eb44afab0b6e3b72a81da9(LengthMath.amcu(host.GetAlignment().giin(), cellHeight));
					}
					LayoutLength hostHeight = host.GetClipPath();
					LayoutLength cellTop = cell.GetFooterBox();
					LayoutMetrics metrics = (_engine.GetMainAxis().cuei() == BoundsKind.Width) ? sizer.GetPrimaryMetrics() : sizer.GetSecondaryMetrics();
					// Hidden hosts whose metrics report eeuu() are placed at the style's
					// __n286c6dc27240edbd447da74c() plus its right margin instead of being aligned
					// in the cell.
					if (host.IsHidden() && metrics.eeuu())
					{
						host.SetWeight(_style.__n286c6dc27240edbd447da74c() + _style.GetRightMargin());
					}
					else
					{
						// free is the cell's ruler minus the host's GetClipPath(), combined with 0
						// through efay.
						LayoutLength free = LayoutLength.efay(cellHeight - hostHeight, (LayoutLength)0);
						AlignmentMode mode = sizer.ResolveAlignment(_style, BoundsKind.Height);
						switch (mode)
						{
						case AlignmentMode.End:
						case AlignmentMode.SelfEnd:
						case AlignmentMode.FlexEnd:
							host.SetWeight(cellTop + free);
							break;
						case AlignmentMode.Center:
							host.SetWeight(cellTop + free / (LayoutLength)2);
							break;
						// Baseline moves the host down by the difference between the largest
						// opacity value in this track and its own; with a largest value of 18 and
						// its own of 12, it sits 6 below the cell top.
						case AlignmentMode.Baseline:
						{
							float? hostOpacity = host.GetOpacity();
							float value = hostOpacity.GetValueOrDefault();
							host.SetWeight(cellTop + (LayoutLength)(maxOpacity - value));
							break;
						}
						default:
							host.SetWeight(cellTop);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Measures every item, then sets each item's position along the cell's GetScale()
		/// direction, and finally calls ResolveSpanSizes for the Height direction. In reversed
		/// layouts (gigv() Reverse or a VerticalRl writing mode), positions are taken from the
		/// cell's far edge. Example: a cell at 100 with width 80 and a centered host whose
		/// __n212ae9f4fbea340f098e8833() is 50 has free 30 and offset 15, giving 115; reversed, the
		/// start of 180 drops by 50 to 130 and then by 15, also giving 115.
		/// </summary>
		internal void AlignItems()
		{
			MeasureItems(_engine.GetItems());
			foreach (GridSizer sizer in _engine.GetItems())
			{
				SpacingOptions spacing = sizer.GetSpacing();
				ILayer host = sizer.GetHost();
				ILayer cell = spacing.gmnb();
				if (cell == null)
				{
					continue;
				}
				LayoutLength position = cell.__n9d2baba6c6b41bf2f993d453();
				LayoutLength cellWidth = cell.GetScale();
				bool reversed = _style.GetAlignment().gigv() == jhp.Reverse || _style.GetAlignment().gihd() == lsg.VerticalRl;
				if (reversed)
				{
					position += cellWidth;
				}
				LayoutMetrics metrics = (_engine.GetMainAxis().cuei() == BoundsKind.Width) ? sizer.GetSecondaryMetrics() : sizer.GetPrimaryMetrics();
				// Hidden hosts with eeuu() metrics only take the cell edge as their position, and
				// only when their shadow value reports efbb() or efbg().
				if (host.IsHidden() && metrics.eeuu())
				{
					LayoutLength shadow = host.GetShadow();
					if (shadow.efbb() || shadow.efbg())
					{
						host.SetSize(position);
					}
				}
				else
				{
					LayoutLength margin = host.GetAlignment().giip();
					if (margin.efbf() || margin.efbd())
					{
						host.__n69bb8b7dbc672998ae4adcc6(LengthMath.amcu(host.GetAlignment().giip(), cellWidth));
					}
					margin = host.GetAlignment().giir();
					if (margin.efbf() || margin.efbd())
					{
						host.SetUnderline(LengthMath.amcu(host.GetAlignment().giir(), cellWidth));
					}
					// Negative free space is replaced by 0, so an oversized host starts at the
					// cell edge.
					LayoutLength free = cellWidth - host.__n212ae9f4fbea340f098e8833();
					if (free < (LayoutLength)0)
					{
						free = (LayoutLength)0;
					}
					// End, SelfEnd, Right and FlexEnd move the host by all the free space, and
					// Center by half of it; every other mode keeps offset 0.
					AlignmentMode mode = sizer.ResolveAlignment(_style, BoundsKind.Width);
					float offset = 0f;
					switch (mode)
					{
					case AlignmentMode.End:
					case AlignmentMode.SelfEnd:
					case AlignmentMode.Right:
					case AlignmentMode.FlexEnd:
						offset = (float)free;
						break;
					case AlignmentMode.Center:
						offset = (float)free / 2f;
						break;
					}
					if (reversed)
					{
						position -= host.__n212ae9f4fbea340f098e8833();
					}
					host.SetSize(reversed ? (position - (LayoutLength)offset) : (position + (LayoutLength)offset));
				}
			}
			ResolveSpanSizes(_engine.GetItems());
		}

		/// <summary>
		/// Gives every item new SpacingOptions named after the first template area whose row and
		/// column lines equal the item's placement, or with a null name when nothing matches or no
		/// areas exist.
		/// </summary>
		private void AssignSpacing(List<GridSizer> items)
		{
			foreach (GridSizer sizer in items)
			{
				ContentArranger.TrackMatcher matcher = new ContentArranger.TrackMatcher();
				matcher.Item = sizer;
				vcr area = null;
				if (_engine._areas != null)
				{
					area = Enumerable.FirstOrDefault<vcr>(_engine._areas, new Func<vcr, bool>(matcher.MatchesArea));
				}
				string name = (area == null) ? null : area.fpaz();
				SpacingOptions spacing = new SpacingOptions(matcher.Item, _style, _context);
				spacing.fpba(name);
				matcher.Item.SetSpacing(spacing);
			}
		}

		/// <summary>
		/// For each item, lets its SpacingOptions resolve against the style through gmne, places
		/// the host at the spacing cell's origin, and measures the cross axis and then the main
		/// axis against that cell. The cross size goes to the host's scale when the cross axis is
		/// Width and to its ruler otherwise, and the main size to the other one. Items without a
		/// spacing cell are skipped.
		/// </summary>
		private void MeasureItems(List<GridSizer> items)
		{
			foreach (GridSizer sizer in items)
			{
				if (sizer.GetSpacing() == null)
				{
					sizer.SetSpacing(new SpacingOptions(sizer, _style, _context));
				}
				SpacingOptions spacing = sizer.GetSpacing();
				if (spacing == null)
				{
					continue;
				}
				spacing.gmne(_style);
				ILayer cell = spacing.gmnb();
				if (cell == null)
				{
					continue;
				}
				ILayer host = sizer.GetHost();
				host.SetSize(cell.__n9d2baba6c6b41bf2f993d453());
				host.SetWeight(cell.GetFooterBox());
				float crossSize = sizer.MeasureAxis(_engine.GetCrossAxis().cuei(), (IContainer)cell, _style, _context, _availableSize, _engine._measureOnly, null);
				float mainSize = sizer.MeasureAxis(_engine.GetMainAxis().cuei(), (IContainer)cell, _style, _context, _availableSize, _engine._measureOnly, null);
				if (_engine.GetCrossAxis().cuei() == BoundsKind.Width)
				{
					host.SetScale((LayoutLength)crossSize);
					host.SetRuler((LayoutLength)mainSize);
				}
				else
				{
					host.SetRuler((LayoutLength)crossSize);
					host.SetScale((LayoutLength)mainSize);
				}
				// Hidden hosts are cast to yws (InvalidCastException otherwise). When their source
				// has no efbp() size on an axis whose placement reports eeuu(), the measured scale
				// or ruler is recorded through giel or gien.
				if (host.IsHidden())
				{
					ILayer source = ((yws)host).ftrd();
					LayoutLength size = source.GetAlignment().giek();
					if (!size.efbp() && sizer.GetSecondaryMetrics().eeuu())
					{
						host.GetAlignment().giel(host.GetScale());
					}
					size = source.GetAlignment().giem();
					if (!size.efbp() && sizer.GetPrimaryMetrics().eeuu())
					{
						host.GetAlignment().gien(host.GetRuler());
					}
				}
			}
		}

		/// <summary>
		/// Returns the layer's opacity value, computing and storing it when unset. A layer with
		/// children takes the largest of each child's value plus that child's
		/// __n286c6dc27240edbd447da74c(); a layer without children takes the fallback. Children
		/// with values 10 and 14 and offsets 5 and 0 give 15. The same fallback is passed down to
		/// every child.
		/// </summary>
		private float ResolveOpacity(ILayer layer, float fallback)
		{
			if (layer.GetOpacity().HasValue)
			{
				return layer.GetOpacity().Value;
			}
			if (Enumerable.Any<ILayer>(layer.GetLayout()))
			{
				float max = 0f;
				foreach (ILayer child in layer.GetLayout())
				{
					float value = ResolveOpacity(child, fallback) + (float)child.__n286c6dc27240edbd447da74c();
					max = Math.Max(max, value);
				}
				layer.__ncfbaa65b07e4faba5f4807c0(new float?(max));
				return max;
			}
			layer.__ncfbaa65b07e4faba5f4807c0(new float?(fallback));
			return layer.GetOpacity().Value;
		}

		/// <summary>
		/// Returns the style's size on the given axis minus the summed auac() sizes of the tracks;
		/// for example, a ruler of 300 with tracks of 80 and 100 leaves 120. A size that isn't
		/// efbp() is replaced by ComputeAvailableSize, and when that reports efbi(), the result is
		/// efaq instead of a difference.
		/// </summary>
		private LayoutLength GetFreeSpace(IEnumerable<LayoutItem2> tracks, BoundsKind kind)
		{
			LayoutLength used = (LayoutLength)0;
			foreach (LayoutItem2 track in tracks)
			{
				used += track.eirs().auac();
			}
			LayoutLength size = (kind == BoundsKind.Width) ? _style.GetScale() : _style.GetRuler();
			if (!size.efbp())
			{
				size = ComputeAvailableSize(_style, kind, _parent, _context, _availableSize);
			}
			if (size.efbi())
			{
				return LayoutLength.efaq;
			}
			return size - used;
		}

		/// <summary>
		/// Sizes one track list in a fixed sequence. InitTrackLimits seeds lower and upper values
		/// from the track definitions, ResolveIntrinsicSizes raises them to fit content,
		/// MaximizeTracks hands out free space, ExpandFlexTracks grows flex tracks and
		/// StretchTracks shares out the rest. Each step reads the auac() and auae() values left by
		/// the one before. Row lists (bpjj() 0) are sized along the cross axis and columns along
		/// the main axis; an empty list is left alone.
		/// </summary>
		private void SizeTracks(etf tracks)
		{
			if (tracks.bpjl() == 0)
			{
				return;
			}
			jvd axis = (tracks.bpjj() == 0) ? _engine.GetCrossAxis() : _engine.GetMainAxis();
			LayoutLength size = (axis.cuei() == BoundsKind.Width) ? _style.GetAlignment().giek() : _style.GetAlignment().giem();
			LayoutLength parentSize = (axis.cuei() == BoundsKind.Width) ? _parent.GetAlignment().giek() : _parent.GetAlignment().giem();
			// A percentage-like size (efbf() or efbd()) is resolved against the parent's alignment
			// size only when that reports efbp(). An efbb() width of a read-only, visible,
			// non-italic style whose Left() axis is Width takes the parent's scale instead.
			if ((size.efbf() || size.efbd()) && parentSize.efbp())
			{
				size = LengthMath.amcu(size, parentSize);
			}
			else if (size.efbb() && _style.IsReadOnly() && !_style.IsItalic() && !_style.IsHidden() && axis.cuei() == _style.Left().cuei() && axis.cuei() == BoundsKind.Width)
			{
				size = _parent.GetScale();
			}
			InitTrackLimits(tracks, size, axis.cuei());
			ResolveIntrinsicSizes(tracks, size, axis.cuei());
			MaximizeTracks(tracks, axis.cuei());
			ExpandFlexTracks(tracks, size, axis.cuei());
			StretchTracks(tracks, size, axis.cuei());
			// Each track's final auac() is passed to atzv before the tracks are positioned.
			foreach (LayoutItem2 track in tracks)
			{
				track.eirs().atzv(track.eirs().auac());
			}
		}

		/// <summary>
		/// Seeds each track's lower value through auad and its upper value through auaf from its
		/// size definition. Tracks reporting eirq() 2 keep atzu() as the lower value with efao as
		/// the upper. An efbp() atzu() fixes both values; an efbf() or efbd() atzu() is resolved
		/// against an efbp() size, stored back through atzv, and fixes both. Otherwise the lower
		/// value comes from an efbp() atzw() (else efao) and the upper from atzy(), resolved when
		/// possible or set to efaq, then raised to the lower value if it is smaller and not efbi().
		/// </summary>
		private void InitTrackLimits(etf tracks, LayoutLength size, BoundsKind kind)
		{
			foreach (LayoutItem2 track in tracks)
			{
				LayoutLength min = LayoutLength.efao;
				LayoutLength max = LayoutLength.efaq;
				if (track.eirq() == 2)
				{
					min = track.eirs().atzu();
					max = LayoutLength.efao;
				}
				else
				{
					LayoutLength value = track.eirs().atzu();
					if (value.efbp())
					{
						min = track.eirs().atzu();
						max = min;
					}
					else if ((value.efbf() || value.efbd()) && size.efbp())
					{
						min = LengthMath.amcu(track.eirs().atzu(), size);
						track.eirs().atzv(min);
						max = min;
					}
					else
					{
						value = track.eirs().atzw();
						if (value.efbp())
						{
							min = track.eirs().atzw();
						}
						else
						{
							min = LayoutLength.efao;
						}
						value = track.eirs().atzy();
						if (value.efbp())
						{
							max = track.eirs().atzy();
						}
						else if ((value.efbf() || value.efbd()) && size.efbp())
						{
							max = LengthMath.amcu(track.eirs().atzy(), size);
						}
						else
						{
							max = LayoutLength.efaq;
						}
						if (!max.efbi() && max < min)
						{
							max = min;
						}
					}
				}
				track.eirs().auad(min);
				track.eirs().auaf(max);
			}
		}

		/// <summary>
		/// Spreads the sizes of items that span several tracks over those tracks, in passes over
		/// all the items. The first passes grow lower values: toward Extent targets (for an efbk()
		/// or efbl() size) or BaseSize targets for tracks with an efbq() atzw(), then toward
		/// BaseOffset for efbk() or efbl() atzw() tracks, and, for an efbl() size, toward
		/// TrailingOffset for two more track groups. Upper values below lower ones are then raised.
		/// The last two passes grow upper values toward BaseOffset and TrailingOffset, the first of
		/// them flagging efbi() upper values through eisb.
		/// </summary>
		private void DistributeSpans(ushort direction, List<GridSizer> items, LayoutLength size, BoundsKind kind, bool useAutoCells)
		{
			foreach (GridSizer sizer in items)
			{
				List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
				if (size.efbk() || size.efbl())
				{
					Func<LayoutItem2, bool> filter = SizingPredicates.AutoMinFilter;
					if (filter == null)
					{
						filter = (SizingPredicates.AutoMinFilter = (LayoutItem2 sx) => sx.eirs().atzw().efbq());
					}
					DistributeSpace(cells, sizer, kind, SizeSource.Extent, filter, true, useAutoCells, false);
				}
				else
				{
					DistributeSpace(cells, sizer, kind, SizeSource.BaseSize, SizingPredicates.RowSpaceFilter ?? (SizingPredicates.RowSpaceFilter = SizingPredicates.Instance.HasRowSpace), true, useAutoCells, false);
				}
			}
			foreach (GridSizer sizer in items)
			{
				List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
				Func<LayoutItem2, bool> filter = SizingPredicates.ContentMinFilter;
				if (filter == null)
				{
					filter = (SizingPredicates.ContentMinFilter = (LayoutItem2 ts) => ts.eirs().atzw().efbk() || ts.eirs().atzw().efbl());
				}
				DistributeSpace(cells, sizer, kind, SizeSource.BaseOffset, filter, true, useAutoCells, false);
			}
			if (size.efbl())
			{
				foreach (GridSizer sizer in items)
				{
					List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
					DistributeSpace(cells, sizer, kind, SizeSource.TrailingOffset, SizingPredicates.EndOrFixedFilter ?? (SizingPredicates.EndOrFixedFilter = SizingPredicates.Instance.IsEndOrFixed), true, useAutoCells, false);
				}
				foreach (GridSizer sizer in items)
				{
					List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
					DistributeSpace(cells, sizer, kind, SizeSource.TrailingOffset, SizingPredicates.AbsoluteEndFilter ?? (SizingPredicates.AbsoluteEndFilter = SizingPredicates.Instance.IsAbsoluteEnd), true, useAutoCells, false);
				}
			}
			foreach (GridSizer sizer in items)
			{
				// A track whose upper value is below its lower value gets its upper value raised
				// to the lower value before the growth passes.
				foreach (LayoutItem2 cell in Enumerable.Where<LayoutItem2>(Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction)), SizingPredicates.HasExtraSizeFilter ?? (SizingPredicates.HasExtraSizeFilter = SizingPredicates.Instance.IsBelowTarget)))
				{
					cell.eirs().auaf(cell.eirs().auac());
				}
			}
			foreach (GridSizer sizer in items)
			{
				List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
				DistributeSpace(cells, sizer, kind, SizeSource.BaseOffset, SizingPredicates.GrowthSizeFilter ?? (SizingPredicates.GrowthSizeFilter = SizingPredicates.Instance.HasGrowthSize), false, useAutoCells, true);
			}
			foreach (GridSizer sizer in items)
			{
				List<LayoutItem2> cells = Enumerable.ToList<LayoutItem2>(sizer.GetItemsFor(direction));
				DistributeSpace(cells, sizer, kind, SizeSource.TrailingOffset, SizingPredicates.HasAutoSizeFilter ?? (SizingPredicates.HasAutoSizeFilter = SizingPredicates.Instance.IsAbsoluteStart), false, useAutoCells, false);
			}
		}

		/// <summary>
		/// Shares an item's leftover base size among the flex tracks it crosses (those reporting
		/// auag()). Free space is the ComputeBaseSize target minus the summed auac() of all its
		/// tracks; nothing happens when that is negative or no flex track exists. With factors
		/// summing to at least 1, each track gets factor × free ÷ sum, so 90 free over factors 1
		/// and 2 gives 30 and 60. Below 1, only free × sum is shared by factor and the rest is
		/// split evenly: factors 0.2 and 0.3 with 90 free give 18 and 27, then 22.5 each. Results
		/// are capped by auae() through efaz.
		/// </summary>
		private void GrowFlexTracks(GridSizer sizer, ushort direction, BoundsKind kind)
		{
			LayoutItem2[] cells = sizer.GetItemsFor(direction);
			Func<LayoutItem2, bool> flexFilter = SizingPredicates.FlexFilter;
			if (flexFilter == null)
			{
				flexFilter = (SizingPredicates.FlexFilter = SizingPredicates.Instance.IsAutoPlaced);
			}
			LayoutItem2[] flexCells = Enumerable.ToArray<LayoutItem2>(Enumerable.Where<LayoutItem2>(cells, flexFilter));
			if (!CollectionHelpers.eifc<LayoutItem2>(flexCells))
			{
				return;
			}
			Func<LayoutItem2, float> cellSize = SizingPredicates.CellSizeFunc;
			if (cellSize == null)
			{
				cellSize = (SizingPredicates.CellSizeFunc = (LayoutItem2 v) => (float)v.eirs().auac());
			}
			float used = Enumerable.Sum<LayoutItem2>(cells, cellSize);
			LayoutLength total = GridSizer.ComputeBaseSize(_context, sizer, kind, _style, _availableSize);
			if (total < (LayoutLength)used)
			{
				return;
			}
			float free = (float)total - used;
			if (free < 0f)
			{
				return;
			}
			float flexSum = Enumerable.Sum<LayoutItem2>(flexCells, (LayoutItem2 cs) => (float)cs.eirs().auah());
			if (flexSum >= 1f)
			{
				foreach (LayoutItem2 cell in flexCells)
				{
					LayoutLength factor = cell.eirs().auah();
					brw sizing = cell.eirs();
					sizing.auad(sizing.auac() + factor * (LayoutLength)free / (LayoutLength)flexSum);
				}
			}
			else
			{
				float rest = free * flexSum;
				foreach (LayoutItem2 cell in flexCells)
				{
					LayoutLength factor = cell.eirs().auah();
					brw sizing = cell.eirs();
					sizing.auad(sizing.auac() + factor * (LayoutLength)rest / (LayoutLength)flexSum);
				}
				foreach (LayoutItem2 cell in flexCells)
				{
					brw sizing = cell.eirs();
					sizing.auad(sizing.auac() + (LayoutLength)((free - rest) / (float)Enumerable.Count<LayoutItem2>(flexCells)));
				}
			}
			foreach (LayoutItem2 cell in flexCells)
			{
				cell.eirs().auad(LayoutLength.efaz(cell.eirs().auac(), cell.eirs().auae()));
			}
		}

		/// <summary>
		/// Fits track limits to content. First, each distinct item in the list gets two stored
		/// sizes: SetBaseOffset receives ComputeMaxSize and SetTrailingOffset receives
		/// ComputeMinSize. Then non-flex tracks with an efbq() atzu() take their limits from the
		/// items that span only them, and items spanning 2 up to the largest span are spread by
		/// DistributeSpans. Flex tracks grow per item in GrowFlexTracks, and tracks whose upper
		/// value reports efbi() get it set to the lower value.
		/// </summary>
		private void ResolveIntrinsicSizes(etf tracks, LayoutLength size, BoundsKind kind)
		{
			ContentArranger.RangeSizer range = new ContentArranger.RangeSizer();
			range.Owner = this;
			range.Phase = kind;
			range.Start = tracks.bpjj();
			Func<LayoutItem2, IEnumerable<GridSizer>> cellItems = SizingPredicates.CellItemsSelector;
			if (cellItems == null)
			{
				cellItems = (SizingPredicates.CellItemsSelector = SizingPredicates.Instance.GetCellItemsSeq);
			}
			List<GridSizer> sizers = Enumerable.ToList<GridSizer>(Enumerable.Distinct<GridSizer>(Enumerable.SelectMany<LayoutItem2, GridSizer>(tracks, cellItems)));
			foreach (GridSizer sizer in sizers)
			{
				ILayer container = _style;
				// Only row sizing (direction 0) measures against the spacing cell, which
				// AssignSpacing has created by then; columns are measured against the style.
				if (range.Start == 0 && sizer.GetSpacing() != null && sizer.GetSpacing().gmnb() != null)
				{
					container = sizer.GetSpacing().gmnb();
				}
				sizer.SetBaseOffset(GridSizer.ComputeMaxSize(_context, range.Phase, sizer.GetHost(), container, _availableSize));
				sizer.SetTrailingOffset(GridSizer.ComputeMinSize(_context, range.Phase, sizer.GetHost(), container, _availableSize));
			}
			Func<LayoutItem2, bool> placedFilter = SizingPredicates.IsPlacedFilter;
			if (placedFilter == null)
			{
				placedFilter = (SizingPredicates.IsPlacedFilter = SizingPredicates.Instance.IsFreeAndPositive);
			}
			List<LayoutItem2> freeTracks = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, placedFilter));
			foreach (LayoutItem2 track in freeTracks)
			{
				GridSizer[] trackItems = track.eisp();
				if (trackItems.Length == 0)
				{
					continue;
				}
				List<GridSizer> single = Enumerable.ToList<GridSizer>(Enumerable.Where<GridSizer>(trackItems, range.SpanFilter ?? (range.SpanFilter = range.IsSpanned)));
				if (Enumerable.Count<GridSizer>(single) == 0)
				{
					continue;
				}
				LayoutLength min = track.eirs().auac();
				LayoutLength max = track.eirs().auae();
				LayoutLength minFunction = track.eirs().atzw();
				LayoutLength maxFunction = track.eirs().atzy();
				// The lower value follows the track's atzw() kind. efbk() takes the largest stored
				// base offset and efbl() the largest trailing offset; efbb(), efbf() and efbd()
				// take the largest ComputeExtent; anything else takes the largest ComputeBaseSize,
				// combined with atzw() through efay.
				if (minFunction.efbk())
				{
					min = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxOuterSelector ?? (SizingPredicates.MaxOuterSelector = SizingPredicates.Instance.GetMaxOuterSize));
				}
				else if (minFunction.efbl())
				{
					min = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxEndSelector ?? (SizingPredicates.MaxEndSelector = SizingPredicates.Instance.GetMaxInnerSize));
				}
				else if (minFunction.efbb() || minFunction.efbf() || minFunction.efbd())
				{
					min = Enumerable.Max<GridSizer, LayoutLength>(single, range.WidthSelector ?? (range.WidthSelector = range.GetHeightOf));
				}
				else
				{
					min = LayoutLength.efay(Enumerable.Max<GridSizer, LayoutLength>(single, range.HeightSelector ?? (range.HeightSelector = range.GetWidthOf)), track.eirs().atzw());
				}
				// With an efbb() atzw() and an efbp() atzy(), the lower value becomes the efaz of
				// atzy() and the largest base offset; if that offset exceeds atzy(), the upper
				// value becomes the largest trailing offset.
				if (minFunction.efbb() && maxFunction.efbp())
				{
					LayoutLength lead = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxLeadSelector ?? (SizingPredicates.MaxLeadSelector = SizingPredicates.Instance.GetMaxLeadSize));
					min = LayoutLength.efaz(maxFunction, lead);
					if (lead > maxFunction)
					{
						max = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxTrailSelector ?? (SizingPredicates.MaxTrailSelector = SizingPredicates.Instance.GetMaxTrailSize));
					}
				}
				// The upper value follows atzy(). efbk() takes the largest base offset; efbq() or
				// efbo() takes the largest trailing offset, with further limits for efbm() and
				// percentage kinds; anything else takes efay of the current upper value and
				// atzy(). The result is then raised to the lower value if smaller.
				if (maxFunction.efbk())
				{
					max = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxRowSelector ?? (SizingPredicates.MaxRowSelector = SizingPredicates.Instance.GetMaxRowSize));
				}
				else if (maxFunction.efbq() || maxFunction.efbo())
				{
					max = Enumerable.Max<GridSizer, LayoutLength>(single, SizingPredicates.MaxFlexSelector ?? (SizingPredicates.MaxFlexSelector = SizingPredicates.Instance.GetMaxColumnSize));
					if (maxFunction.efbm() && track.eirs().auaa().efbp())
					{
						max = LayoutLength.efay(LayoutLength.efaz(max, track.eirs().auaa()), min);
					}
					else if ((maxFunction.efbf() || maxFunction.efbd()) && size.efbp())
					{
						max = LayoutLength.efay(max, LengthMath.amcu(maxFunction, size));
					}
				}
				else
				{
					max = LayoutLength.efay(max, maxFunction);
				}
				if (max < min)
				{
					max = min;
				}
				track.eirs().auad(min);
				track.eirs().auaf(max);
			}
			foreach (LayoutItem2 track in freeTracks)
			{
				GridSizer[] trackItems = track.eisp();
				if (trackItems.Length == 0)
				{
					continue;
				}
				// Spans are handled in increasing order from 2, so narrower items are sized before
				// wider ones are spread; SpanQuery excludes items that touch a flex track. An item
				// is handled once for each listed track it belongs to.
				int maxSpan = Enumerable.Max<GridSizer>(trackItems, range.IndexSelector ?? (range.IndexSelector = range.GetRowIndexOf));
				ContentArranger.SpanQuery query = new ContentArranger.SpanQuery();
				query.Context = range;
				query.Index = 2;
				while (query.Index <= maxSpan)
				{
					List<GridSizer> spanned = Enumerable.ToList<GridSizer>(Enumerable.Where<GridSizer>(trackItems, new Func<GridSizer, bool>(query.MatchesIndex)));
					if (Enumerable.Count<GridSizer>(spanned) != 0)
					{
						DistributeSpans(query.Context.Start, spanned, size, query.Context.Phase, false);
					}
					query.Index++;
				}
			}
			// Items touching any flex track share their leftover size there; Distinct limits each
			// item to one call.
			foreach (GridSizer sizer in Enumerable.ToList<GridSizer>(Enumerable.Distinct<GridSizer>(Enumerable.SelectMany<LayoutItem2, GridSizer>(Enumerable.Where<LayoutItem2>(tracks, SizingPredicates.HasEmptyFilter ?? (SizingPredicates.HasEmptyFilter = SizingPredicates.Instance.IsAutoSized)), SizingPredicates.CellItemsListSelector ?? (SizingPredicates.CellItemsListSelector = SizingPredicates.Instance.GetCellItemsList)))))
			{
				GrowFlexTracks(sizer, range.Start, range.Phase);
			}
			foreach (LayoutItem2 track in Enumerable.Where<LayoutItem2>(tracks, SizingPredicates.ShrinkFilter ?? (SizingPredicates.ShrinkFilter = SizingPredicates.Instance.HasShrink)))
			{
				track.eirs().auaf(track.eirs().auac());
			}
		}

		/// <summary>
		/// Offers each track an equal share of space on top of its eiru(), stores the capped amount
		/// with eirx, and returns what could not be placed. With growBase, the cap is auae(),
		/// further limited by auaa() for an efbm() atzu() with an efbp() auaa(). Otherwise the cap
		/// is that auaa(), or auae() when it is efbp() and eisa() is false, or efaq. Example: 30
		/// over two tracks with eiru() 0, one capped at 10, plans 10 and 15 and returns 5. An empty
		/// list returns all the space.
		/// </summary>
		private float DistributeEvenly(float space, List<LayoutItem2> tracks, bool growBase)
		{
			if (tracks.Count == 0)
			{
				return space;
			}
			float share = space / (float)tracks.Count;
			foreach (LayoutItem2 track in tracks)
			{
				LayoutLength limit = LayoutLength.efaq;
				bool hasFitLimit = track.eirs().atzu().efbm() && track.eirs().auaa().efbp();
				if (growBase)
				{
					limit = (hasFitLimit ? LayoutLength.efaz(track.eirs().auae(), track.eirs().auaa()) : track.eirs().auae());
				}
				else if (hasFitLimit)
				{
					limit = track.eirs().auaa();
				}
				else
				{
					LayoutLength growth = track.eirs().auae();
					if (growth.efbp() && !track.eisa())
					{
						limit = track.eirs().auae();
					}
				}
				LayoutLength planned = track.eiru() + (LayoutLength)share;
				if (planned > limit)
				{
					planned = limit;
				}
				track.eirx(planned);
			}
			LayoutLength total = (LayoutLength)0;
			foreach (LayoutItem2 track in tracks)
			{
				total += track.eirw();
			}
			return Math.Max(0f, space - (float)total);
		}

		/// <summary>
		/// Spreads one item's size over the tracks it crosses. Targets are the flex tracks (auag())
		/// when useAutoCells is set, and otherwise the tracks matching filter. For each target, the
		/// planned amounts are reset and the target size is taken from source. The gap between that
		/// size and the tracks' summed measure is offered to the targets, then to the other tracks
		/// when useAutoCells is false, then to the targets again, and the largest plan seen is kept
		/// through eirv. Afterwards, extraSpace raises lower values by that amount, and otherwise
		/// upper values are raised.
		/// </summary>
		private void DistributeSpace(List<LayoutItem2> tracks, GridSizer sizer, BoundsKind kind, SizeSource source, Func<LayoutItem2, bool> filter, bool extraSpace, bool useAutoCells, bool markInfinite)
		{
			ContentArranger.DistributionState state = new ContentArranger.DistributionState();
			state.Predicate = filter;
			state.IsExtraSpace = extraSpace;
			if (Enumerable.Count<LayoutItem2>(tracks) == 0)
			{
				return;
			}
			state.Targets = null;
			if (useAutoCells)
			{
				Func<LayoutItem2, bool> autoFilter = SizingPredicates.IsNotHiddenFilter;
				if (autoFilter == null)
				{
					autoFilter = (SizingPredicates.IsNotHiddenFilter = SizingPredicates.Instance.IsAutoCellItem);
				}
				state.Targets = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, autoFilter));
			}
			else
			{
				state.Targets = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, new Func<LayoutItem2, bool>(state.MatchesPredicate)));
			}
			foreach (LayoutItem2 track in state.Targets)
			{
				track.eirv((LayoutLength)0);
			}
			foreach (LayoutItem2 current in state.Targets)
			{
				foreach (LayoutItem2 track in state.Targets)
				{
					track.eirx((LayoutLength)0);
				}
				LayoutLength target = LayoutLength.efao;
				switch (source)
				{
				case SizeSource.BaseSize:
					target = GridSizer.ComputeBaseSize(_context, sizer, kind, _style, _availableSize);
					break;
				case SizeSource.BaseOffset:
					target = sizer.GetBaseOffset();
					break;
				case SizeSource.TrailingOffset:
					target = sizer.GetTrailingOffset();
					break;
				case SizeSource.Extent:
					target = GridSizer.ComputeExtent(_context, sizer, kind, _style, _availableSize, current.eirq());
					break;
				case SizeSource.EndOffset:
					target = GridSizer.ComputeEndOffset(_context, sizer, kind, _style, _availableSize);
					break;
				}
				// The measure is auac() when growing lower values, and otherwise auae(), or auac()
				// when auae() reports efbi().
				float used = Enumerable.Sum<LayoutItem2>(tracks, state.MeasureFunc ?? (state.MeasureFunc = state.GetCellMeasure));
				float free = Math.Max(0f, (float)target - used);
				// When the tracks already cover the target, the method returns at once, before the
				// commit loop below.
				if (free <= 0f)
				{
					return;
				}
				float left = DistributeEvenly(free, state.Targets, state.IsExtraSpace);
				if (!useAutoCells && left > 0f)
				{
					List<LayoutItem2> others = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, state.UnlockedFilter ?? (state.UnlockedFilter = state.IsNotInCells)));
					if (others.Count > 0)
					{
						left = DistributeEvenly(left, others, state.IsExtraSpace);
					}
				}
				if (left > 0f)
				{
					DistributeEvenly(left, state.Targets, state.IsExtraSpace);
				}
				foreach (LayoutItem2 track in Enumerable.Where<LayoutItem2>(state.Targets, SizingPredicates.OverGrowthFilter ?? (SizingPredicates.OverGrowthFilter = SizingPredicates.Instance.IsOverGrowth)))
				{
					track.eirv(track.eirw());
				}
			}
			foreach (LayoutItem2 track in state.Targets)
			{
				if (state.IsExtraSpace)
				{
					brw sizing = track.eirs();
					sizing.auad(sizing.auac() + track.eiru());
				}
				else if (track.eirs().auae().efbi())
				{
					track.eirs().auaf(track.eirs().auac() + track.eiru());
					track.eisb(markInfinite);
				}
				else
				{
					brw sizing = track.eirs();
					sizing.auaf(sizing.auae() + track.eiru());
				}
			}
		}

		/// <summary>
		/// Grows tracks into the free space left along the axis, except that an efbk() style width
		/// turns the free space into efao. If the summed auac() then exceeds GetAscent() for Width
		/// or GetBaseline() for Height, GrowTracks runs once more with that limit as the space.
		/// </summary>
		private void MaximizeTracks(etf tracks, BoundsKind kind)
		{
			LayoutLength free = GetFreeSpace(tracks, kind);
			if (_style.GetAlignment().giek().efbk())
			{
				free = LayoutLength.efao;
			}
			GrowTracks(tracks, free);
			float sum = Enumerable.Sum<LayoutItem2>(tracks, SizingPredicates.CellSizeSum ?? (SizingPredicates.CellSizeSum = SizingPredicates.Instance.GetCellSizeValue));
			if (kind == BoundsKind.Width && (LayoutLength)sum > _style.GetAscent())
			{
				GrowTracks(tracks, _style.GetAscent());
				return;
			}
			if (kind == BoundsKind.Height && (LayoutLength)sum > _style.GetBaseline())
			{
				GrowTracks(tracks, _style.GetBaseline());
			}
		}

		/// <summary>
		/// Shares space equally, in rounds, among tracks that don't report eirq() 2 and whose
		/// eiry() is false. A track reaching its limit (auae() when efbp(), otherwise efas) is set
		/// to the limit and marked with eirz(true), and only the part it used is taken from space.
		/// A round in which no track reaches its limit ends the loop. Example: 90 over three tracks
		/// at 0 with limits 20, 100 and 100: the first round gives 20, 30 and 30 and leaves 10; the
		/// second gives 5 to each of the other two, ending at 35.
		/// </summary>
		private void GrowTracks(etf tracks, LayoutLength space)
		{
			if (space <= (LayoutLength)0)
			{
				return;
			}
			Func<LayoutItem2, bool> candidateFilter = SizingPredicates.IsNotBlockedFilter;
			if (candidateFilter == null)
			{
				candidateFilter = (SizingPredicates.IsNotBlockedFilter = SizingPredicates.Instance.IsNotBlocked);
			}
			List<LayoutItem2> candidates = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, candidateFilter));
			while (space > (LayoutLength)0 && Enumerable.Any<LayoutItem2>(candidates, SizingPredicates.AnyNotFrozenFilter ?? (SizingPredicates.AnyNotFrozenFilter = SizingPredicates.Instance.IsBlockedRow)))
			{
				Func<LayoutItem2, bool> openFilter = SizingPredicates.NotFrozenFilter;
				if (openFilter == null)
				{
					openFilter = (SizingPredicates.NotFrozenFilter = SizingPredicates.Instance.IsNotBlockedBy);
				}
				List<LayoutItem2> open = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(candidates, openFilter));
				int count = open.Count;
				if (count == 0)
				{
					break;
				}
				LayoutLength share = space / (LayoutLength)count;
				bool frozen = false;
				foreach (LayoutItem2 track in open)
				{
					LayoutLength limit = track.eirs().auae().efbp() ? track.eirs().auae() : LayoutLength.efas;
					LayoutLength grown = track.eirs().auac() + share;
					if (grown >= limit)
					{
						space -= limit - track.eirs().auac();
						track.eirs().auad(limit);
						track.eirz(true);
						frozen = true;
					}
					else
					{
						track.eirs().auad(grown);
						space -= share;
					}
				}
				if (!frozen)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Finds the size of one flex unit and grows each flex track (auag()) to that unit times
		/// its factor when larger than its current size. With an efbp() target, the unit comes from
		/// FindFlexFraction over all tracks, or is 0 when the non-flex tracks already fill the
		/// target. Otherwise the unit is the largest of each flex track's size per factor and of
		/// the units each item's trailing offset (less the gaps between its tracks) needs. If the
		/// grid grown that way exceeds the available width, or the clamped height, the loop retries
		/// with that limit as the target.
		/// </summary>
		private void ExpandFlexTracks(etf tracks, LayoutLength size, BoundsKind kind)
		{
			LayoutLength fraction = (LayoutLength)0;
			Func<LayoutItem2, bool> flexFilter = SizingPredicates.IsNotAutoFilter;
			if (flexFilter == null)
			{
				flexFilter = (SizingPredicates.IsNotAutoFilter = SizingPredicates.Instance.IsAutoSizeCell);
			}
			List<LayoutItem2> flexTracks = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(tracks, flexFilter));
			if (!CollectionHelpers.eifb<LayoutItem2>(flexTracks))
			{
				return;
			}
			LayoutLength available = ComputeAvailableSize(_style, kind, _parent, _context, _availableSize);
			// Columns (direction 1) use Descent() as the gap and rows use
			// __ndaac9b384d40538177e7ee03(); the gaps between an item's n tracks total (n − 1) ×
			// gap.
			float gap = (tracks.bpjj() == 1) ? _engine._style.Descent() : _engine._style.__ndaac9b384d40538177e7ee03();
			LayoutLength used = (LayoutLength)0;
			Func<LayoutItem2, bool> fixedFilter = SizingPredicates.IsNotLockedFilter;
			if (fixedFilter == null)
			{
				fixedFilter = (SizingPredicates.IsNotLockedFilter = (LayoutItem2 ch) => !ch.eirs().auag());
			}
			foreach (LayoutItem2 track in Enumerable.Where<LayoutItem2>(tracks, fixedFilter))
			{
				used += track.eirs().auac();
			}
			LayoutLength target = size;
			bool retry;
			do
			{
				retry = false;
				LayoutLength free = target.efbp() ? (target - used) : LayoutLength.efap;
				if (free.efbp())
				{
					if (free <= (LayoutLength)0)
					{
						fraction = (LayoutLength)0;
					}
					else
					{
						fraction = FindFlexFraction(tracks, tracks.bpjj(), target);
					}
				}
				else
				{
					fraction = (LayoutLength)0;
					foreach (LayoutItem2 track in flexTracks)
					{
						LayoutLength factor = track.eirs().auah();
						// Factors above 1 divide the size, so a track of 120 with factor 3 asks
						// for a unit of 40; factors up to 1 use the size itself.
						LayoutLength perUnit = (factor > (LayoutLength)1) ? (track.eirs().auac() / factor) : track.eirs().auac();
						if (perUnit > fraction)
						{
							fraction = perUnit;
						}
					}
					foreach (GridSizer sizer in _engine.GetItems())
					{
						LayoutItem2[] cells = sizer.GetItemsFor(tracks.bpjj());
						target = sizer.GetTrailingOffset() - (LayoutLength)((float)(cells.Length - 1) * gap);
						LayoutLength itemFraction = FindFlexFraction(cells, tracks.bpjj(), target);
						fraction = LayoutLength.efay(fraction, itemFraction);
					}
					LayoutLength total = (LayoutLength)0;
					foreach (LayoutItem2 track in tracks)
					{
						if (track.eirs().auag())
						{
							LayoutLength flexSize = fraction * track.eirs().auah();
							total += ((flexSize > track.eirs().auac()) ? flexSize : track.eirs().auac());
						}
						else
						{
							total += track.eirs().auac();
						}
					}
					LayoutLength limit = (kind == BoundsKind.Width) ? available : ClampToBounds(_style, kind, total);
					if (total > limit)
					{
						target = limit;
						retry = true;
					}
				}
			}
			while (retry);
			foreach (LayoutItem2 track in flexTracks)
			{
				LayoutLength flexSize = fraction * track.eirs().auah();
				if (flexSize > track.eirs().auac())
				{
					track.eirs().auad(flexSize);
				}
			}
		}

		/// <summary>
		/// With a Stretch or Normal content alignment (giol() for Height, gior() for Width), shares
		/// the space left after the tracks' auac() sizes equally among tracks whose atzy() is
		/// efbb() or efbl(). An efbl() or efbb() size is first replaced by the content size (gzry
		/// for Width, ComputeTrackExtent for Height); for an efbb() size, when the style is not
		/// IsVisibleOnPrint() and both sizes are efbp(), that content size is combined with the
		/// parent's size through efay. Example: size 500, used 380 and two stretchable tracks, each
		/// growing by 60.
		/// </summary>
		private void StretchTracks(etf tracks, LayoutLength size, BoundsKind kind)
		{
			AlignmentMode mode = (kind == BoundsKind.Height) ? _style.GetAlignment().giol() : _style.GetAlignment().gior();
			if (mode != AlignmentMode.Stretch && mode != AlignmentMode.Normal)
			{
				return;
			}
			Func<LayoutItem2, bool> stretchFilter = SizingPredicates.HasSpaceFilter;
			if (stretchFilter == null)
			{
				stretchFilter = (SizingPredicates.HasSpaceFilter = SizingPredicates.Instance.HasEndGrowth);
			}
			IEnumerable<LayoutItem2> stretchable = Enumerable.Where<LayoutItem2>(tracks, stretchFilter);
			if (!Enumerable.Any<LayoutItem2>(stretchable))
			{
				return;
			}
			LayoutLength used = (LayoutLength)0;
			foreach (LayoutItem2 track in tracks)
			{
				used += track.eirs().auac();
			}
			LayoutLength parentSize = (kind == BoundsKind.Width) ? _parent.GetScale() : _parent.GetRuler();
			if (size.efbl() || size.efbb())
			{
				LayoutLength content = LayoutLength.efao;
				if (kind == BoundsKind.Width)
				{
					content = (LayoutLength)LayoutHelpers.gzry(_context, (ILayer)_style, false);
				}
				else
				{
					content = ComputeTrackExtent(_style, Enumerable.ToArray<LayoutItem2>(tracks), true);
				}
				if (!_style.IsVisibleOnPrint() && size.efbb() && content.efbp() && parentSize.efbp())
				{
					size = LayoutLength.efay(content, parentSize);
				}
				else
				{
					size = content;
				}
			}
			if (!size.efbp())
			{
				return;
			}
			LayoutLength free = size - used;
			if (free <= (LayoutLength)0)
			{
				return;
			}
			if (Enumerable.Any<LayoutItem2>(stretchable) && (mode == AlignmentMode.Stretch || mode == AlignmentMode.Normal))
			{
				if (!free.efbp())
				{
					if (kind == BoundsKind.Width && _style.__n0600f826d19aece11d58b691().efbp())
					{
						free = _style.__n0600f826d19aece11d58b691();
					}
					else if (kind == BoundsKind.Height && _style.__ncb6339123d5c366436beacc6().efbp())
					{
						free = _style.__ncb6339123d5c366436beacc6();
					}
				}
				LayoutLength share = free / (LayoutLength)Enumerable.Count<LayoutItem2>(stretchable);
				foreach (LayoutItem2 track in stretchable)
				{
					brw sizing = track.eirs();
					sizing.auad(sizing.auac() + share);
				}
			}
		}

		/// <summary>
		/// Positions the track list lying along Width (columns when the main axis is Width, rows
		/// otherwise) from the style's gior() alignment. Positions start at the style's
		/// __n9d2baba6c6b41bf2f993d453() or, when reversed, at that plus the style's scale, and run
		/// backwards. End-like modes use the whole free space as the offset, except when reversed,
		/// where 0 already puts the tracks at the far end. Example: start 0, width 300, columns 100
		/// and 120, Center with 80 free: offset 40 gives 40 and 140, and reversed gives 160 and 40.
		/// </summary>
		private void PositionColumns()
		{
			etf columns = (_engine.GetMainAxis().cuei() == BoundsKind.Width) ? _engine.GetColumns() : _engine.GetRows();
			float freeSpace = (float)GetFreeSpace(columns, BoundsKind.Width);
			LayoutLength width = _style.GetScale();
			LayoutLength position = _style.__n9d2baba6c6b41bf2f993d453();
			bool reversed = _style.GetAlignment().gigv() == jhp.Reverse || _style.GetAlignment().gihd() == lsg.VerticalRl;
			if (reversed)
			{
				position += width;
			}
			AlignmentMode mode = _style.GetAlignment().gior();
			int count = Enumerable.ToList<LayoutItem2>(Enumerable.Where<LayoutItem2>(columns, (LayoutItem2 a) => a.eirq() != 2)).Count;
			float step = 0f;
			float offset = 0f;
			mode = ymi.gits(mode, (LayoutLength)freeSpace);
			switch (mode)
			{
			case AlignmentMode.End:
			case AlignmentMode.Right:
			case AlignmentMode.FlexEnd:
				offset = reversed ? 0f : freeSpace;
				break;
			case AlignmentMode.Center:
			case AlignmentMode.SafeCenter:
				offset = freeSpace / 2f;
				break;
			case AlignmentMode.SpaceAround:
				step = freeSpace / (float)count;
				offset = step / 2f;
				break;
			case AlignmentMode.SpaceEvenly:
				step = freeSpace / (float)(count + 1);
				offset = step;
				break;
			case AlignmentMode.SpaceBetween:
				step = freeSpace / (float)(count - 1);
				break;
			}
			// start only serves the SafeCenter check, which falls back to FlexStart with no offset
			// when the first track would begin before 0.
			LayoutLength start = reversed ? (position - (LayoutLength)offset) : (position + (LayoutLength)offset);
			if (mode == AlignmentMode.SafeCenter && start < (LayoutLength)0)
			{
				mode = AlignmentMode.FlexStart;
				offset = 0f;
			}
			for (int i = 0; i < columns.bpjl(); i++)
			{
				LayoutItem2 column = columns[i];
				column.eisf(_style.GetFooterBox());
				column.eisn(offset);
				// In reversed order, the position moves back by the track's atzu() before the
				// track is placed, so each track ends where the previous one began.
				if (reversed)
				{
					position -= column.eirs().atzu();
				}
				if (reversed)
				{
					column.eisd(position - (LayoutLength)offset);
				}
				else
				{
					column.eisd(position + (LayoutLength)offset);
				}
				if (column.eirq() != 2 && ((mode != AlignmentMode.SpaceBetween) || (mode == AlignmentMode.SpaceBetween && count > 1)))
				{
					offset += step;
				}
				if (!reversed)
				{
					position += column.eirs().atzu();
				}
			}
		}

		/// <summary>
		/// Returns the size of one flex unit for the given space. Non-flex tracks add their auac()
		/// to the fixed size and flex tracks add their auah() factors; a factor sum below 1 counts
		/// as 1, so small factors leave part of the space unused. A flex track whose share (unit ×
		/// factor) would be below its auac() is treated as fixed at that size in a new list, and
		/// the unit is recomputed with the same space. Example: 400 free over two factor-1 tracks
		/// gives 200; a track with auac() 250 then counts as fixed, and the other gets 150.
		/// </summary>
		private LayoutLength FindFlexFraction(IEnumerable<LayoutItem2> tracks, ushort direction, LayoutLength space)
		{
			LayoutLength fixedSize = LayoutLength.efao;
			LayoutLength factorSum = LayoutLength.efao;
			foreach (LayoutItem2 track in tracks)
			{
				if (!track.eirs().auag())
				{
					fixedSize += (LayoutLength)(float)track.eirs().auac();
				}
				else
				{
					factorSum += (LayoutLength)(float)track.eirs().auah();
				}
			}
			if (factorSum < (LayoutLength)1)
			{
				factorSum = (LayoutLength)1;
			}
			LayoutLength free = space - fixedSize;
			if (free <= (LayoutLength)0)
			{
				return (LayoutLength)0;
			}
			LayoutLength fraction = free / factorSum;
			bool changed = false;
			List<LayoutItem2> next = new List<LayoutItem2>();
			next.AddRange(Enumerable.Where<LayoutItem2>(tracks, (LayoutItem2 p) => !p.eirs().auag()));
			foreach (LayoutItem2 track in Enumerable.Where<LayoutItem2>(tracks, (LayoutItem2 p) => p.eirs().auag()))
			{
				if (fraction * track.eirs().auah() < track.eirs().auac())
				{
					changed = true;
					// The replacement is a new LayoutItem2, so this search leaves the tracks
					// passed in unchanged.
					LayoutItem2 fixedTrack = new LayoutItem2(track.eirs().auac(), direction, false, new GridSizer[0]);
					fixedTrack.eirs().auad(track.eirs().auac());
					next.Add(fixedTrack);
				}
				else
				{
					next.Add(track);
				}
			}
			if (changed)
			{
				fraction = FindFlexFraction(next, direction, space);
			}
			return fraction;
		}

		/// <summary>
		/// Direction 0 (rows) when the cross axis is Height, direction 1 otherwise.
		/// </summary>
		private IEnumerable<LayoutItem2> GetCrossItems(GridSizer sizer)
		{
			return sizer.GetItemsFor((ushort)((_engine.GetCrossAxis().cuei() == BoundsKind.Height) ? 0 : 1));
		}

		[Serializable]
		internal sealed class SizingPredicates
		{
			public static readonly ContentArranger.SizingPredicates Instance = new ContentArranger.SizingPredicates();

			public static Func<LayoutItem2, bool> IsMovableFilter;

			public static Func<LayoutItem2, bool> PositiveBaseFilter;

			public static Func<LayoutItem2, float> BaseSizeFunc;

			public static Func<LayoutItem2, bool> AutoMinFilter;

			public static Func<LayoutItem2, bool> RowSpaceFilter;

			public static Func<LayoutItem2, bool> ContentMinFilter;

			public static Func<LayoutItem2, bool> EndOrFixedFilter;

			public static Func<LayoutItem2, bool> AbsoluteEndFilter;

			public static Func<LayoutItem2, bool> HasExtraSizeFilter;

			public static Func<LayoutItem2, bool> GrowthSizeFilter;

			public static Func<LayoutItem2, bool> HasAutoSizeFilter;

			public static Func<LayoutItem2, bool> FlexFilter;

			public static Func<LayoutItem2, float> CellSizeFunc;

			public static Func<LayoutItem2, float> CellSizeAltFunc;

			public static Func<LayoutItem2, IEnumerable<GridSizer>> CellItemsSelector;

			public static Func<LayoutItem2, bool> IsPlacedFilter;

			public static Func<GridSizer, LayoutLength> MaxOuterSelector;

			public static Func<GridSizer, LayoutLength> MaxEndSelector;

			public static Func<GridSizer, LayoutLength> MaxLeadSelector;

			public static Func<GridSizer, LayoutLength> MaxTrailSelector;

			public static Func<GridSizer, LayoutLength> MaxRowSelector;

			public static Func<GridSizer, LayoutLength> MaxFlexSelector;

			public static Func<LayoutItem2, bool> AllSettledFilter;

			public static Func<LayoutItem2, bool> HasEmptyFilter;

			public static Func<LayoutItem2, IEnumerable<GridSizer>> CellItemsListSelector;

			public static Func<LayoutItem2, bool> ShrinkFilter;

			public static Func<LayoutItem2, bool> IsNotHiddenFilter;

			public static Func<LayoutItem2, bool> OverGrowthFilter;

			public static Func<LayoutItem2, float> CellSizeSum;

			public static Func<LayoutItem2, bool> IsNotBlockedFilter;

			public static Func<LayoutItem2, bool> NotFrozenFilter;

			public static Func<LayoutItem2, bool> AnyNotFrozenFilter;

			public static Func<LayoutItem2, bool> IsNotAutoFilter;

			public static Func<LayoutItem2, bool> IsNotLockedFilter;

			public static Func<LayoutItem2, bool> HasSpaceFilter;

			public static Func<LayoutItem2, bool> SpareFilter;

			public static Func<LayoutItem2, bool> IsMaxTrack;

			internal bool IsNotHiddenCell(LayoutItem2 cell)
			{
				return cell.eirq() != 2;
			}

			internal bool HasPositiveBase(LayoutItem2 cell)
			{
				return cell.eirs().atzu().efbp();
			}

			internal bool HasEndSpace(LayoutItem2 cell)
			{
				return cell.eirs().atzw().efbq();
			}

			internal bool HasRowSpace(LayoutItem2 cell)
			{
				return cell.eirs().atzw().efbq();
			}

			internal bool IsStartOrFixed(LayoutItem2 cell)
			{
				return cell.eirs().atzw().efbk() || cell.eirs().atzw().efbl();
			}

			internal bool IsEndOrFixed(LayoutItem2 cell)
			{
				return cell.eirs().atzw().efbl() || cell.eirs().atzw().efbb();
			}

			internal bool IsAbsoluteEnd(LayoutItem2 cell)
			{
				return cell.eirs().atzw().efbl();
			}

			internal bool IsBelowTarget(LayoutItem2 cell)
			{
				return cell.eirs().auae() < cell.eirs().auac();
			}

			internal bool HasGrowthSize(LayoutItem2 cell)
			{
				return cell.eirs().atzy().efbq();
			}

			internal bool IsAbsoluteStart(LayoutItem2 cell)
			{
				return cell.eirs().atzy().efbl();
			}

			internal bool IsAutoPlaced(LayoutItem2 cell)
			{
				return cell.eirs().auag();
			}

			internal IEnumerable<GridSizer> GetCellItemsSeq(LayoutItem2 cell)
			{
				return cell.eisp();
			}

			internal bool IsFreeAndPositive(LayoutItem2 cell)
			{
				return cell.eirs().atzu().efbq() && !cell.eirs().auag();
			}

			internal LayoutLength GetMaxOuterSize(GridSizer sizer)
			{
				return sizer.GetBaseOffset();
			}

			internal LayoutLength GetMaxInnerSize(GridSizer sizer)
			{
				return sizer.GetTrailingOffset();
			}

			internal LayoutLength GetMaxLeadSize(GridSizer sizer)
			{
				return sizer.GetBaseOffset();
			}

			internal LayoutLength GetMaxTrailSize(GridSizer sizer)
			{
				return sizer.GetTrailingOffset();
			}

			internal LayoutLength GetMaxRowSize(GridSizer sizer)
			{
				return sizer.GetBaseOffset();
			}

			internal LayoutLength GetMaxColumnSize(GridSizer sizer)
			{
				return sizer.GetTrailingOffset();
			}

			internal bool IsAutoSized(LayoutItem2 cell)
			{
				return cell.eirs().auag();
			}

			internal IEnumerable<GridSizer> GetCellItemsList(LayoutItem2 cell)
			{
				return cell.eisp();
			}

			internal bool HasShrink(LayoutItem2 cell)
			{
				return cell.eirs().auae().efbi();
			}

			internal bool IsAutoCellItem(LayoutItem2 cell)
			{
				return cell.eirs().auag();
			}

			internal bool IsOverGrowth(LayoutItem2 cell)
			{
				return cell.eirw() > cell.eiru();
			}

			internal float GetCellSizeValue(LayoutItem2 cell)
			{
				return (float)cell.eirs().auac();
			}

			internal bool IsNotBlocked(LayoutItem2 cell)
			{
				return cell.eirq() != 2;
			}

			internal bool IsNotBlockedBy(LayoutItem2 cell)
			{
				return !cell.eiry();
			}

			internal bool IsBlockedRow(LayoutItem2 cell)
			{
				return !cell.eiry();
			}

			internal bool IsAutoSizeCell(LayoutItem2 cell)
			{
				return cell.eirs().auag();
			}

			internal bool HasEndGrowth(LayoutItem2 cell)
			{
				return cell.eirs().atzy().efbb() || cell.eirs().atzy().efbl();
			}
		}

		/// <summary>
		/// Matches items whose span in the RangeSizer's direction equals Index and none of whose
		/// tracks in that direction report auag(); items touching flex tracks are left for
		/// GrowFlexTracks.
		/// </summary>
		internal sealed class SpanQuery
		{
			public int Index;

			public ContentArranger.RangeSizer Context;

			internal bool MatchesIndex(GridSizer sizer)
			{
				if (((Context.Start == 0) ? sizer.GetPrimaryMetrics().eeus() : sizer.GetSecondaryMetrics().eeus()) == Index)
				{
					Func<LayoutItem2, bool> settled = SizingPredicates.AllSettledFilter;
					if (settled == null)
					{
						settled = (SizingPredicates.AllSettledFilter = (LayoutItem2 b) => !b.eirs().auag());
					}
					return Enumerable.All<LayoutItem2>(sizer.GetItemsFor(Context.Start), settled);
				}
				return false;
			}
		}

		/// <summary>
		/// Per-call state for DistributeSpace: the filter, whether lower values (IsExtraSpace) or
		/// upper values are grown, the chosen target tracks, and cached delegates bound to this
		/// instance.
		/// </summary>
		internal sealed class DistributionState
		{
			public Func<LayoutItem2, bool> Predicate;

			public bool IsExtraSpace;

			public List<LayoutItem2> Targets;

			public Func<LayoutItem2, float> MeasureFunc;

			public Func<LayoutItem2, bool> UnlockedFilter;

			internal bool MatchesPredicate(LayoutItem2 cell)
			{
				return Predicate(cell);
			}

			/// <summary>
			/// Lower-value passes measure auac(); upper-value passes measure auae(), or auac() when
			/// auae() reports efbi().
			/// </summary>
			internal float GetCellMeasure(LayoutItem2 cell)
			{
				return (float)(IsExtraSpace ? cell.eirs().auac() : (cell.eirs().auae().efbi() ? cell.eirs().auac() : cell.eirs().auae()));
			}

			internal bool IsNotInCells(LayoutItem2 cell)
			{
				return !Targets.Contains(cell);
			}
		}

		/// <summary>
		/// Carries the direction (Start: 0 for rows, otherwise columns) and the axis kind used
		/// while sizing one track list, with delegates bound to this instance. Start == 0 selects
		/// an item's primary metrics, and any other value its secondary metrics.
		/// </summary>
		internal sealed class RangeSizer
		{
			public ushort Start;

			public ContentArranger Owner;

			public BoundsKind Phase;

			public Func<GridSizer, bool> SpanFilter;

			public Func<GridSizer, LayoutLength> WidthSelector;

			public Func<GridSizer, LayoutLength> HeightSelector;

			public Func<GridSizer, int> IndexSelector;

			/// <summary>
			/// True only for items whose span in this direction is exactly 1.
			/// </summary>
			internal bool IsSpanned(GridSizer sizer)
			{
				return ((Start == 0) ? sizer.GetPrimaryMetrics().eeus() : sizer.GetSecondaryMetrics().eeus()) == 1;
			}

			internal LayoutLength GetHeightOf(GridSizer sizer)
			{
				return GridSizer.ComputeExtent(Owner._context, sizer, Phase, Owner._style, Owner._availableSize, Start);
			}

			internal LayoutLength GetWidthOf(GridSizer sizer)
			{
				return GridSizer.ComputeBaseSize(Owner._context, sizer, Phase, Owner._style, Owner._availableSize);
			}

			internal int GetRowIndexOf(GridSizer sizer)
			{
				return (Start == 0) ? sizer.GetPrimaryMetrics().eeus() : sizer.GetSecondaryMetrics().eeus();
			}
		}

		/// <summary>
		/// Compares an area's row lines (fpar, fpat) and column lines (fpav, fpax), as
		/// ResolveTemplateAreas fills them, with the item's primary and secondary eeuo() and eeuq()
		/// values; all four must be equal.
		/// </summary>
		internal sealed class TrackMatcher
		{
			public GridSizer Item;

			internal bool MatchesArea(vcr area)
			{
				return area.fpar() == Item.GetPrimaryMetrics().eeuo() && area.fpav() == Item.GetSecondaryMetrics().eeuo() && area.fpat() == Item.GetPrimaryMetrics().eeuq() && area.fpax() == Item.GetSecondaryMetrics().eeuq();
			}
		}
	}

	/// <summary>
	/// Builds the row and column track lists and their lines from the style's templates and named
	/// areas, and adds tracks on demand during placement.
	/// </summary>
	private sealed class TrackBuilder
	{
		private LayoutEngine _engine;

		public TrackBuilder(LayoutEngine engine)
		{
			_engine = engine;
		}

		/// <summary>
		/// Collects the items and starts with empty row, column and line lists. When the parent
		/// scale isn't efbb() and the style scale reports efbq(), LayoutPass.dize resolves the
		/// style against the parent; the style's scale and ruler are then clamped. Template rows
		/// and columns are built next, and named areas may add more tracks. A direction left empty
		/// gets one track, so the grid has at least one row and one column.
		/// </summary>
		public void Build(ynm.ynp items)
		{
			_engine.CollectItems(items);
			_engine.SetColumns(new etf(1));
			_engine.SetRows(new etf(0));
			_engine.SetRowLines(new abgq());
			_engine.SetColumnLines(new abgq());
			_engine.SetRows(new etf(0));
			_engine.SetColumns(new etf(1));
			if (!_engine._parent.GetScale().efbb() && _engine._style.GetScale().efbq())
			{
				LayoutPass.dize(_engine._context, _engine._style, _engine._parent);
			}
			_engine._style.SetScale(LayoutEngine.ContentArranger.ClampToBounds(_engine._style, BoundsKind.Width, _engine._style.GetScale()));
			_engine._style.SetRuler(LayoutEngine.ContentArranger.ClampToBounds(_engine._style, BoundsKind.Height, _engine._style.GetRuler()));
			BuildRowTracks();
			BuildColumnTracks();
			ResolveTemplateAreas();
			if (_engine.GetRows().bpjl() == 0)
			{
				// A line is added first, so CreateTrack finds lines present and uses the last one
				// as the new track's start line.
				_engine.GetRowLines().gzkt(false, new string[0]);
				AddTrack(0);
			}
			if (_engine.GetColumns().bpjl() == 0)
			{
				_engine.GetColumnLines().gzkt(false, new string[0]);
				AddTrack(1);
			}
		}

		public LayoutItem2 AddTrack(ushort direction)
		{
			return CreateTrack(direction, false);
		}

		/// <summary>
		/// Adds tracks until bpjr(index) finds one: a non-negative index appends tracks at the end,
		/// and a negative index prepends them. Returns the last track created, or null when the
		/// index already had a track.
		/// </summary>
		public LayoutItem2 AddTrackAt(ushort direction, int index)
		{
			LayoutItem2 result = null;
			etf tracks = (direction == 1) ? _engine.GetColumns() : _engine.GetRows();
			if (index >= 0)
			{
				while (tracks.bpjr(index) == null)
				{
					result = _engine.GetTrackBuilder().AddTrack(direction);
				}
			}
			else
			{
				while (tracks.bpjr(index) == null)
				{
					result = _engine.GetTrackBuilder().RemoveTrack(direction);
				}
			}
			return result;
		}

		public LayoutItem2 RemoveTrack(ushort direction)
		{
			return CreateTrack(direction, true);
		}

		/// <summary>
		/// Returns the largest absolute line number among visible layers' end lines, using the
		/// start line when the end line isn't efbp(), and never less than 1; an end line of -3
		/// gives 3.
		/// </summary>
		internal static int GetMaxSpan(IEnumerable<ILayer> layers, BoundsKind kind)
		{
			int span = 1;
			Func<ILayer, bool> visible = LayoutEngine.TrackBuilder.SelectorCache.IsVisibleFilter;
			if (visible == null)
			{
				visible = (LayoutEngine.TrackBuilder.SelectorCache.IsVisibleFilter = (ILayer l) => !l.IsHidden());
			}
			foreach (ILayer layer in Enumerable.Where<ILayer>(layers, visible))
			{
				lbs startLine = (kind == BoundsKind.Width) ? layer.GetAlignment().giob() : layer.GetAlignment().ginx();
				lbs endLine = (kind == BoundsKind.Width) ? layer.GetAlignment().giod() : layer.GetAlignment().ginz();
				if (endLine.davf().efbp())
				{
					span = Math.Max(span, Math.Abs((int)endLine.davf()));
				}
				else if (startLine.davf().efbp())
				{
					span = Math.Max(span, Math.Abs((int)startLine.davf()));
				}
			}
			return Math.Max(1, span);
		}

		/// <summary>
		/// Inserts gap tracks between neighbouring tracks. When the style's row gap
		/// __ndaac9b384d40538177e7ee03() is positive and no row reports eirq() 2, the rows are
		/// rebuilt with a wgp track of the gap size between each pair, so 3 rows become 5 tracks.
		/// Columns are handled the same way with Descent(). The new list replaces the old one, and
		/// a list that already holds an eirq() 2 track is not rebuilt.
		/// </summary>
		internal void PrepareFlexTracks()
		{
			if (_engine._style.__ndaac9b384d40538177e7ee03() > 0f)
			{
				Func<LayoutItem2, bool> gapFilter = LayoutEngine.TrackBuilder.SelectorCache.IsGapFilter;
				if (gapFilter == null)
				{
					gapFilter = (LayoutEngine.TrackBuilder.SelectorCache.IsGapFilter = LayoutEngine.TrackBuilder.SelectorCache.Instance.IsGapTrack);
				}
				if (!Enumerable.Any<LayoutItem2>(_engine.GetRows(), gapFilter))
				{
					Func<LayoutItem2, bool> fixedFilter = LayoutEngine.TrackBuilder.SelectorCache.IsFixedCell;
					if (fixedFilter == null)
					{
						fixedFilter = (LayoutEngine.TrackBuilder.SelectorCache.IsFixedCell = (LayoutItem2 a) => a.eirq() == 2);
					}
					if (!Enumerable.Any<LayoutItem2>(_engine.GetRows(), fixedFilter))
					{
						etf spacedRows = new etf(0);
						for (int i = 0; i < _engine.GetRows().bpjl(); i++)
						{
							spacedRows.bpjp(_engine.GetRows()[i]);
							if (i < _engine.GetRows().bpjl() - 1)
							{
								spacedRows.bpjp(new wgp(new brw((LayoutLength)_engine._style.__ndaac9b384d40538177e7ee03())));
							}
						}
						_engine.SetRows(spacedRows);
					}
				}
			}
			if (_engine._style.Descent() > 0f && !Enumerable.Any<LayoutItem2>(_engine.GetColumns(), (LayoutItem2 a) => a.eirq() == 2) && !Enumerable.Any<LayoutItem2>(_engine.GetColumns(), LayoutEngine.TrackBuilder.SelectorCache.IsColumnGapFilter ?? (LayoutEngine.TrackBuilder.SelectorCache.IsColumnGapFilter = LayoutEngine.TrackBuilder.SelectorCache.Instance.IsColumnGapTrack)))
			{
				etf spacedColumns = new etf(1);
				for (int j = 0; j < _engine.GetColumns().bpjl(); j++)
				{
					spacedColumns.bpjp(_engine.GetColumns()[j]);
					if (j < _engine.GetColumns().bpjl() - 1)
					{
						spacedColumns.bpjp(new wgp(new brw((LayoutLength)_engine._style.Descent())));
					}
				}
				_engine.SetColumns(spacedColumns);
			}
		}

		/// <summary>
		/// Creates an implicit track at the end or, with prepend, at the start of a direction's
		/// list. Its lines come from the matching line list, with lines added as needed, and its
		/// size comes from the style's track templates. The size starts as efap; when that reports
		/// efbb() and templates exist, the template is chosen by the track's eiro() index, wrapping
		/// round the template list.
		/// </summary>
		private LayoutItem2 CreateTrack(ushort direction, bool prepend)
		{
			bool baseTrack = true;
			brw size = new brw(LayoutLength.efap);
			etf tracks = null;
			brw[] templates = null;
			abgq lines = null;
			if (direction == 1)
			{
				tracks = _engine.GetColumns();
				templates = _engine._style.GetAlignment().gint();
				lines = _engine.GetColumnLines();
			}
			else
			{
				tracks = _engine.GetRows();
				templates = _engine._style.GetAlignment().ginr();
				lines = _engine.GetRowLines();
			}
			// Measured before this call adds any line.
			int lineCount = lines.gzkx() - 1;
			ptz startLine = null;
			ptz endLine = null;
			if (prepend)
			{
				if (lines.gzks() == 0)
				{
					startLine = lines.gzkt(baseTrack, new string[0]);
					endLine = lines.gzkt(baseTrack, new string[0]);
				}
				else
				{
					endLine = Enumerable.First<ptz>(lines);
					startLine = lines.gzku(new string[0]);
				}
			}
			else
			{
				startLine = ((lines.gzks() == 0) ? lines.gzkt(baseTrack, new string[0]) : Enumerable.Last<ptz>(lines));
				endLine = lines.gzkt(baseTrack, new string[0]);
			}
			LayoutItem2 track = new LayoutItem2(startLine, endLine, size, direction, baseTrack);
			if (prepend)
			{
				tracks.bpjo(track);
			}
			else
			{
				tracks.bpjp(track);
			}
			if (size.atzu().efbb() && templates != null)
			{
				int templateCount = Enumerable.Count<brw>(templates);
				brw template = null;
				// Positive indexes count from the first template, skipping lineCount first: with 3
				// templates and lineCount 2, eiro() 5 gives 4, then 2, so template 2. Negative
				// indexes count back from the end: eiro() -1 picks template 2, and -3 picks
				// template 0.
				if (track.eiro() >= 0)
				{
					int index = track.eiro() - 1;
					if (index >= lineCount)
					{
						index -= lineCount;
					}
					template = templates[index % templateCount];
				}
				else
				{
					int back = -track.eiro();
					int index = (templateCount - back % templateCount) % templateCount;
					template = templates[index];
				}
				size = template.__n19ef138a42549f681ae99727();
			}
			track.eirt(size);
			return track;
		}

		/// <summary>
		/// Appends one explicit track from a template box. It adds as many lines as the track count
		/// plus 2 exceeds gzks(), takes the last line as the end line and gzkv(end index - 1, line
		/// count) as the start line, and copies the template's ghex() and ghez() names onto them. A
		/// template without a size object gets its lines and names but no track.
		/// </summary>
		private void AddTemplateTrack(abgq lines, etf tracks, yhl template)
		{
			bool baseTrack = false;
			ushort direction = tracks.bpjj();
			for (int i = lines.gzks(); i < tracks.bpjl() + 2; i++)
			{
				lines.gzkt(baseTrack, new string[0]);
			}
			int lineCount = lines.gzkx();
			ptz endLine = Enumerable.Last<ptz>(lines);
			ptz startLine = lines.gzkv(endLine.elui() - 1, lineCount);
			if (template.ghex() != null)
			{
				startLine.eluo(template.ghex().ToArray());
			}
			if (template.ghez() != null)
			{
				endLine.eluo(template.ghez().ToArray());
			}
			if (template.__nc95a0607f2def7f6a5f029cf() != null)
			{
				LayoutItem2 track = new LayoutItem2(startLine, endLine, template.__nc95a0607f2def7f6a5f029cf(), direction, baseTrack);
				tracks.bpjp(track);
			}
		}

		/// <summary>
		/// Expands the row (direction 0) or column template list into individual boxes, unrolling
		/// repeat entries (xto). The space used for automatic repeat counts is the alignment size
		/// through gzsz when efbp(), else the upper limit, else a nonzero lower limit (then
		/// rounding up instead of down). Before use it is reduced by the summed efbp() sizes of the
		/// plain templates and clamped. A missing template list gives an empty result.
		/// </summary>
		internal static ybm CreateItemBoxes(ITextLayout2 layout, ushort direction, BoundsKind kind, bool useMinimum)
		{
			LayoutLength gap = (LayoutLength)((direction == 1) ? layout.Descent() : layout.__ndaac9b384d40538177e7ee03());
			ybm boxes = new ybm();
			ybm templates = (direction == 1) ? layout.GetAlignment().ginn() : layout.GetAlignment().ginl();
			if (templates == null)
			{
				return boxes;
			}
			LayoutLength size = (kind == BoundsKind.Width) ? layout.GetAlignment().giek() : layout.GetAlignment().giem();
			size = LayoutHelpers.gzsz(size, layout, kind);
			LayoutLength max = (kind == BoundsKind.Width) ? layout.GetAscent() : layout.GetBaseline();
			LayoutLength min = (kind == BoundsKind.Width) ? layout.__n0600f826d19aece11d58b691() : layout.__ncb6339123d5c366436beacc6();
			if (max.efbp() && min.efbp() && min > max)
			{
				max = min;
			}
			LayoutLength available = LayoutLength.efap;
			bool roundDown = true;
			if (size.efbp())
			{
				available = size;
			}
			else if (max.efbp())
			{
				available = max;
			}
			else if (min.efbp() && min != (LayoutLength)0)
			{
				available = min;
				roundDown = false;
			}
			if (available.efbp())
			{
				LayoutLength fixedSize = (LayoutLength)0;
				foreach (yhl template in templates)
				{
					if (!(template is xto))
					{
						LayoutLength templateSize = template.__nc95a0607f2def7f6a5f029cf().auai(useMinimum);
						if (templateSize.efbp())
						{
							fixedSize += templateSize;
						}
					}
				}
				available -= fixedSize;
				available = LayoutEngine.ContentArranger.ClampToBounds(layout, kind, available);
			}
			foreach (yhl template in templates)
			{
				xto repeat = template as xto;
				if (repeat == null)
				{
					boxes.Add(template.__n19ef138a42549f681ae99727());
					continue;
				}
				int repeatCount = 1;
				LayoutLength repeatValue = repeat.gdyo();
				if (repeatValue.efbp())
				{
					repeatValue = repeat.gdyo();
					repeatCount = repeatValue.efbs();
				}
				else
				{
					repeatValue = repeat.gdyo();
					// For efbh(8) or efbh(9) repeats with at least one sized entry, the count is
					// how many copies of the entries plus their gaps fit. With 500 available, one
					// entry of 100 and gap 10, (500 + 10) ÷ (100 + 10) is about 4.6, giving 4, or
					// 5 when rounding up, and never less than 1.
					if (repeatValue.efbh(8) || repeatValue.efbh(9))
					{
						IEnumerable<yhl> sized = Enumerable.Where<yhl>(repeat.gdyq(), LayoutEngine.TrackBuilder.SelectorCache.IsFlexibleItem ?? (LayoutEngine.TrackBuilder.SelectorCache.IsFlexibleItem = LayoutEngine.TrackBuilder.SelectorCache.Instance.HasSizedTrack));
						if (Enumerable.Any<yhl>(sized))
						{
							if (!available.efbp() || available <= (LayoutLength)0)
							{
								repeatCount = 1;
							}
							else
							{
								LayoutLength repeatSize = LayoutLength.efao;
								foreach (yhl entry in sized)
								{
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzu();
									if (repeatValue.efbp())
									{
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzu();
										continue;
									}
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzu();
									// Percentage-like entry sizes are resolved against the
									// available space and written back into the entry, so later
									// reads see the resolved value.
									if ((repeatValue.efbf() || repeatValue.efbd()) && available.efbp())
									{
										entry.__nc95a0607f2def7f6a5f029cf().atzv(LengthMath.amcu(entry.__nc95a0607f2def7f6a5f029cf().atzu(), available));
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzu();
										continue;
									}
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzw();
									if (repeatValue.efbp())
									{
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzw();
										continue;
									}
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzw();
									if ((repeatValue.efbf() || repeatValue.efbd()) && available.efbp())
									{
										entry.__nc95a0607f2def7f6a5f029cf().atzx(LengthMath.amcu(entry.__nc95a0607f2def7f6a5f029cf().atzw(), available));
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzw();
										continue;
									}
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzy();
									if (repeatValue.efbp())
									{
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzy();
										continue;
									}
									repeatValue = entry.__nc95a0607f2def7f6a5f029cf().atzy();
									if ((repeatValue.efbf() || repeatValue.efbd()) && available.efbp())
									{
										entry.__nc95a0607f2def7f6a5f029cf().atzz(LengthMath.amcu(entry.__nc95a0607f2def7f6a5f029cf().atzy(), available));
										repeatSize += entry.__nc95a0607f2def7f6a5f029cf().atzy();
									}
								}
								int count = 1;
								int entryCount = Enumerable.Count<yhl>(repeat.gdyq());
								float ratio = (float)((available + gap) / (repeatSize + (LayoutLength)entryCount * gap));
								if (roundDown)
								{
									count = Math.Max((int)ratio, 1);
								}
								else
								{
									count = Math.Max((int)Math.Ceiling((double)ratio), 1);
								}
								repeatValue = repeat.gdyo();
								// When Segments() is not null, efbh(9) also limits the count to
								// the number of layout Segments(), with a minimum of 1.
								if (repeatValue.efbh(9) && layout.Segments() != null)
								{
									count = Math.Min(count, Math.Max(1, Enumerable.Count<GridSizer>(layout.Segments())));
								}
								repeatCount = count;
							}
						}
						else
						{
							repeatCount = 1;
						}
					}
				}
				for (int i = 0; i < repeatCount; i++)
				{
					foreach (yhl entry in repeat.gdyq())
					{
						boxes.Add(entry.__n19ef138a42549f681ae99727());
						LayoutLength entrySize = entry.__nc95a0607f2def7f6a5f029cf().auai(useMinimum);
						if (entrySize.efbp() && available.efbp())
						{
							available -= entrySize;
						}
					}
					// Each copy uses up its entries' sizes, and one gap per entry, from the
					// available space.
					if (available.efbp() && gap > (LayoutLength)0)
					{
						available -= (LayoutLength)repeat.gdyq().Count * gap;
					}
				}
				// The repeat's start names go on the first box of the whole list, and its end
				// names on the last box added so far.
				if (repeat.ghex() != null)
				{
					yhl firstBox = Enumerable.First<yhl>(boxes);
					if (firstBox.ghex() == null)
					{
						firstBox.ghey(repeat.ghex());
					}
					else
					{
						firstBox.ghex().AddRange(repeat.ghex());
					}
				}
				if (repeat.ghez() != null)
				{
					yhl lastBox = Enumerable.Last<yhl>(boxes);
					if (lastBox.ghez() == null)
					{
						lastBox.ghfa(repeat.ghez());
					}
					else
					{
						lastBox.ghez().AddRange(repeat.ghez());
					}
				}
			}
			return boxes;
		}

		private void ResolveTemplateAreas()
		{
			_engine._areas = null;
			if (_engine._style.GetAlignment().ginp() == null || _engine._style.GetAlignment().ginp().Length == 0)
			{
				return;
			}
			string[] rows = _engine._style.GetAlignment().ginp();
			int rowCount = rows.Length;
			Func<string, string[]> split = LayoutEngine.TrackBuilder.SelectorCache.SplitTemplateNames;
			if (split == null)
			{
				split = (LayoutEngine.TrackBuilder.SelectorCache.SplitTemplateNames = (string a) => a.Trim().Split(new char[]
				{
					' '
				}, StringSplitOptions.RemoveEmptyEntries));
			}
			string[][] names = Enumerable.ToArray<string[]>(Enumerable.Select<string, string[]>(rows, split));
			Dictionary<string, vcr> areas = new Dictionary<string, vcr>();
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < names[i].Length; j++)
				{
					string name = names[i][j];
					if (!(name == StringTable3.fnyf(-1479916640)))
					{
						int rowStart = i + 1;
						int columnStart = j + 1;
						int rowEnd = i + 2;
						int columnEnd = j + 2;
						vcr area;
						if (!areas.TryGetValue(name, out area))
						{
							area = new vcr(rowStart, rowEnd, columnStart, columnEnd);
							area.fpba(name);
							areas.Add(name, area);
						}
						else
						{
							area.fpas(Math.Min(area.fpar(), rowStart));
							area.fpau(Math.Max(area.fpat(), rowEnd));
							area.fpaw(Math.Min(area.fpav(), columnStart));
							area.fpay(Math.Max(area.fpax(), columnEnd));
						}
					}
				}
			}
			_engine._areas = Enumerable.ToArray<vcr>(areas.Values);
			if (_engine._areas.Length == 0)
			{
				return;
			}
			int lastRow = Enumerable.Max<vcr>(_engine._areas, LayoutEngine.TrackBuilder.SelectorCache.MaxAreaRow ?? (LayoutEngine.TrackBuilder.SelectorCache.MaxAreaRow = LayoutEngine.TrackBuilder.SelectorCache.Instance.GetAreaRowEnd));
			for (int k = _engine.GetRows().bpjl(); k < lastRow; k++)
			{
				AddTrack(0);
			}
			// Columns are covered up to the largest column end minus 1, matching the row count
			// computed through GetAreaRowEnd.
			int lastColumn = Enumerable.Max<vcr>(_engine._areas, (vcr a) => a.fpax() - 1);
			for (int k = _engine.GetColumns().bpjl(); k < lastColumn; k++)
			{
				AddTrack(1);
			}
			foreach (vcr area in _engine._areas)
			{
				_engine.GetRowLines().gzkv(area.fpar()).eluo(new string[]
				{
					area.fpaz() + StringTable3.fnyf(-1479760351)
				});
				_engine.GetRowLines().gzkv(area.fpat()).eluo(new string[]
				{
					area.fpaz() + StringTable3.fnyf(-1479760340)
				});
				_engine.GetColumnLines().gzkv(area.fpav()).eluo(new string[]
				{
					area.fpaz() + StringTable3.fnyf(-1479760351)
				});
				_engine.GetColumnLines().gzkv(area.fpax()).eluo(new string[]
				{
					area.fpaz() + StringTable3.fnyf(-1479760340)
				});
			}
		}

		/// <summary>
		/// Clears the rows and, when the style has ginl() templates, appends one track per box from
		/// CreateItemBoxes for direction 0, sized along the cross axis kind; BuildColumnTracks does
		/// the same for columns along the main axis kind.
		/// </summary>
		private void BuildRowTracks()
		{
			_engine.GetRows().bpjq();
			if (_engine._style.GetAlignment().ginl() != null)
			{
				if (_engine.GetRows() == null)
				{
					_engine.SetRows(new etf(0));
				}
				foreach (yhl template in CreateItemBoxes(_engine._style, 0, _engine.GetCrossAxis().cuei(), false))
				{
					AddTemplateTrack(_engine.GetRowLines(), _engine.GetRows(), template);
				}
			}
		}

		private void BuildColumnTracks()
		{
			_engine.GetColumns().bpjq();
			if (_engine._style.GetAlignment().ginn() != null)
			{
				if (_engine.GetColumns() == null)
				{
					_engine.SetColumns(new etf(1));
				}
				foreach (yhl template in CreateItemBoxes(_engine._style, 1, _engine.GetMainAxis().cuei(), false))
				{
					AddTemplateTrack(_engine.GetColumnLines(), _engine.GetColumns(), template);
				}
			}
		}

		[Serializable]
		internal sealed class SelectorCache
		{
			public static readonly LayoutEngine.TrackBuilder.SelectorCache Instance = new LayoutEngine.TrackBuilder.SelectorCache();

			public static Func<ILayer, bool> IsVisibleFilter;

			public static Func<LayoutItem2, bool> IsGapFilter;

			public static Func<LayoutItem2, bool> IsFixedCell;

			public static Func<LayoutItem2, bool> IsFreeCell;

			public static Func<LayoutItem2, bool> IsColumnGapFilter;

			public static Func<yhl, bool> IsFlexibleItem;

			public static Func<string, string[]> SplitTemplateNames;

			public static Func<string[], int> CountTemplateParts;

			public static Func<vcr, int> MaxAreaRow;

			public static Func<vcr, int> MaxAreaColumn;

			internal bool IsGapTrack(LayoutItem2 track)
			{
				return track.eirq() == 2;
			}

			internal bool IsColumnGapTrack(LayoutItem2 track)
			{
				return track.eirq() == 2;
			}

			/// <summary>
			/// True when any of atzu(), atzw() or atzy() reports efbp() or efbf(); CreateItemBoxes
			/// computes an automatic repeat count only when a repeat has such an entry.
			/// </summary>
			internal bool HasSizedTrack(yhl template)
			{
				return template.__nc95a0607f2def7f6a5f029cf().atzu().efbp() || template.__nc95a0607f2def7f6a5f029cf().atzu().efbf() || template.__nc95a0607f2def7f6a5f029cf().atzw().efbp() || template.__nc95a0607f2def7f6a5f029cf().atzw().efbf() || template.__nc95a0607f2def7f6a5f029cf().atzy().efbp() || template.__nc95a0607f2def7f6a5f029cf().atzy().efbf();
			}

			internal int GetAreaRowEnd(vcr area)
			{
				return area.fpat() - 1;
			}
		}
	}

	/// <summary>
	/// Assigns every item a row and column range, creating tracks as needed and recording claimed
	/// cells in the engine's occupied set.
	/// </summary>
	private sealed class GridPlacer
	{
		private IStyleSource _style;

		private LayoutEngine _engine;

		/// <summary>
		/// Bounds the search loops in AutoPlaceByRow and AutoPlaceByColumn; an item that finds no
		/// free cell within that many steps gets no new position there.
		/// </summary>
		private int _maxAttempts = 1000;

		internal GridPlacer(LayoutEngine engine)
		{
			_style = engine._style;
			_engine = engine;
		}

		/// <summary>
		/// Resolves each item's row and column lines, then orders items by their host's gioz()
		/// (OrderBy is stable, so equal values keep list order). Items fixed on both axes (eeut())
		/// claim their cells first. Items fixed on one axis come next, by row when
		/// __nb72a8f1c9d8ddada0f5122e1() is true and by column otherwise. The track lists are then
		/// extended to cover every explicit line and the largest automatic span, and the remaining
		/// items are placed through the Dense methods when cjaz() is true and the AutoPlace methods
		/// otherwise.
		/// </summary>
		public void Place(LayoutContext2 context, LayoutLength available)
		{
			_engine.SetOccupiedCells(new HashSet<Tuple<int, int>>());
			foreach (GridSizer sizer in _engine.GetItems())
			{
				sizer.GetPrimaryMetrics().eeuw(_engine, _engine.GetRowLines());
				sizer.GetSecondaryMetrics().eeuw(_engine, _engine.GetColumnLines());
			}
			Func<GridSizer, Tuple<GridSizer, int>> pairWithOrder = LayoutEngine.GridPlacer.SortKeys.PairWithOrderFunc;
			if (pairWithOrder == null)
			{
				pairWithOrder = (LayoutEngine.GridPlacer.SortKeys.PairWithOrderFunc = LayoutEngine.GridPlacer.SortKeys.Shared.PairWithOrder);
			}
			IEnumerable<Tuple<GridSizer, int>> pairs = Enumerable.Select<GridSizer, Tuple<GridSizer, int>>(_engine.GetItems(), pairWithOrder);
			Func<Tuple<GridSizer, int>, int> pairOrder = LayoutEngine.GridPlacer.SortKeys.PairOrderFunc;
			if (pairOrder == null)
			{
				pairOrder = (LayoutEngine.GridPlacer.SortKeys.PairOrderFunc = LayoutEngine.GridPlacer.SortKeys.Shared.GetPairOrder);
			}
			Func<Tuple<GridSizer, int>, GridSizer> pairItem = LayoutEngine.GridPlacer.SortKeys.PairItemFunc;
			if (pairItem == null)
			{
				pairItem = (LayoutEngine.GridPlacer.SortKeys.PairItemFunc = LayoutEngine.GridPlacer.SortKeys.Shared.GetPairItem);
			}
			List<GridSizer> ordered = Enumerable.ToList<GridSizer>(Enumerable.Select<Tuple<GridSizer, int>, GridSizer>(Enumerable.OrderBy<Tuple<GridSizer, int>, int>(pairs, pairOrder), pairItem));
			Func<GridSizer, bool> fullyPlaced = LayoutEngine.GridPlacer.SortKeys.FullyPlacedFilter;
			if (fullyPlaced == null)
			{
				fullyPlaced = (LayoutEngine.GridPlacer.SortKeys.FullyPlacedFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsFullyPlaced);
			}
			foreach (GridSizer placed in Enumerable.Where<GridSizer>(ordered, fullyPlaced))
			{
				LayoutEngine.GridPlacer.CellMatch match = new LayoutEngine.GridPlacer.CellMatch();
				match.Target = placed;
				bool occupied = IsOccupied(match.Target, match.Target.GetPrimaryMetrics().eeuo(), match.Target.GetSecondaryMetrics().eeuo());
				if (occupied && Enumerable.Any<GridSizer>(ordered, new Func<GridSizer, bool>(match.MatchesTarget)))
				{
					occupied = false;
				}
				if (!occupied)
				{
					OccupyCells(match.Target);
				}
			}
			if (_style.__nb72a8f1c9d8ddada0f5122e1())
			{
				PlaceRowAnchored(ordered);
			}
			else
			{
				PlaceColumnAnchored(ordered);
			}
			// OrderByDescending on a bool puts items with a negative line first; ties are ordered
			// by gioz().
			ordered = Enumerable.ToList<GridSizer>(Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, bool>(ordered, new Func<GridSizer, bool>(NegativeLineKey)), LayoutEngine.GridPlacer.SortKeys.RowSortKeyFunc ?? (LayoutEngine.GridPlacer.SortKeys.RowSortKeyFunc = LayoutEngine.GridPlacer.SortKeys.Shared.GetRowSortKey)));
			EnsureTracks(ordered, _engine.GetRows(), _engine.GetRowLines());
			EnsureTracks(ordered, _engine.GetColumns(), _engine.GetColumnLines());
			if (_style.__nb72a8f1c9d8ddada0f5122e1())
			{
				// Only items without NeedsRefresh are placed here: negative-line items come first,
				// then items by start line (undefined lines last via int.MaxValue), then by
				// gioz().
				ordered = Enumerable.ToList<GridSizer>(Enumerable.ThenBy<GridSizer, int>(Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, bool>(Enumerable.Where<GridSizer>(ordered, LayoutEngine.GridPlacer.SortKeys.PendingRowFilter ?? (LayoutEngine.GridPlacer.SortKeys.PendingRowFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsPendingRow)), new Func<GridSizer, bool>(NegativeRowLineKey)), new Func<GridSizer, int>(RowLineOrderKey)), LayoutEngine.GridPlacer.SortKeys.ColumnSortKeyFunc ?? (LayoutEngine.GridPlacer.SortKeys.ColumnSortKeyFunc = LayoutEngine.GridPlacer.SortKeys.Shared.GetColumnSortKey)));
				if (_style.cjaz())
				{
					DensePlaceByRow(ordered);
					return;
				}
				AutoPlaceByRow(ordered);
				return;
			}
			ordered = Enumerable.ToList<GridSizer>(Enumerable.ThenBy<GridSizer, int>(Enumerable.ThenBy<GridSizer, int>(Enumerable.OrderByDescending<GridSizer, bool>(Enumerable.Where<GridSizer>(ordered, LayoutEngine.GridPlacer.SortKeys.PendingColumnFilter ?? (LayoutEngine.GridPlacer.SortKeys.PendingColumnFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsPendingColumn)), new Func<GridSizer, bool>(NegativeColumnLineKey)), new Func<GridSizer, int>(ColumnLineOrderKey)), LayoutEngine.GridPlacer.SortKeys.SpanSortKeyFunc ?? (LayoutEngine.GridPlacer.SortKeys.SpanSortKeyFunc = LayoutEngine.GridPlacer.SortKeys.Shared.GetSpanSortKey)));
			if (_style.cjaz())
			{
				DensePlaceByColumn(ordered);
				return;
			}
			AutoPlaceByColumn(ordered);
		}

		/// <summary>
		/// Missing or non-efbp() lines map to int.MaxValue, so those items sort after items with a
		/// definite start line.
		/// </summary>
		private int GetLineOrder(lbs line)
		{
			if (line == null)
			{
				return int.MaxValue;
			}
			if (!line.davf().efbp())
			{
				return int.MaxValue;
			}
			return line.davf().efbs();
		}

		/// <summary>
		/// True when any of the four line values (row and column, start and end) is not efbb() and
		/// is below 0.
		/// </summary>
		private bool HasNegativeLine(GridSizer sizer)
		{
			if ((sizer.GetPrimaryMetrics().eeuk().davf().efbb() || !(sizer.GetPrimaryMetrics().eeuk().davf() < (LayoutLength)0)) && (sizer.GetPrimaryMetrics().eeum().davf().efbb() || !(sizer.GetPrimaryMetrics().eeum().davf() < (LayoutLength)0)) && (sizer.GetSecondaryMetrics().eeuk().davf().efbb() || !(sizer.GetSecondaryMetrics().eeuk().davf() < (LayoutLength)0)))
			{
				return !sizer.GetSecondaryMetrics().eeum().davf().efbb() && sizer.GetSecondaryMetrics().eeum().davf() < (LayoutLength)0;
			}
			return true;
		}

		/// <summary>
		/// Claims every cell in the item's row range eeuo() to eeuq() (end excluded) and column
		/// range, skipping index 0, and creates tracks through AddTrackAt when bpjr finds none.
		/// Each cell is stored by the two tracks' eiro() values and linked both ways: the sizer
		/// records the track pair, and each track records the sizer. For example, rows 2 to 4 with
		/// columns 1 to 2 claim cells (2, 1) and (3, 1).
		/// </summary>
		private void OccupyCells(GridSizer sizer)
		{
			int rowStart = sizer.GetPrimaryMetrics().eeuo();
			int rowEnd = sizer.GetPrimaryMetrics().eeuq();
			int columnStart = sizer.GetSecondaryMetrics().eeuo();
			int columnEnd = sizer.GetSecondaryMetrics().eeuq();
			for (int row = rowStart; row < rowEnd; row++)
			{
				if (row == 0)
				{
					continue;
				}
				LayoutItem2 rowTrack = _engine.GetRows().bpjr(row) ?? _engine.GetTrackBuilder().AddTrackAt(0, row);
				for (int column = columnStart; column < columnEnd; column++)
				{
					if (column != 0)
					{
						LayoutItem2 columnTrack = _engine.GetColumns().bpjr(column) ?? _engine.GetTrackBuilder().AddTrackAt(1, column);
						_engine.GetOccupiedCells().Add(new Tuple<int, int>(rowTrack.eiro(), columnTrack.eiro()));
						sizer.RegisterItemPair(rowTrack, columnTrack);
						rowTrack.eiso(sizer);
						columnTrack.eiso(sizer);
					}
				}
			}
		}

		/// <summary>
		/// Checks the span rectangle starting at (row, column); a position whose track doesn't
		/// exist yet counts as free, so searches can move past the current end of the grid.
		/// </summary>
		private bool IsOccupied(GridSizer sizer, int row, int column)
		{
			int rowSpan = sizer.GetPrimaryMetrics().eeus();
			int columnSpan = sizer.GetSecondaryMetrics().eeus();
			for (int i = row; i < row + rowSpan; i++)
			{
				LayoutItem2 rowTrack = _engine.GetRows().bpjr(i);
				if (rowTrack == null)
				{
					return false;
				}
				for (int j = column; j < column + columnSpan; j++)
				{
					LayoutItem2 columnTrack = _engine.GetColumns().bpjr(j);
					if (columnTrack == null)
					{
						return false;
					}
					Tuple<int, int> cell = new Tuple<int, int>(rowTrack.eiro(), columnTrack.eiro());
					if (_engine.GetOccupiedCells().Contains(cell))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Places items with a fixed row (eeuu() on the primary metrics) but an automatic column.
		/// The row comes from the start line, or from the end line minus the span when the start
		/// reports efbb(). The column search begins at 1 or, when cjaz() is false, just after the
		/// previous item placed in that row, then moves right past occupied cells; two 2-column
		/// items in row 2 land at columns 1 and 3.
		/// </summary>
		private void PlaceRowAnchored(List<GridSizer> items)
		{
			Dictionary<int, int> nextColumns = new Dictionary<int, int>();
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.RowAnchoredFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.RowAnchoredFilter = (GridSizer l) => !l.GetNeedsRefresh() && l.GetPrimaryMetrics().eeuu() && !l.GetSecondaryMetrics().eeuu());
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				int row = !sizer.GetPrimaryMetrics().eeuk().davf().efbb() ? sizer.GetPrimaryMetrics().eeuo() : (sizer.GetPrimaryMetrics().eeuq() - sizer.GetPrimaryMetrics().eeus());
				int column = 1;
				if (!_style.cjaz())
				{
					int stored;
					if (nextColumns.TryGetValue(row, out stored))
					{
						column = stored;
					}
				}
				while (IsOccupied(sizer, row, column))
				{
					column++;
				}
				sizer.GetSecondaryMetrics().eeuv(column);
				OccupyCells(sizer);
				if (!_style.cjaz())
				{
					nextColumns[row] = sizer.GetSecondaryMetrics().eeuq();
				}
			}
		}

		/// <summary>
		/// Mirror of PlaceRowAnchored for items with a fixed column and an automatic row, keeping a
		/// next-row cursor per column when cjaz() is false.
		/// </summary>
		private void PlaceColumnAnchored(List<GridSizer> items)
		{
			Dictionary<int, int> nextRows = new Dictionary<int, int>();
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.RowOnlyFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.RowOnlyFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsRowOnlyPlaced);
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				int column = !sizer.GetSecondaryMetrics().eeuk().davf().efbb() ? sizer.GetSecondaryMetrics().eeuo() : (sizer.GetSecondaryMetrics().eeuq() - sizer.GetSecondaryMetrics().eeus());
				int row = 1;
				if (!_style.cjaz())
				{
					int stored;
					if (nextRows.TryGetValue(column, out stored))
					{
						row = stored;
					}
				}
				while (IsOccupied(sizer, row, column))
				{
					row++;
				}
				sizer.GetPrimaryMetrics().eeuv(row);
				OccupyCells(sizer);
				if (!_style.cjaz())
				{
					nextRows[column] = sizer.GetPrimaryMetrics().eeuq();
				}
			}
		}

		/// <summary>
		/// Places the remaining items row by row with a shared cursor that starts at row 1, column
		/// 1. An item with a fixed column moves the cursor to that column (an index of 0 becomes
		/// -1), gets the column track created, takes its fixed row if it has one, then moves down
		/// until free, adding rows as it goes. Items fixed on neither axis search across columns,
		/// wrapping to the next row when the span would pass the column count, within _maxAttempts
		/// steps. Items with only a fixed row are left alone here.
		/// </summary>
		private void AutoPlaceByRow(List<GridSizer> items)
		{
			int row = 1;
			int column = 1;
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.AutoRowFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.AutoRowFilter = (GridSizer l) => !l.GetNeedsRefresh());
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				if (sizer.GetSecondaryMetrics().eeuu())
				{
					if (column >= _engine.GetColumnCount())
					{
						row++;
					}
					LayoutLength line = sizer.GetSecondaryMetrics().eeuk().davf();
					column = !line.efbb() ? sizer.GetSecondaryMetrics().eeuo() : (sizer.GetSecondaryMetrics().eeuq() - sizer.GetSecondaryMetrics().eeus());
					if (column == 0)
					{
						column = -1;
					}
					_engine.GetTrackBuilder().AddTrackAt(1, column + sizer.GetSecondaryMetrics().eeus() - 1);
					if (sizer.GetPrimaryMetrics().eeuu())
					{
						line = sizer.GetPrimaryMetrics().eeuk().davf();
						row = !line.efbb() ? sizer.GetPrimaryMetrics().eeuo() : (sizer.GetPrimaryMetrics().eeuq() - sizer.GetPrimaryMetrics().eeus());
						if (row == 0)
						{
							row = -1;
						}
						_engine.GetTrackBuilder().AddTrackAt(0, row + sizer.GetPrimaryMetrics().eeus() - 1);
					}
					bool occupied = true;
					while (occupied)
					{
						occupied = IsOccupied(sizer, row, column);
						if (!occupied)
						{
							break;
						}
						row++;
						_engine.GetTrackBuilder().AddTrackAt(0, row);
					}
					if (!occupied)
					{
						// Metrics that report eeut() keep their own value; only the others take
						// the search result.
						if (!sizer.GetSecondaryMetrics().eeut())
						{
							sizer.GetSecondaryMetrics().eeuv(column);
						}
						if (!sizer.GetPrimaryMetrics().eeut())
						{
							sizer.GetPrimaryMetrics().eeuv(row);
						}
						OccupyCells(sizer);
					}
				}
				else if (!sizer.GetPrimaryMetrics().eeuu() && !sizer.GetSecondaryMetrics().eeuu())
				{
					for (int i = 0; i < _maxAttempts; i++)
					{
						// With 3 columns, an item spanning 2 fits at column 2 (2 + 2 − 1 = 3) but
						// not at column 3, where the search wraps to column 1 of the next row.
						if (!IsOccupied(sizer, row, column) && column + sizer.GetSecondaryMetrics().eeus() - 1 <= _engine.GetColumnCount())
						{
							_engine.GetTrackBuilder().AddTrackAt(0, row);
							_engine.GetRows().bpjr(row);
							_engine.GetColumns().bpjr(column);
							sizer.GetPrimaryMetrics().eeuv(row);
							sizer.GetSecondaryMetrics().eeuv(column);
							OccupyCells(sizer);
							// Filters that test GetNeedsRefresh() now treat the item as placed.
							sizer.SetNeedsRefresh(true);
							column++;
							break;
						}
						column++;
						if (column + sizer.GetSecondaryMetrics().eeus() - 1 > _engine.GetColumnCount())
						{
							column = 1;
							row++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Column-first counterpart of AutoPlaceByRow. Items with a fixed row take that row and
		/// then move right until free. Items fixed on neither axis walk down the rows, wrapping to
		/// the next column when their span would pass the row count, within _maxAttempts steps.
		/// </summary>
		private void AutoPlaceByColumn(List<GridSizer> items)
		{
			int row = 1;
			int column = 1;
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.AutoColumnFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.AutoColumnFilter = (GridSizer l) => !l.GetNeedsRefresh());
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				if (sizer.GetPrimaryMetrics().eeuu())
				{
					if (row >= _engine.GetRowCount())
					{
						column++;
					}
					LayoutLength line = sizer.GetPrimaryMetrics().eeuk().davf();
					row = !line.efbb() ? sizer.GetPrimaryMetrics().eeuo() : (sizer.GetPrimaryMetrics().eeuq() - sizer.GetPrimaryMetrics().eeus());
					if (row == 0)
					{
						row = -1;
					}
					_engine.GetTrackBuilder().AddTrackAt(0, row + sizer.GetPrimaryMetrics().eeus() - 1);
					if (sizer.GetSecondaryMetrics().eeuu())
					{
						line = sizer.GetSecondaryMetrics().eeuk().davf();
						column = !line.efbb() ? sizer.GetSecondaryMetrics().eeuo() : (sizer.GetSecondaryMetrics().eeuq() - sizer.GetSecondaryMetrics().eeus());
						if (column == 0)
						{
							column = -1;
						}
						_engine.GetTrackBuilder().AddTrackAt(1, column);
					}
					if (row >= _engine.GetRowCount())
					{
						column++;
					}
					while (IsOccupied(sizer, row, column))
					{
						column++;
					}
					for (int i = 0; i < _maxAttempts; i++)
					{
						if (!IsOccupied(sizer, row, column))
						{
							if (!sizer.GetSecondaryMetrics().eeut())
							{
								sizer.GetSecondaryMetrics().eeuv(column);
							}
							if (!sizer.GetPrimaryMetrics().eeut())
							{
								sizer.GetPrimaryMetrics().eeuv(row);
							}
							OccupyCells(sizer);
							break;
						}
						column++;
						if (column + sizer.GetSecondaryMetrics().eeus() > _engine.GetColumnCount())
						{
							column = 1;
							row++;
						}
					}
				}
				else
				{
					for (int i = 0; i < _maxAttempts; i++)
					{
						if (!IsOccupied(sizer, row, column) && row + sizer.GetPrimaryMetrics().eeus() - 1 <= _engine.GetRowCount())
						{
							_engine.GetRows().bpjr(row);
							_engine.GetColumns().bpjr(column);
							sizer.GetPrimaryMetrics().eeuv(row);
							sizer.GetSecondaryMetrics().eeuv(column);
							OccupyCells(sizer);
							row += sizer.GetPrimaryMetrics().eeus();
							break;
						}
						row++;
						if (row + sizer.GetPrimaryMetrics().eeus() - 1 > _engine.GetRowCount())
						{
							row = 1;
							column++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Items with a fixed column search down from row 1 for the first free row (a column of 0
		/// is treated as 1). Items fixed on neither axis then restart at row 1, column 1 each time
		/// and take the first free position whose span fits the column count, so later items can
		/// fill holes left by earlier ones.
		/// </summary>
		private void DensePlaceByRow(List<GridSizer> items)
		{
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.ColumnOnlyFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.ColumnOnlyFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsColumnOnlyPlaced);
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				int row = 1;
				int column;
				if (sizer.GetSecondaryMetrics().eeuk().davf().efbb())
				{
					column = sizer.GetSecondaryMetrics().eeuq() - sizer.GetSecondaryMetrics().eeus();
				}
				else
				{
					column = sizer.GetSecondaryMetrics().eeuo();
				}
				if (column == 0)
				{
					column = 1;
				}
				while (IsOccupied(sizer, row, column))
				{
					row++;
				}
				sizer.GetPrimaryMetrics().eeuv(row);
				if (!sizer.GetSecondaryMetrics().eeuu())
				{
					sizer.GetSecondaryMetrics().eeuv(column);
				}
				OccupyCells(sizer);
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, (GridSizer m) => !m.GetNeedsRefresh() && !m.GetPrimaryMetrics().eeuu() && !m.GetSecondaryMetrics().eeuu()))
			{
				int row = 1;
				int column = 1;
				while (true)
				{
					if (!IsOccupied(sizer, row, column) && column + sizer.GetSecondaryMetrics().eeus() - 1 <= _engine.GetColumnCount())
					{
						sizer.GetPrimaryMetrics().eeuv(row);
						sizer.GetSecondaryMetrics().eeuv(column);
						OccupyCells(sizer);
						break;
					}
					column++;
					if (column + sizer.GetSecondaryMetrics().eeus() - 1 > _engine.GetColumnCount())
					{
						column = 1;
						row++;
					}
				}
			}
		}

		/// <summary>
		/// Column-first counterpart of DensePlaceByRow, for items with a fixed row and for fully
		/// automatic items.
		/// </summary>
		private void DensePlaceByColumn(List<GridSizer> items)
		{
			Func<GridSizer, bool> filter = LayoutEngine.GridPlacer.SortKeys.RowPlacedOnlyFilter;
			if (filter == null)
			{
				filter = (LayoutEngine.GridPlacer.SortKeys.RowPlacedOnlyFilter = LayoutEngine.GridPlacer.SortKeys.Shared.IsRowPlacedOnly);
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, filter))
			{
				int column = 1;
				int row;
				if (sizer.GetPrimaryMetrics().eeuk().davf().efbb())
				{
					row = sizer.GetPrimaryMetrics().eeuq() - sizer.GetPrimaryMetrics().eeus();
				}
				else
				{
					row = sizer.GetPrimaryMetrics().eeuo();
				}
				if (row == 0)
				{
					row = 1;
				}
				while (IsOccupied(sizer, row, column))
				{
					column++;
				}
				sizer.GetSecondaryMetrics().eeuv(column);
				OccupyCells(sizer);
			}
			foreach (GridSizer sizer in Enumerable.Where<GridSizer>(items, (GridSizer m) => !m.GetNeedsRefresh() && !m.GetPrimaryMetrics().eeuu() && !m.GetSecondaryMetrics().eeuu()))
			{
				int row = 1;
				int column = 1;
				while (true)
				{
					if (!IsOccupied(sizer, row, column) && row + sizer.GetPrimaryMetrics().eeus() - 1 <= _engine.GetRowCount())
					{
						sizer.GetPrimaryMetrics().eeuv(row);
						sizer.GetSecondaryMetrics().eeuv(column);
						OccupyCells(sizer);
						break;
					}
					row++;
					if (row + sizer.GetPrimaryMetrics().eeus() - 1 > _engine.GetRowCount())
					{
						row = 1;
						column++;
					}
				}
			}
		}

		private void EnsureTracks(List<GridSizer> items, etf tracks, abgq lines)
		{
			LayoutEngine.GridPlacer.TrackAxis axis = new LayoutEngine.GridPlacer.TrackAxis();
			axis.Direction = tracks.bpjj();
			List<GridSizer> explicitItems = new List<GridSizer>();
			List<GridSizer> autoItems = new List<GridSizer>();
			foreach (GridSizer sizer in items)
			{
				if (sizer.GetNeedsRefresh())
				{
					continue;
				}
				if (axis.Direction == 0)
				{
					if (sizer.GetPrimaryMetrics().eeuu())
					{
						explicitItems.Add(sizer);
					}
					else
					{
						autoItems.Add(sizer);
					}
				}
				else if (sizer.GetSecondaryMetrics().eeuu())
				{
					explicitItems.Add(sizer);
				}
				else
				{
					autoItems.Add(sizer);
				}
			}
			int first = lines.gzky();
			int last = lines.gzkx();
			foreach (GridSizer sizer in explicitItems)
			{
				LayoutMetrics metrics = (axis.Direction == 1) ? sizer.GetSecondaryMetrics() : sizer.GetPrimaryMetrics();
				ResolveLine(axis.Direction, metrics.eeuk(), ref first, ref last);
				ResolveLine(axis.Direction, metrics.eeum(), ref first, ref last);
			}
			if (autoItems.Count > 0)
			{
				first = lines.gzky();
				last = lines.gzkx();
				for (int maxSpan = Enumerable.Max<GridSizer>(autoItems, new Func<GridSizer, int>(axis.GetSpanLength)); last - first < maxSpan; last++)
				{
					_engine.GetTrackBuilder().AddTrack(axis.Direction);
				}
			}
		}

		/// <summary>
		/// Maps a line number to a line index and stores it back with davg; efbb() lines are left
		/// alone. -1 means the last line, and other negatives count back from it, so with last 4,
		/// -2 gives 2. When no line has that index, tracks are prepended while it lies before the
		/// first line, or appended while it lies after the last, stopping early once a matching
		/// line appears.
		/// </summary>
		private void ResolveLine(ushort direction, lbs line, ref int first, ref int last)
		{
			LayoutEngine.GridPlacer.TrackRange range = new LayoutEngine.GridPlacer.TrackRange();
			if (line.davf().efbb())
			{
				return;
			}
			abgq lines = (direction == 0) ? _engine.GetRowLines() : _engine.GetColumnLines();
			int index = line.davf().efbs();
			range.EndIndex = index;
			if (index == -1)
			{
				range.EndIndex = last;
			}
			else if (index < 0)
			{
				range.EndIndex = last + index;
			}
			if (!Enumerable.Any<ptz>(lines, new Func<ptz, bool>(range.MatchesEnd)))
			{
				while (range.EndIndex < first)
				{
					_engine.GetTrackBuilder().RemoveTrack(direction);
					first--;
					if (Enumerable.Any<ptz>(lines, range.SameIndexFilter ?? (range.SameIndexFilter = range.MatchesIndex)))
					{
						break;
					}
				}
				while (range.EndIndex > last)
				{
					_engine.GetTrackBuilder().AddTrack(direction);
					last++;
					if (Enumerable.Any<ptz>(lines, range.SameEndFilter ?? (range.SameEndFilter = range.MatchesLastIndex)))
					{
						break;
					}
				}
			}
			line.davg((LayoutLength)range.EndIndex);
		}

		private bool NegativeLineKey(GridSizer sizer)
		{
			return HasNegativeLine(sizer);
		}

		private bool NegativeRowLineKey(GridSizer sizer)
		{
			return HasNegativeLine(sizer);
		}

		private int RowLineOrderKey(GridSizer sizer)
		{
			return GetLineOrder(sizer.GetPrimaryMetrics().eeuk());
		}

		private bool NegativeColumnLineKey(GridSizer sizer)
		{
			return HasNegativeLine(sizer);
		}

		private int ColumnLineOrderKey(GridSizer sizer)
		{
			return GetLineOrder(sizer.GetSecondaryMetrics().eeuk());
		}

		[Serializable]
		internal sealed class SortKeys
		{
			public static readonly LayoutEngine.GridPlacer.SortKeys Shared = new LayoutEngine.GridPlacer.SortKeys();

			public static Func<GridSizer, Tuple<GridSizer, int>> PairWithOrderFunc;

			public static Func<Tuple<GridSizer, int>, int> PairOrderFunc;

			public static Func<Tuple<GridSizer, int>, GridSizer> PairItemFunc;

			public static Func<GridSizer, bool> FullyPlacedFilter;

			public static Func<GridSizer, int> RowSortKeyFunc;

			public static Func<GridSizer, bool> PendingRowFilter;

			public static Func<GridSizer, int> ColumnSortKeyFunc;

			public static Func<GridSizer, bool> PendingColumnFilter;

			public static Func<GridSizer, int> SpanSortKeyFunc;

			public static Func<GridSizer, bool> RowAnchoredFilter;

			public static Func<GridSizer, bool> RowOnlyFilter;

			public static Func<GridSizer, bool> AutoRowFilter;

			public static Func<GridSizer, bool> AutoColumnFilter;

			public static Func<GridSizer, bool> ColumnOnlyFilter;

			public static Func<GridSizer, bool> ColumnPendingFilter;

			public static Func<GridSizer, bool> RowPlacedOnlyFilter;

			public static Func<GridSizer, bool> DenseFilter;

			internal Tuple<GridSizer, int> PairWithOrder(GridSizer sizer)
			{
				return Tuple.Create<GridSizer, int>(sizer, sizer.GetHost().GetAlignment().gioz());
			}

			internal int GetPairOrder(Tuple<GridSizer, int> pair)
			{
				return pair.Item2;
			}

			internal GridSizer GetPairItem(Tuple<GridSizer, int> pair)
			{
				return pair.Item1;
			}

			internal bool IsFullyPlaced(GridSizer sizer)
			{
				return sizer.GetPrimaryMetrics().eeut() && sizer.GetSecondaryMetrics().eeut();
			}

			internal int GetRowSortKey(GridSizer sizer)
			{
				return sizer.GetHost().GetAlignment().gioz();
			}

			internal bool IsPendingRow(GridSizer sizer)
			{
				return !sizer.GetNeedsRefresh();
			}

			internal int GetColumnSortKey(GridSizer sizer)
			{
				return sizer.GetHost().GetAlignment().gioz();
			}

			internal bool IsPendingColumn(GridSizer sizer)
			{
				return !sizer.GetNeedsRefresh();
			}

			internal int GetSpanSortKey(GridSizer sizer)
			{
				return sizer.GetHost().GetAlignment().gioz();
			}

			internal bool IsRowOnlyPlaced(GridSizer sizer)
			{
				return !sizer.GetNeedsRefresh() && sizer.GetSecondaryMetrics().eeuu() && !sizer.GetPrimaryMetrics().eeuu();
			}

			internal bool IsColumnOnlyPlaced(GridSizer sizer)
			{
				return !sizer.GetNeedsRefresh() && sizer.GetSecondaryMetrics().eeuu();
			}

			internal bool IsRowPlacedOnly(GridSizer sizer)
			{
				return !sizer.GetNeedsRefresh() && sizer.GetPrimaryMetrics().eeuu();
			}
		}

		internal sealed class TrackRange
		{
			public int EndIndex;

			public Func<ptz, bool> SameIndexFilter;

			public Func<ptz, bool> SameEndFilter;

			internal bool MatchesEnd(ptz line)
			{
				return line.elui() == EndIndex;
			}

			internal bool MatchesIndex(ptz line)
			{
				return line.elui() == EndIndex;
			}

			internal bool MatchesLastIndex(ptz line)
			{
				return line.elui() == EndIndex;
			}
		}

		internal sealed class CellMatch
		{
			public GridSizer Target;

			internal bool MatchesTarget(GridSizer sizer)
			{
				return sizer.GetSecondaryMetrics().eeuo() == Target.GetSecondaryMetrics().eeuo() && sizer.GetSecondaryMetrics().eeuq() == Target.GetSecondaryMetrics().eeuq() && sizer.GetPrimaryMetrics().eeuo() == Target.GetPrimaryMetrics().eeuo() && sizer.GetPrimaryMetrics().eeuq() == Target.GetPrimaryMetrics().eeuq();
			}
		}

		internal sealed class TrackAxis
		{
			public ushort Direction;

			internal int GetSpanLength(GridSizer sizer)
			{
				return (Direction == 0) ? sizer.GetPrimaryMetrics().eeus() : sizer.GetSecondaryMetrics().eeus();
			}
		}
	}

	/// <summary>
	/// Spec that lets ComputeLayout reuse an existing track list; it carries the tracks, the extent
	/// that becomes the style's scale, and the offset taken off the style's ruler.
	/// </summary>
	private sealed class NestedLayoutSpec : uji
	{
		private etf _tracks;

		private LayoutLength _offset;

		private LayoutLength _extent;

		public NestedLayoutSpec(int index, IEnumerable<uji> children, etf tracks, LayoutLength extent, LayoutLength offset)
			: base(index, children)
		{
			SetExtent(extent);
			SetOffset(offset);
			SetTracks(tracks);
		}

		internal etf GetTracks()
		{
			return _tracks;
		}

		private void SetTracks(etf value)
		{
			_tracks = value;
		}

		internal LayoutLength GetOffset()
		{
			return _offset;
		}

		private void SetOffset(LayoutLength value)
		{
			_offset = value;
		}

		internal LayoutLength GetExtent()
		{
			return _extent;
		}

		private void SetExtent(LayoutLength value)
		{
			_extent = value;
		}
	}

	private sealed class ItemOffset
	{
		public LayoutLength LeadingOffset;
	}
}
