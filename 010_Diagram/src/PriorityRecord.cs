/// <summary>
/// A CodedRecord whose code is always 20; both constructors pass their arguments straight to the
/// base.
/// </summary>
internal sealed class PriorityRecord : CodedRecord
{
	protected override int GetCode2()
	{
		return 20;
	}

	public PriorityRecord(byte[] data, int offset, ShapeSheetLookup reader) : base(data, offset, reader)
	{
	}

	public PriorityRecord(int size, ShapeSheetLookup reader) : base(size, reader)
	{
	}
}
