/// <summary>
/// Holds one optional ChunkCounter per state, addressed by 1-based state numbers, plus a dirty flag
/// that only SetDirty changes. SetSlot fills a slot, and RemoveSlot empties the slots whose counter
/// accepts a tag. The getters report each slot's value, owner or activity, with defaults for empty
/// slots.
/// </summary>
internal sealed class SlotTable5
{
    private readonly ChunkCounter[] slots;
    private bool dirty;

    /// <summary>
    /// Constructs the new instance with the specified slot count.
    /// </summary>
    /// <param name="maxStates">Slot capacity.</param>
    public SlotTable5(int maxStates)
    {
        int max = maxStates;
        slots = new ChunkCounter[max];
    }

    public bool IsDirty()
    {
        return this.dirty;
    }

    /// <summary>
    /// States run from 1 to the constructor's capacity. A state of 0 or one above the capacity
    /// throws IndexOutOfRangeException here and in every other per-state method.
    /// </summary>
    public bool HasSlot(int state)
    {
        return this.slots[state - 1] is not null;
    }

    public void SetDirty(bool isChanged)
    {
        this.dirty = isChanged;
    }

    /// <summary>
    /// Replaces any counter already in the slot. The depth argument is not used.
    /// </summary>
    public void SetSlot(LayoutCalculator2 drwProp, int curState, int depth, int tag, int step)
    {
        slots[curState - 1] = new ChunkCounter(this, drwProp, tag, step);
    }

    public void RemoveSlot(int tag)
    {
        for (int i = 0; i < this.slots.Length; i++)
        {
            // Advance is called on every occupied slot, and each slot for which it returns true is
            // emptied.
            if (this.slots[i] is not null && (this.slots[i]).Advance(tag))
            {
                this.slots[i] = null;
            }
        }
    }

    /// <summary>
    /// An empty slot reads as 0.
    /// </summary>
    public int GetSlotValue(int state)
    {
        if (this.slots[state - 1] is not null)
        {
            return this.slots[state - 1].GetValue();
        }
        else
        {
            return 0;
        }
    }

    public LayoutCalculator2 GetSlotOwner(int state)
    {
        if (this.slots[state - 1] is not null)
        {
            return this.slots[state - 1].Callback;
        }
        else
        {
            return null;
        }
    }

    public bool HasAnySlot()
    {
        for (int i = 0; i < this.slots.Length; i++)
        {
            if (this.slots[i] is not null)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsSlotActive(int state)
    {
        if (this.slots[state - 1] is not null)
        {
            return this.slots[state - 1].IsActive();
        }

        return false;
    }
}
