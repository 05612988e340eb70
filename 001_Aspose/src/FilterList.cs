/*
 * Keeps object references in a fixed-size ring buffer, ordered from oldest to newest. head is the
 * slot of the oldest item and tail is the slot the next Enqueue writes. head equal to the array
 * length marks an empty list, head equal to tail a full one, and tail below head a list that wraps
 * past the array end. Logical index i lives in slot (head + i) % length. Enqueue on a full list
 * overwrites and returns the oldest item, and the removal methods shift array segments so the
 * remaining items keep their order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class FilterList : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object[] items;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int head;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int tail;

    public FilterList(int size)
    {
        items = new object[size];
        Clear();
    }

    /// <summary>
    /// Every slot is nulled, but head and tail keep their values.
    /// </summary>
    public void Dispose()
    {
        Array.Clear(items, 0, items.Length);
    }

    [IndexerName("Items")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object this[int index]
    {
        get
        {
            // The index is not checked against the count, so indexes past the newest item reach
            // free or wrapped slots.
            return items[(head + index) % items.Length];
        }
        set
        {
            items[(head + index) % items.Length] = value;
        }
    }

    public int GetCount()
    {
        // Empty lists (head = length, tail = 0) and full lists (head = tail) both take this
        // branch, giving 0 and length. With length 8, head 6 and tail 2, the count is 8 - 4 = 4.
        if (tail <= head)
        {
            return items.Length - (head - tail);
        }

        return tail - head;
    }

    public object Peek()
    {
        if (head >= items.Length)
        {
            return null;
        }

        return items[head];
    }

    public object PeekLast()
    {
        // A tail of 0 means the newest item sits in the last slot, unless the list is empty.
        if (tail <= 0)
        {
            if (head >= items.Length)
            {
                return null;
            }

            return items[items.Length - 1];
        }

        return items[tail - 1];
    }

    public bool IsEmpty()
    {
        return head == items.Length;
    }

    public bool IsFull()
    {
        return head == tail;
    }

    public void Clear()
    {
        head = items.Length;
        tail = 0;
    }

    public object Enqueue(object item)
    {
        // With size 3, enqueuing a, b and c leaves head at 0 and tail wrapped to 0, so the list is
        // full. Enqueuing d then overwrites a in slot 0, returns a, and moves head and tail to 1,
        // giving b, c, d.
        if (tail == head)
        {
            object result = items[tail];
            items[tail] = item;
            head++;
            if (head == items.Length)
            {
                head = 0;
                tail = 0;
                return result;
            }

            tail = head;
            return result;
        }

        items[tail] = item;
        // The first item into an empty list moves head from the length sentinel to 0, the slot
        // where Clear left tail.
        if (head == items.Length)
        {
            head = 0;
        }

        tail++;
        if (tail == items.Length)
        {
            tail = 0;
        }

        return null;
    }

    public void MoveToEnd(int index)
    {
        if (index == GetCount() - 1)
        {
            return;
        }

        // RemoveAt frees a slot first, so this Enqueue never evicts anything.
        object item = this[index];
        RemoveAt(index);
        Enqueue(item);
    }

    /// <summary>
    /// Moves the item, matched by reference, to the newest position while the others keep their
    /// order. In a non-empty list, an item that is not found changes nothing.
    /// </summary>
    public void RemoveKeepingOrder(object item)
    {
        if (item == PeekLast())
        {
            return;
        }

        // In a full list the newest slot is head - 1. An item at head only needs head and tail
        // advanced together. Past head, the segment before it shifts right; before head, the
        // segment after it shifts left.
        if (head == tail)
        {
            for (int num = 0; num < items.Length; num++)
            {
                if (items[num] == item)
                {
                    if (num == head)
                    {
                        head++;
                        if (head == items.Length)
                        {
                            head = 0;
                        }

                        tail = head;
                        return;
                    }

                    if (num > head)
                    {
                        Array.Copy(items, head, items, head + 1, num - head);
                        items[head] = item;
                        head++;
                        tail = head;
                        return;
                    }

                    if (num < head - 1)
                    {
                        Array.Copy(items, num + 1, items, num, head - 1 - num);
                        items[head - 1] = item;
                    }

                    return;
                }
            }

            return;
        }

        // In a contiguous list the items after the match shift left, and the match goes to tail -
        // 1.
        if (head < tail)
        {
            for (int i = head; i < tail; i++)
            {
                if (items[i] == item)
                {
                    Array.Copy(items, i + 1, items, i, tail - 1 - i);
                    items[tail - 1] = item;
                    break;
                }
            }

            return;
        }

        // In a wrapped list the low segment is searched first. A match in the high segment is
        // copied into the free slot at tail, and the slots from head up to the match shift right
        // before head advances.
        for (int j = 0; j < tail; j++)
        {
            if (items[j] == item)
            {
                Array.Copy(items, j + 1, items, j, tail - 1 - j);
                items[tail - 1] = item;
                return;
            }
        }

        if (items[head] == item)
        {
            items[tail] = item;
            tail++;
            head++;
            if (head == items.Length)
            {
                head = 0;
            }

            return;
        }

        for (int k = head + 1; k < items.Length; k++)
        {
            if (items[k] == item)
            {
                items[tail] = item;
                tail++;
                Array.Copy(items, head, items, head + 1, k - head);
                head++;
                break;
            }
        }
    }

    public void RemoveAt(int index)
    {
        // In a contiguous list, removing the first item only advances head, or clears the list
        // when the item was alone; removing the last item only lowers tail.
        if (tail > head)
        {
            if (index == 0)
            {
                if (head + 1 == tail)
                {
                    Clear();
                }
                else
                {
                    head++;
                }

                return;
            }

            index += head;
            if (index == tail - 1)
            {
                tail--;
                return;
            }

            // Otherwise the shorter side moves. With head 2 and tail 8, logical 4 is slot 6; 9 <=
            // 12 holds, so slot 7 shifts left and tail drops. Logical 1 is slot 3; 9 <= 6 fails,
            // so slot 2 shifts right and head rises.
            if (tail + head - 1 <= index << 1)
            {
                Array.Copy(items, index + 1, items, index, tail - index - 1);
                tail--;
            }
            else
            {
                Array.Copy(items, head, items, head + 1, index - head);
                head++;
            }

            return;
        }

        if (tail == head)
        {
            // Removing the front of a full list only advances head, so the old head slot becomes
            // the free slot at tail.
            if (index == 0)
            {
                head++;
                if (head == items.Length)
                {
                    head = 0;
                }

                return;
            }

            // The newest item of a full list is at tail - 1, or in the final slot when tail is 0.
            if (index == items.Length - 1)
            {
                if (tail == 0)
                {
                    tail = index;
                }
                else
                {
                    tail--;
                }

                return;
            }

            if (head == 0)
            {
                if (index << 1 < items.Length - 1)
                {
                    Array.Copy(items, 0, items, 1, index);
                    head = 1;
                }
                else
                {
                    Array.Copy(items, index + 1, items, index, items.Length - index - 1);
                    tail = items.Length - 1;
                }

                return;
            }

            index += head;
            if (index < items.Length)
            {
                // Precedence makes this ((length - index + head) << 2) <= length. When it holds,
                // the items after the slot move left across the array end, with slot 0 carried
                // into the last slot and the wrapped part shifted down; otherwise the front
                // segment shifts right.
                if (items.Length - index + head << 2 <= items.Length)
                {
                    Array.Copy(items, index + 1, items, index, items.Length - index - 1);
                    items[items.Length - 1] = items[0];
                    if (tail > 1)
                    {
                        Array.Copy(items, 1, items, 0, tail - 1);
                    }

                    tail--;
                }
                else
                {
                    Array.Copy(items, head, items, head + 1, index - head);
                    head++;
                }

                return;
            }

            // The slot is reduced to its wrapped position. Either the wrapped part moves up, with
            // the last slot carried into slot 0, or the items after it shift left.
            index -= items.Length;
            if (items.Length - head + index << 2 <= items.Length)
            {
                Array.Copy(items, 0, items, 1, index);
                items[0] = items[items.Length - 1];
                if (head < items.Length - 1)
                {
                    Array.Copy(items, head, items, head + 1, items.Length - 1 - head);
                    head++;
                }
                else
                {
                    head = 0;
                }

                return;
            }

            Array.Copy(items, index + 1, items, index, tail - 1 - index);
            tail--;
            return;
        }

        // A partly filled wrapped list handles the same cases, comparing against its count instead
        // of the array length.
        int num = items.Length - (head - tail);
        if (num <= 1)
        {
            Clear();
            return;
        }

        if (index == 0)
        {
            head++;
            if (head == items.Length)
            {
                head = 0;
            }

            return;
        }

        index += head;
        if (index < items.Length)
        {
            if (num - index + head << 2 <= num)
            {
                Array.Copy(items, index + 1, items, index, items.Length - index - 1);
                items[items.Length - 1] = items[0];
                // tail moves back one slot, wrapping from 0 to the final slot.
                if (tail > 1)
                {
                    Array.Copy(items, 1, items, 0, tail - 1);
                    tail--;
                }
                else if (tail < 1)
                {
                    tail = items.Length - 1;
                }
                else
                {
                    tail = 0;
                }
            }
            else
            {
                Array.Copy(items, head, items, head + 1, index - head);
                head++;
            }

            return;
        }

        index -= items.Length;
        if (items.Length - head + index << 2 <= num)
        {
            Array.Copy(items, 0, items, 1, index);
            items[0] = items[items.Length - 1];
            if (head < items.Length - 1)
            {
                Array.Copy(items, head, items, head + 1, items.Length - 1 - head);
                head++;
            }
            else
            {
                head = 0;
            }
        }
        else
        {
            Array.Copy(items, index + 1, items, index, tail - 1 - index);
            tail--;
        }
    }

    /// <summary>
    /// Returns the logical index of the first reference match found, or -1. The scans run in
    /// physical order, so with duplicates in a full or wrapped list the result need not be the
    /// lowest logical index.
    /// </summary>
    public int IndexOf(object item)
    {
        int num;
        int num2;
        int num4;
        if (tail > head)
        {
            if (head + 1 == tail)
            {
                if (items[head] == item)
                {
                    return 0;
                }

                return -1;
            }

            for (num4 = head; num4 < tail; num4++)
            {
                if (items[num4] == item)
                {
                    return num4 - head;
                }
            }

            return -1;
        }

        if (tail == head)
        {
            for (num2 = 0; num2 < items.Length; num2++)
            {
                if (items[num2] == item)
                {
                    // Slots below head hold the wrapped part, which comes after the high segment,
                    // so their index is length - head + slot.
                    if (num2 < head)
                    {
                        return items.Length - head + num2;
                    }

                    return num2 - head;
                }
            }

            return -1;
        }

        // An empty list (head = length, tail = 0) gives a count of 0 and returns -1 here.
        int num3 = items.Length - (head - tail);
        if (num3 < 1)
        {
            return -1;
        }

        if (num3 == 1)
        {
            if (items[head] == item)
            {
                return 0;
            }

            return -1;
        }

        if (tail == 0)
        {
            for (num = head; num < items.Length; num++)
            {
                if (items[num] == item)
                {
                    return num - head;
                }
            }

            return -1;
        }

        // When the items fill less than a third of the array, only the two live segments are
        // scanned. Otherwise a single pass covers the array and skips the free slots from tail to
        // head - 1.
        if ((num3 << 1) + num3 < items.Length)
        {
            for (int i = 0; i < tail; i++)
            {
                if (items[i] == item)
                {
                    return items.Length - head + i;
                }
            }

            for (int j = head; j < items.Length; j++)
            {
                if (items[j] == item)
                {
                    return j - head;
                }
            }

            return -1;
        }

        for (int k = 0; k < items.Length; k++)
        {
            if (k < tail)
            {
                if (items[k] == item)
                {
                    return items.Length - head + k;
                }
            }
            else if (k >= head && items[k] == item)
            {
                return k - head;
            }
        }

        return -1;
    }

    public void Remove(object item)
    {
        // Only the first match found by IndexOf is removed.
        int num = IndexOf(item);
        if (num > -1)
        {
            RemoveAt(num);
        }
    }

    /// <summary>
    /// Membership is decided by entries.Contains, not by the reference test IndexOf uses, and the
    /// items that remain keep their order.
    /// </summary>
    public void RemoveWhereIn(IList entries)
    {
        if (tail > head)
        {
            int num = head;
            for (int i = head; i < tail; i++)
            {
                if (!entries.Contains(items[i]))
                {
                    if (num < i)
                    {
                        items[num] = items[i];
                    }

                    num++;
                }
            }

            if (num == head)
            {
                Clear();
            }
            else
            {
                tail = num;
            }

            return;
        }

        if (head == items.Length)
        {
            return;
        }

        // In a wrapped or full list the high segment is compacted toward the array end, walking
        // backward, which raises head. The low segment is compacted toward slot 0, which lowers
        // tail.
        int num2 = items.Length - 1;
        for (int num3 = num2; num3 >= head; num3--)
        {
            if (!entries.Contains(items[num3]))
            {
                if (num2 > num3)
                {
                    items[num2] = items[num3];
                }

                num2--;
            }
        }

        head = num2 + 1;
        if (tail > 0)
        {
            num2 = 0;
            for (int j = 0; j < tail; j++)
            {
                if (!entries.Contains(items[j]))
                {
                    if (num2 < j)
                    {
                        items[num2] = items[j];
                    }

                    num2++;
                }
            }

            tail = num2;
        }

        // If the high segment emptied, the remaining low items become a contiguous list from slot
        // 0; if none remain, the list is cleared.
        if (head == items.Length)
        {
            if (tail == 0)
            {
                Clear();
            }
            else
            {
                head = 0;
            }
        }
    }

    /// <summary>
    /// Uses the same compaction as RemoveWhereIn, dropping null slots instead of listed entries.
    /// </summary>
    public void RemoveNulls()
    {
        if (tail > head)
        {
            int num = head;
            for (int i = head; i < tail; i++)
            {
                if (items[i] != null)
                {
                    if (num < i)
                    {
                        items[num] = items[i];
                    }

                    num++;
                }
            }

            if (num == head)
            {
                Clear();
            }
            else
            {
                tail = num;
            }

            return;
        }

        if (head == items.Length)
        {
            return;
        }

        int num2 = items.Length - 1;
        for (int num3 = num2; num3 >= head; num3--)
        {
            if (items[num3] != null)
            {
                if (num2 > num3)
                {
                    items[num2] = items[num3];
                }

                num2--;
            }
        }

        head = num2 + 1;
        if (tail > 0)
        {
            num2 = 0;
            for (int j = 0; j < tail; j++)
            {
                if (items[j] != null)
                {
                    if (num2 < j)
                    {
                        items[num2] = items[j];
                    }

                    num2++;
                }
            }

            tail = num2;
        }

        if (head == items.Length)
        {
            if (tail == 0)
            {
                Clear();
            }
            else
            {
                head = 0;
            }
        }
    }

    public IEnumerator GetEnumerator()
    {
        return new RingBufferEnumerator(this);
    }

    /// <summary>
    /// Walks from the newest item back to the oldest. position starts at tail and drops before each
    /// read, and a negative position maps to slot length + position.
    /// </summary>
    private sealed class RingBufferEnumerator : IEnumerator
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FilterList list;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int position;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool contiguous;

        internal RingBufferEnumerator(FilterList owner)
        {
            list = owner;
            Reset();
        }

        public bool MoveNext()
        {
            position--;
            if (contiguous)
            {
                return position >= list.head;
            }

            // With length 5, head 3 and tail 2, positions 1, 0, -1 and -2 read slots 1, 0, 4 and
            // 3. Position -3 maps to slot 2, which is below head, so the walk stops.
            return position >= 0 || list.items.Length + position >= list.head;
        }

        public object Current
        {
            get
            {
                if (position >= 0)
                {
                    return list.items[position];
                }

                return list.items[list.items.Length + position];
            }
        }

        public void Reset()
        {
            position = list.tail;
            // An empty list counts as contiguous, so the first MoveNext tests -1 against head =
            // length and returns false.
            contiguous = list.head == list.items.Length || list.tail > list.head;
        }
    }
}
