/*
 * Collects, for one worksheet, a list of bands of cell segments and a list of drawing entries,
 * each entry pairing a shape anchor with a painter. RebalanceBands carries each segment that spans
 * more than one band down into the following band as a skipped copy, placed by FindInsertIndex
 * according to its start index. Dispose sets both lists to null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class SheetBandBuilder : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CellRange2 Context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Worksheet SourceSheet;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool IsDirty;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal float[] Widths;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<SegmentCollection> Bands;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<DrawingItem> Entries;

	internal SheetBandBuilder(Worksheet sheet)
	{
		this.SourceSheet = sheet;
		this.Bands = new List<SegmentCollection>();
		this.Entries = new List<DrawingItem>();
	}

	public void Dispose()
	{
		this.Bands = null;
		this.Entries = null;
	}

	internal void AddEntry(ShapeAnchorInfo anchor, CellPainter painter)
	{
		DrawingItem item = new DrawingItem(anchor, painter);
		this.Entries.Add(item);
	}

	/// <summary>
	/// Walks each band except the last; a segment with SpanCount above 1 is copied into the next
	/// band with BandIndex raised by one and SpanCount lowered by one. Because the next band is
	/// scanned on the following pass, the copy is carried on until its count reaches 1: a span of 3
	/// in band 0 leaves a copy of 2 in band 1 and a copy of 1 in band 2.
	/// </summary>
	internal void RebalanceBands()
	{
		for (int i = 0; i < this.Bands.Count - 1; i++)
		{
			SegmentCollection current = this.Bands[i];
			SegmentCollection next = this.Bands[i + 1];
			for (int j = 0; j < current.Segments.Count; j++)
			{
				CellFormatSnapshot snapshot = current.Segments[j];
				if (snapshot.SpanCount > 1)
				{
					CellFormatSnapshot copy = new CellFormatSnapshot(snapshot);
					copy.Style = snapshot.Style;
					copy.IsSkipped = true;
					copy.BandIndex += 1;
					copy.SpanCount = snapshot.SpanCount - 1;
					int index = this.FindInsertIndex(snapshot, current.Segments, next.Segments);
					next.Segments.Insert(index, copy);
				}
			}
		}
	}

	/// <summary>
	/// Treats the snapshot as covering StartIndex through StartIndex + Length - 1. It returns the
	/// index before the first target segment that starts after that range, or the index of the
	/// first segment that starts inside it, which is removed so the copy takes its slot; otherwise
	/// it returns the end. For StartIndex 2 and Length 3 (end 4) over starts 0, 3 and 6, the
	/// segment at 3 is removed and 1 is returned.
	/// </summary>
	private int FindInsertIndex(CellFormatSnapshot snapshot, List<CellFormatSnapshot> source, List<CellFormatSnapshot> target)
	{
		int start = snapshot.StartIndex;
		int end = snapshot.StartIndex + snapshot.Length - 1;
		for (int i = 0; i < target.Count; i++)
		{
			CellFormatSnapshot other = target[i];
			if (other.StartIndex > end)
			{
				return i;
			}
			if (start <= other.StartIndex)
			{
				target.RemoveAt(i);
				return i;
			}
		}
		return target.Count;
	}
}
