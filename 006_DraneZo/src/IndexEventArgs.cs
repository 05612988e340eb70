/*
 * Event data carrying one integer index, fixed at construction and read through a public readonly
 * field.
 */
using System;

internal sealed class IndexEventArgs : System.EventArgs
{
    public readonly int Index;

    public IndexEventArgs(int index)
    {
        Index = index;
    }
}
