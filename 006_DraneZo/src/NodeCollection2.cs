/*
 * A read-only view over an id-tagged record's list of chx items.
 */
using System.Collections.Generic;

internal sealed class NodeCollection2 : RecordBase2 {
    private List<chx> items = new List<chx>();
    internal NodeCollection2(long id) : base(id) {
    }
    public int GetItemCount() {
        return items.Count;
    }
    /// <summary>
    /// An index outside 0 to count-1 throws, as List does.
    /// </summary>
    public chx this[int index] {
        get {
            return items[index];
        }
    }
    /// <summary>
    /// Returns a new array, so changing it leaves the list untouched.
    /// </summary>
    public chx[] ToArray() {
        return items.ToArray();
    }
}
