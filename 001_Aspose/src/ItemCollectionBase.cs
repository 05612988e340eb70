/*
 * Base list of DrawingObject items tied to a DataPoint owner and a ChartElement context. Items are
 * read through a bounds-checked indexer and released as a group by RefreshItems.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal abstract class ItemCollectionBase : CollectionBase
{
    internal ItemCollectionBase(ChartElement context, DataPoint owner)
    {
        this.context = context;
        this.owner = owner;
    }

    public DataPoint GetOwner()
    {
        return this.owner;
    }

    /// <summary>
    /// IndexerName sets the emitted indexer property name to cjrd. An out-of-range index returns
    /// null instead of throwing, e.g. index 3 on a three-item list.
    /// </summary>
    [IndexerName("cjrd")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DrawingObject this[int index]
    {
        get
        {
            if (index < 0 || index > base.Count - 1)
            {
                return null;
            }
            return (DrawingObject)base.InnerList[index];
        }
    }

    /// <summary>
    /// Returns null in this class; derived collections can override it.
    /// </summary>
    public virtual DrawingObject ResolveScaled(double value)
    {
        return null;
    }

    internal IList GetInnerList()
    {
        return base.InnerList;
    }

    /// <summary>
    /// Calls ReleaseAll on each item in list order; the items stay in the list.
    /// </summary>
    internal void RefreshItems()
    {
        foreach (object obj in base.InnerList)
        {
            ((DrawingObject)obj).ReleaseAll();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected DataPoint owner;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected ChartElement context;
}
