/*
 * Carries width, rotation, height, spacing, a list of TextSegment8 items and flags, all set once
 * by the constructor through private setters. Only the index can change after construction,
 * through SetIndex.
 */
using System.Collections.Generic;

internal sealed class LayoutMetrics3
{
    private int index;
    private float width;
    private int rotation;
    private float height;
    private float spacing;
    private IList<TextSegment8> items;
    /// <summary>
    /// index is not set by the constructor, so it stays 0 until SetIndex is called.
    /// </summary>
    private int flags;
    internal int GetIndex()
    {
        return index;
    }

    internal void SetIndex(int _pageIndex)
    {
        index = _pageIndex;
    }

    internal float GetWidth()
    {
        return width;
    }

    private void SetWidth(float _clickX)
    {
        width = _clickX;
    }

    internal int GetRotation()
    {
        return rotation;
    }

    private void SetRotation(int _x)
    {
        rotation = _x;
    }

    internal float GetHeight()
    {
        return height;
    }

    private void SetHeight(float _clickY)
    {
        height = _clickY;
    }

    internal float GetSpacing()
    {
        return spacing;
    }

    private void SetSpacing(float _y)
    {
        spacing = _y;
    }

    internal IList<TextSegment8> GetItems()
    {
        return items;
    }

    private void SetItems(IList<TextSegment8> _rubberBands)
    {
        items = _rubberBands;
    }

    internal int GetFlags()
    {
        return flags;
    }

    private void SetFlags(int index)
    {
        flags = index;
    }

    /// <summary>
    /// Arguments are stored by position, not by their names: _x becomes width, _y rotation, _clickX
    /// height, _clickY spacing, and the final index becomes flags. The list is kept as passed.
    /// </summary>
    public LayoutMetrics3(float _x, int _y, float _clickX, float _clickY, IList<TextSegment8> rubberBands, int index)
    {
        SetWidth(_x);
        SetRotation(_y);
        SetHeight(_clickX);
        SetSpacing(_clickY);
        SetItems(rubberBands);
        SetFlags(index);
    }
}
