/// <summary>
/// Walks SizedValue items across a chain of nsx segments, starting from the segment that SymbolData
/// supplies. MoveNext loads the item at the current index without advancing, and returns false when
/// no segment remains or the item is null. Advance increments the index and, on reaching the
/// segment's count, follows dksq to the next segment and resets the index to zero.
/// </summary>
internal sealed class SymbolReader {
    private System.Collections.Generic.IList<SizedValue> items;
    private nsx segment;
    private int index;
    private int count;
    private SizedValue current;
    public SymbolReader(SymbolData a) {
        segment = a.fljp();
        if (a.fljp() != null) {
            items = segment.dkss();
            count = segment.dksu();
            return;
        }
        items = null;
        count = 0;
    }
    internal SizedValue GetCurrent() {
        return current;
    }
    internal void SetCurrent(SizedValue a) {
        current = a;
    }
    public void Advance() {
        index++;
        if (index == count) {
            LoadNextSegment();
        }
    }
    public bool MoveNext() {
        if (items != null) {
            SetCurrent(items[index]);
            return GetCurrent() != null;
        }
        return false;
    }
    private void LoadNextSegment() {
        nsx next = segment.dksq();
        items = next == null ? null : next.dkss();
        count = next == null ? 0 : next.dksu();
        segment = next;
        index = 0;
    }
}
