/// <summary>
/// A CodedRecord built from either a buffer offset or a file offset, whose overridden GetCode2
/// always returns 4.
/// </summary>
sealed internal class FixedSizeRecord : CodedRecord
{
	public FixedSizeRecord(byte[] buffer, int offset, ShapeSheetLookup parent) : base(buffer, offset, parent)
	{
	}

	public FixedSizeRecord(int fileOffset, ShapeSheetLookup parent) : base(fileOffset, parent)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override int GetCode2()
	{
		return 4;
	}
}
