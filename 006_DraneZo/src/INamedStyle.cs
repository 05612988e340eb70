/*
 * Declares a named style that exposes an ITextStyle context.
 */
using DraneZo;

internal interface INamedStyle
{
    ITextStyle GetContext();
    string GetName();
}
