using System.Collections.Generic;

/// <summary>
/// Helper methods for List{T}
/// </summary>
internal sealed class ListExtensions2
{
    /// <summary>
    /// Gets the last element from the list.
    /// </summary>
    /// <typeparam name="T">Type of items in the list.</typeparam>
    /// <param name="list">List from which item is required.</param>
    /// <returns>Required item.</returns>
    public static T LastOrNull<T>(List<T> list) where T : class
    {
        // Returns null for an empty list; a null list throws.
        if (list.Count != 0)
        {
            return list[list.Count - 1];
        }

        return default(T);
    }

    /// <summary>
    /// Gets the pre previous element from the list.
    /// </summary>
    /// <typeparam name="T">Type of items in the list.</typeparam>
    /// <param name="list">List from which item is required.</param>
    /// <returns>Required item.</returns>
    public static T PenultimateOrNull<T>(List<T> list) where T : class
    {
        // Needs at least two items; otherwise returns null.
        if (list.Count > 1)
        {
            return list[list.Count - 2];
        }

        return default(T);
    }

    /// <summary>
    /// Adds range of items to the list
    /// </summary>
    /// <typeparam name="T">Type of items in the lists.</typeparam>
    /// <param name="list">List to which will be added.</param>
    /// <param name="items">Items to add.</param>
    public static void AppendAll<T>(List<T> list, List<T> items)
    {
        // A null items list throws; adding a list to itself duplicates its contents.
        list.AddRange(items);
    }
}
