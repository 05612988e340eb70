/*
 * Builds a flat list of bookmarks from an outline item collection. FromOutlineItems walks the
 * collection's items in enumeration order and converts each with Bookmark.FromOutlineItem, so the
 * result has one bookmark per item in the same order.
 */
using System.Collections.Generic;

namespace Aspose
{
    namespace Pdf
    {
        namespace Facades
        {
            /// 
            /// <summary>
            /// Represents a collection of bookmarks in a form that is growing, shrinking...
            /// </summary>
            public sealed class Bookmarks : List<Bookmark>
            {
                internal static Bookmarks FromOutlineItems(OutlineItemCollection o)
                {
                    OutlineItemCollection child;
                    Bookmarks result = new Bookmarks();
                    // An empty collection produces an empty Bookmarks list, not null.
                    foreach (OutlineItemCollection item in o)
                    {
                        child = item;
                        result.Add(Bookmark.FromOutlineItem(child));
                    }
                    return result;
                }
            }
        }
    }
}
