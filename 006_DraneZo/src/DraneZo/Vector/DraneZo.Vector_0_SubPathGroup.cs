/*
 * Holds a bounding rectangle together with the indexed elements it covers; the rectangle is stored
 * as given and is not recomputed from the elements.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    ///     Represents the sub-path group.
    /// </summary>
    public class SubPathGroup
    {
        private readonly Rectangle _rectangle;

        private readonly List<IndexedElement> _elements;

        internal SubPathGroup(Rectangle rect, List<IndexedElement> elements)
        {
            _rectangle = rect;
            _elements = elements;
            // Sorts the caller's list in place, since _elements keeps that same reference.
            GetElements().Sort();
        }

        internal SubPathGroup(IndexedElement element)
        {
            _rectangle = element.GetRectangle();
            _elements = new List<IndexedElement> { element };
        }

        internal SubPathGroup(Rectangle rect, GraphicElement graphicElement)
        {
            _rectangle = rect;
            _elements = new List<IndexedElement>();
            // The single graphic element is given index 0.
            GetElements().Add(new IndexedElement(0, graphicElement));
        }

        internal Rectangle GetBounds()
        {
            return _rectangle;
        }

        internal List<IndexedElement> GetElements()
        {
            return _elements;
        }
    }
}
