/*
 * Mutable bag of public fields: an integer Index, the strings Name and Title, and fifteen further
 * integer fields. Nothing here validates them or links them to each other.
 */
namespace DraneZo;

#pragma warning disable 1591

internal sealed class FontHeader
{
    public int Index;

    public string Name;

    public string Title;

    public int Flags;

    public int Style;

    public int Height;

    public int Weight;

    public int Length;

    public int Offset;

    public int Count;

    public int Level;

    public int Depth;

    public int Step;

    public int Scale;

    public int Indent;

    public int Margin;

    public int Padding;

    public int Spacing;
}
