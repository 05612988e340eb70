/*
 * Keeps an ordered list of ElementState3 items along with bounds, a name and alternate bounds, a
 * path, a mode, a style, a context and a tag. Every way of adding an item (the constructors, the
 * indexer, SetItemAt or the range insert) first passes this collection to the item through
 * SetStyleInfo. Priority and geometry are read from the current bounds on each call, so SetBounds
 * changes both.
 */
using System.Collections.Generic;

internal sealed class AnnotationCollection2 : INodeList
{
    private LayoutItem5 context;
    private LayoutSlot bounds;
    private string name;
    private LayoutSlot alternateBounds;
    private IRequestBuilder style;
    private string path;
    private FeatureSet mode;
    private ShapeInfo tag;
    private List<ElementState3> items = new List<ElementState3>();

    internal AnnotationCollection2(List<ElementState3> items, LayoutSlot bounds, string path, FeatureSet mode, IRequestBuilder style)
    {
        SetItems(items);
        this.bounds = bounds;
        this.style = style;
        this.path = path;
        this.mode = mode;
    }

    /// <summary>
    /// Runs the shorter constructor first, so the items are linked before the name and alternate
    /// bounds are stored.
    /// </summary>
    internal AnnotationCollection2(List<ElementState3> items, LayoutSlot bounds, string name, LayoutSlot alternateBounds, string path, FeatureSet mode, IRequestBuilder style) : this(items, bounds, path, mode, style)
    {
        SetNameAndAlternate(name, alternateBounds);
    }

    public ElementState3 GetItem(int index)
    {
        return items[index];
    }

    public int Count()
    {
        return items.Count;
    }

    /// <summary>
    /// Other .NET languages see this indexer under the name hrio, and its setter goes through
    /// SetItemAt.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hrio")]
    public ElementState3 this[int index]
    {
        get
        {
            return items[index];
        }
        set
        {
            SetItemAt(index, value);
        }
    }

    /// <summary>
    /// Returns an array copy, so callers can't change the list through it, and later changes to the
    /// list don't appear in it.
    /// </summary>
    public IEnumerable<ElementState3> AllItems()
    {
        return items.ToArray();
    }

    public LayoutSlot GetBounds()
    {
        return bounds;
    }

    public void SetBounds(LayoutSlot value)
    {
        bounds = value;
    }

    public void SetNameAndAlternate(string newName, LayoutSlot newAlternateBounds)
    {
        name = newName;
        alternateBounds = newAlternateBounds;
    }

    public LayoutSlot GetAlternateBounds()
    {
        return alternateBounds;
    }

    public string GetName()
    {
        return name;
    }

    internal IRequestBuilder GetStyle()
    {
        return style;
    }

    public string GetPath()
    {
        return path;
    }

    public FeatureSet GetMode()
    {
        return mode;
    }

    public LayoutItem5 GetContext()
    {
        return context;
    }

    public void SetContext(LayoutItem5 value)
    {
        context = value;
    }

    public int GetPriority()
    {
        return bounds.Weight;
    }

    public Direction2 GetGeometry()
    {
        return bounds.byry;
    }

    /// <summary>
    /// True only when path is non-null and mode isn't value 123; a null path gives false whatever
    /// the mode.
    /// </summary>
    public bool IsConfigured()
    {
        if (path == null)
        {
            return false;
        }
        return !(mode == (FeatureSet)123);
    }

    internal ShapeInfo GetTag()
    {
        return tag;
    }

    internal void SetTag(ShapeInfo value)
    {
        tag = value;
    }

    /// <summary>
    /// Stores the caller's list object itself rather than a copy.
    /// </summary>
    private void SetItems(List<ElementState3> newItems)
    {
        foreach (ElementState3 item in newItems)
        {
            item.SetStyleInfo(this);
        }
        items = newItems;
    }

    /// <summary>
    /// The item is linked before the index is checked, so an out-of-range index throws after the
    /// link is already set.
    /// </summary>
    public void SetItemAt(int index, ElementState3 item)
    {
        item.SetStyleInfo(this);
        items[index] = item;
    }

    public void __n7059664eccece3f7c304a9eb(int index, IEnumerable<ElementState3> newItems)
    {
        List<ElementState3> itemList = new List<ElementState3>(newItems);
        foreach (ElementState3 item in itemList)
        {
            item.SetStyleInfo(this);
        }
        // Items are linked before insertion; the sequence is enumerated once.
        items.InsertRange(index, itemList);
    }

    public void RemoveItemAt(int index)
    {
        items.RemoveAt(index);
    }

    /// <summary>
    /// An out-of-range index throws before any slot is written, and equal indexes leave the list as
    /// it was.
    /// </summary>
    internal void SwapItems(int first, int second)
    {
        ElementState3 item = items[first];
        items[first] = items[second];
        items[second] = item;
    }
}
