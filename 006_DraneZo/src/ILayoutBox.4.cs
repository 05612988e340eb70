/*
 * Declares read access to a box's spacing bounds, transform, vie item list, style, layout and
 * index.
 */
using System.Collections.Generic;
using DraneZo;

internal interface ILayoutBox
{
    SpacingSet GetBounds();
    zvp GetTransform();
    List<vie> GetItems();
    efp GetStyle();
    dhh GetLayout();
    int GetIndex();
}
