/// <summary>
/// Fixed base values for a hyperlink section text node; adds nothing else.
/// </summary>
internal sealed class HyperlinkSectionInfo : TextNodeBase
{
	public HyperlinkSectionInfo() : base(5, StringTable.GetString2(-231448082), 16481)
	{

	}


}
