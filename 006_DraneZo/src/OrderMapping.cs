/*
 * Describes OrderRecord to MappingBase: the record type is cached once in a static constructor,
 * and DefineFields registers six required fields named through StringTable lookups.
 */
using System;

internal sealed class OrderMapping : MappingBase
{
	private static Type recordType;

	static OrderMapping()
	{
		recordType = typeof(OrderRecord);
	}

	/// <summary>
	/// The last two keys match those of CustomerMapping and ProductMapping, so all three mappings
	/// end with the same two field names.
	/// </summary>
	public override void DefineFields()
	{
		base.AddField(StringTable.Get(1219327347), FieldFlags.Required);
		base.AddField(StringTable.Get(1219328745), FieldFlags.Required);
		base.AddField(StringTable.Get(1219327357), FieldFlags.Required);
		base.AddField(StringTable.Get(1219328536), FieldFlags.Required);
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
