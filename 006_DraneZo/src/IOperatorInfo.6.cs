/*
 * Declares operator details: the Operator itself, its name and symbol, and inline, paint, path and
 * text checks.
 */
using DraneZo;

internal interface IOperatorInfo : IPageContext
{
    Operator GetOperator();
    bool IsInline();
    bool IsPaint();
    bool IsPath();
    bool IsText();
    string GetName();
    string GetSymbol();
}
