/*
 * Describes a content operator: its name and text, and whether it clips, strokes, fills or is
 * visible.
 */
using DraneZo;

internal interface IContentOperator : IPageLayout
{
	Operator GetOperator();

	bool IsClipping();

	bool IsStroked();

	bool IsFilled();

	bool IsVisible();

	string GetOperatorName();

	string GetText();
}
