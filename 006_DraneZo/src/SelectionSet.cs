internal sealed partial class SelectionSet : System.Collections.IEnumerator, System.Collections.IEnumerable, ICursor {
    /// <summary>
    /// Leaves the sort key and direction at their field values. Because isSorted is false, the
    /// first enumeration or cursor reset sorts the list.
    /// </summary>
    internal SelectionSet() {
        items = new System.Collections.ArrayList();
        isSorted = false;
    }
    internal SelectionSet(SortKey key, bool descending) {
        items = new System.Collections.ArrayList();
        sortKey = key;
        sortDescending = descending;
        isSorted = false;
    }
    internal void Clear() {
        isSorted = false;
        items.Clear();
    }
    /// <summary>
    /// Uses the set's own enumeration, so the list is sorted first, each visited item is prepared,
    /// and hidden elements are skipped.
    /// </summary>
    internal bool ContainsFfmItem() {
        bool found = false;
        foreach (ISelectionItem item in this) {
            if (item.GetElement() is FormFieldElement) {
                found = true;
                break;
            }
        }
        return found;
    }
    /// <summary>
    /// Averages the measure over visible items only, because foreach skips hidden elements. An
    /// empty or all-hidden set returns positive infinity. For example, measures 2 and 4 give 6 / 2
    /// = 3.
    /// </summary>
    internal double GetAverageValue(MeasureMode mode) {
        float count;
        double total = 0d;
        count = 0f;
        foreach (ISelectionItem item in this) {
            count++;
            total += ElementMeasure.Measure(item.GetElement(), mode);
        }
        if (count != 0f) {
            return total / count;
        }
        return double.PositiveInfinity;
    }
    /// <summary>
    /// The set is its own enumerator, so each call restarts one shared position, and a nested
    /// foreach over the same set also moves the outer loop. Reset sorts the list if needed and
    /// creates a fresh list enumerator.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator() {
        System.Collections.IEnumerator result = this;
        result.Reset();
        enumerator.Reset();
        return result;
    }
    /// <summary>
    /// Returns the set itself after the cursor Reset, which sorts by SortKey.None and builds a new
    /// cursor.
    /// </summary>
    internal ICursor GetCursor() {
        ICursor result = this;
        result.Reset();
        return result;
    }
    internal bool IsEmpty() {
        return items.Count == 0;
    }
    internal void RefreshItems() {
        foreach (ISelectionItem item in this) {
            item.Refresh();
        }
    }
    /// <summary>
    /// Any insertion clears isSorted, so the next enumeration sorts the list again.
    /// </summary>
    internal void Add(ISelectionItem item) {
        items.Add(item);
        isSorted = false;
    }
    internal void RemoveRange(SelectionSet other) {
        // Removes each of the other set's items, walking that set from its end. Items that are
        // absent from this set are ignored.
        for (int i = other.Count() - 1; i >= 0; i--) {
            Remove((ISelectionItem)other.items[i]);
        }
    }
    /// <summary>
    /// Only the first occurrence is removed. isSorted is left unchanged, since removing an item
    /// keeps the remaining order.
    /// </summary>
    internal void Remove(ISelectionItem item) {
        int index = items.IndexOf(item);
        if (index != -1) {
            items.RemoveAt(index);
        }
    }
    internal void RemoveAt(int index) {
        items.RemoveAt(index);
    }
    /// <summary>
    /// Reads items through the indexer in stored order, with no sorting or Prepare call. Hidden
    /// elements are left out. An empty bounds value means nothing has been merged yet, so a visible
    /// element with empty bounds is replaced by the next one. Returns an empty rectangle when there
    /// is no visible item.
    /// </summary>
    internal System.Drawing.RectangleF GetCombinedBounds() {
        System.Drawing.RectangleF bounds;
        bounds = default(System.Drawing.RectangleF);
        for (int i = 0; i < Count(); i++) {
            if (!(this[i].GetElement() is HiddenElement)) {
                if (bounds.IsEmpty) {
                    bounds = this[i].GetElement().GetBounds();
                } else {
                    bounds = System.Drawing.RectangleF.Union(bounds, this[i].GetElement().GetBounds());
                }
            }
        }
        return bounds;
    }
    internal void Prepend(ISelectionItem item) {
        items.Insert(0, item);
        isSorted = false;
    }
    internal bool Contains(ISelectionItem item) {
        return items.Contains(item);
    }
    /// <summary>
    /// Checks every item, hidden ones included, and stops at the first invalid one. An empty set
    /// counts as valid.
    /// </summary>
    internal bool AllItemsValid() {
        bool valid = true;
        for (int i = 0; i < Count(); i++) {
            if (!this[i].IsValid()) {
                valid = false;
                break;
            }
        }
        return valid;
    }
    /// <summary>
    /// Walks backward so that removals do not shift indices still to be visited. Any removal
    /// discards the enumerator and cursor, so a reset must rebuild them before use.
    /// </summary>
    internal void IntersectWith(SelectionSet other) {
        bool changed = false;
        for (int i = items.Count - 1; i >= 0; i--) {
            if (!other.items.Contains(this[i])) {
                items.RemoveAt(i);
                changed = true;
            }
        }
        if (changed) {
            enumerator = null;
            cursor = null;
        }
    }
    /// <summary>
    /// Returns true only when at least one item was added, and a null argument adds nothing. Items
    /// are appended in the other set's stored order, and each addition marks the list unsorted.
    /// </summary>
    internal bool UnionWith(SelectionSet other) {
        if (other == null) {
            return false;
        }
        bool changed = false;
        for (int i = 0; i < other.items.Count; i++) {
            if (!items.Contains(other[i])) {
                Add(other[i]);
                changed = true;
            }
        }
        return changed;
    }
    internal bool AddIfAbsent(ISelectionItem item) {
        if (!items.Contains(item)) {
            Add(item);
            return true;
        }
        return false;
    }
    void System.Collections.IEnumerator.Reset() {
        // Sorting happens before the list enumerator is taken, because sorting an ArrayList
        // invalidates enumerators created before the sort.
        EnsureSorted();
        enumerator = items.GetEnumerator();
        enumerator.Reset();
    }
    /// <summary>
    /// Sets the sort key to None before sorting. A list sorted by another key is sorted again.
    /// </summary>
    void ICursor.Reset() {
        SortBy(SortKey.None, sortDescending);
        // The cursor wraps the set's own enumerator, which GetEnumerator has just reset.
        cursor = new ListCursor(GetEnumerator());
    }
    bool System.Collections.IEnumerator.MoveNext() {
        // Loops until it reaches an item whose element is not hidden, and returns false at the end
        // of the list. Hidden items are still prepared before they are skipped.
        bool found = false;
        bool hasNext;
        do {
            hasNext = enumerator.MoveNext();
            if (hasNext) {
                ((ISelectionItem)enumerator.Current).Prepare();
            }
            if (hasNext && !(((ISelectionItem)enumerator.Current).GetElement() is HiddenElement)) {
                found = true;
                break;
            }
        } while (hasNext);
        return found;
    }
    bool ICursor.MoveNext() {
        return cursor.MoveNext();
    }
    bool ICursor.HasCurrent() {
        return cursor.HasCurrent();
    }
    internal void SortBy(SortKey key, bool descending) {
        // Does nothing when the list is already sorted with this key and direction. Otherwise it
        // discards the enumerator and cursor and sorts the list at once.
        if (!isSorted || sortKey != key || sortDescending != descending) {
            sortKey = key;
            sortDescending = descending;
            enumerator = null;
            cursor = null;
            isSorted = false;
            EnsureSorted();
        }
    }
    internal void SortByKey(SortKey key) {
        SortBy(key, false);
    }
    internal void EnsureSorted() {
        if (!isSorted) {
            System.Collections.IComparer comparer;
            if (sortDescending) {
                comparer = SelectionComparers.CreateDescending(sortKey);
            } else {
                comparer = SelectionComparers.CreateAscending(sortKey);
            }
            // If the comparer throws, the exception is swallowed and isSorted stays false, so the
            // next EnsureSorted tries the sort again.
            try {
                items.Sort(comparer);
                isSorted = true;
            } catch (System.Exception) {
            }
        }
    }
    object System.Collections.IEnumerator.Current {
        get {
            return enumerator.Current;
        }
    }
    ISelectionItem ICursor.GetCurrent() {
        return cursor.GetCurrent();
    }
    internal int Count() {
        return items.Count;
    }
    internal ISelectionItem this[int index] {
        get {
            // Out-of-range indices, including negative ones, return null instead of throwing.
            if (index >= Count() || index < 0) {
                return null;
            }
            return (ISelectionItem)items[index];
        }
    }
}
