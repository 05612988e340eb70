/*
 * Holds a fixed bounds rectangle and a list of SubPathItem entries. The first constructor keeps
 * the caller's own list and sorts it in place, so the caller sees the new order. The others build
 * a one-item list, taking bounds from element.arma() or from the given rectangle with index 0.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Vector
{
    public class SubPathGroup
    {
        private readonly Rectangle bounds;
        private readonly List<SubPathItem> items;
        internal SubPathGroup(Rectangle bound, List<SubPathItem> elements)
        {
            bounds = bound;
            items = elements;
            GetItems().Sort();
        }

        internal SubPathGroup(SubPathItem element)
        {
            bounds = element.arma();
            items = new List<SubPathItem> { element };
        }

        internal SubPathGroup(Rectangle bound, GraphicElement element)
        {
            bounds = bound;
            items = new List<SubPathItem>();
            GetItems().Add(new SubPathItem(0, element));
        }

        internal Rectangle GetBounds()
        {
            return bounds;
        }

        internal List<SubPathItem> GetItems()
        {
            return items;
        }
    }
}
