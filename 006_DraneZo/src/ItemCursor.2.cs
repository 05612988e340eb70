/// <summary>
/// Walks items across a chain of sequence nodes, keeping the current node's item list, its count
/// and an index into it. MoveNext loads the item at the index into current and reports whether it
/// is non-null; Advance steps the index and, once it reaches the count, switches to the node
/// returned by grce with the index back at zero. A source whose first node is null starts with no
/// items, so MoveNext returns false at once.
/// </summary>
internal sealed class ItemCursor {
    private System.Collections.Generic.IList<SequenceItem> items;
    private SequenceNode node;
    private int index;
    private int count;
    private SequenceItem current;
    public ItemCursor(SequenceSource source) {
        node = source.ahzw();
        if (source.ahzw() != null) {
            items = node.grcg();
            count = node.grci();
            return;
        }
        items = null;
        count = 0;
    }
    public SequenceItem GetCurrent() {
        return current;
    }
    public void SetCurrent(SequenceItem item) {
        current = item;
    }
    public void Advance() {
        int next = index + 1;
        index = next;
        if (next == count) {
            MoveToNextNode();
        }
    }
    public bool MoveNext() {
        if (items != null) {
            SetCurrent(items[index]);
            return GetCurrent() != null;
        }
        return false;
    }
    /// <summary>
    /// When grce returns null, items becomes null, so every later MoveNext returns false.
    /// </summary>
    private void MoveToNextNode() {
        SequenceNode next = node.grce();
        items = next == null ? null : next.grcg();
        count = next == null ? 0 : next.grci();
        node = next;
        index = 0;
    }
}
