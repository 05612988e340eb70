/*
 * Holds an index, x and y offsets, the owning ActionDescriptor fixed at construction, and a list
 * of ContextScope items.
 */
using System.Collections.Generic;

internal sealed class Run2
{
    private int index;
    private float offsetX;
    private float offsetY;
    private ActionDescriptor owner;
    private readonly List<ContextScope> items = new List<ContextScope>();

    internal Run2(ActionDescriptor owner)
    {
        this.owner = owner;
    }

    internal int GetIndex()
    {
        return index;
    }

    internal void SetIndex(int value)
    {
        index = value;
    }

    internal float GetOffsetX()
    {
        return offsetX;
    }

    internal void SetOffsetX(float value)
    {
        offsetX = value;
    }

    internal float GetOffsetY()
    {
        return offsetY;
    }

    internal void SetOffsetY(float value)
    {
        offsetY = value;
    }

    internal ActionDescriptor GetOwner()
    {
        return owner;
    }

    /// <summary>
    /// Returns the live list, so callers add or remove items through it; GetItems gives a separate
    /// array snapshot instead.
    /// </summary>
    internal List<ContextScope> GetItemList()
    {
        return items;
    }

    internal ContextScope[] GetItems()
    {
        return GetItemList().ToArray();
    }
}
