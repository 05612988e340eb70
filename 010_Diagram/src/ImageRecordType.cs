/// <summary>
/// Text node type built only from fixed constants and a string-table name.
/// </summary>
internal sealed class ImageRecordType : TextNodeBase
{
	public ImageRecordType() : base(9, StringTable.GetString2(-231465601), 16503)
	{
	}
}
