/// <summary>
/// TextNodeBase preset with 3, a table label and 16484.
/// </summary>
internal sealed class DocumentSummaryRecord : TextNodeBase
{
	public DocumentSummaryRecord() : base(3, StringTable.GetString2(-231465022), 16484)
	{
	}
}
