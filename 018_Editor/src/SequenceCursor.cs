/*
 * Forward cursor over a non-empty read-only list, beginning at a start index. Sentinel values are
 * returned when reading or peeking beyond either end. position counts consumed items, and Read
 * returns items[position] and then advances. As a result, Current is the item last read, or the
 * before sentinel until the first read. Skip advances and clamps at the end, Rewind never goes
 * back past start, and Peek looks relative to Current.
 */
using System;
using System.Collections.Generic;

internal abstract class SequenceCursor<T0> {
    /// <summary>
    /// Index of the next item to read, from start up to items.Count; Count means every item has
    /// been consumed.
    /// </summary>
    private int position;

    private readonly int start;

    private readonly IReadOnlyList<T0> items;

    private readonly T0 before;

    private readonly T0 after;

    protected SequenceCursor(IReadOnlyList<T0> items, int startIndex, T0 before, T0 after) {
        if (ListHelper.IsNullOrEmpty<T0>(items)) {
            throw new ArgumentException(StringTable.Lookup(2080303988), StringTable.Lookup(2080304029));
        }

        this.items = items;
        // startIndex must be below Count; for 3 items, 2 is the highest accepted start.
        if (startIndex >= items.Count) {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080304040), startIndex, string.Format(StringTable.Lookup(2080304055), startIndex, items.Count));
        }

        position = start = startIndex;
        this.before = before;
        this.after = after;
    }

    protected SequenceCursor(IReadOnlyList<T0> items, T0 before, T0 after) : this(items, 0, before, after) {
    }

    public T0 GetBefore() {
        return before;
    }

    public T0 GetAfter() {
        return after;
    }

    public IReadOnlyList<T0> GetItems() {
        return items;
    }

    public bool AtStart() {
        return position == start;
    }

    public int StartIndex() {
        return start;
    }

    public bool AtEnd() {
        return position == items.Count;
    }

    public int PreviousIndex() {
        if (AtStart()) {
            return -1;
        }

        return position - 1;
    }

    public int NextIndex() {
        if (AtEnd()) {
            return -1;
        }

        return position;
    }

    /// <summary>
    /// Number of items consumed since start; at the end this is Count - start, for example 5 items
    /// from start 2 give 3.
    /// </summary>
    public int Offset() {
        if (AtStart()) {
            return 0;
        }

        if (AtEnd()) {
            return items.Count - start;
        }

        return position - start;
    }

    /// <summary>
    /// At the end, it returns the after sentinel without moving.
    /// </summary>
    public T0 Read() {
        if (AtEnd()) {
            return GetAfter();
        }

        T0 item = items[position];
        position++;
        return item;
    }

    public bool Skip(int count) {
        if (count < 0) {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080303630));
        }

        if (AtEnd()) {
            return false;
        }

        // Reaching exactly Count also returns false. With 5 items at position 2, Skip(3) sets
        // position 5 and returns false, while Skip(2) moves to 4 and returns true.
        if (position + count >= items.Count) {
            position = items.Count;
            return false;
        }

        position += count;
        return true;
    }

    internal T0 Current() {
        if (AtStart()) {
            return GetBefore();
        }

        return items[position - 1];
    }

    /// <summary>
    /// Distance 1 is the next unread item, items[position], and -1 is the item before Current. At
    /// offset 2, -1 gives items[position-2] while -2 falls back to before. Forward distances past
    /// the last item yield after.
    /// </summary>
    internal T0 Peek(int distance) {
        if (distance == 0) {
            return Current();
        }

        if (distance < 0) {
            if (AtStart() || Offset() + distance < 1) {
                return GetBefore();
            }

            return items[PreviousIndex() + distance];
        }

        if (AtEnd() || position - 1 + distance >= items.Count) {
            return GetAfter();
        }

        return items[position - 1 + distance];
    }

    /// <summary>
    /// Returns the number of steps actually taken: from position 5 with start 2, Rewind(10) stops
    /// at 2 and returns 3.
    /// </summary>
    internal int Rewind(int count) {
        if (count < 0) {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080303637));
        }

        if (count == 0 || AtStart()) {
            return 0;
        }

        int oldPosition = position;
        int newPosition = oldPosition - count;
        if (newPosition <= start) {
            newPosition = start;
        }

        position = newPosition;
        return oldPosition - newPosition;
    }
}
