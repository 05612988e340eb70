/*
 * Maps FullRecord onto RecordMapBase: the static constructor caches its Type, RegisterEntries
 * registers looked-up names through dryw, and GetBaseType returns TypeTable.gwht.
 */
using System;

internal sealed class FullRecordMap : RecordMapBase
{
	private static readonly Type fullRecordType;

	static FullRecordMap()
	{
		fullRecordType = typeof(FullRecord);
	}

	public override void RegisterEntries()
	{
		// Each name comes from Lookup.gwhe by numeric key, all with ReadWrite; the last two keys
		// are the same pair PartialRecordMap registers.
		dryw(Lookup.gwhe(1039198033), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039198048), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039620812), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039783839), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039780310), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039198059), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039703439), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039178630), RecordFlags.ReadWrite);
	}

	public override Type __nae77cadb089d8fcc18efa0e0()
	{
		return fullRecordType;
	}

	protected override Type GetBaseType()
	{
		return TypeTable.gwht;
	}
}
