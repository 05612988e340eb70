/*
 * Holds one set of indexed elements together with a bounding rectangle that is fixed when the
 * group is built. Nothing here checks that the stored bound actually covers the elements.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    public class SubPathGroup
    {
        private readonly Rectangle _bound;
        private readonly List<IndexedElement> _subPaths;

        internal SubPathGroup(Rectangle bound, List<IndexedElement> subPaths)
        {
            _bound = bound;
            _subPaths = subPaths;
            // The list is sorted in place with IndexedElement's default ordering, so the caller's
            // own list is reordered too.
            GetIndexedElements().Sort();
        }

        internal SubPathGroup(IndexedElement element)
        {
            // The bound comes from the element's ajwx result, not from a separately supplied
            // rectangle.
            _bound = element.ajwx();
            _subPaths = new List<IndexedElement> {element};
        }

        internal SubPathGroup(Rectangle bound, GraphicElement element)
        {
            _bound = bound;
            _subPaths = new List<IndexedElement>();
            // The single element always gets index 0.
            GetIndexedElements().Add(new IndexedElement(0, element));
        }

        internal Rectangle GetBounds()
        {
            return _bound;
        }

        internal List<IndexedElement> GetIndexedElements()
        {
            return _subPaths;
        }
    }
}
