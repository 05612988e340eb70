/*
 * Page builder describing an operator: symbol, description, and inline, opening, closing and
 * complete flags.
 */
using DraneZo;

internal interface IOperatorInfo : IPageBuilder
{
	Operator GetOperator();

	bool IsInline();

	bool IsClosing();

	bool IsOpening();

	bool IsComplete();

	string GetSymbol();

	string GetDescription();
}
