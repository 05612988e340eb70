/*
 * Holds two integers passed to Pair6, plus either an index or an explicit color; HasColor tells
 * which constructor was used.
 */
using System.Drawing;

internal class FillStyle4 : Pair6
{
    private Color color;

    private int index;

    private bool hasColor;

    public FillStyle4(int relative, int absolute, int index) : base(relative, absolute)
    {
        this.index = index;
        hasColor = false;
    }

    public FillStyle4(int relative, int absolute, Color color) : base(relative, absolute)
    {
        this.color = color;
        hasColor = true;
    }

    /// <summary>
    /// Returns the default Color when the object was built with an index.
    /// </summary>
    public Color GetColor()
    {
        return color;
    }

    public int GetIndex()
    {
        return index;
    }

    public bool HasColor()
    {
        return hasColor;
    }
}
