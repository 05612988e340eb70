/*
 * Marks a segment of a TextRunResult by index and length, with a double ratio and a visibility
 * flag.
 */
using System;

internal sealed class PositionedRun
{
    public TextRunResult Owner;

    public int Index;

    public int Length;

    public double Ratio;

    public bool IsVisible;
}
