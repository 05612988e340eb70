/*
 * Event data carrying one read-only integer index, fixed at construction.
 */
using System;

internal sealed class IndexEventArgs : EventArgs
{
    public readonly int Index;

    public IndexEventArgs(int a)
    {
        Index = a;
    }
}
