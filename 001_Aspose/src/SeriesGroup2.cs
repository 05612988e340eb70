/*
 * Plain data holder pairing unsigned Low and High values with a list of SectionEntry2 items.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Security;

internal sealed class SeriesGroup2
{
	public uint Low;

	public uint High;

	public List<SectionEntry2> Items;
}
