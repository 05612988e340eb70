/*
 * Mutable holder of a byte array, its offset and length, and a timestamp.
 */
using System;

internal sealed class DataBlock {
	public byte[] Data;
	public int Offset;
	public int Length;
	public DateTime Timestamp;
}
