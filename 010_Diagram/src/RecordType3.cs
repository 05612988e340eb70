internal sealed class RecordType3 : CodedRecord
{
	public RecordType3(byte[] data, int offset, ShapeSheetLookup lookup)
		: base(data, offset, lookup)
	{
	}

	public RecordType3(int code, ShapeSheetLookup lookup)
		: base(code, lookup)
	{
	}

	/// <summary>
	/// Always reports code 3, whatever code the constructor was given.
	/// </summary>
	protected override int GetCode2()
	{
		return 3;
	}
}
