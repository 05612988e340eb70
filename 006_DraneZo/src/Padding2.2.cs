/*
 * Four int edges. As a struct it is copied on assignment, and its default value has all four edges
 * at 0.
 */
#pragma warning disable 1591

internal struct Padding2
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}
