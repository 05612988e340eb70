/*
 * Builds a bookmark list from an outline item collection, converting each item with
 * Bookmark.convertFromOutlineItemCollection and keeping the collection's order.
 */
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
    /// <summary>
    /// Bookmark collection, including nested Bookmarks - Inherits List of Bookmark
    /// </summary>
    public sealed class Bookmarks : List<Bookmark>
    {
        internal static Bookmarks FromOutlineItems(OutlineItemCollection coll)
        {
            Bookmarks result = new Bookmarks();
            // Each enumerated element is itself an OutlineItemCollection; an empty input yields an
            // empty, non-null list.
            foreach (OutlineItemCollection outlineItem in coll)
            {
                result.Add(Bookmark.convertFromOutlineItemCollection(outlineItem));
            }
            return result;
        }
    }
}
