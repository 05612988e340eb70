/*
 * Mutable integer rectangle whose Width and Height are stored fields, not derived from the edges,
 * so they can disagree.
 */
#pragma warning disable 1591

namespace DraneZo;

internal sealed class IntRect
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Width;

    public int Height;
}
