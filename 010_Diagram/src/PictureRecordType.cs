/// <summary>
/// Text node type built only from fixed constants and a string-table name.
/// </summary>
internal sealed class PictureRecordType : TextNodeBase
{
	public PictureRecordType() : base(1, StringTable.GetString2(-231450849), 16439)
	{
	}
}
