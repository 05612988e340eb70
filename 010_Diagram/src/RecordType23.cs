/// <summary>
/// Coded record whose GetCode2 reports 23; both constructors pass straight to CodedRecord.
/// </summary>
internal sealed class RecordType23 : CodedRecord
{
	public RecordType23(byte[] data, int offset, ShapeSheetLookup lookup)
		: base(data, offset, lookup)
	{
	}

	public RecordType23(int e, ShapeSheetLookup f)
		: base(e, f)
	{
	}

	protected override int GetCode2()
	{
		return 23;
	}
}
