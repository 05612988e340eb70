/*
 * Declares visiting an aaby node and turning an element's CSS declaration into another
 * declaration.
 */
using DraneZo;

internal interface IStyleTransformer
{
    void Visit(aaby node);
    CssStyleDeclaration Transform(IElementNode element, CssStyleDeclaration style);
}
