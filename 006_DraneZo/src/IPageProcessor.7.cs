/*
 * Processes one Page together with an operator collection and resources.
 */
using DraneZo;

interface IPageProcessor
{
	void Process(Page p0, OperatorCollection p1, Resources p2);
}
