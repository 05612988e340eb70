using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Holds an ordered list of CellFormatSnapshot segments together with a start index and a scale.
/// ComputeLengths derives each segment's length from the gap to the next segment's offset.
/// </summary>
internal sealed class SegmentCollection : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<CellFormatSnapshot> Segments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int StartIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal float Scale;

    internal SegmentCollection(int start, float nWidth)
    {
        Segments = new List<CellFormatSnapshot>();
        StartIndex = start;
        Scale = nWidth;
    }

    /// <summary>
    /// Dropping the list means any later AddSegment or ComputeLengths call dereferences null.
    /// </summary>
    public void Dispose()
    {
        Segments = null;
    }

    internal void AddSegment(CellPainter context, SheetBandBuilder array)
    {
        CellFormatSnapshot parser = new CellFormatSnapshot(context, array);
        Segments.Add(parser);
    }

    /// <summary>
    /// Segments must be added in increasing offset order, or the computed lengths come out
    /// negative. With offsets 0, 20 and 45, and a last height of 15, the lengths are 20, 25 and 15.
    /// </summary>
    internal void ComputeLengths()
    {
        int count = Segments.Count;
        if (count <= 0)
        {
            return;
        }

        for (int i = 0; i < (count - 1); i++)
        {
            CellFormatSnapshot parser = Segments[i];
            parser.Length = (Segments[i + 1].Offset - parser.Offset);
        }

        // The last segment has no successor, so its own height is used as its length.
        Segments[count - 1].Length = Segments[count - 1].Height;
    }
}
