/*
 * Pairs a bounding rectangle, supplied or taken from a single entry, with the list of element
 * entries it covers.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents group of SubPath 
    /// </summary>
    public partial class SubPathGroup
    {
        private readonly Rectangle _rect;
        private readonly List<ElementEntry> _subPaths;

        internal SubPathGroup(Rectangle rect, List<ElementEntry> subPaths)
        {
            _rect = rect;
            _subPaths = subPaths;
            // Sorts the list that was passed in, in place; because that list is kept by reference,
            // the caller's list is reordered too.
            GetElements().Sort();
        }

        internal SubPathGroup(ElementEntry path)
        {
            _rect = path.GetRectangle();
            _subPaths = new List<ElementEntry> { path };
        }

        internal SubPathGroup(Rectangle rect, GraphicElement element)
        {
            _rect = rect;
            _subPaths = new List<ElementEntry>();
            // The single entry always gets index 0.
            GetElements().Add(new ElementEntry(0, element));
        }

        internal Rectangle GetBounds()
        {
            return _rect;
        }

        internal List<ElementEntry> GetElements()
        {
            return _subPaths;
        }
    }
}
