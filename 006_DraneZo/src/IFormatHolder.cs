/// <summary>
/// Contract with a get and set pair for an esq format, plus a ContentSource default.
/// </summary>
internal interface IFormatHolder
{
	void SetFormat(esq format);

	esq GetFormat();

	ContentSource GetDefaultFormat();
}
