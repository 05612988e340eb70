using System;
using System.Collections.Generic;

/// <summary>
/// Static helpers that stand in for the usual sequence operators on collections, with explicit null
/// and empty handling.
/// </summary>
internal static class CollectionHelpers
{
    /// <summary>
    /// Counts the number of elements in a collection.
    /// </summary>
    /// <param name="collection">The collection to count elements for</param>
    /// <typeparam name="T">The type.</typeparam>
    /// <returns>Number of elements in the collection.</returns>
    private static int ElementCountInCollection<T>(IEnumerable<T> collection)
    {
        // Optimization: If we can get a count from the collection, use it.
        if (collection is ICollection<T> collection1) { return collection1.Count; }

        var count = 0;
        using (var enumerator = collection.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Checks whether the collection contains any item that matches the given criteria.
    /// </summary>
    /// <typeparam name="T">The type of the items inside the collection.</typeparam>
    /// <param name="collection">The source collection.</param>
    /// <param name="criteria">The predicate the item is being checked against.</param>
    /// <returns><c>true</c> when an item matching the criteria is contained.
    /// <c>false</c> if no item fulfills the criteria or the collection is empty.</returns>
    internal static bool Any<T>(IEnumerable<T> collection, Predicate<T> criteria)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection");}

        // The count check enumerates a non-collection source an extra time before the search loop
        // walks it again.
        if (ElementCountInCollection(collection) == 0)
        {
            return false;
        }

        foreach (var item in collection)
        {
            if (criteria(item))
            { return true; }
        }

        return false;
    }

    /// <summary>
    /// Gets all the items of the collection fitting the given criteria.
    /// </summary>
    /// <typeparam name="T">The type of the collection.</typeparam>
    /// <param name="collection">The collection that should be search.</param>
    /// <param name="criteria">A predicate to that should be used for filtering the internal items.</param>
    /// <returns>An array containing the items matching the criteria. Returns an empty array if no such items can be found.</returns>
    internal static T[] FindAll<T>(IEnumerable<T> collection, Predicate<T> criteria)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        var matchList = new List<T>();
        // A null collection was already rejected above, so this only short-cuts an empty one into
        // an empty array.
        if (IsEmpty(collection)) { return matchList.ToArray(); }

        foreach (var t in collection)
        {
            if (criteria(t))
            {
                matchList.Add(t);
            }
        }

        return matchList.ToArray();
    }

    /// <summary>
    /// Gets the first element of a collection matching the specified criteria.
    /// </summary>
    /// <typeparam name="T">The type of the elements.</typeparam>
    /// <param name="collection">The collection to search for matching elements.</param>
    /// <param name="criteria">The predicate which has to be fulfilled by the elements.</param>
    /// <param name="defaultValue">The value to return when no matching element has been found.</param>
    /// <returns>The first element matching the criteria.</returns>
    internal static T Find<T>(IEnumerable<T> collection, Predicate<T> criteria, T defaultValue)
    {
        // Unlike Any and FindAll, a null collection is not an error here; it yields the default
        // value.
        if (collection == null) { return defaultValue; }

        foreach (var item in collection)
        {
            if (criteria(item))
            {
                return item;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// Gets the first element of an array matching the specified criteria.
    /// </summary>
    /// <typeparam name="T">The type of the elements.</typeparam>
    /// <param name="array">The array to search for matching elements.</param>
    /// <param name="criteria">The predicate which has to be fulfilled by the elements.</param>
    /// <param name="defaultValue">The value to return when no matching element has been found.</param>
    /// <returns>The first element matching the criteria.</returns>
    internal static T FindInArray<T>(T[] array, Predicate<T> criteria, T defaultValue)
    {
        if (array == null) { return defaultValue; }
        if (array.Length == 0) { return defaultValue; }

        for (int index = 0; index < array.Length; ++index)
        {
            var item = array[index];
            if (criteria(item))
            {
                return item;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// Null counts as empty. For a lazy source this starts an enumeration and reads at most one
    /// item.
    /// </summary>
    internal static bool IsEmpty<T>(IEnumerable<T> collection)
    {
        if (collection == null) { return true; }

        var coll = collection as ICollection<T>;
        if (coll != null)
        { return coll.Count == 0; }

        using (IEnumerator<T> enumerator = collection.GetEnumerator())
        { return !enumerator.MoveNext(); }
    }

    /// <summary>
    /// Returns null for null input rather than an empty list. The copy is shallow, so the items
    /// themselves are shared.
    /// </summary>
    internal static List<TItem> ToList<TItem>(IList<TItem> list)
    {
        if (list == null)
        {
            return null;
        }

        if (list.Count == 0)
        {
            return new List<TItem>(0);
        }

        var result = new List<TItem>(list.Count);
        foreach (var item in list)
        {
            result.Add(item);
        }

        return result;
    }

    /// <summary>Concatenates two collections. The collections remain unchanged.</summary>
    /// <typeparam name="TOutput">The type of the items in the collections.</typeparam>
    /// <param name="headCollection">The first collection.</param>
    /// <param name="tailCollection">The second collection.</param>
    /// <returns>An array containing the items of the given collections.</returns>
    internal static TOutput[] Concat<TOutput>(IEnumerable<TOutput> headCollection, IEnumerable<TOutput> tailCollection)
    {
        var headIsEmpty = IsEmpty(headCollection);
        var tailIsEmpty = IsEmpty(tailCollection);
        // Both null and empty inputs count as empty, so two null collections give an empty array.
        if (headIsEmpty && tailIsEmpty) { return new TOutput[0]; } // Optimisation: return empty array
        if (headIsEmpty)
        {
            // Optimisation: Only convert tail to array
            var result = new TOutput[ElementCountInCollection(tailCollection)];
            var index = 0;
            foreach (var item in tailCollection)
            {
                result[index++] = item;
            }

            return result;
        }

        if (tailIsEmpty)
        {
            // Optimisation: Only convert head to array
            var result = new TOutput[ElementCountInCollection(headCollection)];
            var index = 0;
            foreach (var item in headCollection)
            {
                result[index++] = item;
            }

            return result;
        }

        // When both sides have items, the tail items are written first and the head items follow.
        // For head [1,2] and tail [3] the result is [3,1,2].
        var resultCollection = new TOutput[ElementCountInCollection(headCollection) + ElementCountInCollection(tailCollection)];
        var count = 0;
        foreach (var item in tailCollection)
        {
            resultCollection[count++] = item;
        }

        foreach (var item in headCollection)
        {
            resultCollection[count++] = item;
        }

        return resultCollection;
    }

    /// <summary>Exchange item positions inside a list.</summary>
    internal static void Swap<T>(IList<T> list, int index1, int index2)
    {
        if (list == null)
        { throw new ArgumentNullException("list"); }

        if (index1 < 0)
        {
            throw new ArgumentOutOfRangeException("index1");
        }

        if (index2 < 0)
        {
            throw new ArgumentOutOfRangeException("index2");
        }

        // Equal indices and an empty list return before the upper-bound checks, so Swap(emptyList,
        // 5, 5) does not throw.
        if (index1 == index2 || list.Count == 0)
        { return; }

        if (index1 >= list.Count)
        {
            throw new ArgumentOutOfRangeException("index1");
        }

        if (index2 >= list.Count)
        {
            throw new ArgumentOutOfRangeException("index2");
        }

        var temp = list[index1];
        list[index1] = list[index2];
        list[index2] = temp;
    }

    /// <summary>
    /// Compares membership only, ignoring order and multiplicity: [a,a,b] and [b,a] count as the
    /// same. Each Contains is a linear scan, so the cost is quadratic.
    /// </summary>
    internal static bool ContainsSameItems<TItem>(IList<TItem> b1, IList<TItem> b2) where TItem : IEquatable<TItem>
    {
        if (ReferenceEquals(b1, b2)) { return true; }
        if (b1 == null && b2 == null) { return true; }
        if ((b1 == null) ^ (b2 == null)) { return false; }
        if ((b1.Count == 0 && b2.Count == 0)) { return true; }
        if ((b1.Count == 0) ^ (b2.Count == 0)) { return false; }

        foreach (var bck in b1)
        {
            if (!b2.Contains(bck)) { return false; }
        }

        foreach (var bck in b2)
        {
            if (!b1.Contains(bck)) { return false; }
        }

        return true;
    }

    internal static TItem Max<TItem>(IEnumerable<TItem> collection) where TItem : IEquatable<TItem>, IComparable<TItem>, IComparable
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        using (var enumerator = collection.GetEnumerator())
        {
            if (enumerator.MoveNext() == false)
            {
                throw new ArgumentException("Collection is empty!", "collection");
            }

            var max = enumerator.Current;

            while (enumerator.MoveNext())
            {
                var cand = enumerator.Current;
                // A null item ends the scan and returns the best value seen so far, so anything
                // after it is ignored.
                if (cand == null)
                { return max; }

                // With >= a later equal item replaces the current one, so among ties the last one
                // wins.
                if (cand.CompareTo(max) >= 0)
                { max = cand; }
            }

            return max;
        }
    }

    internal static TItem Min<TItem>(IEnumerable<TItem> collection) where TItem : IEquatable<TItem>, IComparable<TItem>, IComparable
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        using (var enumerator = collection.GetEnumerator())
        {
            if (enumerator.MoveNext() == false)
            {
                throw new ArgumentException("Collection is empty!", "collection");
            }

            var min = enumerator.Current;

            while (enumerator.MoveNext())
            {
                var cand = enumerator.Current;
                if (cand == null)
                { return min; }

                // With <= ties go to the last equal item, the same as in Max.
                if (cand.CompareTo(min) <= 0)
                { min = cand; }
            }

            return min;
        }
    }

    internal static TItem First<TItem>(IEnumerable<TItem> collection)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        // A list is indexed directly. Any other sequence is read through its first item only.
        if (collection is IList<TItem> list1)
        {
            if (list1.Count > 0)
            {
                return list1[0];
            }
        }
        else
        {
            using (var enumerator = collection.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    return enumerator.Current;
                }
            }
        }

        throw new ArgumentException("Collection is empty.", "collection");
    }

    internal static TItem FirstOrDefault<TItem>(IEnumerable<TItem> collection)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        if (collection is IList<TItem> list1)
        {
            if (list1.Count > 0)
            {
                return list1[0];
            }
        }
        else
        {
            using (var enumerator = collection.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    return enumerator.Current;
                }
            }
        }

        return default(TItem);
    }

    internal static TItem Last<TItem>(IEnumerable<TItem> collection)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        // A list returns its final index directly. Any other sequence is walked to the end,
        // keeping the last item seen.
        if (collection is IList<TItem> list1)
        {
            var cnt = list1.Count;
            if (list1.Count > 0)
            {
                return list1[cnt - 1];
            }
        }
        else
        {
            using (var enumerator = collection.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    TItem item;
                    do
                    {
                        item = enumerator.Current;
                    } while (enumerator.MoveNext());

                    return item;
                }
            }
        }

        throw new ArgumentException("Collection is empty.", "collection");
    }

    internal static TItem LastOrDefault<TItem>(IEnumerable<TItem> collection)
    {
        if (collection == null)
        { throw new ArgumentNullException("collection"); }

        if (collection is IList<TItem> list1)
        {
            var cnt = list1.Count;
            if (cnt > 0)
            {
                return list1[cnt - 1];
            }
        }
        else
        {
            using (var enumerator = collection.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    TItem item;
                    do
                    {
                        item = enumerator.Current;
                    } while (enumerator.MoveNext());

                    return item;
                }
            }
        }

        return default(TItem);
    }

    internal static float Avg(IEnumerable<float> collection)
    {
        if (IsEmpty(collection))
        {
            throw new ArgumentException("Cannot compute average of empty collection.", "collection");
        }
        long sum = 0;
        long count = 0;
        foreach (var fl in collection)
        {
            // Each value is truncated to an int before summing, so the fraction is lost: [1.5,
            // 2.5] averages to 1.5, not 2. A value outside the int range throws OverflowException.
            var val = checked((int)fl);
            sum = checked(sum + val);
            count = checked(count + 1);
        }

        return sum / (float)count;
    }

    internal static double Avg(IEnumerable<double> collection)
    {
        if (IsEmpty(collection))
        {
            throw new ArgumentException("Cannot compute average of empty collection.", "collection");
        }
        long sum = 0;
        long count = 0;
        foreach (var fl in collection)
        {
            // The same truncation to int applies as in the float overload, so the result is the
            // average of the truncated values.
            var val = checked((int)fl);
            sum = checked(sum + val);
            count = checked(count + 1);
        }

        return sum / (double)count;
    }

    internal static bool ContainsString(IEnumerable<string> collection, string str, StringComparison comparison)
    {
        if (IsEmpty(collection)) { return false; }
        foreach (var cand in collection)
        {
            // A null item in the collection throws NullReferenceException here, because Equals is
            // called on the item.
            if (cand.Equals(str, comparison))
            {
                return true;
            }
        }

        return false;
    }

    internal static int CommonPrefixLength<TItem>(IList<TItem> cur, IList<TItem> next, IEqualityComparer<TItem> equalityComparer)
    {
        // Both lists must be non-empty; a null list counts as empty and throws ArgumentException
        // too.
        if (IsEmpty(cur))
        {
            throw new ArgumentException("first collection cannot be empty.", "cur");
        }

        if (IsEmpty(next))
        {
            throw new ArgumentException("second collection cannot be empty.", "next");
        }

        // A null comparer falls back to the default equality for the item type.
        if (equalityComparer == null) { equalityComparer = EqualityComparer<TItem>.Default; }

        var idx = 0;

        // find first difference
        var max = Math.Min(cur.Count, next.Count);
        for (; idx < max; idx++)
        {
            var a = cur[idx];
            var b = next[idx];

            if (!equalityComparer.Equals(a, b)) { break; }
        }

        // Returns how many leading items match. For [a,b,c] and [a,b,d] the result is 2; when one
        // list is a prefix of the other, it is the shorter length.
        return idx;
    }
}
