/*
 * Processes one page together with its operator collection and resources.
 */
using DraneZo;

internal interface IPageOperatorWriter
{
	void ProcessPage(Page page, OperatorCollection operators, Resources resources);
}
