/*
 * Abstract event-typed binary reader exposing its input, current read position and total size.
 */
using Cui = System.Collections.Generic;
using Cuj = System.Linq;

using DraneZo;

internal abstract class BinaryReaderBase : IEvent
{
    public abstract IUrl Input { get; }

    public abstract int Position { get; }

    public abstract int TotalSize { get; }
}
