/// <summary>
/// Coded record read from a buffer position or built from an id; every instance reports code 15.
/// </summary>
internal sealed class FixedLengthRecord : CodedRecord
{
    public FixedLengthRecord(byte[] buff, int pos, ShapeSheetLookup thread) :
		base(buff, pos, thread)
	{ }
	[System.Runtime.CompilerServices.SpecialName]
	protected override int GetCode2()
	{
		return 15;
	}

    public FixedLengthRecord(int id, ShapeSheetLookup thread) :
		base(id, thread)
	{}

}
