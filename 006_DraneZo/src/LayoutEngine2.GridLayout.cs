/*
 * Lays out a container's children on a grid of row and column tracks. TrackBuilder.Build gathers
 * the children into LayoutEngine items through CollectItems, then creates rows and columns from
 * the container's definitions, repeats and area template. Layout then runs GridPlacer to give
 * items their lines and mark occupied cells, inserts gap tracks, and has ItemArranger size the
 * tracks, size the container, position the tracks and align the items. The helpers share this
 * engine's item list, track lists, line lists and occupied set, so Build must fill them before
 * Layout runs. Rows are direction 0 and read GetWidthBounds; columns are direction 1 and read
 * GetHeightBounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class LayoutEngine2
{
    /// <summary>
    /// Reference node for sizing. ResolveTracks resolves bprh container sizes against its gomu or
    /// gomw. StretchAutoTracks reads its Background or Clip. ComputeSpan subtracts from its
    /// Background and Clip.
    /// </summary>
    private IElementNode3 parent;
    /// <summary>
    /// Passed unchanged to the item measurement calls, and to ComputeSpan as its availableHeight
    /// argument.
    /// </summary>
    private LayoutLength available;
    private LayoutContext context;
    /// <summary>
    /// Only forwarded to LayoutEngine.MeasureExtent when PrepareItems measures each item.
    /// </summary>
    private bool measuring;
    /// <summary>
    /// Holds the object returned by host.Clone() in the constructor. Every computed size, track
    /// array, item array and child list is written onto it, and Layout returns it.
    /// </summary>
    private LayoutContainer container;
    /// <summary>
    /// Stays null unless BuildAreas found a non-empty template. PrepareItems names an item's render
    /// context only when an area's four line numbers match the item's exactly.
    /// </summary>
    private NamedArea[] areas;
    private TrackBuilder trackBuilder;
    private ItemArranger arranger;
    /// <summary>
    /// Holds one entry per child that CollectItems keeps. Children that are hidden and not
    /// read-only, or italic, get no entry, so placement and sizing never see them.
    /// </summary>
    private List<LayoutEngine> items;
    /// <summary>
    /// Direction 1 list. EnsureTracks may replace it with a new list that holds gap tracks between
    /// the original ones.
    /// </summary>
    private TrackList columns;
    /// <summary>
    /// Direction 0 list, replaced in the same way when a row gap is set.
    /// </summary>
    private TrackList rows;
    /// <summary>
    /// Each column track takes its start and end line from this list, and BuildAreas adds area
    /// names to these lines.
    /// </summary>
    private LineList columnLines;
    /// <summary>
    /// Row counterpart of columnLines. GridPlacer resolves row line numbers against it.
    /// </summary>
    private LineList rowLines;
    /// <summary>
    /// Records the cells taken so far, keyed by the fvvb() values of the row track and the column
    /// track. Place starts a fresh set on each call.
    /// </summary>
    private HashSet<Tuple<int, int>> occupied;
    private List<PendingEntry> pendingEntries = new List<PendingEntry>();

    /// <summary>
    /// The arguments are stored before the helpers are created because the ItemArranger constructor
    /// copies container, context, available and parent from this engine. Creating it earlier would
    /// copy unset values.
    /// </summary>
    private LayoutEngine2(IFrameHost host, LayoutContext context, IElementNode3 parent, LayoutLength available, bool measuring)
    {
        this.parent = parent;
        this.available = available;
        this.measuring = measuring;
        this.context = context;
        // All later writes go to the object returned by host.Clone(), not to the host passed in.
        container = (LayoutContainer)host.Clone();
        SetTrackBuilder(new TrackBuilder(this));
        SetArranger(new ItemArranger(this));
        // Each of the four margin values for which bpre() holds becomes 0. The edited margins are
        // then handed back through __n481f2fb5bbd8dbaad4b4818e. CollectItems applies the same rule
        // to each child.
        ItemMargins margins = container.Tooltip();
        if (margins.cogd.bpre())
        {
            margins.cogd = (LayoutLength)0;
        }
        if (margins.coge.bpre())
        {
            margins.coge = (LayoutLength)0;
        }
        if (margins.cogb.bpre())
        {
            margins.cogb = (LayoutLength)0;
        }
        if (margins.cogc.bpre())
        {
            margins.cogc = (LayoutLength)0;
        }
        container.__n481f2fb5bbd8dbaad4b4818e(margins);
    }

    private TrackBuilder GetTrackBuilder()
    {
        return trackBuilder;
    }

    private void SetTrackBuilder(TrackBuilder value)
    {
        trackBuilder = value;
    }

    private ItemArranger GetArranger()
    {
        return arranger;
    }

    private void SetArranger(ItemArranger value)
    {
        arranger = value;
    }

    private List<LayoutEngine> GetItems()
    {
        return items;
    }

    private void SetItems(List<LayoutEngine> value)
    {
        items = value;
    }

    private TrackList GetColumns()
    {
        return columns;
    }

    private void SetColumns(TrackList value)
    {
        columns = value;
    }

    private TrackList GetRows()
    {
        return rows;
    }

    private void SetRows(TrackList value)
    {
        rows = value;
    }

    private LineList GetColumnLines()
    {
        return columnLines;
    }

    private void SetColumnLines(LineList value)
    {
        columnLines = value;
    }

    private LineList GetRowLines()
    {
        return rowLines;
    }

    private void SetRowLines(LineList value)
    {
        rowLines = value;
    }

    private HashSet<Tuple<int, int>> GetOccupied()
    {
        return occupied;
    }

    private void SetOccupied(HashSet<Tuple<int, int>> value)
    {
        occupied = value;
    }

    /// <summary>
    /// Returns 0 before the row list exists, otherwise its bjem() count. The column-flow searches
    /// compare row + span - 1 against this to decide when to wrap.
    /// </summary>
    internal int GetRowCount()
    {
        if (GetRows() == null)
        {
            return 0;
        }
        return GetRows().bjem();
    }

    /// <summary>
    /// Column counterpart of GetRowCount. PlaceInRows and PlaceDenseRows compare column + span - 1
    /// against it to decide when to wrap to the next row.
    /// </summary>
    internal int GetColumnCount()
    {
        if (GetColumns() == null)
        {
            return 0;
        }
        return GetColumns().bjem();
    }

    /// <summary>
    /// cpww() on this axis yields BoundsSpecified.Width or Height. Most code here compares that
    /// value to choose between columns and rows, or between Background and Clip.
    /// </summary>
    internal TrackAxis GetPrimaryAxis()
    {
        return container.dyrn();
    }

    internal TrackAxis GetSecondaryAxis()
    {
        return container.dyro();
    }

    /// <summary>
    /// Placement runs before sizing because ItemArranger reads which items belong to each track,
    /// and MarkOccupied makes those links during placement.
    /// </summary>
    internal LayoutContainer Layout()
    {
        // When any item's owner is hidden, several steps are skipped: gap tracks are not inserted,
        // the track and item arrays are not published to the container, and ApplyMargins does not
        // run. Track sizing and alignment still run.
        bool anyHidden = GetItems().Exists(item => item.GetOwner().IsHidden());
        GridPlacer placer = new GridPlacer(this);
        placer.Place(context, available);
        if (!anyHidden)
        {
            // Gap tracks are inserted only after placement, so they play no part in it. The
            // existing track objects are reused, so the occupied set and the item links stay
            // attached to them.
            GetTrackBuilder().EnsureTracks();
            container.dyrj(Enumerable.ToArray<TrackItem>(GetColumns()));
            container.dyrk(Enumerable.ToArray<TrackItem>(GetRows()));
            container.dyrm(GetItems().ToArray());
            GetArranger().ApplyMargins(context, parent);
        }
        // ResolveSizes fixes track sizes, track positions and the container's width and height.
        // AdjustAlignment then measures and positions each item, so the two calls keep this order.
        GetArranger().ResolveSizes();
        GetArranger().AdjustAlignment();
        // The container's children are replaced by the item owners, in item order. An owner can be
        // the wrapper made by sge.eqap rather than the original child.
        container.Alignment(new LayoutKit.AlignmentKind(GetItems().Select(item => item.GetOwner())));
        return container;
    }

    /// <summary>
    /// Rebuilds the item list from the given children. Build calls this before it creates any
    /// tracks.
    /// </summary>
    internal void CollectItems(LayoutKit.AlignmentKind children)
    {
        SetItems(new List<LayoutEngine>());
        foreach (IElementNode3 child in children)
        {
            // Every child first gets the container's Caption and Note as its Step and Sequence
            // values, including the children skipped below.
            child.Step(container.Caption());
            child.Sequence(container.Note());
            // Hidden children that are not read-only get no item. Those whose goof() is
            // ttt.Absolute are still wrapped by sge.eqap and recorded in pendingEntries.
            if (!child.IsReadOnly() && child.IsHidden())
            {
                if (child.__n93f775d9311eccc266068390().goof() == ttt.Absolute)
                {
                    pendingEntries.Add(sge.eqap(child));
                }
                continue;
            }
            // Italic children are dropped without any record.
            if (child.IsItalic())
            {
                continue;
            }
            SizeMath.gndi(child, (IElementNode3)container);
            child.Anchor(child.__n93f775d9311eccc266068390().gozl());
            // Applies the same margin rule as the constructor: each of the four values for which
            // bpre() holds becomes 0 before being written back.
            ItemMargins margins = child.Tooltip();
            if (margins.cogd.bpre())
            {
                margins.cogd = (LayoutLength)0;
            }
            if (margins.coge.bpre())
            {
                margins.coge = (LayoutLength)0;
            }
            if (margins.cogb.bpre())
            {
                margins.cogb = (LayoutLength)0;
            }
            if (margins.cogc.bpre())
            {
                margins.cogc = (LayoutLength)0;
            }
            child.__n481f2fb5bbd8dbaad4b4818e(margins);
            IElementNode3 node = child;
            // Children whose goof() is ttt.Relative are laid out through a wrapper from sge.eqap,
            // so that wrapper becomes the item's owner. Other children are used as they are.
            if (child.__n93f775d9311eccc266068390().goof() == ttt.Relative)
            {
                node = sge.eqap(child);
            }
            LayoutEngine item = new LayoutEngine(node);
            // ArrangeItems runs once per axis, primary first, with the container and the available
            // length.
            item.ArrangeItems(context, GetPrimaryAxis().cpww(), container, available);
            item.ArrangeItems(context, GetSecondaryAxis().cpww(), container, available);
            GetItems().Add(item);
        }
    }

    /// <summary>
    /// The last line number is the first line number plus the count of tracks whose fvvt() is
    /// false. With three tracks where only the first has fvvt() true, the first line is 2 and the
    /// last is 4. With an empty list both are 1.
    /// </summary>
    private static int GetLastLineIndex(TrackList tracks)
    {
        return GetFirstLineIndex(tracks) + Enumerable.Count<TrackItem>(tracks, track => !track.fvvt());
    }

    /// <summary>
    /// Returns the 1-based position of the first track whose fvvt() is false. Returns 1 when the
    /// list is empty or every track has fvvt() true.
    /// </summary>
    private static int GetFirstLineIndex(TrackList tracks)
    {
        if (tracks.bjem() == 0)
        {
            return 1;
        }
        TrackItem[] trackArray = Enumerable.ToArray<TrackItem>(tracks);
        int index = Array.FindIndex<TrackItem>(trackArray, track => !track.fvvt());
        if (index < 0)
        {
            return 1;
        }
        return index + 1;
    }

    /// <summary>
    /// Finds a baseline for the first or last track on the Height side. The axis is the primary one
    /// when its cpww() is Height, otherwise the secondary one; the list is rows when that axis is
    /// Height, otherwise columns. A missing list, an empty list or a track without items yields 0.
    /// </summary>
    private float GetBaselineOffset(bool first)
    {
        TrackAxis axis = GetPrimaryAxis().cpww() == BoundsSpecified.Height ? GetPrimaryAxis() : GetSecondaryAxis();
        TrackList tracks = axis.cpww() == BoundsSpecified.Height ? GetRows() : GetColumns();
        if (tracks == null)
        {
            return 0f;
        }
        if (tracks.bjem() == 0)
        {
            return 0f;
        }
        LayoutEngine[] trackItems = (first ? Enumerable.First<TrackItem>(tracks) : Enumerable.Last<TrackItem>(tracks)).fvwc();
        if (!SequenceHelpers.HasElements<LayoutEngine>(trackItems))
        {
            return 0f;
        }
        // Items aligned by baseline on either goww() or goxc() take priority. The result is the
        // first such item's stored Opacity, or its axis fallback when none is stored, plus its
        // Step value.
        List<LayoutEngine> baselineItems = trackItems.Where(item =>
            item.GetOwner().__n93f775d9311eccc266068390().goww() == AlignMode.Baseline
            || item.GetOwner().__n93f775d9311eccc266068390().goxc() == AlignMode.Baseline).ToList();
        if (SequenceHelpers.HasItems<LayoutEngine>(baselineItems))
        {
            LayoutEngine baselineItem = baselineItems[0];
            float? baseline = baselineItem.GetOwner().Opacity();
            float offset = baseline.HasValue ? baseline.GetValueOrDefault() : GetAxisFallback(baselineItem.GetOwner(), axis.cpww());
            return (float)baselineItem.GetOwner().Step() + offset;
        }
        // With no baseline-aligned item, the items are ordered by writing mode and direction and
        // the first or last one is chosen. Its value is returned without adding Step.
        IEnumerable<LayoutEngine> ordered = null;
        switch (container.__n93f775d9311eccc266068390().gopj())
        {
            // HorizontalTb orders items by the column lines in GetHeightBounds. VerticalRl and
            // every other mode order by the row lines in GetWidthBounds. LeftToRight sorts
            // ascending by start line, the other direction sorts descending by end line, and goxg
            // breaks ties.
            case nuy.HorizontalTb:
                if (container.__n93f775d9311eccc266068390().gopb() == OrderKind.LeftToRight)
                {
                    ordered = trackItems.OrderBy(item => item.GetHeightBounds().ayta()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                else
                {
                    ordered = trackItems.OrderByDescending(item => item.GetHeightBounds().aytc()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                break;
            case nuy.VerticalRl:
                if (container.__n93f775d9311eccc266068390().gopb() == OrderKind.LeftToRight)
                {
                    ordered = trackItems.OrderBy(item => item.GetWidthBounds().ayta()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                else
                {
                    ordered = trackItems.OrderByDescending(item => item.GetWidthBounds().aytc()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                break;
            default:
                if (container.__n93f775d9311eccc266068390().gopb() == OrderKind.LeftToRight)
                {
                    ordered = trackItems.OrderBy(item => item.GetWidthBounds().ayta()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                else
                {
                    ordered = trackItems.OrderByDescending(item => item.GetWidthBounds().aytc()).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg());
                }
                break;
        }
        if (ordered != null)
        {
            LayoutEngine chosen = first ? ordered.First() : ordered.Last();
            float? value = chosen.GetOwner().Opacity();
            if (!value.HasValue)
            {
                return GetAxisFallback(chosen.GetOwner(), axis.cpww());
            }
            return value.GetValueOrDefault();
        }
        return 0f;
    }

    /// <summary>
    /// Supplies a baseline when an item has none stored: Fill for the Width axis and Padding for
    /// Height. Any other BoundsSpecified value throws NotSupportedException.
    /// </summary>
    private static float GetAxisFallback(IElementNode3 node, BoundsSpecified axis)
    {
        if (axis == BoundsSpecified.Width)
        {
            return (float)node.Fill();
        }
        if (axis == BoundsSpecified.Height)
        {
            return (float)node.Padding();
        }
        throw new NotSupportedException();
    }

    private sealed partial class ItemArranger
    {
        /// <summary>
        /// These five fields are copies taken in the constructor, so the engine must set its own
        /// container, context, available and parent before creating the arranger.
        /// </summary>
        private LayoutContainer container;
        private LayoutContext context;
        private LayoutLength available;
        private IElementNode3 parent;
        private LayoutEngine2 engine;

        /// <summary>
        /// Selects which item measurement Distribute reads as the contribution. Base calls
        /// ComputeBaseOffset. Leading and Trailing read the spaces stored by SizeSpanningItems.
        /// Start calls ComputeStartOffset with the current track's fvvd(). End calls
        /// ComputeEndOffset.
        /// </summary>
        private enum SizeSource
        {
            Base,
            Leading,
            Trailing,
            End,
            Start
        }

        internal ItemArranger(LayoutEngine2 engine)
        {
            this.engine = engine;
            container = engine.container;
            context = engine.context;
            available = engine.available;
            parent = engine.parent;
        }

        /// <summary>
        /// Columns are resolved before rows, then the container's width and height are set from the
        /// results, then the tracks are positioned. DistributeTracks reads the gzav() values that
        /// ResolveTracks writes at its end, so it must come after both ResolveTracks calls.
        /// </summary>
        public void ResolveSizes()
        {
            ResolveTracks(engine.GetColumns());
            ResolveTracks(engine.GetRows());
            // The container width depends on gomu(). bprm uses gmxl. bprn, bpre and bprh use gmxk
            // with the adjustments below. Any other case leaves Background unchanged.
            if (container.__n93f775d9311eccc266068390().gomu().bprm())
            {
                container.Background((LayoutLength)LayoutMath.gmxl(context, container, false));
            }
            else if (container.__n93f775d9311eccc266068390().gomu().bprn() || container.__n93f775d9311eccc266068390().gomu().bpre() || container.__n93f775d9311eccc266068390().gomu().bprh())
            {
                float width = LayoutMath.gmxk(context, container, false);
                // For bprh, the measured width never falls below the current Background.
                if (container.__n93f775d9311eccc266068390().gomu().bprh())
                {
                    width = Math.Max(width, (float)container.Background());
                }
                else if (container.__n93f775d9311eccc266068390().gomu().bpre())
                {
                    // For bpre with gona() bprr or bprh in HorizontalTb or HorizontalBt mode, the
                    // width is raised to at least Points() and then passed through gmwy.
                    if (container.__n93f775d9311eccc266068390().gona().bprr() || container.__n93f775d9311eccc266068390().gona().bprh())
                    {
                        if (container.__n93f775d9311eccc266068390().gopj() == nuy.HorizontalTb || container.__n93f775d9311eccc266068390().gopj() == nuy.HorizontalBt)
                        {
                            width = Math.Max(width, (float)container.Points());
                            width = LayoutMath.gmwy((IElementNode3)container, false, (LayoutLength)width);
                        }
                    }
                }
                container.Background((LayoutLength)width);
            }
            // The height is computed from the tracks on the secondary axis's side: rows when its
            // cpww() is Height, otherwise columns.
            TrackItem[] crossTracks = Enumerable.ToArray<TrackItem>(engine.GetSecondaryAxis().cpww() == BoundsSpecified.Height ? engine.GetRows() : engine.GetColumns());
            container.Clip(ComputeContentSize(container, crossTracks));
            DistributeTracks();
            fncp(null);
        }

        /// <summary>
        /// The global:: qualifier is required because, inside this nested class, the name
        /// ItemArranger resolves to the nested class itself. The qualifier reaches the top-level
        /// type whose bqfl is called.
        /// </summary>
        public void ApplyMargins(LayoutContext layoutContext, IElementNode3 node)
        {
            if (container.IsVisible())
            {
                global::ItemArranger.bqfl(container, layoutContext, node);
            }
            else if (!node.Background().bpre())
            {
                GroupLayout.gbsj(layoutContext, container, node);
            }
            // The lower bound is Markers() unless that value is bpre or bprm, in which case it is
            // 0. The upper bound is Series() unless that value is bpre or bprn, in which case it
            // is bpqt. Clip is then rebuilt as bprb(lower, bprc(Clip, upper)), the same nesting
            // ClampSize uses. A bpre Clip is left alone.
            LayoutLength minHeight = !container.Markers().bpre() && !container.Markers().bprm() ? container.Markers() : (LayoutLength)0;
            LayoutLength maxHeight = !container.Series().bpre() && !container.Series().bprn() ? container.Series() : LayoutLength.bpqt;
            if (!container.Clip().bpre())
            {
                container.Clip(LayoutLength.bprb(minHeight, LayoutLength.bprc(container.Clip(), maxHeight)));
            }
        }

        /// <summary>
        /// Computes a node's length on one axis. A gomu (Width) or gomw (Height) value that passes
        /// bprr is returned without bounding. For Width, bprn calls gmwj and bprm calls gmwi. When
        /// Points and Lines both pass bprf, gmwj is used as well. Otherwise the result is the
        /// parent's Background minus the node's Axis and Grid (each taken as 0 when bpre), Labels2,
        /// Callout, Border and Header.
        /// </summary>
        public static LayoutLength ComputeSpan(IElementNode3 node, BoundsSpecified axis, IElementNode3 parentNode, LayoutContext layoutContext, LayoutLength availableHeight)
        {
            LayoutLength size = axis == BoundsSpecified.Width ? node.__n93f775d9311eccc266068390().gomu() : node.__n93f775d9311eccc266068390().gomw();
            if (size.bprr())
            {
                return size;
            }
            if (size.bprn() && axis == BoundsSpecified.Width)
            {
                size = (LayoutLength)LayoutMath.gmwj(layoutContext, node, false);
            }
            else if (size.bprm() && axis == BoundsSpecified.Width)
            {
                size = (LayoutLength)LayoutMath.gmwi(layoutContext, node, false);
            }
            else if (axis == BoundsSpecified.Width)
            {
                if (node.Points().bprf() && node.Lines().bprf())
                {
                    size = (LayoutLength)LayoutMath.gmwj(layoutContext, node, false);
                }
                else
                {
                    size = parentNode.Background() - (node.Axis().bpre() ? (LayoutLength)0 : node.Axis()) - (node.Grid().bpre() ? (LayoutLength)0 : node.Grid()) - node.Labels2() - node.Callout() - node.Border() - node.Header();
                }
            }
            else
            {
                // Height never takes the bprn or bprm branches. When gonc and gone both pass bprf,
                // the result is bprc of the two.
                if (node.__n93f775d9311eccc266068390().gonc().bprf() && node.__n93f775d9311eccc266068390().gone().bprf())
                {
                    size = LayoutLength.bprc(node.__n93f775d9311eccc266068390().gonc(), node.__n93f775d9311eccc266068390().gone());
                }
                else
                {
                    // Otherwise the height starts as availableHeight less the node's
                    // __ne15981ccda7353345d42b6af value. It goes through bprc with the parent's
                    // Clip unless that is bpre. It then loses Ticks and Image (each taken as 0
                    // when bpre), Tail, Bars, Footer and Stroke.
                    LayoutLength height = availableHeight - node.__ne15981ccda7353345d42b6af();
                    if (!parentNode.Clip().bpre())
                    {
                        height = LayoutLength.bprc(height, parentNode.Clip());
                    }
                    size = height - (node.Ticks().bpre() ? (LayoutLength)0 : node.Ticks()) - (node.Image().bpre() ? (LayoutLength)0 : node.Image()) - node.Tail() - node.Bars() - node.Footer() - node.Stroke();
                }
            }
            // Every computed case goes through ClampSize; only the early bprr return skips it.
            size = ClampSize(node, axis, size);
            return size;
        }

        /// <summary>
        /// The bounds are Lines and Points for Width, and Markers and Series for Height. When both
        /// bounds pass bprr and the lower exceeds the upper, the upper is raised to match, so the
        /// lower bound wins. A size that fails bprr is returned untouched.
        /// </summary>
        public static LayoutLength ClampSize(IElementNode3 node, BoundsSpecified axis, LayoutLength size)
        {
            LayoutLength max = axis == BoundsSpecified.Width ? node.Points() : node.Series();
            LayoutLength min = axis == BoundsSpecified.Width ? node.Lines() : node.Markers();
            if (max.bprr() && min.bprr() && min > max)
            {
                max = min;
            }
            if (size.bprr())
            {
                size = LayoutLength.bprb(min, LayoutLength.bprc(size, max));
            }
            return size;
        }

        /// <summary>
        /// Computes the container height from its tracks. When gomw() fails bprr, the tracks whose
        /// gzav() passes bprr are summed. If only some tracks qualify, the sum becomes the lower
        /// bound; if all qualify, it replaces the height. For qualifying values 40 and 60 plus one
        /// track that does not qualify, the lower bound becomes 100. For 40, 60 and 20, all
        /// qualifying, the height becomes 120.
        /// </summary>
        internal LayoutLength ComputeSpacing(TrackItem[] tracks)
        {
            LayoutLength minHeight = !container.Markers().bpre() && !container.Markers().bprm() ? container.Markers() : (LayoutLength)0;
            LayoutLength maxHeight = !container.Series().bpre() && !container.Series().bprn() ? container.Series() : LayoutLength.bpqt;
            LayoutLength height = container.Clip();
            if (!container.__n93f775d9311eccc266068390().gomw().bprr())
            {
                TrackItem[] fixedTracks = tracks.Where(track => track.fvvf().gzav().bprr()).ToArray();
                float total = fixedTracks.Sum(track => (float)track.fvvf().gzav());
                if (fixedTracks.Length != 0)
                {
                    if (fixedTracks.Length != tracks.Length)
                    {
                        minHeight = (LayoutLength)total;
                    }
                    else
                    {
                        height = (LayoutLength)total;
                    }
                }
            }
            // A bpre height is returned without applying the bounds.
            if (!height.bpre())
            {
                height = LayoutLength.bprb(minHeight, LayoutLength.bprc(height, maxHeight));
            }
            return height;
        }

        /// <summary>
        /// bpre and bprh heights are recomputed from the tracks. Any other height keeps the
        /// container's Clip, bounded by ClampSize on the Height axis.
        /// </summary>
        internal LayoutLength ComputeContentSize(LayoutContainer target, TrackItem[] tracks)
        {
            if (target.__n93f775d9311eccc266068390().gomw().bpre() || target.__n93f775d9311eccc266068390().gomw().bprh())
            {
                return ComputeSpacing(tracks);
            }
            return ClampSize(target, BoundsSpecified.Height, target.Clip());
        }

        /// <summary>
        /// Places items vertically inside their areas, one track at a time on the secondary axis's
        /// side: row tracks (0) when that axis is Height, column tracks (1) otherwise.
        /// AdjustAlignment passes false because it has already run PrepareItems.
        /// </summary>
        internal void PositionItems(List<LayoutEngine> items, bool prepare)
        {
            if (prepare)
            {
                PrepareItems(items);
            }
            foreach (TrackItem track in items.SelectMany(item => item.GetItemsFor((ushort)(engine.GetSecondaryAxis().cpww() == BoundsSpecified.Height ? 0 : 1))))
            {
                LayoutEngine[] trackItems = track.fvwc();
                // The first pass stores a baseline on each owner, using its Legend value as the
                // fallback, and keeps the largest. The second pass shifts baseline-aligned items
                // so that their baselines meet that maximum.
                float maxBaseline = 0f;
                foreach (LayoutEngine item in trackItems)
                {
                    item.GetOwner().Opacity(new float?(ComputeBaseline(item.GetOwner(), (float)item.GetOwner().Legend())));
                    maxBaseline = Math.Max(maxBaseline, item.GetOwner().Opacity().GetValueOrDefault());
                }
                foreach (LayoutEngine item in trackItems)
                {
                    // Items whose render context has no area keep the position PrepareItems gave
                    // them.
                    IElementNode3 area = item.GetRenderContext().dllo();
                    if (area == null)
                    {
                        continue;
                    }
                    IElementNode3 owner = item.GetOwner();
                    LayoutLength areaHeight = area.Clip();
                    // goqr and goqt values that pass bprh are resolved against the area height
                    // through gndf before the alignment step.
                    if (owner.__n93f775d9311eccc266068390().goqr().bprh())
                    {
                        owner.Ticks(SizeMath.gndf(owner.__n93f775d9311eccc266068390().goqr(), areaHeight));
                    }
                    if (owner.__n93f775d9311eccc266068390().goqt().bprh())
                    {
                        owner.Image(SizeMath.gndf(owner.__n93f775d9311eccc266068390().goqt(), areaHeight));
                    }
                    LayoutLength ownHeight = owner.Legend();
                    LayoutLength top = area.Note();
                    cvv bounds = engine.GetPrimaryAxis().cpww() == BoundsSpecified.Width ? item.GetWidthBounds() : item.GetHeightBounds();
                    // A hidden owner whose bounds on the chosen side pass aytg is not aligned. It
                    // is placed at the container's __ne15981ccda7353345d42b6af value plus Footer.
                    if (owner.IsHidden() && bounds.aytg())
                    {
                        owner.Sequence(container.__ne15981ccda7353345d42b6af() + container.Footer());
                        continue;
                    }
                    // free is the area height minus the item height, passed through bprb with 0.
                    // Take an area at top 10 that is 100 high and an item 40 high, so free is 60.
                    // The End-type modes give 70, Center gives 40 and the default gives 10.
                    // Baseline, with a track maximum of 30 and an own baseline of 18, gives 22.
                    LayoutLength free = LayoutLength.bprb(areaHeight - ownHeight, (LayoutLength)0);
                    switch (item.ResolveAlignment(container, BoundsSpecified.Height))
                    {
                        case AlignMode.End:
                        case AlignMode.SelfEnd:
                        case AlignMode.Right:
                            owner.Sequence(top + free);
                            break;
                        case AlignMode.Center:
                            owner.Sequence(top + free / (LayoutLength)2);
                            break;
                        case AlignMode.Baseline:
                            float baseline = owner.Opacity().GetValueOrDefault();
                            owner.Sequence(top + (LayoutLength)(maxBaseline - baseline));
                            break;
                        default:
                            owner.Sequence(top);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Places items horizontally inside their areas, then calls PositionItems for the vertical
        /// side. PrepareItems runs first, giving each item a new render context and measured sizes.
        /// </summary>
        internal void AdjustAlignment()
        {
            PrepareItems(engine.GetItems());
            foreach (LayoutEngine item in engine.GetItems())
            {
                IElementNode3 owner = item.GetOwner();
                IElementNode3 area = item.GetRenderContext().dllo();
                if (area == null)
                {
                    continue;
                }
                LayoutLength left = area.Caption();
                LayoutLength areaWidth = area.Background();
                cvv bounds = engine.GetPrimaryAxis().cpww() == BoundsSpecified.Width ? item.GetHeightBounds() : item.GetWidthBounds();
                // A hidden owner whose bounds on this side pass aytg moves to the area's left edge
                // only when Shape() is bpre or bpri. Otherwise its position is left as it was.
                if (owner.IsHidden() && bounds.aytg())
                {
                    if (!owner.Shape().bpre() && !owner.Shape().bpri())
                    {
                        continue;
                    }
                    owner.Step(left);
                    continue;
                }
                LayoutLength ownWidth = owner.Labels();
                // RightToLeft order and VerticalRl mode both mirror the alignment. The start edge
                // becomes the area's right edge minus the item width, and End moves the item
                // leftwards from there.
                bool reversed = container.__n93f775d9311eccc266068390().gopb() == OrderKind.RightToLeft || container.__n93f775d9311eccc266068390().gopj() == nuy.VerticalRl;
                if (owner.__n93f775d9311eccc266068390().goqv().bprh())
                {
                    owner.Axis(SizeMath.gndf(owner.__n93f775d9311eccc266068390().goqv(), areaWidth));
                }
                if (owner.__n93f775d9311eccc266068390().goqx().bprh())
                {
                    owner.Grid(SizeMath.gndf(owner.__n93f775d9311eccc266068390().goqx(), areaWidth));
                }
                if (reversed)
                {
                    left += areaWidth;
                    left -= ownWidth;
                }
                // Take an area at 0 that is 100 wide and an item 30 wide, so free is 70.
                // Left-to-right gives 70 for End, 35 for Center and 0 by default. Reversed, the
                // start becomes 70, giving 0 for End, 35 for Center and 70 by default. A negative
                // free becomes 0, so an oversized item stays at the start edge.
                LayoutLength free = areaWidth - ownWidth;
                if (free < (LayoutLength)0)
                {
                    free = (LayoutLength)0;
                }
                switch (item.ResolveAlignment(container, BoundsSpecified.Width))
                {
                    case AlignMode.End:
                    case AlignMode.SelfEnd:
                    case AlignMode.FlexEnd:
                    case AlignMode.Right:
                        owner.Step(reversed ? left - free : left + free);
                        break;
                    case AlignMode.Center:
                        owner.Step(reversed ? left - free / (LayoutLength)2 : left + free / (LayoutLength)2);
                        break;
                    default:
                        owner.Step(left);
                        break;
                }
            }
            PositionItems(engine.GetItems(), false);
        }

        /// <summary>
        /// Gives each item a fresh render context. The context is named after a template area only
        /// when that area's row and column lines equal the item's exactly, so an item covering part
        /// of an area gets a null name. Each owner is then moved to the context's box and measured
        /// on both axes.
        /// </summary>
        private void PrepareItems(List<LayoutEngine> items)
        {
            foreach (LayoutEngine item in items)
            {
                NamedArea area = null;
                if (engine.areas != null)
                {
                    area = engine.areas.FirstOrDefault(candidate =>
                        candidate.dlki() == item.GetWidthBounds().ayta()
                        && candidate.dlkm() == item.GetHeightBounds().ayta()
                        && candidate.dlkk() == item.GetWidthBounds().aytc()
                        && candidate.dlko() == item.GetHeightBounds().aytc());
                }
                string areaName = area == null ? null : area.dlkq();
                mqd renderContext = new mqd(item);
                renderContext.dlkr(areaName);
                item.SetRenderContext(renderContext);
                renderContext.dllq(container, context, container.dyrn().cpww());
                IElementNode3 box = renderContext.dllo();
                if (box == null)
                {
                    continue;
                }
                IElementNode3 owner = item.GetOwner();
                owner.Step(box.Caption());
                owner.Sequence(box.Note());
                // When the secondary axis is Width, its extent is stored as Background and the
                // primary extent as Clip; otherwise the two slots are swapped.
                float crossSize = item.MeasureExtent(engine.GetSecondaryAxis().cpww(), (IContentSession)box, container, context, available, engine.measuring);
                float mainSize = item.MeasureExtent(engine.GetPrimaryAxis().cpww(), (IContentSession)box, container, context, available, engine.measuring);
                if (engine.GetSecondaryAxis().cpww() == BoundsSpecified.Width)
                {
                    owner.Background((LayoutLength)crossSize);
                    owner.Clip((LayoutLength)mainSize);
                }
                else
                {
                    owner.Clip((LayoutLength)crossSize);
                    owner.Background((LayoutLength)mainSize);
                }
                // The cast requires every hidden owner to be an ooc. When the original node's gomu
                // or gomw fails bprr and the matching bounds pass aytg, the measured size is
                // written back through gomv or gomx.
                if (owner.IsHidden())
                {
                    IElementNode3 original = ((ooc)owner).gnnl();
                    if (!original.__n93f775d9311eccc266068390().gomu().bprr() && item.GetHeightBounds().aytg())
                    {
                        owner.__n93f775d9311eccc266068390().gomv(owner.Background());
                    }
                    if (!original.__n93f775d9311eccc266068390().gomw().bprr() && item.GetWidthBounds().aytg())
                    {
                        owner.__n93f775d9311eccc266068390().gomx(owner.Clip());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node's stored Opacity when present. Otherwise it takes the largest child
        /// baseline plus that child's __ne15981ccda7353345d42b6af value, or uses the fallback for a
        /// node without children, and stores the result. Children at offsets 5 and 20 with
        /// baselines 12 and 8 give 17 and 28, so the result is 28. The running maximum starts at 0,
        /// so a node with children never gets a negative value.
        /// </summary>
        private float ComputeBaseline(IElementNode3 node, float fallback)
        {
            if (node.Opacity().HasValue)
            {
                return node.Opacity().Value;
            }
            if (node.Alignment().Any())
            {
                float baseline = 0f;
                foreach (IElementNode3 child in node.Alignment())
                {
                    float childBaseline = ComputeBaseline(child, fallback) + (float)child.__ne15981ccda7353345d42b6af();
                    baseline = Math.Max(baseline, childBaseline);
                }
                node.Opacity(new float?(baseline));
                return baseline;
            }
            node.Opacity(new float?(fallback));
            return node.Opacity().Value;
        }

        /// <summary>
        /// The free space is the container's Background (Width) or Clip (Height) minus the sum of
        /// the tracks' gzbd(). When that size fails bprr, ComputeSpan supplies it instead. A width
        /// of 300 with tracks of 100 and 80 leaves 120. A size that passes bprk yields bpqt.
        /// </summary>
        private LayoutLength GetFreeSpace(IEnumerable<TrackItem> tracks, BoundsSpecified axis)
        {
            LayoutLength used = (LayoutLength)0;
            foreach (TrackItem track in tracks)
            {
                used += track.fvvf().gzbd();
            }
            LayoutLength size = axis == BoundsSpecified.Width ? container.Background() : container.Clip();
            if (!size.bprr())
            {
                size = ComputeSpan(container, axis, parent, context, available);
            }
            if (size.bprk())
            {
                return LayoutLength.bpqt;
            }
            return size - used;
        }

        /// <summary>
        /// Sizes one track list in a fixed order: starting bounds, content contributions, growth
        /// into free space, flexible factors, then stretching. Each step reads what the earlier
        /// steps wrote. Rows (bjek() 0) use the secondary axis and columns use the primary one.
        /// </summary>
        private void ResolveTracks(TrackList tracks)
        {
            if (tracks.bjem() == 0)
            {
                return;
            }
            TrackAxis axis = tracks.bjek() == 0 ? engine.GetSecondaryAxis() : engine.GetPrimaryAxis();
            LayoutLength size = axis.cpww() == BoundsSpecified.Width ? container.__n93f775d9311eccc266068390().gomu() : container.__n93f775d9311eccc266068390().gomw();
            LayoutLength parentSize = axis.cpww() == BoundsSpecified.Width ? parent.__n93f775d9311eccc266068390().gomu() : parent.__n93f775d9311eccc266068390().gomw();
            // A bprh container size is resolved against the parent's size on the same axis. A bpre
            // size on the primary Width axis takes the parent's Background when the container is
            // selected, not italic and not hidden.
            if (size.bprh() && parentSize.bprr())
            {
                size = SizeMath.gndf(size, parentSize);
            }
            else if (size.bpre() && container.IsSelected() && !container.IsItalic() && !container.IsHidden() && axis.cpww() == container.dyrn().cpww() && axis.cpww() == BoundsSpecified.Width)
            {
                size = parent.Background();
            }
            InitTrackSizes(tracks, size, axis.cpww());
            SizeSpanningItems(tracks, size, axis.cpww());
            ExpandTracks(tracks, axis.cpww());
            SizeFlexibleTracks(tracks, size, axis.cpww());
            StretchAutoTracks(tracks, size, axis.cpww());
            // The resolved gzbd() is copied into gzav(). DistributeTracks, ComputeSpacing and the
            // placement-time readers later use gzav() as the track's size.
            foreach (TrackItem track in tracks)
            {
                track.fvvf().gzaw(track.fvvf().gzbd());
            }
        }

        /// <summary>
        /// Sets minSize (gzbe) and maxSize (gzbg) for each track. Tracks with fvvd() 2 take gzav as
        /// minSize and bpqr as maxSize. A bprr gzav fixes both values. A bprh gzav with a bprr size
        /// is resolved through gndf, written back into gzav, and fixes both. Other tracks use gzax
        /// and gzaz where these pass bprr, or a bprh gzaz resolved against a bprr size. maxSize is
        /// raised to minSize when it is smaller and fails bprk.
        /// </summary>
        private void InitTrackSizes(TrackList tracks, LayoutLength size, BoundsSpecified axis)
        {
            foreach (TrackItem track in tracks)
            {
                LayoutLength minSize = LayoutLength.bpqr;
                LayoutLength maxSize = LayoutLength.bpqt;
                if (track.fvvd() == 2)
                {
                    minSize = track.fvvf().gzav();
                    maxSize = LayoutLength.bpqr;
                }
                else if (track.fvvf().gzav().bprr())
                {
                    minSize = track.fvvf().gzav();
                    maxSize = minSize;
                }
                else if (track.fvvf().gzav().bprh() && size.bprr())
                {
                    minSize = SizeMath.gndf(track.fvvf().gzav(), size);
                    track.fvvf().gzaw(minSize);
                    maxSize = minSize;
                }
                else
                {
                    if (track.fvvf().gzax().bprr())
                    {
                        minSize = track.fvvf().gzax();
                    }
                    else
                    {
                        minSize = LayoutLength.bpqr;
                    }
                    if (track.fvvf().gzaz().bprr())
                    {
                        maxSize = track.fvvf().gzaz();
                    }
                    else if (track.fvvf().gzaz().bprh() && size.bprr())
                    {
                        maxSize = SizeMath.gndf(track.fvvf().gzaz(), size);
                    }
                    else
                    {
                        maxSize = LayoutLength.bpqt;
                    }
                    if (!maxSize.bprk() && maxSize < minSize)
                    {
                        maxSize = minSize;
                    }
                }
                track.fvvf().gzbe(minSize);
                track.fvvf().gzbg(maxSize);
            }
        }

        /// <summary>
        /// Runs passes over items that all span the same number of tracks. The passes with useBase
        /// true raise gzbd. The first covers tracks whose gzax passes bprs, using Start when size
        /// is bprm or bprn and Base otherwise. Then come Leading for bprm or bprn gzax, and two
        /// Trailing passes when size is bprn. Limits are then lifted to gzbd, and two passes with
        /// useBase false raise gzbf. When flexible is true, every pass targets the gzbh tracks
        /// instead of its filter.
        /// </summary>
        private void DistributeToSpanning(ushort direction, List<LayoutEngine> items, LayoutLength size, BoundsSpecified axis, bool flexible)
        {
            foreach (LayoutEngine item in items)
            {
                List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                if (size.bprm() || size.bprn())
                {
                    Distribute(tracks, item, axis, SizeSource.Start, track => track.fvvf().gzax().bprs(), true, flexible, false);
                }
                else
                {
                    Distribute(tracks, item, axis, SizeSource.Base, track => track.fvvf().gzax().bprs(), true, flexible, false);
                }
            }
            foreach (LayoutEngine item in items)
            {
                List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                Distribute(tracks, item, axis, SizeSource.Leading, track => track.fvvf().gzax().bprm() || track.fvvf().gzax().bprn(), true, flexible, false);
            }
            if (size.bprn())
            {
                foreach (LayoutEngine item in items)
                {
                    List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                    Distribute(tracks, item, axis, SizeSource.Trailing, track => track.fvvf().gzax().bprn() || track.fvvf().gzax().bpre(), true, flexible, false);
                }
                foreach (LayoutEngine item in items)
                {
                    List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                    Distribute(tracks, item, axis, SizeSource.Trailing, track => track.fvvf().gzax().bprn(), true, flexible, false);
                }
            }
            // Raising every gzbf to at least gzbd here means the limit passes below never start
            // beneath the base size.
            foreach (LayoutEngine item in items)
            {
                foreach (TrackItem track in item.GetItemsFor(direction).ToList().Where(track => track.fvvf().gzbf() < track.fvvf().gzbd()))
                {
                    track.fvvf().gzbg(track.fvvf().gzbd());
                }
            }
            foreach (LayoutEngine item in items)
            {
                List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                // Only this pass sets markInfinite, so only its growth records fvvo(true) on
                // tracks whose gzbf passed bprk.
                Distribute(tracks, item, axis, SizeSource.Leading, track => track.fvvf().gzaz().bprs(), false, flexible, true);
            }
            foreach (LayoutEngine item in items)
            {
                List<TrackItem> tracks = item.GetItemsFor(direction).ToList();
                Distribute(tracks, item, axis, SizeSource.Trailing, track => track.fvvf().gzaz().bprn(), false, flexible, false);
            }
        }

        /// <summary>
        /// Gives an item in flexible tracks whatever length it needs beyond what its tracks already
        /// hold. When the factors total at least 1, the extra is shared by factor: 90 over factors
        /// 1 and 2 gives 30 and 60. With a smaller total, free times the total is shared by factor
        /// and the rest is split evenly. For example, 100 over factors 0.2 and 0.3 shares 50 as 20
        /// and 30, then 25 each, giving 45 and 55.
        /// </summary>
        private void GrowSpanningItem(LayoutEngine item, ushort direction, BoundsSpecified axis)
        {
            TrackItem[] tracks = item.GetItemsFor(direction);
            TrackItem[] flexibleTracks = tracks.Where(track => track.fvvf().gzbh()).ToArray();
            if (!SequenceHelpers.HasElements<TrackItem>(flexibleTracks))
            {
                return;
            }
            // used sums every spanned track, flexible or not, so the fixed tracks reduce the extra
            // before it is shared.
            float used = tracks.Sum(track => (float)track.fvvf().gzbd());
            LayoutLength target = LayoutEngine.ComputeBaseOffset(context, item, axis, container, available);
            if (target < (LayoutLength)used)
            {
                return;
            }
            float free = (float)target - used;
            if (free < 0f)
            {
                return;
            }
            float totalFactor = flexibleTracks.Sum(track => (float)track.fvvf().gzbi());
            if (totalFactor >= 1f)
            {
                foreach (TrackItem track in flexibleTracks)
                {
                    LayoutLength factor = track.fvvf().gzbi();
                    abjz sizing = track.fvvf();
                    sizing.gzbe(sizing.gzbd() + factor * (LayoutLength)free / (LayoutLength)totalFactor);
                }
            }
            else
            {
                float rest = free * totalFactor;
                foreach (TrackItem track in flexibleTracks)
                {
                    LayoutLength factor = track.fvvf().gzbi();
                    abjz sizing = track.fvvf();
                    sizing.gzbe(sizing.gzbd() + factor * (LayoutLength)rest / (LayoutLength)totalFactor);
                }
                foreach (TrackItem track in flexibleTracks)
                {
                    abjz sizing = track.fvvf();
                    sizing.gzbe(sizing.gzbd() + (LayoutLength)((free - rest) / flexibleTracks.Count()));
                }
            }
            // After growing, each flexible track's gzbd is passed through bprc with its own gzbf.
            foreach (TrackItem track in flexibleTracks)
            {
                track.fvvf().gzbe(LayoutLength.bprc(track.fvvf().gzbd(), track.fvvf().gzbf()));
            }
        }

        /// <summary>
        /// Sizes intrinsic tracks from their items. Each distinct item first stores a leading space
        /// from ComputeMinSize and a trailing space from ComputeAutoSize. Non-flexible tracks whose
        /// gzav passes bprs are sized from their single-track items. Items spanning 2, 3 or more
        /// tracks are then distributed in increasing span order, skipping any item that touches a
        /// flexible track. Items in flexible tracks are handled last, by GrowSpanningItem.
        /// </summary>
        private void SizeSpanningItems(TrackList tracks, LayoutLength size, BoundsSpecified axis)
        {
            ushort direction = tracks.bjek();
            foreach (LayoutEngine item in Enumerable.SelectMany<TrackItem, LayoutEngine>(tracks, track => track.fvwc()).Distinct().ToList())
            {
                item.SetLeadingSpace(LayoutEngine.ComputeMinSize(context, axis, item.GetOwner(), container, available));
                item.SetTrailingSpace(LayoutEngine.ComputeAutoSize(context, axis, item.GetOwner(), container, available));
            }
            List<TrackItem> intrinsicTracks = Enumerable.Where<TrackItem>(tracks, track => track.fvvf().gzav().bprs() && !track.fvvf().gzbh()).ToList();
            foreach (TrackItem track in intrinsicTracks)
            {
                LayoutEngine[] trackItems = track.fvwc();
                if (trackItems.Length == 0)
                {
                    continue;
                }
                // Only items spanning exactly one track in this direction set the track's own
                // sizes here. Larger spans are left to DistributeToSpanning.
                List<LayoutEngine> singleSpan = trackItems.Where(item => (direction == 0 ? item.GetWidthBounds().ayte() : item.GetHeightBounds().ayte()) == 1).ToList();
                if (singleSpan.Count == 0)
                {
                    continue;
                }
                LayoutLength minSize = track.fvvf().gzbd();
                LayoutLength maxSize = track.fvvf().gzbf();
                LayoutLength minFunction = track.fvvf().gzax();
                LayoutLength maxFunction = track.fvvf().gzaz();
                // minSize follows gzax. bprm takes the largest leading space and bprn the largest
                // trailing space. bpre or bprh takes the largest ComputeStartOffset. Any other
                // value passes the largest ComputeBaseOffset and gzax through bprb.
                if (minFunction.bprm())
                {
                    minSize = singleSpan.Max(item => item.GetLeadingSpace());
                }
                else if (minFunction.bprn())
                {
                    minSize = singleSpan.Max(item => item.GetTrailingSpace());
                }
                else if (minFunction.bpre() || minFunction.bprh())
                {
                    minSize = singleSpan.Max(item => LayoutEngine.ComputeStartOffset(context, item, axis, container, available, direction));
                }
                else
                {
                    minSize = LayoutLength.bprb(singleSpan.Max(item => LayoutEngine.ComputeBaseOffset(context, item, axis, container, available)), track.fvvf().gzax());
                }
                // With a bpre gzax and a bprr gzaz, minSize becomes bprc of gzaz and the largest
                // leading space. When that leading space exceeds gzaz, maxSize switches to the
                // largest trailing space.
                if (minFunction.bpre() && maxFunction.bprr())
                {
                    LayoutLength leading = singleSpan.Max(item => item.GetLeadingSpace());
                    minSize = LayoutLength.bprc(maxFunction, leading);
                    if (leading > maxFunction)
                    {
                        maxSize = singleSpan.Max(item => item.GetTrailingSpace());
                    }
                }
                // maxSize follows gzaz. bprm takes the largest leading space. bprs or bprq takes
                // the largest trailing space, adjusted through gzbb for bpro or through gndf for
                // bprh. Other values go through bprb with the current maxSize. Afterwards maxSize
                // is raised to minSize when it is smaller.
                if (maxFunction.bprm())
                {
                    maxSize = singleSpan.Max(item => item.GetLeadingSpace());
                }
                else if (maxFunction.bprs() || maxFunction.bprq())
                {
                    maxSize = singleSpan.Max(item => item.GetTrailingSpace());
                    if (maxFunction.bpro() && track.fvvf().gzbb().bprr())
                    {
                        maxSize = LayoutLength.bprb(LayoutLength.bprc(maxSize, track.fvvf().gzbb()), minSize);
                    }
                    else if (maxFunction.bprh() && size.bprr())
                    {
                        maxSize = LayoutLength.bprb(maxSize, SizeMath.gndf(maxFunction, size));
                    }
                }
                else
                {
                    maxSize = LayoutLength.bprb(maxSize, maxFunction);
                }
                if (maxSize < minSize)
                {
                    maxSize = minSize;
                }
                track.fvvf().gzbe(minSize);
                track.fvvf().gzbg(maxSize);
            }
            foreach (TrackItem track in intrinsicTracks)
            {
                LayoutEngine[] trackItems = track.fvwc();
                if (trackItems.Length == 0)
                {
                    continue;
                }
                int maxSpan = trackItems.Max(item => direction == 0 ? item.GetWidthBounds().ayte() : item.GetHeightBounds().ayte());
                // Span groups run from 2 upwards, so smaller spans set track sizes first and
                // larger spans only add what the tracks still lack.
                for (int span = 2; span <= maxSpan; span++)
                {
                    List<LayoutEngine> spanning = trackItems.Where(item =>
                        (direction == 0 ? item.GetWidthBounds().ayte() : item.GetHeightBounds().ayte()) == span
                        && item.GetItemsFor(direction).All(spanned => !spanned.fvvf().gzbh())).ToList();
                    if (spanning.Count != 0)
                    {
                        DistributeToSpanning(direction, spanning, size, axis, false);
                    }
                }
            }
            foreach (LayoutEngine item in Enumerable.SelectMany<TrackItem, LayoutEngine>(Enumerable.Where<TrackItem>(tracks, track => track.fvvf().gzbh()), track => track.fvwc()).Distinct().ToList())
            {
                GrowSpanningItem(item, direction, axis);
            }
            // Tracks whose gzbf still passes bprk get gzbf set equal to gzbd, so later steps see a
            // limit that matches the size.
            foreach (TrackItem track in Enumerable.Where<TrackItem>(tracks, track => track.fvvf().gzbf().bprk()))
            {
                track.fvvf().gzbg(track.fvvf().gzbd());
            }
        }

        /// <summary>
        /// Splits space evenly across the given tracks and returns the part that is not absorbed.
        /// Each track's planned value (fvvk) is its accumulated increase fvvh plus the share,
        /// capped by a limit. With space 90, fvvh 0 on every track and limits 20, 50 and 50, shares
        /// of 30 give 20, 30 and 30, so 10 is returned.
        /// </summary>
        private float FillTracks(float space, List<TrackItem> tracks, bool useBase)
        {
            if (tracks.Count == 0)
            {
                return space;
            }
            float share = space / tracks.Count;
            foreach (TrackItem track in tracks)
            {
                LayoutLength limit = LayoutLength.bpqt;
                // With useBase, the limit is gzbf, or bprc of gzbf and gzbb for a bpro gzav with a
                // bprr gzbb. Without useBase, that same case is limited by gzbb, a bprr gzbf
                // limits when fvvn() is false, and anything else gets bpqt.
                bool fitContent = track.fvvf().gzav().bpro() && track.fvvf().gzbb().bprr();
                if (useBase)
                {
                    limit = fitContent ? LayoutLength.bprc(track.fvvf().gzbf(), track.fvvf().gzbb()) : track.fvvf().gzbf();
                }
                else if (fitContent)
                {
                    limit = track.fvvf().gzbb();
                }
                else if (track.fvvf().gzbf().bprr() && !track.fvvn())
                {
                    limit = track.fvvf().gzbf();
                }
                LayoutLength planned = track.fvvh() + (LayoutLength)share;
                if (planned > limit)
                {
                    planned = limit;
                }
                track.fvvk(planned);
            }
            LayoutLength total = (LayoutLength)0;
            foreach (TrackItem track in tracks)
            {
                total += track.fvvj();
            }
            return Math.Max(0f, space - (float)total);
        }

        /// <summary>
        /// Spreads one item's contribution over the tracks it spans. When flexible is true the
        /// selected tracks are the flexible ones; otherwise they are the tracks that pass filter.
        /// Each selected track accumulates its increase in fvvh, the loop runs once per selected
        /// track, and the largest planned value from any run is kept. Increases are then added to
        /// gzbd when useBase is true, and to gzbf otherwise.
        /// </summary>
        private void Distribute(List<TrackItem> tracks, LayoutEngine item, BoundsSpecified axis, SizeSource source, Func<TrackItem, bool> filter, bool useBase, bool flexible, bool markInfinite)
        {
            if (tracks.Count == 0)
            {
                return;
            }
            List<TrackItem> selected;
            if (flexible)
            {
                selected = tracks.Where(track => track.fvvf().gzbh()).ToList();
            }
            else
            {
                selected = tracks.Where(filter).ToList();
            }
            foreach (TrackItem track in selected)
            {
                track.fvvi((LayoutLength)0);
            }
            foreach (TrackItem current in selected)
            {
                foreach (TrackItem track in selected)
                {
                    track.fvvk((LayoutLength)0);
                }
                LayoutLength contribution = LayoutLength.bpqr;
                switch (source)
                {
                    case SizeSource.Base:
                        contribution = LayoutEngine.ComputeBaseOffset(context, item, axis, container, available);
                        break;
                    case SizeSource.Leading:
                        contribution = item.GetLeadingSpace();
                        break;
                    case SizeSource.Trailing:
                        contribution = item.GetTrailingSpace();
                        break;
                    case SizeSource.Start:
                        contribution = LayoutEngine.ComputeStartOffset(context, item, axis, container, available, current.fvvd());
                        break;
                    case SizeSource.End:
                        contribution = LayoutEngine.ComputeEndOffset(context, item, axis, container, available);
                        break;
                }
                // used sums every spanned track, selected or not: gzbd when useBase, otherwise
                // gzbf, or gzbd where gzbf passes bprk. An item contributing 150 over tracks of 40
                // and 60 leaves 50 to spread.
                float used = tracks.Sum(track => (float)(useBase ? track.fvvf().gzbd() : track.fvvf().gzbf().bprk() ? track.fvvf().gzbd() : track.fvvf().gzbf()));
                float space = Math.Max(0f, (float)contribution - used);
                // For every source except Start, the contribution and used are the same in each
                // run. So when the item already fits, the method returns before any track size
                // changes.
                if (space <= 0f)
                {
                    return;
                }
                float remaining = FillTracks(space, selected, useBase);
                // Space the selected tracks cannot take is offered to the other spanned tracks.
                // Amounts planned there only reduce the remainder and are never written back.
                // Whatever still remains goes back to the selected tracks.
                if (!flexible && remaining > 0f)
                {
                    List<TrackItem> others = tracks.Where(track => !selected.Contains(track)).ToList();
                    if (others.Count > 0)
                    {
                        remaining = FillTracks(remaining, others, useBase);
                    }
                }
                if (remaining > 0f)
                {
                    FillTracks(remaining, selected, useBase);
                }
                foreach (TrackItem track in selected.Where(track => track.fvvj() > track.fvvh()))
                {
                    track.fvvi(track.fvvj());
                }
            }
            foreach (TrackItem track in selected)
            {
                if (useBase)
                {
                    abjz sizing = track.fvvf();
                    sizing.gzbe(sizing.gzbd() + track.fvvh());
                }
                else if (track.fvvf().gzbf().bprk())
                {
                    track.fvvf().gzbg(track.fvvf().gzbd() + track.fvvh());
                    track.fvvo(markInfinite);
                }
                else
                {
                    abjz sizing = track.fvvf();
                    sizing.gzbg(sizing.gzbf() + track.fvvh());
                }
            }
        }

        /// <summary>
        /// Grows the tracks into the container's free space, except that a bprm container width
        /// sets free to bpqr first. When the resulting total exceeds Points() for Width, or
        /// Series() for Height, GrowTracks runs again with that value.
        /// </summary>
        private void ExpandTracks(TrackList tracks, BoundsSpecified axis)
        {
            LayoutLength free = GetFreeSpace(tracks, axis);
            if (container.__n93f775d9311eccc266068390().gomu().bprm())
            {
                free = LayoutLength.bpqr;
            }
            GrowTracks(tracks, free);
            float total = Enumerable.Sum<TrackItem>(tracks, track => (float)track.fvvf().gzbd());
            if (axis == BoundsSpecified.Width && (LayoutLength)total > container.Points())
            {
                GrowTracks(tracks, container.Points());
                return;
            }
            if (axis == BoundsSpecified.Height && (LayoutLength)total > container.Series())
            {
                GrowTracks(tracks, container.Series());
            }
        }

        /// <summary>
        /// Shares free evenly among the tracks that are not fvvd() 2 and not yet frozen. A track
        /// that reaches its limit (gzbf when bprr, else bpqv) is capped and frozen through fvvm,
        /// and its unused share stays in free for the next round. A round in which nothing freezes
        /// ends the loop. Free 90 over limits 20, 100 and 100 gives 20, 30 and 30, then 35 and 35.
        /// Frozen flags stay on the tracks for later calls.
        /// </summary>
        private void GrowTracks(TrackList tracks, LayoutLength free)
        {
            if (free <= (LayoutLength)0)
            {
                return;
            }
            List<TrackItem> candidates = Enumerable.Where<TrackItem>(tracks, track => track.fvvd() != 2).ToList();
            while (free > (LayoutLength)0 && candidates.Any(track => !track.fvvl()))
            {
                List<TrackItem> open = candidates.Where(track => !track.fvvl()).ToList();
                int count = open.Count;
                if (count == 0)
                {
                    break;
                }
                LayoutLength share = free / (LayoutLength)count;
                bool frozen = false;
                foreach (TrackItem track in open)
                {
                    LayoutLength limit = track.fvvf().gzbf().bprr() ? track.fvvf().gzbf() : LayoutLength.bpqv;
                    LayoutLength grown = track.fvvf().gzbd() + share;
                    if (grown >= limit)
                    {
                        free -= limit - track.fvvf().gzbd();
                        track.fvvf().gzbe(limit);
                        track.fvvm(true);
                        frozen = true;
                    }
                    else
                    {
                        track.fvvf().gzbe(grown);
                        free -= share;
                    }
                }
                if (!frozen)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sizes flexible tracks from a single fraction per factor unit. When free passes bprr,
        /// FindFraction works on the target, or the fraction is 0 when nothing remains. Otherwise
        /// the fraction comes from the tracks' current sizes and from every item's own tracks, and
        /// the loop retries with the limit as target when the resulting total exceeds it. Each
        /// flexible track grows to fraction times factor but never shrinks.
        /// </summary>
        private void SizeFlexibleTracks(TrackList tracks, LayoutLength size, BoundsSpecified axis)
        {
            LayoutLength fraction = (LayoutLength)0;
            List<TrackItem> flexibleTracks = Enumerable.Where<TrackItem>(tracks, track => track.fvvf().gzbh()).ToList();
            if (!SequenceHelpers.HasItems<TrackItem>(flexibleTracks))
            {
                return;
            }
            LayoutLength span = ComputeSpan(container, axis, parent, context, available);
            // Columns (bjek() 1) use dyri() and rows use dyrh(), the same gap values that
            // EnsureTracks inserts.
            float gap = tracks.bjek() == 1 ? engine.container.dyri() : engine.container.dyrh();
            LayoutLength fixedSize = (LayoutLength)0;
            foreach (TrackItem track in Enumerable.Where<TrackItem>(tracks, track => !track.fvvf().gzbh()))
            {
                fixedSize += track.fvvf().gzbd();
            }
            LayoutLength target = size;
            bool retry;
            do
            {
                retry = false;
                LayoutLength free = target.bprr() ? target - fixedSize : LayoutLength.bpqs;
                if (free.bprr())
                {
                    if (free <= (LayoutLength)0)
                    {
                        fraction = (LayoutLength)0;
                    }
                    else
                    {
                        fraction = FindFraction(tracks, tracks.bjek(), target);
                    }
                }
                else
                {
                    fraction = (LayoutLength)0;
                    foreach (TrackItem track in flexibleTracks)
                    {
                        LayoutLength factor = track.fvvf().gzbi();
                        // A factor above 1 divides the track's current size; a smaller factor uses
                        // the size as it is. Tracks at 40 with factor 2 and at 30 with factor 1
                        // give 20 and 30. Before the item checks, the fraction is therefore 30 and
                        // the tracks would become 60 and 30.
                        LayoutLength perUnit = factor > (LayoutLength)1 ? track.fvvf().gzbd() / factor : track.fvvf().gzbd();
                        if (perUnit > fraction)
                        {
                            fraction = perUnit;
                        }
                    }
                    foreach (LayoutEngine item in engine.GetItems())
                    {
                        TrackItem[] itemTracks = item.GetItemsFor(tracks.bjek());
                        // Each item's target is its trailing space less the gaps between its
                        // tracks. A trailing space of 210 over two tracks with a gap of 10 gives
                        // 200.
                        target = item.GetTrailingSpace() - (LayoutLength)((itemTracks.Length - 1) * gap);
                        LayoutLength itemFraction = FindFraction(itemTracks, tracks.bjek(), target);
                        fraction = LayoutLength.bprb(fraction, itemFraction);
                    }
                    LayoutLength total = (LayoutLength)0;
                    foreach (TrackItem track in tracks)
                    {
                        if (track.fvvf().gzbh())
                        {
                            LayoutLength flexSize = fraction * track.fvvf().gzbi();
                            total += flexSize > track.fvvf().gzbd() ? flexSize : track.fvvf().gzbd();
                        }
                        else
                        {
                            total += track.fvvf().gzbd();
                        }
                    }
                    // Width totals are limited by ComputeSpan. Height totals are limited by
                    // ClampSize applied to the total itself.
                    LayoutLength limit = axis == BoundsSpecified.Width ? span : ClampSize(container, axis, total);
                    if (total > limit)
                    {
                        target = limit;
                        retry = true;
                    }
                }
            }
            while (retry);
            foreach (TrackItem track in flexibleTracks)
            {
                LayoutLength flexSize = fraction * track.fvvf().gzbi();
                if (flexSize > track.fvvf().gzbd())
                {
                    track.fvvf().gzbe(flexSize);
                }
            }
        }

        /// <summary>
        /// Adds leftover space to tracks whose gzaz is bpre or bprn, when this axis's alignment is
        /// Stretch or Normal (gows for Height, gowy for Width). A bprn or bpre size is first
        /// replaced by a measured one. For a container that is not visible, a bpre size instead
        /// takes bprb of the measurement and the parent size. Size 300 with 240 used and two such
        /// tracks adds 30 to each.
        /// </summary>
        private void StretchAutoTracks(TrackList tracks, LayoutLength size, BoundsSpecified axis)
        {
            AlignMode mode = axis == BoundsSpecified.Height ? container.__n93f775d9311eccc266068390().gows() : container.__n93f775d9311eccc266068390().gowy();
            if (mode != AlignMode.Stretch && mode != AlignMode.Normal)
            {
                return;
            }
            IEnumerable<TrackItem> autoTracks = Enumerable.Where<TrackItem>(tracks, track => track.fvvf().gzaz().bpre() || track.fvvf().gzaz().bprn());
            if (!autoTracks.Any())
            {
                return;
            }
            LayoutLength used = (LayoutLength)0;
            foreach (TrackItem track in tracks)
            {
                used += track.fvvf().gzbd();
            }
            LayoutLength parentSize = axis == BoundsSpecified.Width ? parent.Background() : parent.Clip();
            if (size.bprn() || size.bpre())
            {
                LayoutLength measured;
                if (axis == BoundsSpecified.Width)
                {
                    measured = (LayoutLength)LayoutMath.gmwj(context, (IElementNode3)container, false);
                }
                else
                {
                    measured = ComputeSpacing(Enumerable.ToArray<TrackItem>(tracks));
                }
                if (!container.IsVisible() && size.bpre() && measured.bprr() && parentSize.bprr())
                {
                    size = LayoutLength.bprb(measured, parentSize);
                }
                else
                {
                    size = measured;
                }
            }
            if (!size.bprr())
            {
                return;
            }
            LayoutLength free = size - used;
            if (free <= (LayoutLength)0)
            {
                return;
            }
            if (autoTracks.Any())
            {
                if (mode == AlignMode.Stretch || mode == AlignMode.Normal)
                {
                    if (!free.bprr())
                    {
                        if (axis == BoundsSpecified.Width && container.Lines().bprr())
                        {
                            free = container.Lines();
                        }
                        else if (axis == BoundsSpecified.Height && container.Markers().bprr())
                        {
                            free = container.Markers();
                        }
                    }
                    LayoutLength share = free / (LayoutLength)autoTracks.Count();
                    foreach (TrackItem track in autoTracks)
                    {
                        abjz sizing = track.fvvf();
                        sizing.gzbe(sizing.gzbd() + share);
                    }
                }
            }
        }

        /// <summary>
        /// Positions the primary-axis tracks: columns when that axis is Width, rows otherwise. The
        /// free space is always measured against the container width. Each track's position is the
        /// container's Caption plus the sizes before it plus an offset from gowy(). RightToLeft
        /// order and VerticalRl start at Caption plus Background and run backwards.
        /// </summary>
        private void DistributeTracks()
        {
            TrackList tracks = engine.GetPrimaryAxis().cpww() == BoundsSpecified.Width ? engine.GetColumns() : engine.GetRows();
            float free = (float)GetFreeSpace(tracks, BoundsSpecified.Width);
            LayoutLength width = container.Background();
            LayoutLength position = container.Caption();
            bool reversed = container.__n93f775d9311eccc266068390().gopb() == OrderKind.RightToLeft || container.__n93f775d9311eccc266068390().gopj() == nuy.VerticalRl;
            if (reversed)
            {
                position += width;
            }
            AlignMode mode = container.__n93f775d9311eccc266068390().gowy();
            // count leaves out fvvd() 2 tracks. Those still advance the position but never receive
            // spacing.
            int count = Enumerable.Where<TrackItem>(tracks, track => track.fvvd() != 2).ToList().Count;
            float step = 0f;
            float offset = 0f;
            // Take Caption 0, width 300 and tracks of 100 and 80, leaving 120 free. Center places
            // the tracks at 60 and 160, SpaceBetween at 0 and 220, and SpaceAround at 30 and 190.
            // End shifts by the whole free space; when reversed its offset is 0, so the leftover
            // ends up on the left.
            switch (mode)
            {
                case AlignMode.End:
                case AlignMode.FlexEnd:
                case AlignMode.Right:
                    offset = reversed ? 0f : free;
                    break;
                case AlignMode.Center:
                    offset = free / 2f;
                    break;
                case AlignMode.SpaceAround:
                    step = free / count;
                    offset = step / 2f;
                    break;
            }
            for (int i = 0; i < tracks.bjem(); i++)
            {
                TrackItem track = tracks[i];
                track.fvvs(container.Note());
                track.fvwa(offset);
                // In reversed order the track's size is subtracted before the position is
                // recorded, so the recorded value is the track's left edge. Forward order records
                // the position first and then advances.
                if (reversed)
                {
                    position -= track.fvvf().gzav();
                }
                if (reversed)
                {
                    track.fvvq(position - (LayoutLength)offset);
                }
                else
                {
                    track.fvvq(position + (LayoutLength)offset);
                }
                if (track.fvvd() != 2)
                {
                    if (mode == AlignMode.SpaceAround)
                    {
                        offset += step;
                    }
                    else if (mode == AlignMode.SpaceBetween && count > 1)
                    {
                        offset += free / (count - 1);
                    }
                }
                if (!reversed)
                {
                    position += track.fvvf().gzav();
                }
            }
        }

        /// <summary>
        /// Finds the length of one flexible unit: space minus fixedSize, divided by the factor
        /// total, where a total below 1 counts as 1. A flexible track whose share would fall below
        /// its gzbd is replaced by a fixed track of that size, and the fraction is recomputed. With
        /// space 300, fixedSize 100 and factors 2, the fraction is 100. A factor-1 track already at
        /// 150 then becomes fixed, leaving fixedSize 250 and a fraction of 50.
        /// </summary>
        private LayoutLength FindFraction(IEnumerable<TrackItem> tracks, ushort direction, LayoutLength space)
        {
            LayoutLength fixedSize = LayoutLength.bpqr;
            LayoutLength factors = LayoutLength.bpqr;
            foreach (TrackItem track in tracks)
            {
                if (track.fvvf().gzbh())
                {
                    factors += (LayoutLength)(float)track.fvvf().gzbi();
                }
                else
                {
                    fixedSize += (LayoutLength)(float)track.fvvf().gzbd();
                }
            }
            if (factors < (LayoutLength)1)
            {
                factors = (LayoutLength)1;
            }
            LayoutLength free = space - fixedSize;
            if (free <= (LayoutLength)0)
            {
                return (LayoutLength)0;
            }
            LayoutLength fraction = free / factors;
            bool changed = false;
            List<TrackItem> adjusted = new List<TrackItem>();
            adjusted.AddRange(tracks.Where(track => !track.fvvf().gzbh()));
            foreach (TrackItem track in tracks.Where(track => track.fvvf().gzbh()))
            {
                if (fraction * track.fvvf().gzbi() < track.fvvf().gzbd())
                {
                    changed = true;
                    // The replacement track is built from the track's gzbd, which is also written
                    // as its gzbe value. The original flexible track is left unchanged.
                    TrackItem fixedTrack = new TrackItem(track.fvvf().gzbd(), direction, false);
                    fixedTrack.fvvf().gzbe(track.fvvf().gzbd());
                    adjusted.Add(fixedTrack);
                }
                else
                {
                    adjusted.Add(track);
                }
            }
            if (changed)
            {
                fraction = FindFraction(adjusted, direction, space);
            }
            return fraction;
        }
    }

    /// <summary>
    /// Creates and extends the engine's track and line lists. GridPlacer calls back into it through
    /// GetTrackBuilder whenever it needs a line beyond the current grid.
    /// </summary>
    private sealed class TrackBuilder
    {
        private LayoutEngine2 engine;

        public TrackBuilder(LayoutEngine2 engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// CollectItems runs first because ExpandRepeats caps bprj(9) repeats at the item count.
        /// Fresh lists are then made and the container's width and height are bounded by ClampSize.
        /// Rows and columns are built from their definitions, the area template may add more
        /// tracks, and an axis left empty receives one implicit track.
        /// </summary>
        public void Build(LayoutKit.AlignmentKind children)
        {
            engine.CollectItems(children);
            engine.SetColumns(new TrackList((ushort)1));
            engine.SetRows(new TrackList((ushort)0));
            engine.SetRowLines(new LineList());
            engine.SetColumnLines(new LineList());
            if (!engine.parent.Background().bpre() && engine.container.Background().bprs())
            {
                GroupLayout.gbsj(engine.context, engine.container, engine.parent);
            }
            engine.container.Background(ItemArranger.ClampSize(engine.container, BoundsSpecified.Width, engine.container.Background()));
            engine.container.Clip(ItemArranger.ClampSize(engine.container, BoundsSpecified.Height, engine.container.Clip()));
            BuildRows();
            BuildColumns();
            BuildAreas();
            if (engine.GetRows().bjem() == 0)
            {
                AddTrack((ushort)0);
            }
            if (engine.GetColumns().bjem() == 0)
            {
                AddTrack((ushort)1);
            }
        }

        public TrackItem AddTrack(ushort direction)
        {
            return CreateTrack(direction, false);
        }

        /// <summary>
        /// Adds tracks until bjes(line) finds one, prepending for negative lines and appending
        /// otherwise. Returns the last track added, or null when a track was already there.
        /// </summary>
        public TrackItem AddTrackAt(ushort direction, int line)
        {
            TrackItem track = null;
            TrackList tracks = direction == 1 ? engine.GetColumns() : engine.GetRows();
            if (line < 0)
            {
                while (tracks.bjes(line) == null)
                {
                    track = engine.GetTrackBuilder().AddTrackBefore(direction);
                }
                return track;
            }
            while (tracks.bjes(line) == null)
            {
                track = engine.GetTrackBuilder().AddTrack(direction);
            }
            return track;
        }

        public TrackItem AddTrackBefore(ushort direction)
        {
            return CreateTrack(direction, true);
        }

        /// <summary>
        /// Rebuilds a list with a new gap track between each pair when the gap size is positive and
        /// no track in the list has fvvd() 2 yet. Rows A, B, C become A, gap, B, gap, C. The
        /// original track objects are reused, so the occupancy and item links made during placement
        /// remain attached.
        /// </summary>
        internal void EnsureTracks()
        {
            if (engine.container.dyrh() > 0f)
            {
                if (!Enumerable.Any<TrackItem>(engine.GetRows(), track => track.fvvd() == 2))
                {
                    TrackList withGaps = new TrackList((ushort)0);
                    for (int i = 0; i < engine.GetRows().bjem(); i++)
                    {
                        withGaps.bjeq(engine.GetRows()[i]);
                        if (i < engine.GetRows().bjem() - 1)
                        {
                            withGaps.bjeq(new ewd(new abjz((LayoutLength)engine.container.dyrh())));
                        }
                    }
                    engine.SetRows(withGaps);
                }
            }
            if (engine.container.dyri() > 0f)
            {
                if (!Enumerable.Any<TrackItem>(engine.GetColumns(), track => track.fvvd() == 2))
                {
                    TrackList withGaps = new TrackList((ushort)1);
                    for (int i = 0; i < engine.GetColumns().bjem(); i++)
                    {
                        withGaps.bjeq(engine.GetColumns()[i]);
                        if (i < engine.GetColumns().bjem() - 1)
                        {
                            withGaps.bjeq(new ewd(new abjz((LayoutLength)engine.container.dyri())));
                        }
                    }
                    engine.SetColumns(withGaps);
                }
            }
        }

        /// <summary>
        /// Creates an implicit track, either before all others or after them, together with its
        /// lines. When the starting size passes bpre and the container defines automatic sizes
        /// (gowa for columns, govy for rows), the size is cloned from that list by position. With
        /// lastExplicit 2 and patterns A and B, fvvb() values 3, 4 and 5 take A, B and A, while -1
        /// and -2 take B and A.
        /// </summary>
        private TrackItem CreateTrack(ushort direction, bool before)
        {
            bool isImplicit = true;
            abjz size = new abjz(LayoutLength.bpqs);
            abjz[] autoSizes;
            TrackList tracks;
            LineList lines;
            if (direction == 1)
            {
                tracks = engine.GetColumns();
                autoSizes = engine.container.__n93f775d9311eccc266068390().gowa();
                lines = engine.GetColumnLines();
            }
            else
            {
                tracks = engine.GetRows();
                autoSizes = engine.container.__n93f775d9311eccc266068390().govy();
                lines = engine.GetRowLines();
            }
            // lastExplicit is read before the new track is added, so it counts only the tracks
            // that already exist.
            int lastExplicit = LayoutEngine2.GetLastLineIndex(tracks) - 1;
            xzs start;
            xzs end;
            // A track added before the others takes the current first line as its end and a new
            // line from apyz as its start. A track added after starts at the last line. When there
            // are no lines yet, two new lines are made in either case.
            if (before)
            {
                if (lines.apyx() == 0)
                {
                    start = lines.apyy(new string[0]);
                    end = lines.apyy(new string[0]);
                }
                else
                {
                    end = Enumerable.First<xzs>(lines);
                    start = lines.apyz(new string[0]);
                }
            }
            else
            {
                start = lines.apyx() == 0 ? lines.apyy(new string[0]) : Enumerable.Last<xzs>(lines);
                end = lines.apyy(new string[0]);
            }
            TrackItem track = new TrackItem(start, end, size, direction, isImplicit);
            if (before)
            {
                tracks.bjep(track);
            }
            else
            {
                tracks.bjeq(track);
            }
            if (size.gzav().bpre() && autoSizes != null)
            {
                int count = autoSizes.Count();
                abjz pattern;
                if (track.fvvb() >= 0)
                {
                    int index = track.fvvb() - 1;
                    if (index >= lastExplicit)
                    {
                        index -= lastExplicit;
                    }
                    pattern = autoSizes[index % count];
                }
                else
                {
                    int back = -track.fvvb();
                    pattern = autoSizes[(count - back % count) % count];
                }
                size = pattern.__ndf45069b0f55d2abcbaaf301();
            }
            track.fvvg(size);
            return track;
        }

        /// <summary>
        /// Pads the line list until it holds two more lines than there are tracks. The last line
        /// becomes the end, and the start is looked up through apza. The definition's names go onto
        /// these lines even when it has no sizing and therefore adds no track.
        /// </summary>
        private void AddDefinedTrack(LineList lines, TrackList tracks, jcq definition)
        {
            ushort direction = tracks.bjek();
            for (int i = lines.apyx(); i < tracks.bjem() + 2; i++)
            {
                lines.apyy(new string[0]);
            }
            int lastLine = LayoutEngine2.GetLastLineIndex(tracks);
            xzs end = Enumerable.Last<xzs>(lines);
            xzs start = lines.apza(end.gakb() - 1, lastLine);
            if (definition.cqcj() != null)
            {
                start.gakh(definition.cqcj().ToArray());
            }
            if (definition.cqcl() != null)
            {
                end.gakh(definition.cqcl().ToArray());
            }
            if (definition.__n15bb3b6e77ce381672206501() != null)
            {
                TrackItem track = new TrackItem(start, end, definition.__n15bb3b6e77ce381672206501(), direction, false);
                tracks.bjeq(track);
            }
        }

        /// <summary>
        /// True when any of gzav, gzax or gzaz passes bprr or bprh. ExpandRepeats measures a fitted
        /// repeat using only such definitions.
        /// </summary>
        private static bool HasDefiniteSize(jcq definition)
        {
            return definition.__n15bb3b6e77ce381672206501().gzav().bprr()
                || definition.__n15bb3b6e77ce381672206501().gzav().bprh()
                || definition.__n15bb3b6e77ce381672206501().gzax().bprr()
                || definition.__n15bb3b6e77ce381672206501().gzax().bprh()
                || definition.__n15bb3b6e77ce381672206501().gzaz().bprr()
                || definition.__n15bb3b6e77ce381672206501().gzaz().bprh();
        }

        /// <summary>
        /// Clones the definitions into a flat list, expanding each repeat (cal). A bprr repeat
        /// count is used directly. bprj(8) and bprj(9) counts are fitted to the available space
        /// using the repeat's sized definitions, with a minimum of 1, and bprj(9) is also capped at
        /// the item count. The repeat's edge names are attached to the first and last entries of
        /// the result.
        /// </summary>
        private itk ExpandRepeats(itk definitions, ushort direction, TrackAxis axis)
        {
            LayoutLength gap;
            if (direction == 1)
            {
                gap = (LayoutLength)engine.container.dyri();
            }
            else
            {
                gap = (LayoutLength)engine.container.dyrh();
            }
            itk result = new itk();
            foreach (jcq definition in definitions)
            {
                cal repeat = definition as cal;
                if (repeat == null)
                {
                    result.Add(definition.__ndf45069b0f55d2abcbaaf301());
                    continue;
                }
                int repetitions = 1;
                LayoutLength countValue = repeat.attn();
                if (countValue.bprr())
                {
                    countValue = repeat.attn();
                    repetitions = countValue.bpru();
                }
                else if (repeat.attn().bprj(8) || repeat.attn().bprj(9))
                {
                    IEnumerable<jcq> sizedDefinitions = repeat.attp().Where(HasDefiniteSize);
                    if (sizedDefinitions.Any())
                    {
                        LayoutLength size = axis.cpww() == BoundsSpecified.Width ? engine.container.__n93f775d9311eccc266068390().gomu() : engine.container.__n93f775d9311eccc266068390().gomw();
                        LayoutLength max = axis.cpww() == BoundsSpecified.Width ? engine.container.Points() : engine.container.Series();
                        LayoutLength min = axis.cpww() == BoundsSpecified.Width ? engine.container.Lines() : engine.container.Markers();
                        if (max.bprr() && min.bprr() && min > max)
                        {
                            max = min;
                        }
                        // space is the bounded container size when that size passes bprr, and gmxk
                        // for bprh or bprn. Otherwise it is the upper bound, or a non-zero lower
                        // bound. With BoxKind.BorderBox, four container values are subtracted from
                        // the upper bound or added to the lower bound.
                        LayoutLength space = size;
                        if (size.bprr())
                        {
                            size = ItemArranger.ClampSize(engine.container, axis.cpww(), size);
                            space = size;
                        }
                        else if (size.bprh() || size.bprn())
                        {
                            space = (LayoutLength)LayoutMath.gmxk(engine.context, engine.container, false);
                        }
                        else if (max.bprr() || max.bprm() || max.bprn())
                        {
                            space = max;
                            if (engine.container.__n93f775d9311eccc266068390().goni() == BoxKind.BorderBox)
                            {
                                if (axis.cpww() == BoundsSpecified.Width)
                                {
                                    space -= (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gopt() + (float)engine.container.__n93f775d9311eccc266068390().gopv());
                                    space -= (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gord() + (float)engine.container.__n93f775d9311eccc266068390().gorf());
                                }
                                else
                                {
                                    space -= (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gopx() + (float)engine.container.__n93f775d9311eccc266068390().gopz());
                                    space -= (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().goqz() + (float)engine.container.__n93f775d9311eccc266068390().gorb());
                                }
                            }
                        }
                        else if (min.bprr() && min != (LayoutLength)0)
                        {
                            space = min;
                            if (engine.container.__n93f775d9311eccc266068390().goni() == BoxKind.BorderBox)
                            {
                                if (axis.cpww() == BoundsSpecified.Width)
                                {
                                    space += (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gopt() + (float)engine.container.__n93f775d9311eccc266068390().gopv());
                                    space += (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gord() + (float)engine.container.__n93f775d9311eccc266068390().gorf());
                                }
                                else
                                {
                                    space += (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().gopx() + (float)engine.container.__n93f775d9311eccc266068390().gopz());
                                    space += (LayoutLength)((float)engine.container.__n93f775d9311eccc266068390().goqz() + (float)engine.container.__n93f775d9311eccc266068390().gorb());
                                }
                            }
                        }
                        // Without a positive bprr space, the repeat runs once.
                        if (!space.bprr() || space <= (LayoutLength)0)
                        {
                            repetitions = 1;
                        }
                        else
                        {
                            LayoutLength repeatSize = LayoutLength.bpqr;
                            // Each sized definition adds the first usable value among gzav, gzax
                            // and gzaz. A bprh value is resolved against space and written back
                            // into that definition before it is cloned below.
                            foreach (jcq sized in sizedDefinitions)
                            {
                                abjz sizing = sized.__n15bb3b6e77ce381672206501();
                                if (sizing.gzav().bprr())
                                {
                                    repeatSize += sizing.gzav();
                                }
                                else if (sizing.gzav().bprh() && !space.bpre())
                                {
                                    sizing.gzaw(SizeMath.gndf(sizing.gzav(), space));
                                    repeatSize += sizing.gzav();
                                }
                                else if (sizing.gzax().bprr())
                                {
                                    repeatSize += sizing.gzax();
                                }
                                else if (sizing.gzax().bprh() && !space.bpre())
                                {
                                    sizing.gzay(SizeMath.gndf(sizing.gzax(), space));
                                    repeatSize += sizing.gzax();
                                }
                                else if (sizing.gzaz().bprr())
                                {
                                    repeatSize += sizing.gzaz();
                                }
                                else if (sizing.gzaz().bprh() && !space.bpre())
                                {
                                    sizing.gzba(SizeMath.gndf(sizing.gzaz(), space));
                                    repeatSize += sizing.gzaz();
                                }
                            }
                            LayoutLength otherTracks = (LayoutLength)0;
                            foreach (jcq other in definitions)
                            {
                                if (!(other is cal))
                                {
                                    otherTracks += other.__n15bb3b6e77ce381672206501().gzbj();
                                }
                            }
                            space -= otherTracks;
                            // Only the gaps between the repeat's own definitions are counted. With
                            // space 480, no other definitions, repeated definitions of 100 and 50,
                            // and a gap of 10, the result is 480 / 160 = 3 repetitions.
                            LayoutLength gaps = (LayoutLength)(repeat.attp().Count - 1) * gap;
                            int fitting = Math.Max((int)(space / (repeatSize + gaps)), 1);
                            if (repeat.attn().bprj(9))
                            {
                                fitting = Math.Min(fitting, Math.Max(1, engine.GetItems().Count));
                            }
                            repetitions = fitting;
                        }
                    }
                    else
                    {
                        repetitions = 1;
                    }
                }
                for (int r = 0; r < repetitions; r++)
                {
                    foreach (jcq repeated in repeat.attp())
                    {
                        result.Add(repeated.__ndf45069b0f55d2abcbaaf301());
                    }
                }
                if (repeat.cqcj() != null)
                {
                    jcq first = Enumerable.First<jcq>(result);
                    if (first.cqcj() == null)
                    {
                        first.cqck(repeat.cqcj());
                    }
                    else
                    {
                        first.cqcj().AddRange(repeat.cqcj());
                    }
                }
                if (repeat.cqcl() != null)
                {
                    jcq last = Enumerable.Last<jcq>(result);
                    if (last.cqcl() == null)
                    {
                        last.cqcm(repeat.cqcl());
                    }
                    else
                    {
                        last.cqcl().AddRange(repeat.cqcl());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parses the template into named rectangles. Each row is split on spaces, and cells equal
        /// to the StringTable value are skipped. Each name's bounds grow to cover every cell that
        /// uses it, with end lines one past its last cell. Rows "head head side" and "body body
        /// side" give head rows 1-2 and columns 1-3, body rows 2-3 and columns 1-3, and side rows
        /// 1-3 and columns 3-4.
        /// </summary>
        private void BuildAreas()
        {
            engine.areas = null;
            string[] template = engine.container.__n93f775d9311eccc266068390().govw();
            if (template == null || template.Length == 0)
            {
                return;
            }
            int rowCount = template.Length;
            string[][] cells = template.Select(row => row.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            Dictionary<string, NamedArea> areasByName = new Dictionary<string, NamedArea>();
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < cells[row].Length; column++)
                {
                    string name = cells[row][column];
                    if (name == StringTable.amnu(-293218563))
                    {
                        continue;
                    }
                    int rowStart = row + 1;
                    int columnStart = column + 1;
                    int rowEnd = row + 2;
                    int columnEnd = column + 2;
                    NamedArea area;
                    if (!areasByName.TryGetValue(name, out area))
                    {
                        area = new NamedArea(rowStart, rowEnd, columnStart, columnEnd);
                        area.dlkr(name);
                        areasByName.Add(name, area);
                    }
                    else
                    {
                        area.dlkj(Math.Min(area.dlki(), rowStart));
                        area.dlkl(Math.Max(area.dlkk(), rowEnd));
                        area.dlkn(Math.Min(area.dlkm(), columnStart));
                        area.dlkp(Math.Max(area.dlko(), columnEnd));
                    }
                }
            }
            engine.areas = areasByName.Values.ToArray();
            // Row and column tracks are appended until each count reaches the largest end line
            // minus one, so every area lies inside the grid.
            int neededRows = engine.areas.Max(area => area.dlkk() - 1);
            for (int i = engine.GetRows().bjem(); i < neededRows; i++)
            {
                AddTrack((ushort)0);
            }
            int neededColumns = engine.areas.Max(area => area.dlko() - 1);
            for (int i = engine.GetColumns().bjem(); i < neededColumns; i++)
            {
                AddTrack((ushort)1);
            }
            // Each area's start lines receive its name with one StringTable suffix, and its end
            // lines receive the name with another.
            foreach (NamedArea area in engine.areas)
            {
                engine.GetRowLines().apza(area.dlki()).gakh(new string[] { area.dlkq() + StringTable.amnu(-293391342) });
                engine.GetRowLines().apza(area.dlkk()).gakh(new string[] { area.dlkq() + StringTable.amnu(-293391321) });
                engine.GetColumnLines().apza(area.dlkm()).gakh(new string[] { area.dlkq() + StringTable.amnu(-293391342) });
                engine.GetColumnLines().apza(area.dlko()).gakh(new string[] { area.dlkq() + StringTable.amnu(-293391321) });
            }
        }

        /// <summary>
        /// Row definitions come from govs() and are fitted against the secondary axis. BuildColumns
        /// uses govu() and the primary axis. Each expanded definition adds lines and, when sized, a
        /// track.
        /// </summary>
        private void BuildRows()
        {
            engine.GetRows().bjer();
            if (engine.container.__n93f775d9311eccc266068390().govs() != null)
            {
                if (engine.GetRows() == null)
                {
                    engine.SetRows(new TrackList((ushort)0));
                }
                foreach (jcq definition in ExpandRepeats(engine.container.__n93f775d9311eccc266068390().govs(), 0, engine.GetSecondaryAxis()))
                {
                    AddDefinedTrack(engine.GetRowLines(), engine.GetRows(), definition);
                }
            }
        }

        private void BuildColumns()
        {
            engine.GetColumns().bjer();
            if (engine.container.__n93f775d9311eccc266068390().govu() != null)
            {
                if (engine.GetColumns() == null)
                {
                    engine.SetColumns(new TrackList((ushort)1));
                }
                foreach (jcq definition in ExpandRepeats(engine.container.__n93f775d9311eccc266068390().govu(), 1, engine.GetPrimaryAxis()))
                {
                    AddDefinedTrack(engine.GetColumnLines(), engine.GetColumns(), definition);
                }
            }
        }
    }

    /// <summary>
    /// Assigns row and column lines to every item, creating tracks when a line lies outside the
    /// grid and recording covered cells in the engine's occupied set.
    /// </summary>
    private sealed class GridPlacer
    {
        private LayoutContainer container;
        private LayoutEngine2 engine;
        /// <summary>
        /// Caps the number of positions tried by the search loops in PlaceInRows and
        /// PlaceInColumns. An item not placed within the cap keeps its unset bounds.
        /// </summary>
        private int maxAttempts = 1000;

        internal GridPlacer(LayoutEngine2 engine)
        {
            container = engine.container;
            this.engine = engine;
        }

        /// <summary>
        /// Runs in stages. Explicit lines are fixed first, then items fixed on one axis are placed.
        /// Numbered lines are then resolved into tracks, and finally the remaining items are
        /// auto-placed in row or column flow. Width bounds are resolved against row lines and
        /// height bounds against column lines, so every later step reads rows from GetWidthBounds.
        /// </summary>
        public void Place(LayoutContext layoutContext, LayoutLength available)
        {
            engine.SetOccupied(new HashSet<Tuple<int, int>>());
            foreach (LayoutEngine item in engine.GetItems())
            {
                item.GetWidthBounds().ayti(engine, engine.GetRowLines(), LayoutEngine2.GetLastLineIndex(engine.GetRows()));
                item.GetHeightBounds().ayti(engine, engine.GetColumnLines(), LayoutEngine2.GetLastLineIndex(engine.GetColumns()));
            }
            // LINQ OrderBy is stable, so items with equal goxg keep their child order.
            List<LayoutEngine> ordered = engine.GetItems()
                .Select(item => Tuple.Create(item, item.GetOwner().__n93f775d9311eccc266068390().goxg()))
                .OrderBy(entry => entry.Item2)
                .Select(entry => entry.Item1)
                .ToList();
            // Items whose row and column bounds both pass aytf are marked before any search runs,
            // so later searches step around them.
            foreach (LayoutEngine item in ordered.Where(candidate => candidate.GetWidthBounds().aytf() && candidate.GetHeightBounds().aytf()))
            {
                bool conflict = IsOccupied(item, item.GetWidthBounds().ayta(), item.GetHeightBounds().ayta());
                if (conflict && ordered.Any(other =>
                    other.GetHeightBounds().ayta() == item.GetHeightBounds().ayta()
                    && other.GetHeightBounds().aytc() == item.GetHeightBounds().aytc()
                    && other.GetWidthBounds().ayta() == item.GetWidthBounds().ayta()
                    && other.GetWidthBounds().aytc() == item.GetWidthBounds().aytc()))
                {
                    conflict = false;
                }
                if (!conflict)
                {
                    MarkOccupied(item);
                }
            }
            // When dyrq() holds, items fixed to a row are placed first and the rest flow by rows.
            // Otherwise column-fixed items and column flow are used.
            if (container.dyrq())
            {
                PlaceRowFixedItems(ordered);
            }
            else
            {
                PlaceColumnFixedItems(ordered);
            }
            // Items with a negative line number come first, both when lines are resolved and in
            // the final placement order. goxg breaks ties.
            ordered = ordered.OrderByDescending(item => HasNegativeLine(item)).ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg()).ToList();
            ResolveLines(ordered, engine.GetRows(), engine.GetRowLines());
            ResolveLines(ordered, engine.GetColumns(), engine.GetColumnLines());
            if (container.dyrq())
            {
                // Items whose GetNeedsRefresh is already set are left out. The rest are sorted by
                // start line number, and items without a numeric line fall last through
                // int.MaxValue.
                ordered = ordered.Where(item => !item.GetNeedsRefresh())
                    .OrderByDescending(item => HasNegativeLine(item))
                    .ThenBy(item => GetLineNumber(item.GetWidthBounds().aysw()))
                    .ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg())
                    .ToList();
                if (container.dyrp())
                {
                    PlaceDenseRows(ordered);
                    return;
                }
                PlaceInRows(ordered);
                return;
            }
            ordered = ordered.Where(item => !item.GetNeedsRefresh())
                .OrderByDescending(item => HasNegativeLine(item))
                .ThenBy(item => GetLineNumber(item.GetHeightBounds().aysw()))
                .ThenBy(item => item.GetOwner().__n93f775d9311eccc266068390().goxg())
                .ToList();
            if (container.dyrp())
            {
                PlaceDenseColumns(ordered);
                return;
            }
            PlaceInColumns(ordered);
        }

        /// <summary>
        /// Returns int.MaxValue for a missing line or one whose value fails bprr, so those items
        /// sort after numbered ones.
        /// </summary>
        private int GetLineNumber(jet line)
        {
            if (line == null)
            {
                return int.MaxValue;
            }
            if (!line.cqnv().bprr())
            {
                return int.MaxValue;
            }
            return line.cqnv().bpru();
        }

        /// <summary>
        /// True when any of the four line values (start aysw and end aysy on both bounds) does not
        /// pass bpre and is below 0.
        /// </summary>
        private bool HasNegativeLine(LayoutEngine item)
        {
            return (!item.GetWidthBounds().aysw().cqnv().bpre() && item.GetWidthBounds().aysw().cqnv() < (LayoutLength)0)
                || (!item.GetWidthBounds().aysy().cqnv().bpre() && item.GetWidthBounds().aysy().cqnv() < (LayoutLength)0)
                || (!item.GetHeightBounds().aysw().cqnv().bpre() && item.GetHeightBounds().aysw().cqnv() < (LayoutLength)0)
                || (!item.GetHeightBounds().aysy().cqnv().bpre() && item.GetHeightBounds().aysy().cqnv() < (LayoutLength)0);
        }

        private void MarkOccupied(LayoutEngine item)
        {
            int rowEnd = item.GetWidthBounds().aytc();
            int columnStart = item.GetHeightBounds().ayta();
            int columnEnd = item.GetHeightBounds().aytc();
            for (int row = item.GetWidthBounds().ayta(); row < rowEnd; row++)
            {
                if (row == 0)
                {
                    continue;
                }
                TrackItem rowTrack = engine.GetRows().bjes(row);
                if (rowTrack == null)
                {
                    rowTrack = engine.GetTrackBuilder().AddTrackAt((ushort)0, row);
                }
                for (int column = columnStart; column < columnEnd; column++)
                {
                    if (column == 0)
                    {
                        continue;
                    }
                    TrackItem columnTrack = engine.GetColumns().bjes(column);
                    if (columnTrack == null)
                    {
                        columnTrack = engine.GetTrackBuilder().AddTrackAt((ushort)1, column);
                    }
                    engine.GetOccupied().Add(new Tuple<int, int>(rowTrack.fvvb(), columnTrack.fvvb()));
                    item.AddItemPair(rowTrack, columnTrack);
                    rowTrack.fvwb(item);
                    columnTrack.fvwb(item);
                }
            }
        }

        /// <summary>
        /// Checks the cells of an item's span starting at (row, column), in row-major order.
        /// Reaching a missing row or column track ends the check as free, so positions past the
        /// current grid count as empty.
        /// </summary>
        private bool IsOccupied(LayoutEngine item, int row, int column)
        {
            int rowSpan = item.GetWidthBounds().ayte();
            int columnSpan = item.GetHeightBounds().ayte();
            for (int r = row; r < row + rowSpan; r++)
            {
                TrackItem rowTrack = engine.GetRows().bjes(r);
                if (rowTrack == null)
                {
                    return false;
                }
                for (int c = column; c < column + columnSpan; c++)
                {
                    TrackItem columnTrack = engine.GetColumns().bjes(c);
                    if (columnTrack == null)
                    {
                        return false;
                    }
                    Tuple<int, int> cell = new Tuple<int, int>(rowTrack.fvvb(), columnTrack.fvvb());
                    if (engine.GetOccupied().Contains(cell))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Places items that have a definite row but no definite column. The row comes from the
        /// start line, or from the end line minus the span when the start is bpre. Unless dyrp()
        /// holds, each row continues from where the previous item in it ended, so two single-span
        /// items in row 2 take columns 1 and 2. With dyrp(), every search restarts at column 1.
        /// </summary>
        private void PlaceRowFixedItems(List<LayoutEngine> items)
        {
            Dictionary<int, int> cursors = new Dictionary<int, int>();
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && candidate.GetWidthBounds().aytg() && !candidate.GetHeightBounds().aytg()))
            {
                int row = !item.GetWidthBounds().aysw().cqnv().bpre() ? item.GetWidthBounds().ayta() : item.GetWidthBounds().aytc() - item.GetWidthBounds().ayte();
                int column = 1;
                if (!container.dyrp())
                {
                    int saved;
                    if (cursors.TryGetValue(row, out saved))
                    {
                        column = saved;
                    }
                }
                while (IsOccupied(item, row, column))
                {
                    column++;
                }
                item.GetHeightBounds().ayth(column);
                MarkOccupied(item);
                if (!container.dyrp())
                {
                    cursors[row] = item.GetHeightBounds().aytc();
                }
            }
        }

        /// <summary>
        /// Column counterpart of PlaceRowFixedItems. The column is fixed, and rows are searched
        /// from 1, or from that column's cursor unless dyrp() holds.
        /// </summary>
        private void PlaceColumnFixedItems(List<LayoutEngine> items)
        {
            Dictionary<int, int> cursors = new Dictionary<int, int>();
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && candidate.GetHeightBounds().aytg() && !candidate.GetWidthBounds().aytg()))
            {
                int column = !item.GetHeightBounds().aysw().cqnv().bpre() ? item.GetHeightBounds().ayta() : item.GetHeightBounds().aytc() - item.GetHeightBounds().ayte();
                int row = 1;
                if (!container.dyrp())
                {
                    int saved;
                    if (cursors.TryGetValue(column, out saved))
                    {
                        row = saved;
                    }
                }
                while (IsOccupied(item, row, column))
                {
                    row++;
                }
                item.GetWidthBounds().ayth(row);
                MarkOccupied(item);
                if (!container.dyrp())
                {
                    cursors[column] = item.GetWidthBounds().aytc();
                }
            }
        }

        /// <summary>
        /// Row-flow placement when dyrp() is false, with one row and column cursor shared by all
        /// items. Items with a definite column take it, add tracks up to its end, and move down
        /// until the cells are free. Items with neither line scan forward and wrap. Items fixed
        /// only to a row were already placed by PlaceRowFixedItems.
        /// </summary>
        private void PlaceInRows(List<LayoutEngine> items)
        {
            int row = 1;
            int column = 1;
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh()))
            {
                if (item.GetHeightBounds().aytg())
                {
                    // Once the cursor reaches the column count, it moves one row down before the
                    // column is taken from the item's line. A 0 line value becomes -1.
                    if (column >= engine.GetColumnCount())
                    {
                        row = row + 1;
                    }
                    LayoutLength line = item.GetHeightBounds().aysw().cqnv();
                    column = line.bpre() ? item.GetHeightBounds().aytc() - item.GetHeightBounds().ayte() : item.GetHeightBounds().ayta();
                    if (column == 0)
                    {
                        column = -1;
                    }
                    engine.GetTrackBuilder().AddTrackAt((ushort)1, column + item.GetHeightBounds().ayte() - 1);
                    if (item.GetWidthBounds().aytg())
                    {
                        line = item.GetWidthBounds().aysw().cqnv();
                        row = !line.bpre() ? item.GetWidthBounds().ayta() : item.GetWidthBounds().aytc() - item.GetWidthBounds().ayte();
                        if (row == 0)
                        {
                            row = -1;
                        }
                        engine.GetTrackBuilder().AddTrackAt((ushort)0, row + item.GetWidthBounds().ayte() - 1);
                    }
                    while (IsOccupied(item, row, column))
                    {
                        row++;
                        engine.GetTrackBuilder().AddTrackAt((ushort)0, row);
                    }
                    if (!item.GetHeightBounds().aytf())
                    {
                        item.GetHeightBounds().ayth(column);
                    }
                    if (!item.GetWidthBounds().aytf())
                    {
                        item.GetWidthBounds().ayth(row);
                    }
                    MarkOccupied(item);
                    continue;
                }
                if (!item.GetWidthBounds().aytg() && !item.GetHeightBounds().aytg())
                {
                    int attempts = 0;
                    // Tries at most maxAttempts positions. An item fits when its cells are free
                    // and column + span - 1 is within the column count. With 3 columns, a 2-wide
                    // item fits at column 2, while column 3 wraps it to column 1 of the next row.
                    // Tracks whose fvwd() is true are stepped over.
                    while (attempts < maxAttempts)
                    {
                        if (!IsOccupied(item, row, column) && column + item.GetHeightBounds().ayte() - 1 <= engine.GetColumnCount())
                        {
                            engine.GetTrackBuilder().AddTrackAt((ushort)0, row);
                            TrackItem rowTrack = engine.GetRows().bjes(row);
                            TrackItem columnTrack = engine.GetColumns().bjes(column);
                            if (rowTrack != null && rowTrack.fvwd())
                            {
                                row++;
                                engine.GetTrackBuilder().AddTrackAt((ushort)0, row);
                                continue;
                            }
                            if (columnTrack != null && columnTrack.fvwd())
                            {
                                column++;
                                engine.GetTrackBuilder().AddTrackAt((ushort)1, column);
                                continue;
                            }
                            item.GetWidthBounds().ayth(row);
                            item.GetHeightBounds().ayth(column);
                            MarkOccupied(item);
                            // The placed item is flagged through SetNeedsRefresh(true), and the
                            // column cursor moves one past its start.
                            item.SetNeedsRefresh(true);
                            column++;
                            break;
                        }
                        column++;
                        if (column + item.GetHeightBounds().ayte() - 1 > engine.GetColumnCount())
                        {
                            column = 1;
                            row++;
                        }
                        attempts++;
                    }
                }
            }
        }

        /// <summary>
        /// Column-flow counterpart of PlaceInRows, sharing a row and column cursor. Items with a
        /// definite row take it and search along the columns, wrapping when column plus span passes
        /// the column count. Items with neither line scan down each column, wrapping to the next
        /// column when the span would pass the row count; after placement the cursor moves past the
        /// item's rows.
        /// </summary>
        private void PlaceInColumns(List<LayoutEngine> items)
        {
            int row = 1;
            int column = 1;
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh()))
            {
                if (item.GetWidthBounds().aytg())
                {
                    if (row >= engine.GetRowCount())
                    {
                        column = column + 1;
                    }
                    LayoutLength line = item.GetWidthBounds().aysw().cqnv();
                    row = line.bpre() ? item.GetWidthBounds().aytc() - item.GetWidthBounds().ayte() : item.GetWidthBounds().ayta();
                    if (row == 0)
                    {
                        row = -1;
                    }
                    engine.GetTrackBuilder().AddTrackAt((ushort)0, row + item.GetWidthBounds().ayte() - 1);
                    if (item.GetHeightBounds().aytg())
                    {
                        line = item.GetHeightBounds().aysw().cqnv();
                        column = !line.bpre() ? item.GetHeightBounds().ayta() : item.GetHeightBounds().aytc() - item.GetHeightBounds().ayte();
                        if (column == 0)
                        {
                            column = -1;
                        }
                        engine.GetTrackBuilder().AddTrackAt((ushort)1, column);
                    }
                    if (row >= engine.GetRowCount())
                    {
                        column++;
                    }
                    while (IsOccupied(item, row, column))
                    {
                        column++;
                    }
                    for (int attempt = 0; attempt < maxAttempts; attempt++)
                    {
                        if (!IsOccupied(item, row, column))
                        {
                            if (!item.GetHeightBounds().aytf())
                            {
                                item.GetHeightBounds().ayth(column);
                            }
                            if (!item.GetWidthBounds().aytf())
                            {
                                item.GetWidthBounds().ayth(row);
                            }
                            MarkOccupied(item);
                            break;
                        }
                        column++;
                        if (column + item.GetHeightBounds().ayte() > engine.GetColumnCount())
                        {
                            column = 1;
                            row++;
                        }
                    }
                    continue;
                }
                int attempts = 0;
                while (attempts < maxAttempts)
                {
                    if (!IsOccupied(item, row, column) && row + item.GetWidthBounds().ayte() - 1 <= engine.GetRowCount())
                    {
                        TrackItem rowTrack = engine.GetRows().bjes(row);
                        TrackItem columnTrack = engine.GetColumns().bjes(column);
                        if (rowTrack != null && rowTrack.fvwd())
                        {
                            row++;
                            continue;
                        }
                        if (columnTrack != null && columnTrack.fvwd())
                        {
                            column++;
                            continue;
                        }
                        item.GetWidthBounds().ayth(row);
                        item.GetHeightBounds().ayth(column);
                        MarkOccupied(item);
                        row += item.GetWidthBounds().ayte();
                        break;
                    }
                    row++;
                    if (row + item.GetWidthBounds().ayte() - 1 > engine.GetRowCount())
                    {
                        row = 1;
                        column++;
                    }
                    attempts++;
                }
            }
        }

        /// <summary>
        /// Row flow when dyrp() holds. Each item with a definite column searches from row 1, so it
        /// lands in the highest free row, and a 0 column becomes 1. Items with neither line then
        /// scan from the top-left cell every time, which fills holes left by earlier, larger items.
        /// </summary>
        private void PlaceDenseRows(List<LayoutEngine> items)
        {
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && candidate.GetHeightBounds().aytg()))
            {
                int row = 1;
                int column;
                if (!item.GetHeightBounds().aysw().cqnv().bpre())
                {
                    column = item.GetHeightBounds().ayta();
                }
                else
                {
                    column = item.GetHeightBounds().aytc() - item.GetHeightBounds().ayte();
                }
                if (column == 0)
                {
                    column = 1;
                }
                while (IsOccupied(item, row, column))
                {
                    row++;
                }
                item.GetWidthBounds().ayth(row);
                if (!item.GetHeightBounds().aytg())
                {
                    item.GetHeightBounds().ayth(column);
                }
                MarkOccupied(item);
            }
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && !candidate.GetWidthBounds().aytg() && !candidate.GetHeightBounds().aytg()))
            {
                int row = 1;
                int column = 1;
                while (true)
                {
                    if (!IsOccupied(item, row, column) && column + item.GetHeightBounds().ayte() - 1 <= engine.GetColumnCount())
                    {
                        item.GetWidthBounds().ayth(row);
                        item.GetHeightBounds().ayth(column);
                        MarkOccupied(item);
                        break;
                    }
                    column++;
                    if (column + item.GetHeightBounds().ayte() - 1 > engine.GetColumnCount())
                    {
                        column = 1;
                        row++;
                    }
                }
            }
        }

        /// <summary>
        /// Column flow when dyrp() holds. Items with a definite row take the leftmost free column,
        /// and a 0 row becomes 1. Items with neither line scan each column downward from the
        /// top-left cell, wrapping when the span passes the row count.
        /// </summary>
        private void PlaceDenseColumns(List<LayoutEngine> items)
        {
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && candidate.GetWidthBounds().aytg()))
            {
                int column = 1;
                int row;
                if (!item.GetWidthBounds().aysw().cqnv().bpre())
                {
                    row = item.GetWidthBounds().ayta();
                }
                else
                {
                    row = item.GetWidthBounds().aytc() - item.GetWidthBounds().ayte();
                }
                if (row == 0)
                {
                    row = 1;
                }
                while (IsOccupied(item, row, column))
                {
                    column++;
                }
                item.GetHeightBounds().ayth(column);
                MarkOccupied(item);
            }
            foreach (LayoutEngine item in items.Where(candidate => !candidate.GetNeedsRefresh() && !candidate.GetWidthBounds().aytg() && !candidate.GetHeightBounds().aytg()))
            {
                int row = 1;
                int column = 1;
                while (true)
                {
                    if (!IsOccupied(item, row, column) && row + item.GetWidthBounds().ayte() - 1 <= engine.GetRowCount())
                    {
                        item.GetWidthBounds().ayth(row);
                        item.GetHeightBounds().ayth(column);
                        MarkOccupied(item);
                        break;
                    }
                    row++;
                    if (row + item.GetWidthBounds().ayte() - 1 > engine.GetRowCount())
                    {
                        row = 1;
                        column++;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the unflagged items into those with a definite line in this direction and those
        /// without. Definite lines are resolved to numbers, adding tracks and widening first and
        /// last as needed. Auto items then need at least as many tracks as their largest span.
        /// </summary>
        private void ResolveLines(List<LayoutEngine> items, TrackList tracks, LineList lines)
        {
            ushort direction = tracks.bjek();
            List<LayoutEngine> explicitItems = new List<LayoutEngine>();
            List<LayoutEngine> autoItems = new List<LayoutEngine>();
            foreach (LayoutEngine item in items)
            {
                if (item.GetNeedsRefresh())
                {
                    continue;
                }
                if (direction == 0)
                {
                    if (item.GetWidthBounds().aytg())
                    {
                        explicitItems.Add(item);
                    }
                    else
                    {
                        autoItems.Add(item);
                    }
                }
                else if (item.GetHeightBounds().aytg())
                {
                    explicitItems.Add(item);
                }
                else
                {
                    autoItems.Add(item);
                }
            }
            int first = LayoutEngine2.GetFirstLineIndex(tracks);
            int last = LayoutEngine2.GetLastLineIndex(tracks);
            foreach (LayoutEngine item in explicitItems)
            {
                cvv bounds = direction == 1 ? item.GetHeightBounds() : item.GetWidthBounds();
                ResolveLine(direction, bounds.aysw(), ref first, ref last);
                ResolveLine(direction, bounds.aysy(), ref first, ref last);
            }
            if (autoItems.Count > 0)
            {
                first = LayoutEngine2.GetFirstLineIndex(tracks);
                last = LayoutEngine2.GetLastLineIndex(tracks);
                // Tracks are added until last - first is at least the largest span among auto
                // items.
                for (int maxSpan = autoItems.Max(item => direction == 0 ? item.GetWidthBounds().ayte() : item.GetHeightBounds().ayte()); last - first < maxSpan; last++)
                {
                    engine.GetTrackBuilder().AddTrack(direction);
                }
            }
        }

        /// <summary>
        /// Turns a numbered line into an absolute line number and stores it back through cqnw. -1
        /// means the last line, and other negative values count back from it: with last 5, -3
        /// becomes 2. When no line has that number, tracks are added before or after until one does
        /// or the range reaches it. first and last are updated for the calls that follow.
        /// </summary>
        private void ResolveLine(ushort direction, jet line, ref int first, ref int last)
        {
            if (line.cqnv().bpre())
            {
                return;
            }
            LineList lines = direction == 0 ? engine.GetRowLines() : engine.GetColumnLines();
            int number = line.cqnv().bpru();
            int target = number;
            if (number == -1)
            {
                target = last;
            }
            else if (number < 0)
            {
                target = last + number;
            }
            if (!Enumerable.Any<xzs>(lines, candidate => candidate.gakb() == target))
            {
                while (target < first)
                {
                    engine.GetTrackBuilder().AddTrackBefore(direction);
                    first = first - 1;
                    if (Enumerable.Any<xzs>(lines, candidate => candidate.gakb() == target))
                    {
                        break;
                    }
                }
                while (target > last)
                {
                    engine.GetTrackBuilder().AddTrack(direction);
                    last = last + 1;
                    if (Enumerable.Any<xzs>(lines, candidate => candidate.gakb() == target))
                    {
                        break;
                    }
                }
            }
            line.cqnw((LayoutLength)target);
        }
    }

    /// <summary>
    /// Holds the track list, gap and size it was built with, alongside the base context's index and
    /// children. The setters are private, so the values stay as the constructor set them.
    /// </summary>
    private sealed class SizedSpanGroup : ILayoutContext
    {
        private TrackList tracks;
        private LayoutLength gap;
        private LayoutLength size;

        /// <summary>
        /// The base constructor receives index and children; size, gap and tracks are stored
        /// afterwards.
        /// </summary>
        public SizedSpanGroup(int index, IEnumerable<ILayoutContext> children, TrackList tracks, LayoutLength size, LayoutLength gap) : base(index, children)
        {
            SetSize(size);
            SetGap(gap);
            SetTracks(tracks);
        }

        internal TrackList GetTracks()
        {
            return tracks;
        }

        private void SetTracks(TrackList value)
        {
            tracks = value;
        }

        internal LayoutLength GetGap()
        {
            return gap;
        }

        private void SetGap(LayoutLength value)
        {
            gap = value;
        }

        internal LayoutLength GetSize()
        {
            return size;
        }

        private void SetSize(LayoutLength value)
        {
            size = value;
        }
    }
}
