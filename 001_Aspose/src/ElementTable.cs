/// <summary>
/// A growable array of ElementEntry objects indexed by number. An entry is created the first time
/// its index is requested, and a negative index returns null.
/// </summary>
internal sealed class ElementTable {
    internal ElementEntry[] items;
    internal ElementTable() {
        items = new ElementEntry[16];
    }
    internal ElementEntry GetOrCreate(int index) {
        if (index < 0) {
            return null;
        }
        EnsureCapacity(index + 1);
        if (items[index] == null) {
            items[index] = new ElementEntry(index);
        }
        return items[index];
    }
    public void EnsureCapacity(int capacity) {
        if (capacity > items.Length) {
            // The array quadruples up to 4096 slots; above that, the needed capacity is rounded up
            // to a multiple of 32. For example, 16 slots asked for 101 become 404.
            int size = items.Length << 2;
            if (size > 4096) {
                size = capacity + 31 >> 5 << 5;
            }
            if (size < capacity) {
                size = capacity << 2;
                if (size > 4096) {
                    size = capacity + 31 >> 5 << 5;
                }
            }
            ElementEntry[] old = items;
            items = new ElementEntry[size];
            System.Array.Copy(old, 0, items, 0, old.Length);
        }
    }
}
