/// <summary>
/// NamedStringRecord labelled CONNECTION, built empty or from bytes at an offset.
/// </summary>
internal sealed class NamedStreamRecord2 : NamedStringRecord
{
	public NamedStreamRecord2(byte[] data, int offset) : base(data, offset, "CONNECTION", 1073741972)
	{
	}

	public NamedStreamRecord2() : base("CONNECTION", 1073741972)
	{
	}
}
