/*
 * Declares processing of one page together with its operator collection and resources.
 */
using DraneZo;

internal interface IPageProcessor
{
	void Process(Page page, OperatorCollection contents, Resources resources);
}
