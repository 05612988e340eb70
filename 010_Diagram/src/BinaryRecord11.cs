/// <summary>
/// Record whose type byte is 123. Both constructors pass the base the same fixed string and number.
/// </summary>
internal sealed class BinaryRecord11 : NamedStringRecord
{
	protected override byte GetRecordType()
	{
		return 123;
	}
	public BinaryRecord11(byte[] A_0, int A_1)
		: base(A_0, A_1, "\0\0\0\0", 1073742057)
	{
	}
	public BinaryRecord11()
		: base("\0\0\0\0", 1073742057)
	{
	}
}
