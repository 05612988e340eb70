/// <summary>
/// Processes one page, given its operator collection and its resources.
/// </summary>
internal interface IPageContentProcessor
{
	void ProcessPage(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}
