/*
 * Pairs a 16-bit flags value with a byte array payload.
 */
using System;

internal sealed class ChunkRecord
{
	public ushort Flags;
	public byte[] Data;
}
