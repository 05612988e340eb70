/// <summary>
/// Callback invoked with one Page.
/// </summary>
internal interface IPageVisitor
{
	void VisitPage(DraneZo.Page page);
}
