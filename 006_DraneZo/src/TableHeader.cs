/*
 * Value-type record of font table header and metric fields, all uint except the ushort Flags.
 */
using System;

internal struct TableHeader
{
	/// <summary>
	/// Because this is a struct, assigning it copies every field.
	/// </summary>
	internal uint Tag;
	internal uint Checksum;
	internal uint Offset;
	internal uint Length;
	internal ushort Flags;
	internal uint Ascent;
	internal uint Descent;
	internal uint LineGap;
	internal uint MaxAdvance;
	internal uint MinLeft;
	internal uint MinRight;
	internal uint MaxExtent;
	internal uint CaretSlope;
	internal uint MetricCount;
}
