/*
 * Keeps a stack of windows (array, offset, length) over byte arrays, and the indexer reads and
 * writes only the current one. Segment objects above the current position are kept and reused by
 * later pushes.
 */
using System;
using System.Collections.Generic;

internal sealed class BufferChain {
	private List<Segment> segments = new List<Segment>();
	/// <summary>
	/// At -1 the chain is empty, so CurrentLength and the indexer fail on the list lookup.
	/// </summary>
	private int current = -1;
	private int top = -1;

	public BufferChain() {
	}

	public BufferChain(byte[] data) {
		Push(data);
	}

	public BufferChain(byte[] data, int offset, int length) {
		Push(data, offset, length);
	}

	public void Push(byte[] data) {
		Push(data, 0, data.Length);
	}

	public void Push(byte[] data, int offset, int length) {
		// Example: after two pushes and one Pop, current=0 and top=1, so the next Push reuses
		// segment 1.
		if (current < top) {
			current++;
		} else {
			current++;
			top++;
			segments.Add(new Segment());
		}
		CurrentSegment().Data = data;
		CurrentSegment().Offset = offset;
		CurrentSegment().Length = length;
	}

	public void Pop() {
		// Never drops below the first segment, so a chain that has had a push always keeps one
		// current window.
		if (current > 0)
			current--;
	}

	private Segment CurrentSegment() {
		return segments[current];
	}

	public long CurrentLength() {
		Segment segment = segments[current];
		return segment.Length;
	}

	public byte this[int index] {
		get {
			if (index >= CurrentSegment().Length)
				throw new IndexOutOfRangeException();
			return CurrentSegment().Data[CurrentSegment().Offset + index];
		}
		set {
			if (index >= CurrentSegment().Length)
				throw new IndexOutOfRangeException();
			CurrentSegment().Data[CurrentSegment().Offset + index] = value;
		}
	}

	private sealed class Segment {
		public byte[] Data;
		public int Offset;
		public int Length;
	}
}
