/*
 * Widens a group of placed items in a column layout so that they share one width. FitColumns
 * builds a PlacementContext from the items, engine and options and wraps its scoring, fit-test and
 * resize methods as delegates. It then scores the parts exposed by state.extt() in a fixed order
 * and keeps the largest width. If any part's width plus padding is larger than its current bound,
 * every scored part is resized to that largest width, and the result tells the caller whether
 * anything changed. The nested classes hold small predicates, rectangle helpers and the measuring
 * delegate, which is built on the static LayoutPredicates instance and reused.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

internal sealed partial class ColumnLayout : LayoutBase
{
    private LayoutHost host;

    private TimeSpan timeout;

    private ParentRef owner;

    private ItemTypes.ItemDescriptor source;

    /// <summary>
    /// Stores the host, time limit and parent reference and hands the context to LayoutBase; the
    /// item descriptor keeps its default value until SetSource is called.
    /// </summary>
    public ColumnLayout(LayoutHost layoutHost, LayoutContext context, System.TimeSpan limit, ParentRef parent) : base(context)
    {
        this.host = layoutHost;
        this.timeout = limit;
        this.owner = parent;
    }

    internal void SetSource(ItemTypes.ItemDescriptor descriptor)
    {
        this.source = descriptor;
    }

    /// <summary>
    /// Forwards to diit with a new empty list on every call, so no list is shared between
    /// traversals started here.
    /// </summary>
    private void CollectLevels(LayoutNode node, int depth, of<int, EntryValue> entries, bool flag, Dictionary<int, List<LayoutNode>> byLevel)
    {
        this.diit(node, depth, entries, flag, byLevel, new List<int>());
    }

    private bool FitColumns(LayoutEngine engine, LayoutOptions options, ItemTypes.ItemDescriptor[] items, LayoutState state)
    {
        // The context carries the items, engine and options that the delegates below read. An
        // empty item array returns false before anything is measured or scored.
        PlacementContext context = new PlacementContext();
        context.items = items;
        context.engine = engine;
        context.options = options;
        if (context.items.Length == 0)
        {
            return false;
        }

        // The measuring delegate is created on first use and stored in a static field, so later
        // calls reuse it instead of allocating a new one.
        context.measure = LayoutPredicates.cachedMeasure
        ?? (LayoutPredicates.cachedMeasure = new of<Measurable, float>(LayoutPredicates.Instance.MeasureWidth));

        // All three delegates are bound to this call's context. score gets a width from
        // context.dijq, exceeds tests that width plus padding against the part's current bound,
        // and apply resizes the part.
        Scorer<PlacedItem, int, int, int, float> score = new Scorer<PlacedItem, int, int, int, float>(context.dijq);
        Filter<PlacedItem, float, bool> exceeds = new Filter<PlacedItem, float, bool>(context.FitsWithin);
        Mutator<PlacedItem, float> apply = new Mutator<PlacedItem, float>(context.ApplyOffset);
        // Nothing is fitted unless bppb() is true; otherwise the method reports no change.
        if (state.extt().bppb())
        {
            bool changed = false;
            int index = 0;
            float maxWidth = 0;
            // The optional bppi() part is scored first, with index 0 and the fixed arguments 1 and
            // 1. Its presence moves index to 1, which shifts the arguments used below.
            if (state.extt().bppi() != null)
            {
                float firstWidth = score(state.extt().bppi(), index, 1, 1);
                changed |= exceeds(state.extt().bppi(), firstWidth);
                maxWidth = firstWidth;
                index++;
            }

            // Without bppg(), two parts are scored with the item count and a last argument of 2.
            // bppf() gets a start value of 2 when bppi() was present and 0 otherwise (index 1
            // gives 2), while bppe() always gets 1.
            if (state.extt().bppg() == null)
            {
                float width = score(state.extt().bppf(), index == 1 ? 2 : 0, context.items.Length, 2);
                changed |= exceeds(state.extt().bppf(), width);
                maxWidth = Math.Max(width, maxWidth);
                float otherWidth = score(state.extt().bppe(), 1, context.items.Length, 2);
                changed |= exceeds(state.extt().bppe(), otherWidth);
                maxWidth = Math.Max(otherWidth, maxWidth);
                // Resizing waits until both widths are known, so both parts receive the same
                // maximum. changed is ORed across parts, so a single part that does not fit widens
                // all of them.
                if (changed)
                {
                    apply(state.extt().bppe(), maxWidth);
                    apply(state.extt().bppf(), maxWidth);
                }
            }
            else
            {
                // When bppg() is present it is the only other part scored, using the current
                // index, the item count and a last argument of 1.
                float width = score(state.extt().bppg(), index, context.items.Length, 1);
                changed |= exceeds(state.extt().bppg(), width);
                maxWidth = Math.Max(width, maxWidth);
                if (changed)
                {
                    apply(state.extt().bppg(), maxWidth);
                }
            }

            // bppi() is resized last because it was scored first and the maximum may have grown
            // since then; it ends up with the same width as the other parts.
            if (changed && state.extt().bppi() != null)
            {
                apply(state.extt().bppi(), maxWidth);
            }

            return changed;
        }

        return false;
    }

    private sealed partial class SourceMatcher
    {

        /// <summary>
        /// Compares by reference identity, not by Equals, against the parent reference reached
        /// through the diiw chain.
        /// </summary>
        internal bool MatchesOwner(ParentRef candidate)
        {
            return object.ReferenceEquals(candidate, diiw.__n681016e3a65d6108f9d8d1c3().__n46a309a2e965b3181d1f4705().ekpm());
        }
    }

    private sealed class EdgeOffsetCalc
    {
        internal float offset;

        /// <summary>
        /// Example: a rectangle with Right 120 and offset 20 gives 100.
        /// </summary>
        internal float OffsetRight(RectangleF rect)
        {
            return rect.Right - offset;
        }
    }

    private sealed class LevelFilter
    {
        internal int level;

        /// <summary>
        /// True only when the node's level equals level, its second flag is false and it is a
        /// DepthNode; all three conditions must hold.
        /// </summary>
        internal bool MatchesLevel(LayoutNode node)
        {
            return node.__n90208fecdb7c4030cf29bb1c() == level && !node.__nf41c1fbd116a550e7c67dd4f() && node is DepthNode;
        }
    }

    private sealed partial class PlacementContext
    {
        internal ItemTypes.ItemDescriptor[] items;

        internal LayoutEngine engine;

        internal LayoutOptions options;

        /// <summary>
        /// Set by FitColumns before any delegate runs. Both FitsWithin and ApplyOffset call it for
        /// their padding.
        /// </summary>
        internal of<Measurable, float> measure;

        internal ItemTypes.ItemDescriptor GetItem(int index)
        {
            return items[index];
        }

        internal IEnumerable<RectangleF> GetRects(ItemTypes.ItemDescriptor item)
        {
            return engine.bwmp(item, options);
        }

        /// <summary>
        /// Padding is the measured width of the two parts from dzus(). Example: width 50 with
        /// paddings 4 and 6 gives 60, which exceeds a bound of 55 and returns true; a bound of 60
        /// returns false because the test is strict.
        /// </summary>
        internal bool FitsWithin(PlacedItem item, float width)
        {
            float padding = measure(item.dzus().eyfo()) + measure(item.dzus().eyfk());
            return width + padding > item.dzuq().arwl().crht(Units.apcs);
        }

        /// <summary>
        /// Writes the same total that FitsWithin tests, width plus both paddings, passed through
        /// MathUtil.dkoz, into the item's bounds.
        /// </summary>
        internal void ApplyOffset(PlacedItem item, float width)
        {
            Bounds bounds = item.dzuq();
            bounds.arwm(MathUtil.dkoz(width + measure(item.dzus().eyfo()) + measure(item.dzus().eyfk())));
        }
    }

    private sealed partial class BoundsClip
    {

        /// <summary>
        /// Keeps the rectangle's top and bottom and takes left and right from dijv, so only the
        /// horizontal extent changes.
        /// </summary>
        internal RectangleF ExpandToBounds(RectangleF rect)
        {
            return RectangleF.FromLTRB(dijv.bpzj(), rect.Top, dijv.bpzl(), rect.Bottom);
        }
    }

    private sealed class LayoutPredicates
    {
        /// <summary>
        /// Shared instance whose MeasureWidth backs the cached measuring delegate.
        /// </summary>
        internal static readonly LayoutPredicates Instance = new LayoutPredicates();

        /// <summary>
        /// Null until FitColumns first assigns it, and reused after that.
        /// </summary>
        internal static of<Measurable, float> cachedMeasure;

        internal bool IsEmpty(LayoutNode node)
        {
            return node.__n9d8f77adc8125056b2578aec();
        }

        internal bool IsTypeName(LayoutNode node)
        {
            // The node's name is lower-cased using the current culture's rules before an ordinal
            // comparison with the constant.
            return node.__na8907131b47be1fc0bde1020().ToLower() == NameHasher.wib(1354308856);
        }

        internal IEnumerable<LayoutNode> GetChildren(LayoutNode node)
        {
            return node.__nb9136d25593a370a82aab630();
        }

        internal bool IsSpecialKind(LayoutNode node)
        {
            // Requires both the same flag that IsEmpty reads and an owner that is a LeafNode.
            return node.__n9d8f77adc8125056b2578aec() && node.__n46a309a2e965b3181d1f4705().ekpm() is LeafNode;
        }

        internal bool IsHidden(LayoutNode node)
        {
            return node.__n9d8f77adc8125056b2578aec();
        }

        internal bool HasTypeName(LayoutNode node)
        {
            return node.__na8907131b47be1fc0bde1020().ToLower() == NameHasher.wib(1354308856);
        }

        internal int CompareByKey(IndexedEntry<int, EntryValue> first, IndexedEntry<int, EntryValue> second)
        {
            // Orders entries by bpzj() in ascending order; the signature fits a Comparison
            // delegate for sorting.
            return first.bpzj().CompareTo(second.bpzj());
        }

        internal RectangleF? UnionRect(RectangleF? current, RectangleF rect)
        {
            // A null current yields rect unchanged, so a fold can start from null. Otherwise the
            // result is the smallest box holding both: (0,0,10,10) and (5,5,20,8), given as left,
            // top, right, bottom, give (0,0,20,10).
            return new RectangleF?(current == null ? rect : RectangleF.FromLTRB(Math.Min(rect.Left, current.Value.Left), Math.Min(rect.Top, current.Value.Top), Math.Max(rect.Right, current.Value.Right), Math.Max(rect.Bottom, current.Value.Bottom)));
        }

        internal ItemTypes.ItemDescriptor GetSource(IndexedEntry<ItemTypes.ItemKey, EntryValue> entry)
        {
            return entry.bpzj().aurs();
        }

        internal ParentRef GetOwner(LayoutNode node)
        {
            return node.__n46a309a2e965b3181d1f4705().ekpm();
        }

        internal bool IsVisible(LayoutNode node)
        {
            return node.__n9d8f77adc8125056b2578aec();
        }

        internal bool IsNamedDefault(LayoutNode node)
        {
            return node.__na8907131b47be1fc0bde1020().ToLower() == NameHasher.wib(1354308856);
        }

        internal bool IsFlagged(LayoutNode node)
        {
            Wrapper wrapper = node as Wrapper;
            // Nodes that are not Wrapper instances count as flagged; only a wrapper can report
            // false, through aamm.
            return wrapper == null || wrapper.aamm;
        }

        internal LayoutNode Unwrap(LayoutNode node)
        {
            Wrapper wrapper = node as Wrapper;
            // Nodes that are not wrappers are returned as they are.
            return wrapper != null ? wrapper.aamy() : node;
        }

        internal float MeasureWidth(Measurable measurable)
        {
            // Returns 0 when fgmp() is true, so that part adds no padding in FitsWithin or
            // ApplyOffset. Otherwise the crht value in Units.apcs is narrowed to float.
            return measurable.fgmp() ? 0f : (float)measurable.fgmm().crht(Units.apcs);
        }
    }

    private sealed partial class NodeWrapper
    {

        internal LayoutNode WrapWith(LayoutNode node)
        {
            // Wraps the node together with diln through Wrapper.aamo.
            return Wrapper.aamo(node, diln);
        }
    }
}
