/*
 * Lays out a page area as a header region, an item region and a reserve region, and stacks
 * TiledPanel column groups inside the item region. It also builds static catalogs of named kind
 * values that Keyword entries combine, a tree node that finds children by name and builds a path
 * up to its root, a holder for two strings, and a parser that maps four key names to palette
 * values. In SegmentAllocator, the constructor creates the three regions. BeginLayout sizes the
 * item region against the reserve region on its outermost call. GetOrCreateColumn then reuses the
 * last column or has CreateColumn add one, and CreateColumn first re-measures the height the
 * columns occupy.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits its width and height between a header region, an item region and a reserve region. Every
/// child of the item region is cast to TiledPanel, so only TiledPanel instances may be added there,
/// or the casts throw InvalidCastException.
/// </summary>
internal sealed class SegmentAllocator : LayoutNode6
{
    /// <summary>
    /// Flow code that matches a last column whose Capacity is 1; GetOrCreateColumn and
    /// CanAppendItem compare their local flow value against it.
    /// </summary>
    private const int SingleColumnFlow = 4;

    /// <summary>
    /// Flow code that matches a last column whose Capacity equals columnCount; both
    /// GetOrCreateColumn and CanAppendItem set their local flow value to this one.
    /// </summary>
    private const int MultiColumnFlow = 75;

    /// <summary>
    /// Gap passed to each TiledPanel created by CreateColumn and SplitLastColumn.
    /// </summary>
    private int columnGap;

    /// <summary>
    /// Region placed at Y minus the constructor height. BeginLayout and NeedsReflow read its span
    /// to size and check the item region.
    /// </summary>
    private TextRangeProperty reserveRegion;

    /// <summary>
    /// Nesting counter raised by BeginLayout; the resizing in BeginLayout runs only when it goes
    /// from 0 to 1, and NeedsReflow checks only while it is 0.
    /// </summary>
    private int layoutDepth;

    /// <summary>
    /// Last span read from reserveRegion; BeginLayout and NeedsReflow refresh it before they use
    /// it.
    /// </summary>
    private int reserveSpan;
    /// <summary>
    /// Region at the origin with zero starting height, returned by GetHeaderRegion.
    /// </summary>
    private TextRangeProperty headerRegion;

    /// <summary>
    /// Column count requested for new column groups; a last column whose Capacity equals it is
    /// reused by GetOrCreateColumn.
    /// </summary>
    private int columnCount;

    /// <summary>
    /// Set to true when CreateColumn or SplitLastColumn adds a column, and cleared at the start of
    /// GetOrCreateColumn, so after that call it tells whether a new column was made.
    /// </summary>
    private bool isDirty;

    /// <summary>
    /// Height given to the constructor; it sets the item region height and the reserve region
    /// offset.
    /// </summary>
    private int maxHeight;

    /// <summary>
    /// Holds the TiledPanel column groups in the order they were added; the last child is taken as
    /// the current column.
    /// </summary>
    private TextRangeProperty itemsRegion;

    /// <summary>
    /// Height subtracted from the reserve span in BeginLayout and added to the item span length in
    /// NeedsReflow.
    /// </summary>
    private int reservedHeight;

    private int marginRight;

    /// <summary>
    /// Base X for ComputeItemX; SetOriginX changes only positions computed afterwards, not regions
    /// already placed.
    /// </summary>
    private int originX;

    /// <summary>
    /// Base Y for ComputeItemY; SetOriginY changes only positions computed afterwards.
    /// </summary>
    private int originY;

    /// <summary>
    /// Adds the header, item and reserve regions as children in that order, each created with 1 as
    /// its last argument. For example, Y=500 and height=200 place the header and item regions at Y
    /// 500 and the reserve region at 300.
    /// </summary>
    public SegmentAllocator(int X, int Y, int width, int height, int marginRight, int columnCount, int columnGap)
        : base(width, height)
    {
        // Starts outside any layout pass, so NeedsReflow performs its check until BeginLayout is
        // called.
        layoutDepth = 0;
        originX = X;
        originY = Y;
        this.marginRight = marginRight;
        this.columnCount = columnCount;
        this.columnGap = columnGap;
        maxHeight = height;
        headerRegion = new TextRangeProperty(X, Y, width, 0, 1);
        headerRegion.SetText(StringDecoder2.GetString(1580679660));
        AddChild(headerRegion);
        itemsRegion = new TextRangeProperty(X, Y, width, maxHeight, 1);
        itemsRegion.SetText(StringDecoder2.GetString(1580679566));
        AddChild(itemsRegion);
        // The reserve starts with zero height and is offset by the full item height from Y.
        reserveRegion = new TextRangeProperty(X, Y - maxHeight, width, 0, 1);
        reserveRegion.SetText(StringDecoder2.GetString(1580679568));
        AddChild(reserveRegion);
    }

    public void SetOriginX(int X)
    {
        originX = X;
    }

    public void SetOriginY(int Y)
    {
        originY = Y;
    }

    /// <summary>
    /// get new column that will be added to current page
    /// </summary>
    private TextRangeProperty CreateColumn(int maxColumns)
    {
        // Re-measures the occupied extent first, because the new column's position and free space
        // are both derived from that extent.
        UpdateOccupiedHeight();
        // Value subtracts the current extent from ComputeItemY; for example, an item Y of 700 with
        // an extent of 250 gives 450.
        int height = ComputeItemY() - itemsRegion.GetExtent();
        // The new group gets the current X, the derived value above, the inherited PositionX, the
        // remaining free space, the requested column count and the shared gap.
        TiledPanel column = new TiledPanel(ComputeItemX(), height, PositionX, ComputeFreeSpace(), maxColumns, columnGap);
        itemsRegion.AddChild(column);
        // Copies this allocator's style so the new group matches the other columns.
        column.SetStyle(GetStyle());
        isDirty = true;
        // Hands back the group's current child region, not the group itself, so callers write into
        // a column directly.
        return column.CurrentChild();
    }

    /// <summary>
    /// May be nested; only the outermost call sizes the regions. For example, with a reserve span
    /// of 800 and reservedHeight of 50, the item region height becomes 750.
    /// </summary>
    public void BeginLayout()
    {
        layoutDepth++;
        if (layoutDepth == 1)
        {
            itemsRegion.SetHeight(reserveRegion.GetSpan() - reservedHeight);
            reserveSpan = reserveRegion.GetSpan();
            // The reserve region's height is reset to its span length after that span is cached in
            // reserveSpan.
            reserveRegion.SetHeight(reserveRegion.GetSpanLength());
            System.Collections.ArrayList redundantColumns = reserveRegion.GetChildren();
            for (int i = 0; i < redundantColumns.Count; i++)
            {
                // Only children that are LayoutNode6 are passed to the reserve region's method;
                // other kinds are left as they are.
                if (redundantColumns[i] is LayoutNode6)
                {
                    LayoutNode6 node = (LayoutNode6)redundantColumns[i];
                    reserveRegion.__n19b79936edc5abae628f5058(node);
                }
            }

            // Guards against a missing style before the style's method is called with null.
            if (GetStyle() != null)
            {
                GetStyle().__ncbe58814f52da06a472dc0c2(null);
            }
        }
    }

    public TextRangeProperty GetHeaderRegion()
    {
        return headerRegion;
    }

    /// <summary>
    /// Returns the current child of the last column group. With no groups, it returns the current
    /// child of a fresh 10 by 10 panel that is not added to any region.
    /// </summary>
    public TextRangeProperty GetLastItemRegion()
    {
        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        TiledPanel column = new TiledPanel(0, 0, 10, 10, 1, 1);
        if (columns.Count > 0)
        {
            column = (TiledPanel)columns[columns.Count - 1];
        }

        return column.CurrentChild();
    }

    public TextRangeProperty GetReserveRegion()
    {
        return reserveRegion;
    }

    public int GetLayoutDepth()
    {
        return layoutDepth;
    }

    public TextRangeProperty GetItemsRegion()
    {
        return itemsRegion;
    }

    /// <summary>
    /// get or create column for flow text parts.
    /// </summary>
    public TextRangeProperty GetOrCreateColumn(ReportElement pageModel)
    {
        isDirty = false;
        int flowType = MultiColumnFlow;

        // check if last created column was with splitting acording to multilning structure (1 in row)
        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        // With no groups yet, the checks are skipped and a first group is created below.
        if (columns.Count > 0)
        {
            TiledPanel column = (TiledPanel)columns[columns.Count - 1];
            if (flowType == SingleColumnFlow && column.Capacity() == 1)
            {
                return column.CurrentChild();
            }
            else if (flowType == MultiColumnFlow && column.Capacity() == columnCount)
            {
                return column.CurrentChild();
            }
            else if (flowType == SingleColumnFlow)
            {
                return CreateColumn(1);
            }
        }

        return CreateColumn(columnCount);
    }

    public int GetMarginRight()
    {
        return marginRight;
    }

    /// <summary>
    /// Item region height minus the occupied extent; for example, 750 minus 300 gives 450. The
    /// extent is only current after UpdateOccupiedHeight has run.
    /// </summary>
    public int ComputeFreeSpace()
    {
        return itemsRegion.GetHeight2() - itemsRegion.GetExtent();
    }

    /// <summary>
    /// Adds the inherited CountUpperSpans result to originX.
    /// </summary>
    public int ComputeItemX()
    {
        return originX + CountUpperSpans();
    }

    /// <summary>
    /// Adds the inherited offset result to originY.
    /// </summary>
    public int ComputeItemY()
    {
        return originY + __ndaecea4c037b8e03a86a4b03();
    }

    /// <summary>
    /// Returns false when there is no column group; the early exit keeps the index below from going
    /// to -1. It also returns false when the last group reports IsDirty, which SplitLastColumn sets
    /// through MarkDirty, or when the last group's capacity equals columnCount.
    /// </summary>
    public bool CanAppendItem(ReportElement pageModel)
    {
        if (itemsRegion.GetChildren().Count == 0)
        {
            return false;
        }

        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        TiledPanel column = (TiledPanel)columns[columns.Count - 1];
        if (column.IsDirty())
        {
            return false;
        }

        int flowType = MultiColumnFlow;
        if (flowType == SingleColumnFlow)
        {
            if (column.Capacity() == 1)
            {
                return false;
            }
        }

        if (flowType == MultiColumnFlow && column.Capacity() == columnCount)
        {
            return false;
        }

        return flowType == SingleColumnFlow || (flowType == MultiColumnFlow && false);
    }

    /// <summary>
    /// Asks the last column group whether it is on its last page; at least one group must exist,
    /// since an empty list makes the index -1 and throws ArgumentOutOfRangeException.
    /// </summary>
    public bool IsLastItemClosed()
    {
        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        return ((TiledPanel)columns[columns.Count - 1]).IsLastPage();
    }

    public bool GetIsDirty()
    {
        return isDirty;
    }

    /// <summary>
    /// Refreshes reserveSpan on every call, but checks only outside a layout pass and only when the
    /// reserve has a positive span length. For example, a reservedHeight of 50 plus an item span
    /// length of 780 gives 830, which is over a span of 800, so the result is true.
    /// </summary>
    public bool NeedsReflow()
    {
        reserveSpan = reserveRegion.GetSpan();
        if (layoutDepth == 0)
        {
            UpdateOccupiedHeight();
            if (reserveRegion.GetSpanLength() > 0)
            {
                if (reservedHeight + itemsRegion.GetSpanLength() > reserveSpan)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// get occupied height by columns
    /// </summary>
    private void UpdateOccupiedHeight()
    {
        int colsHeight = 0;
        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        for (int i = 0; i < columns.Count; i++)
        {
            TiledPanel column = (TiledPanel)columns[i];
            int wOcc = column.MaxValue();
            int wCol = column.GetHeight2();
            // Caps each group at its own height. For example, groups with occupied 120 and height
            // 100, and occupied 80 and height 100, add 100 and 80 for a total of 180.
            colsHeight += wOcc >= wCol ? wCol : wOcc;
        }

        itemsRegion.ClampExtent(colsHeight);
    }

    /// <summary>
    /// Sets the height on col, then recurses depth first so every LayoutNode6 descendant gets the
    /// same height; children of other types and their subtrees are not visited.
    /// </summary>
    public static void PropagateSize(LayoutNode6 col, int height)
    {
        col.SetHeight(height);
        System.Collections.ArrayList items = col.GetChildren();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] is LayoutNode6 child)
            {
                PropagateSize(child, height);
            }
        }
    }

    /// <summary>
    /// divide last column every items has a column
    /// </summary>
    public void SplitLastColumn()
    {
        System.Collections.ArrayList columns = itemsRegion.GetChildren();
        TiledPanel column = (TiledPanel)columns[columns.Count - 1];
        column.IsDirty();

        // Integer division, then a fixed addition. For example, a total of 60000 over capacity 3
        // gives 20000, and 20000 plus 31200 gives 51200.
        int width = column.TotalValue() / column.Capacity();
        width += 31200;
        itemsRegion.__n19b79936edc5abae628f5058(column);
        // The height is re-measured after the old group has been passed to the item region's
        // method, so the sum and the X position below use the region's children as they are at
        // that point.
        UpdateOccupiedHeight();
        // The replacement reuses the old group's span as its second argument and keeps its
        // capacity and the shared gap.
        TiledPanel newColumn = new TiledPanel(ComputeItemX(), column.GetSpan(), PositionX, width, column.Capacity(), columnGap);
        itemsRegion.AddChild(newColumn);
        newColumn.SetStyle(GetStyle());
        // Marking it dirty makes CanAppendItem return false while this group is last.
        newColumn.MarkDirty();
        isDirty = true;
    }
}

internal sealed partial class SymbolCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class ModifierKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        /// <summary>
        /// Shared instance created once; its name id is also used by BracketKind.Default,
        /// PrefixKind.Standard, SuffixKind.Default and SeparatorKind.Plain.
        /// </summary>
        public static SymbolCatalog.ModifierKind Standard = new SymbolCatalog.ModifierKind(StringDecoder2.GetString(1580497591));

        public static SymbolCatalog.ModifierKind Alternate = new SymbolCatalog.ModifierKind(StringDecoder2.GetString(1581237775));

        public static SymbolCatalog.ModifierKind Secondary = new SymbolCatalog.ModifierKind(StringDecoder2.GetString(1581237790));
    }

    public sealed partial class BracketKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        /// <summary>
        /// Round, Square, Brace, Angle and Quote use the same name ids as PrefixKind Alpha, Beta,
        /// Gamma, Delta and Epsilon.
        /// </summary>
        public static SymbolCatalog.BracketKind Round = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1581251317));

        public static SymbolCatalog.BracketKind Square = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1581251208));

        public static SymbolCatalog.BracketKind Brace = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1581251224));

        public static SymbolCatalog.BracketKind Default = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1580497591));

        public static SymbolCatalog.BracketKind Angle = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1581251244));

        public static SymbolCatalog.BracketKind Quote = new SymbolCatalog.BracketKind(StringDecoder2.GetString(1581251232));
    }

    public sealed partial class SeparatorKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        public static SymbolCatalog.SeparatorKind Plain = new SymbolCatalog.SeparatorKind(StringDecoder2.GetString(1580497591));

        public static SymbolCatalog.SeparatorKind Spaced = new SymbolCatalog.SeparatorKind(StringDecoder2.GetString(1581245205));
    }

    public sealed partial class Keyword : EnumBase, SymbolCatalog.nff, Element3, INamed3
    {
        /// <summary>
        /// Seven child names shared by every Keyword and returned by GetChildNames; the last id is
        /// also the name WithRank gives its rank node.
        /// </summary>
        private static string[] childNames;

        public static SymbolCatalog.Keyword Variant01;

        public static SymbolCatalog.Keyword Variant02;

        public static SymbolCatalog.Keyword Variant03;

        public static SymbolCatalog.Keyword Variant04;

        public static SymbolCatalog.Keyword Variant05;

        public static SymbolCatalog.Keyword Variant06;

        public static SymbolCatalog.Keyword Variant07;

        public static SymbolCatalog.Keyword Variant08;

        public static SymbolCatalog.Keyword Variant09;

        public static SymbolCatalog.Keyword Variant10;

        public static SymbolCatalog.Keyword Variant11;

        public static SymbolCatalog.Keyword Variant12;

        public static SymbolCatalog.Keyword Variant13;

        public static SymbolCatalog.Keyword Variant14;

        public static SymbolCatalog.Keyword Variant15;

        public static SymbolCatalog.Keyword Variant16;

        public static SymbolCatalog.Keyword Variant17;

        public static SymbolCatalog.Keyword Variant18;

        public static SymbolCatalog.Keyword Variant19;

        public static SymbolCatalog.Keyword Variant20;

        public static SymbolCatalog.Keyword Variant21;

        public static SymbolCatalog.Keyword Variant22;

        public static SymbolCatalog.Keyword Variant23;

        public static SymbolCatalog.Keyword Variant24;

        public static SymbolCatalog.Keyword Variant25;

        public static SymbolCatalog.Keyword Variant26;

        public static SymbolCatalog.Keyword Variant27;

        public static SymbolCatalog.Keyword Variant28;

        public static SymbolCatalog.Keyword Variant29;

        /// <summary>
        /// Builds each variant from a name and an ordered parts array, then calls Seal. The result
        /// is cast to Keyword through object, so Seal must return a Keyword at run time or the cast
        /// throws InvalidCastException.
        /// </summary>
        static Keyword()
        {
            childNames = new string[7]
            {
            StringDecoder2.GetString(1581251311),
            StringDecoder2.GetString(1581251248),
            StringDecoder2.GetString(1581237593),
            StringDecoder2.GetString(1581237698),
            StringDecoder2.GetString(1581237737),
            StringDecoder2.GetString(1581237748),
            StringDecoder2.GetString(1581237633)
            };
            // The only variant with no parts.
            Variant01 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1580242636), Array.Empty<SymbolCatalog.nfb>()).Seal();
            // Typical order of parts: prefix, bracket, arity, modifier, suffix, separator. Most
            // entries differ only by name and arity.
            Variant02 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237648), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant03 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237693), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank2, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant04 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237317), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant05 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237338), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant06 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237350), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant07 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237362), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant08 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237274), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant09 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237309), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank4, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant10 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237452), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant11 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237463), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant12 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237479), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant13 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237390), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant14 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237398), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant15 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237439), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank2, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            // Variants 16 to 20 differ from the plain form only by their bracket kind: Round,
            // Square, Brace, Angle and Quote.
            Variant16 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238080), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Round, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant17 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238119), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Square, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant18 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238023), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Brace, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant19 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238039), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Angle, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant20 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238075), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Quote, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant21 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238235), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            // Variants 22 to 24 use Rank1 and add a rank node of 0 through WithRank before Seal;
            // Variant24 also uses the Secondary modifier.
            Variant22 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238251), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank1, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).WithRank(0).Seal();
            Variant23 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238266), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank1, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).WithRank(0).Seal();
            Variant24 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238144), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank1, SymbolCatalog.ModifierKind.Secondary, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).WithRank(0).Seal();
            Variant25 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238191), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant26 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581238196), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant27 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237855), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank5, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            Variant28 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581237860), new SymbolCatalog.nfb[6] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ArityKind.Rank3, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
            // Has five parts with no arity entry, unlike the other variants that have parts.
            Variant29 = (SymbolCatalog.Keyword)(object)new SymbolCatalog.Keyword(StringDecoder2.GetString(1581226900), new SymbolCatalog.nfb[5] { SymbolCatalog.PrefixKind.Standard, SymbolCatalog.BracketKind.Default, SymbolCatalog.ModifierKind.Standard, SymbolCatalog.SuffixKind.Default, SymbolCatalog.SeparatorKind.Plain }).Seal();
        }

        /// <summary>
        /// Appends the given parts to this instance and returns the same instance so calls can be
        /// chained.
        /// </summary>
        public SymbolCatalog.Keyword WithItems(SymbolCatalog.nfb[] items)
        {
            AddChildren(items);
            return this;
        }

        /// <summary>
        /// Appends one NodeGroup3 named with the seventh child-name id, holding IndexedItem8(rank)
        /// and no arguments; returns the same instance for chaining.
        /// </summary>
        public SymbolCatalog.Keyword WithRank(int rank)
        {
            AddChildren(new ErrorDetail[1]
            {
                new NodeGroup3(StringDecoder2.GetString(1581237633), new IndexedItem8(rank), Array.Empty<Argument>())
            });
            return this;
        }

        /// <summary>
        /// Builds a new Keyword through the constructor that takes an existing Keyword.
        /// </summary>
        public SymbolCatalog.Keyword Clone8()
        {
            return new SymbolCatalog.Keyword(this);
        }

        /// <summary>
        /// Returns the one static array, so a change to its elements is seen by every Keyword.
        /// </summary>
        internal override string[] GetChildNames()
        {
            return childNames;
        }
    }

    public sealed partial class ArityKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        public static SymbolCatalog.ArityKind Rank0 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237610));

        public static SymbolCatalog.ArityKind Rank1 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237627));

        public static SymbolCatalog.ArityKind Rank2 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237513));

        public static SymbolCatalog.ArityKind Rank3 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237535));

        public static SymbolCatalog.ArityKind Rank4 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237523));

        public static SymbolCatalog.ArityKind Rank5 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237539));

        public static SymbolCatalog.ArityKind Rank6 = new SymbolCatalog.ArityKind(StringDecoder2.GetString(1581237708));
    }

    public sealed partial class PrefixKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        public static SymbolCatalog.PrefixKind Alpha = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1581251317));

        public static SymbolCatalog.PrefixKind Beta = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1581251208));

        public static SymbolCatalog.PrefixKind Gamma = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1581251224));

        public static SymbolCatalog.PrefixKind Standard = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1580497591));

        public static SymbolCatalog.PrefixKind Delta = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1581251244));

        public static SymbolCatalog.PrefixKind Epsilon = new SymbolCatalog.PrefixKind(StringDecoder2.GetString(1581251232));
    }

    public sealed partial class SuffixKind : NodeGroup3, SymbolCatalog.nfb, ErrorDetail, INamed3
    {
        public static SymbolCatalog.SuffixKind Default = new SymbolCatalog.SuffixKind(StringDecoder2.GetString(1580497591));

        public static SymbolCatalog.SuffixKind Extended = new SymbolCatalog.SuffixKind(StringDecoder2.GetString(1581237801));
    }
}

/// <summary>
/// Tree node with a name, a child list and a parent link. The list and the link are set separately,
/// so adding a child does not set its parent.
/// </summary>
internal class ScopeNode
{
    private string name;

    /// <summary>
    /// Created empty with the node and never reassigned here, so GetChildren does not return null.
    /// </summary>
    private List<ScopeNode> children = new List<ScopeNode>();

    private ScopeNode parent;

    /// <summary>
    /// get tag name in object without levels
    /// </summary>
    internal string GetName()
    {
        return name;
    }

    internal void SetName(string name)
    {
        this.name = name;
    }

    internal List<ScopeNode> GetChildren()
    {
        return children;
    }

    internal ScopeNode GetParent()
    {
        return parent;
    }

    internal void SetParent(ScopeNode superordinated)
    {
        parent = superordinated;
    }

    /// <summary>
    /// Returns the first child whose name equals name under invariant-culture case-insensitive
    /// comparison, or null when none matches. A child with a null name throws
    /// NullReferenceException.
    /// </summary>
    public ScopeNode FindChild(string name)
    {
        foreach (ScopeNode subordinate in children)
        {
            ScopeNode child = subordinate;
            if (child.GetName().Equals(name, StringComparison.InvariantCultureIgnoreCase))
            {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks from the parent to the root and puts a separator and each ancestor's name in front.
    /// For example, root a, child b and this node c give a, separator, b, separator, c.
    /// </summary>
    public string GetPath()
    {
        StringBuilder stringBuilder = new StringBuilder(GetName());
        for (ScopeNode node = parent; node != null; node = node.GetParent())
        {
            stringBuilder.Insert(0, StringDecoder2.GetString(1580711127)).Insert(0, node.GetName());
        }

        return stringBuilder.ToString();
    }
}

/// <summary>
/// Holds two strings that start empty and can be set only through the two-argument constructor.
/// </summary>
internal abstract class TextPair3
{
    private string firstText = string.Empty;

    private string secondText = string.Empty;

    /// <summary>
    /// default constructor
    /// </summary>
    public TextPair3()
    {
    }

    /// <summary>
    /// constructor
    /// </summary>
    public TextPair3(string first, string second)
    {
        firstText = first;
        secondText = second;
    }

    public string GetFirstText()
    {
        return firstText;
    }

    internal string GetSecondText()
    {
        return secondText;
    }
}

/// <summary>
/// Parser entry with fixed metadata whose value table is built once in the static constructor and
/// shared by all instances.
/// </summary>
internal sealed class KeyMap : NamedValueParser
{
    /// <summary>
    /// Shared name-to-palette table, filled in the static constructor and returned by
    /// __nfadff5bf2873f82e5cdd3424.
    /// </summary>
    private static Registry2<CssValue3> valueMap;

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381632);
    }

    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)290;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value is also the value of the first entry registered in valueMap.
        return ValueCatalog.Palette.afnf;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return valueMap;
    }

    /// <summary>
    /// Registers four key names, each mapped to its own palette value, before any instance uses the
    /// table.
    /// </summary>
    static KeyMap()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
        valueMap.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
        valueMap.fauj(StringDecoder2.GetString(1580409629), ValueCatalog.Palette.afza);
        valueMap.fauj(StringDecoder2.GetString(1580409644), ValueCatalog.Palette.afzb);
    }
}
