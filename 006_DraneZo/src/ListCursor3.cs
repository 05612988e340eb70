/// <summary>
/// Two-way cursor over a List&lt;T&gt; that reads, inserts, replaces and removes items at a
/// position lying between elements, where 0 is before the first item; lastReturned holds the index
/// of the item most recently passed by Next or Previous.
/// </summary>
internal sealed class ListCursor3<T> : IQueue<T>, ICursor2<T> {
    private System.Collections.Generic.List<T> items;
    private int position;
    private int lastReturned = -1;
    public ListCursor3(System.Collections.Generic.List<T> items) {
        this.items = items;
    }
    public ListCursor3(System.Collections.Generic.List<T> items, int position) {
        this.items = items;
        this.position = position;
    }
    public void RemoveCurrent() {
        if (position > 0) {
            items.RemoveAt(lastReturned);
            lastReturned = -1;
            position--;
            return;
        }
        throw new System.InvalidOperationException();
    }
    public void Replace(T item) {
        items[position - 1] = item;
    }
    public void Insert(T item) {
        // Inserts at the cursor and steps past the new item, so a following Next returns the item
        // that was at the position before.
        items.Insert(position++, item);
    }
    /// <summary>
    /// Only reports whether Next has an item and never advances; a null list counts as exhausted.
    /// </summary>
    public bool MoveNext() {
        if (items != null) {
            return position < items.Count;
        }
        return false;
    }
    public T Next() {
        if (position < items.Count) {
            lastReturned = position;
            return items[position++];
        }
        throw new System.InvalidOperationException();
    }
    public bool HasPrevious() => position > 0;
    public T Previous() {
        if (position <= 0) {
            throw new System.InvalidOperationException();
        }
        lastReturned = position - 1;
        position--;
        return items[position];
    }
    public int GetPosition() => position;
    public int GetPreviousIndex() => position - 1;
}
