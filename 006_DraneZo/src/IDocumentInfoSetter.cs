/// <summary>
/// Contract with two setters, one for the title string and one for the author string.
/// </summary>
internal interface IDocumentInfoSetter
{
	void SetTitle(string p0);

	void SetAuthor(string p0);
}
