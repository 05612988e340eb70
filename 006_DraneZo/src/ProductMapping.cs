/*
 * Describes ProductRecord to MappingBase with two required fields, named through StringTable.
 */
using System;

internal sealed class ProductMapping : MappingBase
{
	private static Type recordType;

	static ProductMapping()
	{
		recordType = typeof(ProductRecord);
	}

	/// <summary>
	/// These two keys are also the last two fields of CustomerMapping and OrderMapping.
	/// </summary>
	public override void DefineFields()
	{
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
