using System.Xml.Serialization;
/// <summary>
/// Code 2. The constructors only forward to CodedRecord.
/// </summary>
internal sealed class RecordType2 : CodedRecord
{
	protected override int GetCode2()
	{
		return 2;
	}
	public RecordType2(byte[] A_0, int A_1, ShapeSheetLookup A_2)
		: base(A_0, A_1, A_2)
	{
	}
	public RecordType2(int A_0, ShapeSheetLookup A_1)
		: base(A_0, A_1)
	{
	}
}
