/*
 * Value struct that pairs a 16-bit index and 16-bit flags with a 32-bit offset.
 */
using System;

#pragma warning disable CS1591
internal struct EntryHeader
{
	public ushort Index;

	public ushort Flags;

	public uint Offset;
}
#pragma warning restore CS1591
