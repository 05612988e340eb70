using System.Collections.Generic;

/// <summary>
/// Converts sequences into arrays of at most five items unless all are requested.
/// </summary>
internal sealed class ArrayLimiter
{
    /// <summary>
    /// Converts IEnumerable into an array.
    /// </summary>
    /// <typeparam name="T">C#-generics marker</typeparam>
    /// <param name="items">IEnumerable with generic type</param>
    /// <param name="takeAll">Whether to take all items</param>
    /// <returns>Array of items</returns>
    public T[] ToLimitedArray<T>(IEnumerable<T> items, bool takeAll)
    {
        List<T> lines = new List<T>();
        foreach (T item in items)
        {
            // Stops after five items unless takeAll is set. For example, eight items give the
            // first five. The break avoids enumerating the rest, which matters for lazy or endless
            // sequences.
            if (takeAll || lines.Count < 5)
            {
                lines.Add(item);
            }
            else
            {
                break;
            }
        }

        // An empty sequence gives an empty array, never null.
        return lines.ToArray();
    }
}
