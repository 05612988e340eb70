/*
 * Collects StyleState entries for one track owned by a LayoutNode6, and can collapse neighbouring
 * entries that use the same pen into one. Each added entry takes its height from the current
 * cursor, so callers move the cursor with SetCursor before each AddItem. The class also tracks the
 * largest cursor seen. MergeAdjacentItems swaps in a new list built from the old one, so the list
 * must not be walked by anyone else while it runs.
 */
using System;using System.Collections;
internal sealed class ItemTrack
{
    public Int32 Offset;

    private Int32 baseline;

    private Int32 cursor;

    private LayoutNode6 owner;

    private Int32 anchor;

    private System.String label;

    public Int32 Extent;

    private Int32 capacity;

    /// <summary>
    /// Largest cursor value passed through AddItem so far. It starts at 0, so negative cursors
    /// never change it.
    /// </summary>
    private Int32 maxCursor;

    private System.Collections.ArrayList items = new System.Collections.ArrayList();

    public ItemTrack(System.String label, LayoutNode6 owner, Int32 capacity)
    {
        this.label = label;
        this.owner = owner;
        this.capacity = capacity;
    }

    public void SetAnchor(Int32 value)
    {
        anchor = value;
    }

    public void SetBaseline(Int32 value)
    {
        baseline = value;
    }

    public void SetCursor(Int32 value)
    {
        cursor = value;
    }

    /// <summary>
    /// Builds the state from the three arguments and stamps it with the cursor value at call time,
    /// not at merge or render time.
    /// </summary>
    public void AddItem(ItemArgs args, LineBreaker4 breaker, LayoutItem4 layoutItem)
    {
        StyleState state = new StyleState(args, breaker, layoutItem);
        state.SetHeight(cursor);
        if (cursor > maxCursor)
        {
            maxCursor = cursor;
        }
        items.Add(state);
    }

    public void CheckItems()
    {
        for (Int32 i = 0;i < items.Count;i++)
        {
            StyleState item = ((StyleState)(items[i]));
            continue;
        }
    }

    public void ApplyTo(TextRangeProperty range, LayoutNode6 node)
    {
        node.GetAbsoluteOffset();
        if (node is TextLine2)
        {
            for (Int32 i = 0;i < items.Count;i++)
            {
                StyleState item = ((StyleState)(items[i]));
            }
        }
    }

    public LayoutNode6 GetOwner()
    {
        return owner;
    }

    public System.String GetLabel()
    {
        return label;
    }

    public Int32 GetExtent()
    {
        return Extent;
    }

    public Int32 GetCapacity()
    {
        return capacity;
    }

    public System.Collections.ArrayList GetItems()
    {
        return items;
    }

    public Int32 GetOffset()
    {
        return Offset;
    }

    /// <summary>
    /// Does nothing when there are 0 or 1 items. Otherwise it walks the list keeping one running
    /// state, and folds each next item into that state while its pen is the very same object; the
    /// check is by reference through the Object cast, so equal but separate pens start a new run.
    /// For example, pens A, A, B give two merged states: one for the A run and one for B.
    /// </summary>
    public void MergeAdjacentItems()
    {
        Int32 count = items.Count;
        if (count > 1)
        {
            StyleState current = new StyleState(((StyleState)(items[0])));
            System.Collections.ArrayList merged = new System.Collections.ArrayList();
            for (Int32 i = 1;i < count;i++)
            {
                StyleState next = ((StyleState)(items[i]));
                if (((Object)(next.GetPen())) == ((Object)(current.GetPen())))
                {
                    // The running state is updated with next's width plus next's second value,
                    // minus the running state's own width.
                    current.__n35bebeb73aafd442d768f783(next.GetWidth() + next.__nfdca72e7f96a93e068dcacae() - current.GetWidth());
                }
                else
                {
                    merged.Add(current);
                    current = new StyleState(next);
                }
                // The final run is added only here, on the last index, so no run is left out of
                // the merged list.
                if (i == (count - 1))
                {
                    merged.Add(current);
                }
            }
            // The field now points to a new list, so an ArrayList obtained earlier from GetItems
            // still holds the unmerged entries.
            items = merged;
        }
    }
}
