/// <summary>
/// Tracks a slot number, a generation count and an offset for one record, with offsets laid out in
/// blocks of 1024 per slot. Rebind and Advance also update the CellWriter's slot registry, and
/// Advance lets a registry value replace the locally computed offset.
/// </summary>
internal sealed class RecordPointer
{
    private int generation;
    private int offset;
    private ushort slot;

    internal RecordPointer(int slotIndex)
    {
        slot = (ushort)slotIndex;
        generation = 1;
        // Slot n starts one block past n*1024, so slot 2 gets offset 3072.
        offset = slotIndex * 1024 + 1024;
    }
    
    internal RecordPointer(int slotIndex, int startOffset)
    {
        slot = (ushort)slotIndex;
        generation = 1;
        offset = startOffset;
    }

    internal void Rebind(ObjectRecord3 record, CellWriter writer, int value)
    {
        generation = 1;
        int index = record.FindSheetIndex();
        // A found sheet index takes precedence over the slot and is shifted by one, so sheet index
        // 2 gives offset 3072. Without one, the offset is slot*1024 with no extra block.
        if (index == -1)
        {
            index = slot;
        }
        else
        {
            index++;
        }

        offset = index * 1024;
        writer.GetSlotRegistry().Register(slot, value);
    }

    internal void CopyFrom(RecordPointer other)
    {
        slot = other.slot;
        offset = other.offset;
        generation = other.generation;
    }

    internal ushort GetSlot()
    {
        return slot;
    }

    internal void SetSlot(ushort value)
    {
        slot = value;
    }

    internal int GetGeneration()
    {
        return generation;
    }

    internal void SetGeneration(int value)
    {
        generation = value;
    }

    internal int GetOffset()
    {
        return offset;
    }

    internal void SetOffset(int value)
    {
        offset = value;
    }

    internal void Advance(CellWriter writer, int count)
    {
        generation += count;
        offset += count;
        // A registry result of -1 keeps the locally advanced offset, and any other value replaces
        // it.
        int registeredOffset = writer.GetSlotRegistry().Advance(slot, count);
        if (registeredOffset != -1)
        {
            offset = registeredOffset;
        }
    }

    internal int GetEntrySize()
    {
        return 8;
    }
}
