/*
 * Holds one line's index, its measured width and height, the formatting runs placed on it, and a
 * style fixed at construction.
 */
using System.Collections.Generic;

internal sealed class LineLayout3
{
    internal LineLayout3(DescriptorProvider style)
    {
        this.style = style;
    }
    internal int GetLayoutIndex()
    {
        return this.layoutIndex;
    }
    internal void SetLayoutIndex(int value)
    {
        this.layoutIndex = value;
    }
    internal float GetWidth()
    {
        return this.width;
    }
    internal void SetWidth(float value)
    {
        this.width = value;
    }
    internal float GetHeight()
    {
        return this.height;
    }
    internal void SetHeight(float value)
    {
        this.height = value;
    }
    internal DescriptorProvider GetStyle()
    {
        return this.style;
    }
    /// <summary>
    /// Returns the live list, so callers add runs through it; GetRunArray instead returns a copy
    /// that later changes don't affect.
    /// </summary>
    internal List<FormatEntry> GetRuns()
    {
        return this.runs;
    }
    internal FormatEntry[] GetRunArray()
    {
        return this.GetRuns().ToArray();
    }


    private int layoutIndex;


    private float width;


    private float height;


    /// <summary>
    /// There is no setter, so the style is always the one given to the constructor.
    /// </summary>
    private DescriptorProvider style;


    private readonly List<FormatEntry> runs = new List<FormatEntry>();
}
