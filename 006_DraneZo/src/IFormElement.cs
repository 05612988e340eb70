/*
 * Content host describing a form element's operator, name, symbol and its inline, closed, stroked
 * and filled states.
 */
using DraneZo;

internal interface IFormElement : IContentHost
{
    Operator GetOperator();

    bool IsInline();

    bool IsClosed();

    bool IsStroked();

    bool IsFilled();

    string GetName();

    string GetSymbol();
}
