/// <summary>
/// Keeps slots 0 and 7 in its own fields and passes every other slot number to the base table for
/// both reads and writes.
/// </summary>
internal sealed class IntSlotTable : Tally {
    private int firstSlot;
    private int seventhSlot;
    internal override int Get(byte slot) {
        if (slot == 0) {
            return firstSlot;
        }
        if (slot == 7) {
            return seventhSlot;
        }
        return base.Get(slot);
    }
    internal override void Set(byte slot, int value) {
        switch (slot) {
        case 0:
            firstSlot = value;
            return;
        case 7:
            seventhSlot = value;
            return;
        }
        base.Set(slot, value);
    }
}
