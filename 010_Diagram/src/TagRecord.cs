/// <summary>
/// A CodedRecord whose code is always 16; both constructors only delegate to the base.
/// </summary>
internal sealed class TagRecord : CodedRecord
{
	public TagRecord(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
	{
	}

	public TagRecord(int value, ShapeSheetLookup lookup) : base(value, lookup)
	{
	}

	protected override int GetCode2()
	{
		return 16;
	}
}
