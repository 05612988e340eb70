/*
 * Records one change found by a comparison: its position, its DiffOperation and whether it is
 * ignored. Its rectangle list starts empty and is returned by reference, so callers fill it in
 * place.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Comparison;
internal sealed class DiffChange
{
    private readonly int index;
    private readonly bool isIgnored;
    private readonly DiffOperation operation;
    private readonly List<Rectangle> rectangles;
    internal DiffChange(int index, DiffOperation operation, bool isIgnored)
    {
        this.isIgnored = isIgnored;
        this.index = index;
        this.operation = operation;
        this.rectangles = new List<Rectangle>();
    }
    /// <summary>
    /// Same as the three-argument constructor with isIgnored set to false.
    /// </summary>
    internal DiffChange(int index, DiffOperation operation)
    {
        this.isIgnored = false;
        this.index = index;
        this.operation = operation;
        this.rectangles = new List<Rectangle>();
    }
    internal int GetIndex()
    {
        return this.index;
    }
    internal bool IsIgnored()
    {
        return this.isIgnored;
    }
    internal DiffOperation GetOperation()
    {
        return this.operation;
    }
    internal List<Rectangle> GetRectangles()
    {
        return this.rectangles;
    }
}
