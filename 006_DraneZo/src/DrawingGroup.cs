/*
 * Keeps a set of grid cursors in sorted order and reports combined geometry for them: the union of
 * their bounds, the location of the first cursor, and metrics that ElementGroup.ComputeMetrics
 * derives from the covered area. Adding a cursor marks the cached values dirty through
 * ReleaseChain, and each geometry getter recomputes them on its next call. The group is its own
 * enumerator, so GetEnumerator restarts one shared cursor over the items instead of creating a new
 * one. The chain methods only work after BeginChain has prepared a chain from the items.
 */
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Linq;

internal sealed class DrawingGroup : PathNode2, ChainEnumerator
{
    /// <summary>
    /// Set by ReleaseChain and cleared at the start of Recalculate; while set, the cached bounds,
    /// location, offset, rotation, context and opacity are out of date.
    /// </summary>
    private bool isDirty;

    private SortedItems items;

    private RectangleF bounds;

    private PointF location;

    private float rotation;

    private ElementFlags2 context;

    private PointF offset;

    private float opacity;

    /// <summary>
    /// The single enumerator behind Current and MoveNext; each Reset replaces it, so every foreach
    /// over the group restarts the same position.
    /// </summary>
    private IEnumerator<GridCursor> enumerator;

    /// <summary>
    /// Assigned only in BeginChain; MoveNextInChain, HasMoreInChain and GetChainCurrent read it, so
    /// BeginChain must come first.
    /// </summary>
    private ChainEnumerator chain;

    internal DrawingGroup()
    {
        items = new SortedItems();
    }

    internal DrawingGroup(GridCursor cursor)
        : this()
    {
        Add(cursor);
    }

    /// <summary>
    /// Walks the other group through its own shared enumerator, which this resets; cursors already
    /// present are skipped by the single-cursor Add.
    /// </summary>
    internal void Add(DrawingGroup group)
    {
        foreach (GridCursor item in group)
        {
            Add(item);
        }
    }

    internal void Add(GridCursor cursor)
    {
        // Each cursor is kept once, and adding one that is already present leaves the group and
        // its cached values untouched.
        if (!items.Contains(cursor))
        {
            items.Append(cursor);
            ReleaseChain();
        }
    }

    internal override void ApplyStyle(eos style)
    {
    }

    internal override void ReleaseChain()
    {
        // Marks the caches stale before the base class releases its chain, so the next geometry
        // read recomputes.
        isDirty = true;
        base.ReleaseChain();
    }

    public override void Reset()
    {
        enumerator = items.GetEnumerator();
    }

    void ChainEnumerator.BeginChain()
    {
        chain = items.Prepare();
        chain.BeginChain();
    }

    public override bool MoveNext()
    {
        return enumerator.MoveNext();
    }

    public override IEnumerator<GridCursor> GetEnumerator()
    {
        Reset();
        return this;
    }

    bool ChainEnumerator.MoveNextInChain()
    {
        return chain.MoveNextInChain();
    }

    bool ChainEnumerator.HasMoreInChain()
    {
        return chain.HasMoreInChain();
    }

    /// <summary>
    /// Sorts the items by the default key, takes their bounds, and passes the bounds' area to
    /// ComputeMetrics; for bounds 4 wide and 3 high the area passed is 12.
    /// </summary>
    private void Recalculate()
    {
        // Cleared before GetBounds2 is called below; otherwise GetBounds2 would see the flag and
        // call Recalculate again.
        isDirty = false;
        items.EnsureSorted(SortKey.Default, false);
        bounds = ComputeBounds();
        RectangleF area = GetBounds2();
        ElementGroup.ComputeMetrics(this, area.Width * area.Height, out offset, out rotation, out opacity, out context);
        location = default(PointF);

        // Stops after the first cursor in sorted order; an empty group keeps the default location
        // of (0, 0).
        foreach (GridCursor cursor in this)
        {
            location = cursor.GetCurrent().GetLocation();
            return;
        }
    }

    /// <summary>
    /// Unions the bounds of all items, in whatever order the items enumerate. While the running
    /// result still has zero or negative width or height, it counts as empty, so the next item's
    /// bounds replace it rather than being joined to it. For (0,0,2,2) followed by (1,1,3,3) the
    /// result is (0,0,4,4).
    /// </summary>
    private RectangleF ComputeBounds()
    {
        RectangleF result = default(RectangleF);

        foreach (GridCursor cursor in items)
        {
            if (result.IsEmpty)
            {
                result = cursor.GetCurrent().GetBounds2();
            }
            else
            {
                result = RectangleF.Union(result, cursor.GetCurrent().GetBounds2());
            }
        }

        return result;
    }

    /// <summary>
    /// Joins the labels of the sorted items with no separator; an empty group gives an empty
    /// string.
    /// </summary>
    private string BuildLabel()
    {
        StringBuilder builder = new StringBuilder();
        items.EnsureSorted(SortKey.Default, false);

        foreach (GridCursor cursor in items)
        {
            builder.Append(cursor.GetCurrent().GetLabel());
        }

        return builder.ToString();
    }

    /// <summary>
    /// Writes one line to the console, refreshes every item, then writes a second line.
    /// </summary>
    internal override void Refresh()
    {
        Console.Out.WriteLine(StringDecoder2.GetString(1580687747));

        foreach (GridCursor item in items)
        {
            item.GetCurrent().Refresh();
        }

        Console.Out.WriteLine(StringDecoder2.GetString(1580687763));
    }

    [SpecialName]
    internal override PointF GetLocation()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return location;
    }

    [SpecialName]
    internal override void SetLocation(PointF value)
    {
        // Always throws, because the location is derived from the first item and cannot be set.
        throw new InvalidOperationException(StringDecoder2.GetString(1580687778));
    }

    [SpecialName]
    internal override RectangleF GetBounds2()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return bounds;
    }

    [SpecialName]
    internal override string GetLabel()
    {
        return BuildLabel();
    }

    [SpecialName]
    internal override PointF GetOffset()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return offset;
    }

    [SpecialName]
    internal override float GetRotation()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return rotation;
    }

    [SpecialName]
    internal override ElementFlags2 GetContext()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return context;
    }

    [SpecialName]
    internal override float GetOpacity()
    {
        if (isDirty)
        {
            Recalculate();
        }

        return opacity;
    }

    /// <summary>
    /// Returns the mean weight of the items, or 0 for an empty group; weights 2 and 4 give 3. The
    /// loop uses the shared enumerator and so resets it.
    /// </summary>
    [SpecialName]
    internal override float GetWeight()
    {
        float total = 0f;

        foreach (GridCursor cursor in this)
        {
            total += cursor.GetCurrent().GetWeight();
        }

        if (Count() != 0)
        {
            return total / Count();
        }

        return 0f;
    }

    public override GridCursor Current
    {
        get
        {
            return enumerator.Current;
        }
    }

    GridCursor ChainEnumerator.GetChainCurrent()
    {
        return chain.GetChainCurrent();
    }

    internal int Count()
    {
        return items.ItemCount();
    }

    internal GridCursor this[int index]
    {
        get
        {
            return items[index];
        }
    }

    /// <summary>
    /// Always reports the group as selected, while IsVisible below always throws.
    /// </summary>
    [SpecialName]
    internal override bool IsSelected()
    {
        return true;
    }

    [SpecialName]
    internal override bool IsVisible()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
    }
}
