/// <summary>
/// Returns a fixed string-table entry as the title.
/// </summary>
internal sealed class TitleProvider : KeywordParserBase
{
	protected override string GetTitle()
	{
		return StringTable5.Lookup(-844704089);
	}
}
