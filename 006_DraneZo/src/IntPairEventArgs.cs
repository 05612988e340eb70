/*
 * Immutable event arguments carrying two ints, returned by GetFirstValue and GetSecondValue in
 * constructor order.
 */
using System;

internal sealed class IntPairEventArgs : EventArgs
{
    private readonly int width;
    private readonly int height;

    internal IntPairEventArgs(int newWidth, int newHeight)
    {
        width = newWidth;
        height = newHeight;
    }

    public int GetFirstValue()
    {
        return width;
    }

    public int GetSecondValue()
    {
        return height;
    }
}
