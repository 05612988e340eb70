/*
 * Holds a bounding rectangle together with the indexed elements that share it. The rectangle is
 * stored as passed or taken from a single item and is never recomputed when elements are added.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the group of objects whose bounding area is intersected
    /// </summary>
    public class SubPathGroup
    {
        private readonly Rectangle _rectangle;
        private readonly List<IndexedElement> _collection;

        /// <summary>
        /// Sorts the passed list in place, so the caller's list is reordered too.
        /// </summary>
        internal SubPathGroup(Rectangle rectangle, List<IndexedElement> collection)
        {
            _rectangle = rectangle;
            _collection = collection;
            GetElements().Sort();
        }

        internal SubPathGroup(IndexedElement item)
        {
            _rectangle = item.GetRectangle();
            _collection = new List<IndexedElement>();
            _collection.Add(item);
        }

        /// <summary>
        /// The element always gets index 0, and the rectangle is stored as given instead of being
        /// derived from it.
        /// </summary>
        internal SubPathGroup(Rectangle boundingRectangle, GraphicElement subPath)
        {
            _rectangle = boundingRectangle;
            _collection = new List<IndexedElement>();
            GetElements().Add(new IndexedElement(0, subPath));
        }

        internal Rectangle GetBounds()
        {
            return _rectangle;
        }

        internal List<IndexedElement> GetElements()
        {
            return _collection;
        }
    }
}
