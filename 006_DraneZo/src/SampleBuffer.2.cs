/*
 * Mutable sample record: index, timestamp, flags, an index list, values, and start and end times.
 */
using System;
using System.Collections.Generic;

internal sealed class SampleBuffer
{
	public int Index;
	public long Timestamp;
	public int Flags;
	public List<int> Indices;
	public int[] Values;
	public long StartTime;
	public long EndTime;
}
