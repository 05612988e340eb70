/*
 * Event arguments carrying one integer index, fixed once the object is built.
 */
using System;

internal sealed class IndexEventArgs : EventArgs
{
    public readonly int Index;

    public IndexEventArgs(int index)
    {
        Index = index;
    }
}
