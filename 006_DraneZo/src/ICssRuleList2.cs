/// <summary>
/// Looks up pages by index and reports the current page and the page count.
/// </summary>
internal interface ICssRuleList2
{
	PageDictionary GetPage(int index);

	PageDictionary FindPage(int index);

	bool ContainsPage(int index);

	PageDictionary GetCurrentPage();

	INumericValue GetCount();
}
