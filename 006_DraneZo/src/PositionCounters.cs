/*
 * Mutable line, column and offset counters; since the type is a class, every holder of a reference
 * sees the same values.
 */
using DraneZo;

internal sealed class PositionCounters
{
    internal int Line;
    internal int Column;
    internal int Offset;
}
