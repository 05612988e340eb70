/*
 * A plain header record of public fields, where Version starts at 1 and every other field at zero.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DataHeader
{
	public ushort Type;

	public uint Size;

	public ushort Flags;

	public ushort Count;

	public ushort Offset;

	public ushort Reserved;

	public ushort Version = 1;
}
