/*
 * Keeps at most Capacity doubles in sorted order, dropping whichever value falls off the end once
 * full. With Ascending set the array is non-increasing and retains the largest values seen;
 * otherwise it is non-decreasing and retains the smallest. Insert handles the front, back and
 * two-element cases directly and binary-searches only interior slots, then InsertAt shifts the
 * tail.
 */
using System;

internal sealed class SortedBuffer {
    internal int Capacity;

    internal double[] Values;

    /// <summary>
    /// Count of slots holding inserted values; entries at and beyond it are unused.
    /// </summary>
    internal int Filled;

    internal bool Ascending;

    public SortedBuffer(int capacity, bool ascending) {
        Capacity = capacity;
        Ascending = ascending;
        Values = new double[capacity];
    }

    public double this[int index] {
        get {
            return Values[index];
        }
    }

    /// <summary>
    /// Assumes Capacity is at least one, since the first insert writes Values[0] directly.
    /// </summary>
    public void Insert(double value) {
        if (Filled == 0) {
            Values[Filled++] = value;
            return;
        }

        int mid;
        if (Ascending) {
            if (Capacity == 1) {
                if (Values[0] < value) {
                    Values[0] = value;
                }

                return;
            }
            // Values at or above the current front go first, so a tie with the front is placed
            // ahead of it.
            if (Values[0] <= value) {
                InsertAt(0, value);
                return;
            }

            if (Values[Filled - 1] >= value) {
                if (Filled != Capacity) {
                    Values[Filled++] = value;
                }

                return;
            }

            if (Filled == 2) {
                InsertAt(1, value);
                return;
            }

            // Both ends were ruled out above, so the search covers only slots 1 to Filled-2.
            int low = 1;
            int high = (Filled - 2);
            mid = 0;
            while (low <= high) {
                mid = (low + high) / 2;
                if (Values[mid] == value) {
                    InsertAt(mid, value);
                    return;
                }

                if (Values[mid] > value) {
                    low = mid + 1;
                }
                else {
                    high = mid - 1;
                }
            }
            // Example: Capacity 3, Values [9,5,2], insert 7: the search ends at mid 1 with 5 not
            // above 7, so 7 goes at index 1 and the buffer becomes [9,7,5].
            if (Values[mid] > value) {
                mid++;
            }

            InsertAt(mid, value);
            return;
        }

        if (Capacity == 1) {
            if (Values[0] > value) {
                Values[0] = value;
            }

            return;
        }
        if (Values[0] >= value) {
            InsertAt(0, value);
            return;
        }

        if (Values[Filled - 1] <= value) {
            if (Filled != Capacity) {
                Values[Filled++] = value;
            }

            return;
        }

        if (Filled == 2) {
            InsertAt(1, value);
            return;
        }
        {
            int low = 1;
            {
                int high = (Filled - 2);
                mid = 0;
                while (low <= high) {
                    mid = (low + high) / 2;
                    if (Values[mid] == value) {
                        InsertAt(mid, value);
                        return;
                    }

                    if (Values[mid] > value) {
                        high = mid - 1;
                    }
                    else {
                        low = mid + 1;
                    }
                }
                if (Values[mid] < value) {
                    mid++;
                }

                InsertAt(mid, value);
            }
        }
    }

    private void InsertAt(int index, double value) {
        if (Filled == Capacity) {
            // When full, one fewer element is shifted so the last value is overwritten and Filled
            // stays at Capacity.
            Array.Copy(Values, index, Values, index + 1, Filled - index - 1);
        }
        else {
            Array.Copy(Values, index, Values, index + 1, Filled - index);
            Filled++;
        }

        Values[index] = value;
    }
}
