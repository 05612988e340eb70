/*
 * Page node contract for a text operator: its Operator, break, line-end, space and rotation flags,
 * font name and text.
 */
using DraneZo;

internal interface ITextOperator : IPageNode
{
	Operator GetOperator();

	bool HasBreak();

	bool HasLineEnd();

	bool HasSpace();

	bool IsRotated();

	string GetFontName();

	string GetText();
}
