/// <summary>
/// Processes one page with the given page options.
/// </summary>
internal interface IPageProcessor
{
	void Process(DraneZo.Page pPage, IPageOptions pp);
}
