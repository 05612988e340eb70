/*
 * Describes CustomerRecord to MappingBase: a static constructor caches the record type once, and
 * DefineFields registers five required fields whose names come from StringTable by numeric key.
 */
using System;

internal sealed class CustomerMapping : MappingBase
{
	private static Type recordType;

	static CustomerMapping()
	{
		recordType = typeof(CustomerRecord);
	}

	/// <summary>
	/// All five fields are Required; the last two keys also appear in OrderMapping and
	/// ProductMapping.
	/// </summary>
	public override void DefineFields()
	{
		base.AddField(StringTable.Get(1219321362), FieldFlags.Required);
		base.AddField(StringTable.Get(1219342615), FieldFlags.Required);
		base.AddField(StringTable.Get(1218977174), FieldFlags.Required);
		base.AddField(StringTable.Get(1219336675), FieldFlags.Required);
		base.AddField(StringTable.Get(1218696740), FieldFlags.Required);
	}

	public override Type RecordType
	{
		get { return recordType; }
	}

	protected override Type ModelType
	{
		get { return ModelKind.Standard; }
	}
}
