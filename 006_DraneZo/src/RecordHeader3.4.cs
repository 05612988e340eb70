/*
 * Holds two 16-bit halves and a 32-bit flags value as public fields.
 */
using System;

internal struct RecordHeader3
{
	public ushort Lower;

	public ushort Upper;

	public uint Flags;
}
