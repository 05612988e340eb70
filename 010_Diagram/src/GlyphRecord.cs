/// <summary>
/// A NamedStringRecord fixed to one name and id 1073742032, built either from a byte array and an
/// offset or from the name and id alone.
/// </summary>
internal sealed class GlyphRecord : NamedStringRecord
{
	public GlyphRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448160), 1073742032)
	{
	}

	public GlyphRecord() : base(StringTable.GetString2(-231448160), 1073742032)
	{
	}
}
