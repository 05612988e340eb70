/*
 * Contract that processes a Page with an IFontFace2 into a ContextResult.
 */
using DraneZo;

internal interface IPageProcessor3
{
    ContextResult Process(IFontFace2 font, Page page);
}
