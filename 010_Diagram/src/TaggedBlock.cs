/// <summary>
/// A NamedStringRecord with a fixed name and code, built from bytes or empty; its record type is
/// 123.
/// </summary>
internal sealed class TaggedBlock : NamedStringRecord
{
	public TaggedBlock(byte[] data, int offset) : base(data, offset, pt.gpa(-231422118), 1073742071)
	{
	}

	public TaggedBlock() : base(pt.gpa(-231422118), 1073742071)
	{
	}

	protected override byte GetRecordType()
	{
		return 123;
	}
}
