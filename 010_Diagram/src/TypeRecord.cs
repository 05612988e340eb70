/// <summary>
/// CodedRecord built from bytes or from a code with a ShapeSheetLookup; GetCode2 always returns 11.
/// </summary>
internal sealed class TypeRecord : CodedRecord
{
	public TypeRecord(byte[] data, int offset, ShapeSheetLookup lookup)
		: base(data, offset, lookup)
	{
	}
	public TypeRecord(int code, ShapeSheetLookup lookup)
		: base(code, lookup)
	{
	}
	protected override int GetCode2()
	{
		return 11;
	}
}
