/// <summary>
/// Process-wide table kept in static parallel arrays. Keys are ascending, values[i] belongs to
/// keys[i], and only the first count slots are in use. Writers replace or grow the arrays under a
/// lock on the type, and GetValue also searches under that lock.
/// </summary>
internal sealed class SortedIntStringMap {
    protected static int[] keys;
    protected static string[] values;
    protected static int count;
    /// <summary>
    /// Expects newKeys in ascending order without repeats, because the merge walks both arrays
    /// once. newValues[i] pairs with newKeys[i]. Example: a table {1,3,5} merged with {3,4} gives
    /// {1,3,4,5} with count 4. The value for 3 comes from the new arrays, and one of the five slots
    /// is left spare.
    /// </summary>
    public static void MergeSorted(int[] newKeys, string[] newValues) {
        int[] oldKeys = keys;
        string[] oldValues = values;
        int newCount = newKeys.Length;
        int oldCount = count;
        // A length mismatch throws, with a message built from both lengths.
        if (newValues.Length != newCount) {
            throw (System.Exception)ExceptionWrapper.Wrap(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843912554), ValueConverter2.cpzx((object)newCount)), StringTable5.Lookup(-844957652)), ValueConverter2.cpzx((object)newValues.Length)));
        }
        // This check reads a snapshot without the lock. If every new key is already in the table,
        // the call returns without touching it, so the values already stored for those keys are
        // kept and the lock is never taken.
        bool hasMissing = false;
        foreach (int key in newKeys) {
            if (BinarySearchIndex(key, oldKeys, oldCount) < 0) {
                hasMissing = true;
                break;
            }
        }
        if (hasMissing) {
            lock (typeof(SortedIntStringMap)) {
                // Read again under the lock so entries added since the check above are kept.
                oldKeys = keys;
                oldValues = values;
                oldCount = count;
                // Sized for both inputs, so the table has spare capacity only where keys repeat,
                // until a later Insert grows it.
                int[] mergedKeys = new int[oldCount + newCount];
                string[] mergedValues = new string[oldCount + newCount];
                int oldIndex = 0;
                int newIndex = 0;
                int mergedIndex = 0;
                while (oldIndex < oldCount && newIndex < newCount) {
                    // On equal keys the new entry is taken and the old one is skipped.
                    if (oldKeys[oldIndex] < newKeys[newIndex]) {
                        mergedKeys[mergedIndex] = oldKeys[oldIndex];
                        mergedValues[mergedIndex] = oldValues[oldIndex];
                        oldIndex += 1;
                    } else {
                        if (oldKeys[oldIndex] == newKeys[newIndex]) {
                            oldIndex += 1;
                        }
                        mergedKeys[mergedIndex] = newKeys[newIndex];
                        mergedValues[mergedIndex] = newValues[newIndex];
                        newIndex += 1;
                    }
                    mergedIndex += 1;
                }
                // Once the loop ends, at most one input still has entries left. That tail is
                // already in order, so it is copied in one block.
                if (oldIndex < oldCount) {
                    System.Array.Copy(oldKeys, oldIndex, mergedKeys, mergedIndex, oldCount - oldIndex);
                    System.Array.Copy(oldValues, oldIndex, mergedValues, mergedIndex, oldCount - oldIndex);
                    mergedIndex += oldCount - oldIndex;
                }
                if (newIndex < newCount) {
                    System.Array.Copy(newKeys, newIndex, mergedKeys, mergedIndex, newCount - newIndex);
                    System.Array.Copy(newValues, newIndex, mergedValues, mergedIndex, newCount - newIndex);
                    mergedIndex += newCount - newIndex;
                }
                // The merged arrays replace the old ones rather than being written in place, so
                // arrays already captured by an unlocked search are not changed by the merge.
                keys = mergedKeys;
                values = mergedValues;
                count = mergedIndex;
            }
        }
    }
    /// <summary>
    /// The + binds tighter than &lt;&lt;, so each step computes (223 * (hash &gt;&gt; 1) + ch)
    /// &lt;&lt; 1, wrapping on overflow. The final unsigned shift clears the sign bit, so the key
    /// is never negative. Example: "A" (65) gives 130 and then 65. "AB" continues with 223 * 65 +
    /// 66 = 14561, doubled to 29122, and ends at 14561. Empty text gives 0.
    /// </summary>
    public static int ComputeHash(string text) {
        int hash = 0;
        int position = 0;
        int length = text.Length;
        while (position < length) {
            int current = position++;
            hash = 223 * (hash >> 1) + text[current] << 1;
        }
        return (int)((uint)hash >> 1);
    }
    /// <summary>
    /// Binary search over the first count keys while holding the type lock. It returns the paired
    /// value; a key that is not present throws a wrapped exception whose message includes the key.
    /// </summary>
    public static string GetValue(int key) {
        int low;
        int middle;
        int high;
        int current;
        lock (typeof(SortedIntStringMap)) {
            int[] sortedKeys = keys;
            low = 0;
            high = count;
            while (low < high) {
                middle = low + (high - low) / 2;
                current = sortedKeys[middle];
                if (key < current) {
                    high = middle;
                } else if (key > current) {
                    low = middle + 1;
                } else {
                    return values[middle];
                }
            }
        }
        throw (System.Exception)ExceptionWrapper.Wrap(ValueConverter2.cqab(StringTable5.Lookup(-843912522), ValueConverter2.cpzx((object)key)));
    }
    /// <summary>
    /// Hashes text as ComputeHash does and registers it under that key; null gives 0. If the key is
    /// already held by equal text, the key is returned. If it is held by different text (a hash
    /// collision), ~key is returned, which is negative, and nothing is added. Otherwise the text is
    /// inserted at its sorted position and the key is returned.
    /// </summary>
    public static int GetOrAddKey(string text) {
        if (text == null) {
            return 0;
        }
        int hash = 0;
        int position = 0;
        int length = text.Length;
        while (position < length) {
            int current = position++;
            hash = 223 * (hash >> 1) + text[current] << 1;
        }
        int key = (int)((uint)hash >> 1);
        // The search runs without the lock on a snapshot of the arrays. countBefore records the
        // size that was searched, so the locked insert below can tell whether another writer
        // changed the table in between.
        int[] sortedKeys = keys;
        string[] sortedValues = values;
        int low = 0;
        int high = count;
        int countBefore = count;
        while (low < high) {
            int middle = low + (high - low) / 2;
            int found = sortedKeys[middle];
            if (key < found) {
                high = middle;
            } else if (key > found) {
                low = middle + 1;
            } else {
                string existing = sortedValues[middle];
                // For string operands != compares contents, not references.
                if (existing != text) {
                    return ~key;
                }
                return key;
            }
        }
        lock (typeof(SortedIntStringMap)) {
            // If the table changed size after the unlocked search, low may no longer be the right
            // insertion point, so the whole lookup starts again. The lock is re-entrant for the
            // same thread, so the recursive call can take it again.
            if (countBefore != count) {
                return GetOrAddKey(text);
            }
            // Insert may hand back a larger array, so both results are stored. Keys and values are
            // shifted at the same index so each value stays paired with its key.
            keys = Insert(keys, count, low, key);
            values = Insert(values, count, low, text);
            count += 1;
        }
        return key;
    }
    /// <summary>
    /// Searches the first length entries and returns the key's index. When the key is absent it
    /// returns the complement of the insertion point, which is always negative. Example: in
    /// {10,20,30}, searching for 25 checks index 1 (20) and moves low to 2, then checks index 2
    /// (30) and moves high to 2, giving ~2 = -3.
    /// </summary>
    public static int BinarySearchIndex(int key, int[] sortedKeys, int length) {
        int low = 0;
        int high = length;
        while (low < high) {
            int middle = (high + low) / 2;
            int found = sortedKeys[middle];
            if (key < found) {
                high = middle;
            } else if (key > found) {
                low = middle + 1;
            } else {
                return middle;
            }
        }
        return ~low;
    }
    /// <summary>
    /// Shifts the entries after index one place left within the first length slots and zeroes the
    /// freed last slot; the count kept by the caller is not changed here. Example: {4,7,9} with
    /// length 3 and index 0 becomes {7,9,0}.
    /// </summary>
    public static void RemoveAt(int[] array, int length, int index) {
        System.Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = 0;
    }
    /// <summary>
    /// Same shift as the int overload, clearing the last slot with 0.
    /// </summary>
    public static void RemoveAt(double[] array, int length, int index) {
        System.Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = 0;
    }
    /// <summary>
    /// Same shift, clearing the last slot with null so the array no longer references the removed
    /// object.
    /// </summary>
    public static void RemoveAt(object[] array, int length, int index) {
        System.Array.Copy(array, index + 1, array, index, length - index - 1);
        array[length - 1] = null;
    }
    /// <summary>
    /// Puts value at index among the first length entries, which needs 0 &lt;= index &lt;= length.
    /// The return value holds the result and is a new array when the old one was full, so callers
    /// must use it. Growth is to length * 2 + 1: 0 grows to 1 and 3 grows to 7.
    /// </summary>
    public static int[] Insert(int[] array, int length, int index, int value) {
        int[] result = array;
        int capacity = result.Length;
        // Appending moves nothing, so only a full array needs work.
        if (index == length) {
            if (capacity == length) {
                int[] grown = new int[length * 2 + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        } else if (index == 0) {
            if (capacity == length) {
                int[] grown = new int[length * 2 + 1];
                System.Array.Copy(result, 0, grown, 1, length);
                result = grown;
            } else {
                System.Array.Copy(result, 0, result, 1, length);
            }
        } else if (capacity == length) {
            int[] grown = new int[length * 2 + 1];
            System.Array.Copy(result, 0, grown, 0, index);
            System.Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        } else {
            // With spare room, the tail moves one place right in place to open the gap.
            System.Array.Copy(result, index, result, index + 1, length - index);
            System.Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }
    /// <summary>
    /// Same steps as the int overload, for doubles.
    /// </summary>
    public static double[] Insert(double[] array, int length, int index, double value) {
        double[] result = array;
        int capacity = result.Length;
        if (index == length) {
            if (capacity == length) {
                double[] grown = new double[length * 2 + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        } else if (index == 0) {
            if (capacity == length) {
                double[] grown = new double[length * 2 + 1];
                System.Array.Copy(result, 0, grown, 1, length);
                result = grown;
            } else {
                System.Array.Copy(result, 0, result, 1, length);
            }
        } else if (capacity == length) {
            double[] grown = new double[length * 2 + 1];
            System.Array.Copy(result, 0, grown, 0, index);
            System.Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        } else {
            System.Array.Copy(result, index, result, index + 1, length - index);
            System.Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }
    /// <summary>
    /// Same steps as the int overload, for object references.
    /// </summary>
    public static object[] Insert(object[] array, int length, int index, object value) {
        object[] result = array;
        int capacity = result.Length;
        if (index == length) {
            if (capacity == length) {
                object[] grown = new object[length * 2 + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        } else if (index == 0) {
            if (capacity == length) {
                object[] grown = new object[length * 2 + 1];
                System.Array.Copy(result, 0, grown, 1, length);
                result = grown;
            } else {
                System.Array.Copy(result, 0, result, 1, length);
            }
        } else if (capacity == length) {
            object[] grown = new object[length * 2 + 1];
            System.Array.Copy(result, 0, grown, 0, index);
            System.Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        } else {
            System.Array.Copy(result, index, result, index + 1, length - index);
            System.Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }
    /// <summary>
    /// Same steps as the int overload, for strings; GetOrAddKey keeps values in step with keys
    /// through it.
    /// </summary>
    public static string[] Insert(string[] array, int length, int index, string value) {
        string[] result = array;
        int capacity = result.Length;
        if (index == length) {
            if (capacity == length) {
                string[] grown = new string[length * 2 + 1];
                result.CopyTo(grown, 0);
                result = grown;
            }
        } else if (index == 0) {
            if (capacity == length) {
                string[] grown = new string[length * 2 + 1];
                System.Array.Copy(result, 0, grown, 1, length);
                result = grown;
            } else {
                System.Array.Copy(result, 0, result, 1, length);
            }
        } else if (capacity == length) {
            string[] grown = new string[length * 2 + 1];
            System.Array.Copy(result, 0, grown, 0, index);
            System.Array.Copy(result, index, grown, index + 1, length - index);
            result = grown;
        } else {
            System.Array.Copy(result, index, result, index + 1, length - index);
            System.Array.Copy(result, 0, result, 0, index);
        }
        result[index] = value;
        return result;
    }
    /// <summary>
    /// Walks the chain through bggu and returns the first node whose bggr equals key and whose bggs
    /// equals name by content, or null when none matches.
    /// </summary>
    public static ecz FindEntry(ecz entry, int key, string name) {
        for (; entry != null; entry = entry.bggu) {
            if (entry.bggr == key && entry.bggs == name) {
                return entry;
            }
        }
        return null;
    }
    /// <summary>
    /// Updates bggt on the first matching node. When none matches, a new node goes in front of
    /// head, so head changes only on insertion.
    /// </summary>
    public static void SetEntry(ref ecz head, int key, string name, object value) {
        for (ecz current = head; current != null; current = current.bggu) {
            if (current.bggr == key && current.bggs == name) {
                current.bggt = value;
                return;
            }
        }
        head = new ecz(key, name, value, head);
    }
    /// <summary>
    /// Unlinks the first matching node and reports whether one was found. The head case is handled
    /// apart because it has no predecessor and the caller's reference itself must move.
    /// </summary>
    public static bool RemoveEntry(ref ecz head, int key, string name) {
        if (head == null) {
            return false;
        }
        if (head.bggr == key && head.bggs == name) {
            head = head.bggu;
            return true;
        }
        ecz previous = head;
        // previous trails current by one node so that its bggu can be pointed past a match.
        for (ecz current = head.bggu; current != null; current = current.bggu) {
            if (current.bggr == key && current.bggs == name) {
                previous.bggu = current.bggu;
                return true;
            }
            previous = current;
        }
        return false;
    }
    /// <summary>
    /// Appends each node's bggs to names in chain order, which is newest first for nodes added by
    /// SetEntry. Names is not cleared first.
    /// </summary>
    public static void CollectNames(ecz entry, ElementList3<string> names) {
        for (; entry != null; entry = entry.bggu) {
            names.Add(entry.bggs);
        }
    }
}
