/// <summary>
/// Named string record with a fixed name and numeric tag, built from bytes at an offset or empty.
/// </summary>
internal sealed class EmbeddedBlob : NamedStringRecord
{
	public EmbeddedBlob(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231448500), 1073741969)
	{
	}

	public EmbeddedBlob()
		: base(StringTable.GetString2(-231448500), 1073741969)
	{
	}
}
