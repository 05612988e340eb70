/*
 * Holds a list of ordered elements with one bounding rectangle that is given or taken from the
 * single element at construction. The rectangle and list reference never change afterwards, and
 * GetElements returns the live list.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represent group of subpathes and there horizontal order.
    /// </summary>
    public class SubPathGroup
    {
        private readonly Rectangle _rectangle;
        private readonly List<OrderedElement> _elements;

        internal SubPathGroup(Rectangle rect, List<OrderedElement> elements)
        {
            _rectangle = rect;
            _elements = elements;
            // Sorts the passed list in place, so the caller's list is reordered too.
            GetElements().Sort();
        }

        internal SubPathGroup(OrderedElement element)
        {
            _rectangle = element.GetRectangle();
            _elements = new List<OrderedElement> { element };
        }

        internal SubPathGroup(Rectangle rectangle, GraphicElement element)
        {
            _rectangle = rectangle;
            _elements = new List<OrderedElement>();
            // A lone element is given order index 0.
            GetElements().Add(new OrderedElement(0, element));
        }

        internal Rectangle GetBounds()
        {
            return _rectangle;
        }

        internal List<OrderedElement> GetElements()
        {
            return _elements;
        }
    }
}
