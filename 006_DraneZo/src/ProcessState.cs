/*
 * Mutable state that ties a TextLayoutRun owner to an index and a count.
 */
using System;

internal sealed class ProcessState
{
    public TextLayoutRun Owner;
    public int Index;
    public int Count;
}
