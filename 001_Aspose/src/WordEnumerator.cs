/*
 * Walks a byte array as 4-byte records, exposing each record's second ushort as the current value
 * and its first ushort as the start from which span lengths are measured.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics;

internal sealed class WordEnumerator : System.Collections.IEnumerator
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] data;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int endOffset;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int position;
	internal WordEnumerator(byte[] bytes, int functionOffset)
	{
		this.data = bytes;
		this.endOffset = functionOffset;
	}

	public bool MoveNext()
	{
		if (this.position < this.data.Length)
		{
			// position points just past the current record, so the first call makes record 0
			// current.
			this.position += 4;
			return true;
		}
		return false;
	}

	public void Reset()
	{
		this.position = 0;
	}

	public object Current
	{
		get
		{
			ushort num = BitConverter.ToUInt16(this.data, this.position - 2);
			return num;
		}
	}

	public int CurrentValue()
	{
		return (int)BitConverter.ToUInt16(this.data, this.position - 2);
	}

	public int PreviousValue()
	{
		return (int)BitConverter.ToUInt16(this.data, this.position - 4);
	}

	public int SpanLength()
	{
		// Next record's start minus this one's, or endOffset after the last record: starts 10 and
		// 25 give a span of 15.
		return ((this.position < this.data.Length) ? BitConverter.ToUInt16(this.data, this.position) : this.endOffset) - BitConverter.ToUInt16(this.data, this.position - 4);
	}
}
