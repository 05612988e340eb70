/*
 * Keeps a process-wide table mapping integer hashes of strings back to the strings, in two
 * parallel static arrays sorted by hash. count gives how many leading slots are live, and the
 * arrays may have spare capacity past it. Writers lock on the type and publish new arrays:
 * MergeSorted builds fresh ones and Intern inserts into clones. GetString and Intern copy the
 * three fields under the lock and search the copies unlocked. The class also holds generic helpers
 * for partly filled arrays and a key-value chain of LinkedNode5 nodes matched by level and label.
 */
using System;

internal sealed class SortedStringTable
{
    protected static int[] sortedHashes;
    protected static string[] sortedValues;
    protected static int count;

    public static void MergeSorted(int[] hashes, string[] values)
    {
        int[] currentHashes = sortedHashes;
        string[] currentValues = sortedValues;
        int addedCount = hashes.Length;
        int existingCount = count;
        // Both batches must be parallel arrays of equal length. The batch and the table must both
        // be sorted ascending for the merge to stay sorted.
        if (values.Length != addedCount)
        {
            throw (Exception)WrappedException.Unwrap(StringOps.Concat(StringOps.Concat(StringOps.Concat(
                StringDecoder2.DecodeString(1579334862), StringOps.ValueOf(addedCount)),
                StringDecoder2.DecodeString(1580377327)), StringOps.ValueOf(values.Length)));
        }

        // This unlocked pre-check returns early when every incoming hash is already present, even
        // if the strings differ. With an empty table, count is 0, so every hash counts as new.
        bool hasNewHashes = false;
        foreach (int hash in hashes)
        {
            if (BinarySearch(hash, currentHashes, existingCount) < 0)
            {
                hasNewHashes = true;
                break;
            }
        }

        if (!hasNewHashes)
        {
            return;
        }

        lock (typeof(SortedStringTable))
        {
            // The state is re-read under the lock, since another thread may have changed it after
            // the pre-check.
            currentHashes = sortedHashes;
            currentValues = sortedValues;
            existingCount = count;
            int[] mergedHashes = new int[existingCount + addedCount];
            string[] mergedValues = new string[existingCount + addedCount];
            int existingIndex = 0;
            int addedIndex = 0;
            int mergedIndex = 0;
            // On equal hashes, the incoming entry is placed first and both are kept. Existing
            // [2,5] merged with incoming [3,5] gives [2,3,5 incoming,5 existing]. Only one tail
            // can remain afterwards, and it is appended unchanged.
            while (existingIndex < existingCount && addedIndex < addedCount)
            {
                if (currentHashes[existingIndex] < hashes[addedIndex])
                {
                    mergedHashes[mergedIndex] = currentHashes[existingIndex];
                    mergedValues[mergedIndex] = currentValues[existingIndex];
                    existingIndex++;
                }
                else
                {
                    mergedHashes[mergedIndex] = hashes[addedIndex];
                    mergedValues[mergedIndex] = values[addedIndex];
                    addedIndex++;
                }
                mergedIndex++;
            }
            if (existingIndex < existingCount)
            {
                Array.Copy(currentHashes, existingIndex, mergedHashes, mergedIndex, existingCount - existingIndex);
                Array.Copy(currentValues, existingIndex, mergedValues, mergedIndex, existingCount - existingIndex);
                mergedIndex += existingCount - existingIndex;
            }
            if (addedIndex < addedCount)
            {
                Array.Copy(hashes, addedIndex, mergedHashes, mergedIndex, addedCount - addedIndex);
                Array.Copy(values, addedIndex, mergedValues, mergedIndex, addedCount - addedIndex);
                mergedIndex += addedCount - addedIndex;
            }
            sortedHashes = mergedHashes;
            sortedValues = mergedValues;
            count = mergedIndex;
        }
    }

    public static int ComputeHash(string value)
    {
        int hash = 0;
        int length = value.Length;
        for (int index = 0; index < length; index++)
        {
            // Precedence makes this (223 * (hash >> 1) + c) << 1, wrapping on overflow in an
            // unchecked context. The final unsigned shift clears the sign bit, so the result is
            // never negative. For "A" (65), the loop gives 130 and the result is 65; for "AB", it
            // gives 29122 and the result is 14561.
            hash = 223 * (hash >> 1) + value[index] << 1;
        }
        return hash >>> 1;
    }

    public static string GetString(int hash)
    {
        int[] hashes;
        string[] values;
        int high;
        lock (typeof(SortedStringTable))
        {
            hashes = sortedHashes;
            values = sortedValues;
            high = count;
        }
        int low = 0;
        // Binary search over the snapshot. A hash that is absent throws instead of returning null.
        while (low < high)
        {
            int middle = low + (high - low) / 2;
            int current = hashes[middle];
            if (hash < current)
            {
                high = middle;
            }
            else if (hash > current)
            {
                low = middle + 1;
            }
            else
            {
                return values[middle];
            }
        }
        throw (Exception)WrappedException.Unwrap(StringOps.Concat(StringDecoder2.DecodeString(1579334894), StringOps.ValueOf(hash)));
    }

    public static int Intern(string value)
    {
        // Null interns to 0 without touching the table.
        if (value == null)
        {
            return 0;
        }

        int rawHash = 0;
        int length = value.Length;
        for (int index = 0; index < length; index++)
        {
            rawHash = 223 * (rawHash >> 1) + value[index] << 1;
        }
        int hash = rawHash >>> 1;

        int[] hashes;
        string[] values;
        int snapshotCount;
        lock (typeof(SortedStringTable))
        {
            hashes = sortedHashes;
            values = sortedValues;
            snapshotCount = count;
        }
        int low = 0;
        int high = snapshotCount;
        while (low < high)
        {
            int middle = low + (high - low) / 2;
            int current = hashes[middle];
            if (hash < current)
            {
                high = middle;
            }
            else if (hash > current)
            {
                low = middle + 1;
            }
            else
            {
                // A different string already stored under this hash is kept, and the new one is
                // not stored. The caller gets ~hash, which is negative because hash never is.
                if (values[middle] != value)
                {
                    return ~hash;
                }
                return hash;
            }
        }

        // If count changed after the snapshot, low may be stale, so the lookup is redone. The lock
        // is reentrant, so the recursive call can take it again.
        lock (typeof(SortedStringTable))
        {
            if (snapshotCount != count)
            {
                return Intern(value);
            }
            // Inserting into clones keeps arrays already held by readers unchanged, since InsertAt
            // shifts elements in place when there is spare capacity.
            sortedHashes = InsertAt((int[])sortedHashes.Clone(), count, low, hash);
            sortedValues = InsertAt((string[])sortedValues.Clone(), count, low, value);
            count++;
        }
        return hash;
    }

    /// <summary>
    /// Returns the index of key or, when it is absent, the complement of the insertion point.
    /// Searching 4 in [1,3,5] ends with low 2 and returns -3. With length 0, the array is never
    /// read.
    /// </summary>
    public static int BinarySearch(int key, int[] array, int length)
    {
        int low = 0;
        int high = length;
        while (low < high)
        {
            int middle = (high + low) / 2;
            int current = array[middle];
            if (key < current)
            {
                high = middle;
            }
            else if (key > current)
            {
                low = middle + 1;
            }
            else
            {
                return middle;
            }
        }
        return ~low;
    }

    /// <summary>
    /// Shifts the items after index one place left and clears the last live slot. index must be
    /// below length, and the caller reduces its own length.
    /// </summary>
    public static void RemoveAt(int[] array, int length, int index)
    {
        Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = 0;
    }

    public static void RemoveAt(double[] array, int length, int index)
    {
        Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = 0d;
    }

    public static void RemoveAt(object[] array, int length, int index)
    {
        Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = null;
    }

    /// <summary>
    /// Inserts at index within the first length items. When the array is full it grows to 2 *
    /// length + 1; otherwise items shift in place, so callers must use the returned array. For
    /// length 3, capacity 3 and index 1, a 7-slot array keeps old item 0 at 0, moves items 1 and 2
    /// to 2 and 3, and puts value at 1.
    /// </summary>
    public static int[] InsertAt(int[] array, int length, int index, int value)
    {
        int[] result = array;
        int capacity = result.Length;
        if (index == length)
        {
            if (capacity == length)
            {
                int[] grown = new int[(length << 1) + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        }
        else if (index == 0)
        {
            if (capacity == length)
            {
                int[] grown = new int[(length << 1) + 1];
                Array.Copy(result, 0, grown, 1, length);
                result = grown;
            }
            else
            {
                Array.Copy(result, 0, result, 1, length);
            }
        }
        else if (capacity == length)
        {
            int[] grown = new int[(length << 1) + 1];
            Array.Copy(result, 0, grown, 0, index);
            Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        }
        else
        {
            Array.Copy(result, index, result, index + 1, length - index);
            Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }

    public static double[] InsertAt(double[] array, int length, int index, double value)
    {
        double[] result = array;
        int capacity = result.Length;
        if (index == length)
        {
            if (capacity == length)
            {
                double[] grown = new double[(length << 1) + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        }
        else if (index == 0)
        {
            if (capacity == length)
            {
                double[] grown = new double[(length << 1) + 1];
                Array.Copy(result, 0, grown, 1, length);
                result = grown;
            }
            else
            {
                Array.Copy(result, 0, result, 1, length);
            }
        }
        else if (capacity == length)
        {
            double[] grown = new double[(length << 1) + 1];
            Array.Copy(result, 0, grown, 0, index);
            Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        }
        else
        {
            Array.Copy(result, index, result, index + 1, length - index);
            Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }

    public static object[] InsertAt(object[] array, int length, int index, object value)
    {
        object[] result = array;
        int capacity = result.Length;
        if (index == length)
        {
            if (capacity == length)
            {
                object[] grown = new object[(length << 1) + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        }
        else if (index == 0)
        {
            if (capacity == length)
            {
                object[] grown = new object[(length << 1) + 1];
                Array.Copy(result, 0, grown, 1, length);
                result = grown;
            }
            else
            {
                Array.Copy(result, 0, result, 1, length);
            }
        }
        else if (capacity == length)
        {
            object[] grown = new object[(length << 1) + 1];
            Array.Copy(result, 0, grown, 0, index);
            Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        }
        else
        {
            Array.Copy(result, index, result, index + 1, length - index);
            Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }

    public static string[] InsertAt(string[] array, int length, int index, string value)
    {
        string[] result = array;
        int capacity = result.Length;
        if (index == length)
        {
            if (capacity == length)
            {
                string[] grown = new string[(length << 1) + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        }
        else if (index == 0)
        {
            if (capacity == length)
            {
                string[] grown = new string[(length << 1) + 1];
                Array.Copy(result, 0, grown, 1, length);
                result = grown;
            }
            else
            {
                Array.Copy(result, 0, result, 1, length);
            }
        }
        else if (capacity == length)
        {
            string[] grown = new string[(length << 1) + 1];
            Array.Copy(result, 0, grown, 0, index);
            Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        }
        else
        {
            Array.Copy(result, index, result, index + 1, length - index);
            Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }

    /// <summary>
    /// Follows Parent links and returns the first node whose level and label both match (labels
    /// compared as text), or null.
    /// </summary>
    public static LinkedNode5 FindEntry(LinkedNode5 node, int level, string label)
    {
        for (; node != null; node = node.Parent)
        {
            if (node.Level == level && node.Label == label)
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Updates the first match in place; otherwise a new node becomes head, with the old head as
    /// its Parent.
    /// </summary>
    public static void SetEntry(ref LinkedNode5 head, int level, string label, object value)
    {
        for (LinkedNode5 node = head; node != null; node = node.Parent)
        {
            if (node.Level == level && node.Label == label)
            {
                node.Value = value;
                return;
            }
        }
        head = new LinkedNode5(level, label, value, head);
    }

    /// <summary>
    /// Unlinks the first match: a matching head is replaced by its Parent, and otherwise the
    /// previous node is relinked past the match. Returns false for an empty chain or when nothing
    /// matches.
    /// </summary>
    public static bool RemoveEntry(ref LinkedNode5 head, int level, string label)
    {
        if (head == null)
        {
            return false;
        }
        if (head.Level == level && head.Label == label)
        {
            head = head.Parent;
            return true;
        }
        LinkedNode5 previous = head;
        for (LinkedNode5 node = head.Parent; node != null; previous = node, node = node.Parent)
        {
            if (node.Level == level && node.Label == label)
            {
                previous.Parent = node.Parent;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds labels from the given node along Parent links. A label stored under several levels is
    /// added once per level.
    /// </summary>
    public static void ForEachKey(LinkedNode5 node, DynamicArray<string> keys)
    {
        for (; node != null; node = node.Parent)
        {
            keys.Add(node.Label);
        }
    }
}
