/*
 * Models a grid of channel rows and measures its edges. The measurements come either from the
 * owner's style counts or, when that path is off, from the widest cursor values in the rows added
 * through AddRow. The constructor fixes the choice between the two paths and a half-slot padding
 * once. ComputeRensaViotent and ComputeRowExtent give the leading and trailing extents,
 * ComputeTotalWidth adds them for the first and last rows, and ComputeBounds gives a two-value
 * padding. The rest holds layout settings: collapse flags, alignment, minimum size, depth, the
 * item list and a navigator created on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class GridLayout2 : ChannelBase2
{
    private TableCell navigator;
    private List<IGraphicsState2> items;
    private int depth;
    private int index;
    private bool collapseVertical;
    private bool collapseHorizontal;
    private List<ChannelBase2[]> rows;
    private int itemCount = -1;
    private bool usesStyleSpec;
    private int halfSlot;
    private AlignmentKind horizontalAlignment = AlignmentKind.avrh;
    private AlignmentKind verticalAlignment = AlignmentKind.avrh;
    /// <summary>
    /// Minimum width and height start at 9 until set.
    /// </summary>
    private int minWidth = 9;
    private int minHeight = 9;
    /// <summary>
    /// The style-path flag is read once here, so the extent methods keep whichever path was chosen
    /// at construction; halfSlot uses integer division, so a slot of 7 gives 3.
    /// </summary>
    internal GridLayout2(ImageXObjectInfo info, int position)
        : base(info, 0, 0)
    {
        index = position;
        usesStyleSpec = info.ResolveTarget().dlxv();
        halfSlot = ((ITimingValues)info.ResolveTarget().dlxw().bpos().__na0ba9654c4432c8d4b8ad9cf()).GetSlot() / 2;
    }
    /// <summary>
    /// Steps from the owner to its ajwp() parent, and one level further when that parent is a
    /// ProfileComponent, then casts the result to LinkTarget.
    /// </summary>
    public LinkTarget GetRootElement()
    {
        Node10 target = owner.ajwp();
        if (target is ProfileComponent)
        {
            target = target.ajwp();
        }
        return (LinkTarget)(object)target;
    }
    /// <summary>
    /// Stays null until CreateNavigator has run.
    /// </summary>
    public TableCell GetNavigator()
    {
        return navigator;
    }
    public override GridLayout2 __n083e0aee11fabb0e00ff2b6f()
    {
        return this;
    }
    public override bool IsRoot()
    {
        return true;
    }
    public void SetItems(List<IGraphicsState2> value)
    {
        items = value;
    }
    public List<IGraphicsState2> GetItems()
    {
        return items;
    }
    /// <summary>
    /// Adds the leading extent of the first row to the trailing extent of the last row, both for
    /// kind 0; the trailing part reads the owner's row count, so it needs a non-null owner.
    /// </summary>
    public int ComputeTotalWidth()
    {
        return ComputeRensaViotent(0, 0) + ComputeTrailingExtent(0);
    }
    /// <summary>
    /// Leading extent of one row for a kind. On the style path the row index is ignored: kinds 0
    /// and 1 both give CountKindZero(false) plus halfSlot, kind 2 gives 0 when the first layer's
    /// flag is set and otherwise CountKindZero(true) plus halfSlot, and any other kind gives 0.
    /// </summary>
    public int ComputeRensaViotent(int rowIndex, int kind)
    {
        if (usesStyleSpec)
        {
            if (GetOwner() == null)
            {
                return 0;
            }
            var style = GetOwner().__n89beabd38111474e9e069940();
            switch (kind)
            {
                case 0:
                case 1:
                    return style.CountKindZero(false) + halfSlot;
                case 2:
                    if (style.GetLayer(0).eijt().__n35e03e11ecb9ef1ccd98b434())
                    {
                        return 0;
                    }
                    return style.CountKindZero(true) + halfSlot;
            }
            return 0;
        }
        else
        {
            // Row path: takes the largest primary-item value across the row's channels, so rows
            // must already hold rowIndex through AddRow. Example: values 5 and 8 give 8, which is
            // halved to 4 unless collapseHorizontal is set.
            int extent = 0;
            foreach (var item in rows[rowIndex])
            {
                extent = Math.Max(extent, item.GetPrimaryItem(kind).eiju());
            }
            if (collapseHorizontal)
            {
                return extent;
            }
            return extent / 2;
        }
    }

    /// <summary>
    /// Trailing counterpart of ComputeRensaViotent, with the same kind rules. It uses CountKindOne
    /// and the second layer on the style path, secondary items on the row path, and
    /// collapseVertical to decide whether to halve.
    /// </summary>
    public int ComputeRowExtent(int rowIndex, int kind)
    {
        if (usesStyleSpec)
        {
            if (GetOwner() == null)
            {
                return 0;
            }
            var style = GetOwner().__n89beabd38111474e9e069940();
            switch (kind)
            {
                case 0:
                case 1:
                    return style.CountKindOne(false) + halfSlot;
                case 2:
                    if (style.GetLayer(1).eijt().__n35e03e11ecb9ef1ccd98b434())
                    {
                        return 0;
                    }
                    return style.CountKindOne(true) + halfSlot;
            }
            return 0;
        }
        else
        {
            int extent = 0;
            foreach (var item in rows[rowIndex])
            {
                extent = Math.Max(extent, item.GetSecondaryItem(kind).eiju());
            }
            if (collapseVertical)
            {
                return extent;
            }
            return extent / 2;
        }
    }
    /// <summary>
    /// Uses the owner's row count, so on the row path rows must have at least that many entries.
    /// </summary>
    public int ComputeTrailingExtent(int kind)
    {
        int lastRow = GetOwner().GetRowCount() - 1;
        return ComputeRowExtent(lastRow, kind);
    }
    /// <summary>
    /// Stores the shallow sum in itemCount as well as returning it; itemCount stays -1 until this
    /// runs.
    /// </summary>
    public int ComputeItemCount()
    {
        return itemCount = ElementScanner.SumAllShallow(items);
    }
    public List<ChannelBase2[]> GetRows()
    {
        return rows;
    }
    /// <summary>
    /// Creates the row list on first use; rows keep insertion order, and that order is the index
    /// the extent methods use.
    /// </summary>
    public void AddRow(ChannelBase2[] row)
    {
        if (rows == null)
        {
            rows = new List<ChannelBase2[]>();
        }
        rows.Add(row);
    }
    internal void SetCollapseVertical(bool value)
    {
        collapseVertical = value;
    }
    internal void SetCollapseHorizontal(bool value)
    {
        collapseHorizontal = value;
    }
    internal bool GetCollapseHorizontal()
    {
        return collapseHorizontal;
    }
    internal bool GetCollapseVertical()
    {
        return collapseVertical;
    }

    internal void SetDepth(int value)
    {
        depth = value;
    }
    public int GetDepth()
    {
        return depth;
    }
    public int GetIndex()
    {
        return index;
    }
    /// <summary>
    /// Returns {left, right} padding. With no owner both values are 0. On the style path they come
    /// from CountKindTwo and CountKindThree, checked afresh on the owner's target rather than from
    /// the cached flag. Otherwise each side is the maximum over all rows of the first channel's
    /// primary cursor and the last channel's secondary cursor.
    /// </summary>
    public int[] ComputeBounds()
    {
        int[] padding = new int[] { 0, 0 };
        if (GetOwner() == null)
        {
            return padding;
        }
        if (GetOwner().ResolveTarget().dlxv())
        {
            padding[0] = GetOwner().__n89beabd38111474e9e069940().CountKindTwo(false);
            padding[1] = GetOwner().__n89beabd38111474e9e069940().CountKindThree(false);
        }
        else
        {
            var rowIndex = 0;
            while (rowIndex < rows.Count)
            {
                var row = rows[rowIndex];
                padding[0] = Math.Max(padding[0], row[0].primaryCursor.fblq().eiju());
                padding[1] = Math.Max(padding[1], row[row.Length - 1].secondaryCursor.fblq().eiju());
                rowIndex++;
            }
        }
        return padding;
    }
    /// <summary>
    /// Appends depth and index to the base text, each after a decoded label.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder(base.ToString());
        builder.Append(StringDecoder2.GetString(1579543877)).Append(depth);
        builder.Append(StringDecoder2.GetString(1579543892)).Append(index);
        return builder.ToString();
    }
    /// <summary>
    /// True when the owner has more than one strip or more than one row.
    /// </summary>
    public bool HasMultipleItems()
    {
        if (GetOwner().GetStripCount() > 1)
        {
            return true;
        }
        return GetOwner().GetRowCount() > 1;
    }
    /// <summary>
    /// Replaces any earlier navigator with a new one bound to the current owner.
    /// </summary>
    public void CreateNavigator()
    {
        navigator = new TableCell(owner, this);
    }
    public AlignmentKind GetHorizontalAlignment()
    {
        return horizontalAlignment;
    }
    public void SetHorizontalAlignment(AlignmentKind value)
    {
        horizontalAlignment = value;
    }
    public AlignmentKind GetVerticalAlignment()
    {
        return verticalAlignment;
    }
    public void SetVerticalAlignment(AlignmentKind value)
    {
        verticalAlignment = value;
    }
    public int GetMinWidth()
    {
        return minWidth;
    }
    public void SetMinWidth(int value)
    {
        minWidth = value;
    }
    public int GetMinHeight()
    {
        return minHeight;
    }
    public void SetMinHeight(int value)
    {
        minHeight = value;
    }
}
