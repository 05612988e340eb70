/*
 * Builds a list of Bookmark wrappers from an outline item collection, one per item, in enumeration
 * order.
 */
using System.Collections.Generic;

namespace DraneZo.Facades;

/// <summary>
/// Represents a collection of Bookmark instances
/// </summary>
public sealed class Bookmarks : List<Bookmark>
{
    /// <summary>
    /// Each enumerated element is itself an OutlineItemCollection and is passed to Bookmark.Create.
    /// </summary>
    internal static Bookmarks Create(OutlineItemCollection collection)
    {
        Bookmarks BookmarkCollection = new Bookmarks();
        foreach (OutlineItemCollection item in collection)
        {
            BookmarkCollection.Add(Bookmark.Create(item));
        }

        return BookmarkCollection;
    }
}
