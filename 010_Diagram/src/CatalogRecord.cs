/// <summary>
/// Text node defined entirely by fixed arguments passed to its base constructor.
/// </summary>
internal sealed class CatalogRecord : TextNodeBase
{
	public CatalogRecord()
		: base(2, StringTable.GetString2(-231465635), 16501)
	{
	}
}
