/*
 * Keeps a list of ParseResult items, a separately tracked current item and a fixed capacity value,
 * and measures or moves the items as a group through LayoutUtils. GetTotal reports their Down
 * boundary, and ShiftTotal moves them so that this boundary lands on a target.
 */
using System;
using System.Collections.Generic;

internal sealed class ISelection
{
    private readonly List<ParseResult> items;

    private readonly int capacity;

    private ParseResult current;

    public ISelection(int capacity)
    {
        items = new List<ParseResult>();
        this.capacity = capacity;
    }

    public void Add(ParseResult item)
    {
        GetItems().Add(item);
    }

    internal ParseResult GetCurrent()
    {
        return current;
    }

    internal void SetCurrent(ParseResult item)
    {
        current = item;
    }

    public List<ParseResult> GetItems()
    {
        return items;
    }

    public int GetCapacity()
    {
        return capacity;
    }

    public float GetTotal()
    {
        return LayoutUtils.GetBoundary(GetItems(), LayoutUtils.BoundaryKind.Down);
    }

    /// <summary>
    /// Throws on an empty list; otherwise the offset is the target minus the current boundary, so a
    /// boundary of 120 and a target of 150 pass 30 to MoveDown.
    /// </summary>
    public void ShiftTotal(float target)
    {
        if (GetItems().Count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579507599));
        }
        float num = LayoutUtils.GetBoundary(GetItems(), LayoutUtils.BoundaryKind.Down);
        float num2 = target - num;
        LayoutUtils.MoveDown(GetItems(), num2);
    }

    public bool IsEmpty()
    {
        return GetItems().Count == 0;
    }

    public void Remove(ParseResult item)
    {
        GetItems().Remove(item);
    }
}
