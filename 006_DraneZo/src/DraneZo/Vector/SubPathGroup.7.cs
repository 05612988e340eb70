/*
 * Holds a set of indexed path elements together with a precomputed bounding rectangle, as one unit
 * for SVG output. The bounds are taken from the caller, or from the single element when only one
 * is given.
 */
namespace DraneZo.Vector;

using System.Collections.Generic;

public class SubPathGroup
{
    private readonly Rectangle _bounds;

    private readonly List<IndexedElement> _paths;

    internal SubPathGroup(Rectangle bounds, List<IndexedElement> indexedPaths)
    {
        _bounds = bounds;
        _paths = indexedPaths;

        // Sorts the caller's list in place, because _paths refers to that same list.
        GetEntries().Sort();
    }

    internal SubPathGroup(IndexedElement path)
    {
        _bounds = path.GetBounds();
        _paths = new List<IndexedElement> { path };
    }

    internal SubPathGroup(Rectangle bounds, GraphicElement element)
    {
        _bounds = bounds;
        _paths = new List<IndexedElement>();
        // A group built around one element always gives it index 0.
        GetEntries().Add(new IndexedElement(0, element));
    }

    internal Rectangle GetBounds()
    {
        return _bounds;
    }

    internal List<IndexedElement> GetEntries()
    {
        return _paths;
    }
}
