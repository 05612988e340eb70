/*
 * Same shape as FullRecordMap but for PartialRecord, registering only two ReadWrite names, both
 * also registered there, over the same base type.
 */
using System;

internal sealed class PartialRecordMap : RecordMapBase
{
	private static readonly Type partialRecordType;

	static PartialRecordMap()
	{
		partialRecordType = typeof(PartialRecord);
	}

	public override void RegisterEntries()
	{
		dryw(Lookup.gwhe(1039703439), RecordFlags.ReadWrite);
		dryw(Lookup.gwhe(1039178630), RecordFlags.ReadWrite);
	}

	public override Type __nae77cadb089d8fcc18efa0e0()
	{
		return partialRecordType;
	}

	protected override Type GetBaseType()
	{
		return TypeTable.gwht;
	}
}
