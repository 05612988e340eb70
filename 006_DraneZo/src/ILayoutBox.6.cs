/*
 * Box that exposes source and target input lists, four FilterInput edges, and four int side
 * positions.
 */
#pragma warning disable CS1591
internal interface ILayoutBox
{
	FilterInputList GetSource();

	FilterInputList GetTarget();

	FilterInput GetBounds();

	FilterInput GetPadding();

	FilterInput GetMargin();

	FilterInput GetBorder();

	int GetLeft();

	int GetTop();

	int GetRight();

	int GetBottom();
}
#pragma warning restore CS1591
