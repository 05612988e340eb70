/// <summary>
/// Named string record. Both constructors share the same name and type code, so parsed and new
/// instances match.
/// </summary>
internal sealed class BinaryBlock2 : NamedStringRecord
{
	public BinaryBlock2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231447544), 1073741920)
	{
	}

	public BinaryBlock2() : base(StringTable.GetString2(-231447544), 1073741920)
	{
	}
}
