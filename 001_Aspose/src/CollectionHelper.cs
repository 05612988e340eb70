/*
 * Static helpers for non-generic collections and string lists, each a thin forward to a framework
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

internal sealed class CollectionHelper
{
    /// <summary>
    /// CopyTo into a double array needs every element to be a boxed double, otherwise the copy
    /// throws.
    /// </summary>
    internal static double[] ToDoubleArray(ArrayList list)
    {
        double[] result = new double[list.Count];
        list.CopyTo(result);
        return result;
    }

    internal static object GetSyncRoot(ICollection collection)
    {
        return collection.SyncRoot;
    }

    internal static Hashtable CreateCaseInsensitiveTable() => CollectionsUtil.CreateCaseInsensitiveHashtable();

    /// <summary>
    /// True gives an ordinal ignore-case comparer; false uses the culture-sensitive
    /// case-insensitive table from CollectionsUtil.
    /// </summary>
    internal static Hashtable CreateTable(bool ordinal)
    {
        if (ordinal)
        {
            return new Hashtable(StringComparer.OrdinalIgnoreCase);
        }
        return CollectionsUtil.CreateCaseInsensitiveHashtable();
    }

    /// <summary>
    /// Copies from the last index down to 0, so target must be at least as long as the list or the
    /// first write throws.
    /// </summary>
    internal static void CopyListTo(ArrayList list, object[] target)
    {
        for (int index = list.Count - 1; index > -1; --index)
            target[index] = list[index];
    }

    internal static void AppendRange(
      List<string> list,
      IEnumerable<string> items)
    {
        list.AddRange(items);
    }

    internal static void InsertRangeAt(
      List<string> list,
      int index,
      IEnumerable<string> items)
    {
        list.InsertRange(index, items);
    }

    internal static IEnumerator GetStackEnumerator(Stack stack) => stack.GetEnumerator();
}
