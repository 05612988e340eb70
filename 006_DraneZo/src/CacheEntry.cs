/*
 * Mutable holder for a byte buffer slice, given by offset and count, plus a timestamp.
 */
using System;
using System.Diagnostics.CodeAnalysis;

internal sealed class CacheEntry
{
	public byte[] Buffer;

	public int Offset;

	public int Count;

	public DateTime Timestamp;
}
