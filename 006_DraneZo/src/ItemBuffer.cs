/*
 * Keeps an ordered list of CommandResult items, an integer fixed at construction, and a separately
 * tracked current item. The vertical extent of the list is measured and shifted as a group through
 * TextUtils. The constructor value is only stored and returned; AddItem does not check it.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemBuffer
{
    private readonly List<CommandResult> items;
    private readonly int capacity;
    private CommandResult current;

    public ItemBuffer(int orderIndex)
    {
        this.items = new List<CommandResult>();
        this.capacity = orderIndex;
    }

    public void AddItem(CommandResult block)
    {
        this.GetItems().Add(block);
    }

    internal CommandResult Current()
    {
        return this.current;
    }

    internal void SetCurrent(CommandResult singleBlock)
    {
        // Setting the current item does not add it to the list, and RemoveItem does not clear it.
        this.current = singleBlock;
    }

    public List<CommandResult> GetItems()
    {
        return this.items;
    }

    public int GetCapacity()
    {
        return this.capacity;
    }

    public Single MeasureDown()
    {
        return (Single) TextUtils.MeasureExtent((IList<CommandResult>) this.items, TextUtils.Direction2.Down);
    }

    public void AdjustDown(Single value)
    {
        // Throws on an empty list, since there is no extent to measure against.
        if (this.GetItems().Count == 0)
            throw new InvalidOperationException("Vertical border cannot be the first vertical border in barcode.");

        float currentBottom = (float) TextUtils.MeasureExtent((IList<CommandResult>) this.GetItems(), TextUtils.Direction2.Down);
        float val = value;
        // The offset is the target minus the measured extent, e.g. extent 40 and value 100 give
        // 60, and it is applied to every item.
        float upShift = val - currentBottom;
        TextUtils.ShiftY((IList<CommandResult>) this.GetItems(), upShift);
    }

    public bool IsEmpty()
    {
        return this.GetItems().Count == 0;
    }

    public void RemoveItem(CommandResult block)
    {
        // List.Remove drops only the first matching item and does nothing if the block is absent.
        this.GetItems().Remove(block);
    }
}
