/// <summary>
/// LabeledRecord fixed to the label DATE, built empty or from bytes at an offset.
/// </summary>
internal sealed class ByteRecord3 : LabeledRecord
{
	public ByteRecord3(byte[] data, int offset) : base(data, offset, "DATE", 16413)
	{
	}

	public ByteRecord3() : base("DATE", 16413)
	{
	}
}
