/// <summary>
/// Creates ITextMetrics either from a page or from a size, style and font, with optional
/// capitalization. It also loads styles, derives fonts and returns an IDecoder.
/// </summary>
internal interface IBuilderFactory
{
    ITextMetrics CreateElement(IPageInfo page, IFontMetrics font);

    ITextMetrics CreateElement(float size, FontStyle3 style, IFontMetrics font);

    ITextMetrics CreateElement(float size, FontStyle3 style, IFontMetrics font, Capitalization capitalization);

    IDecoder GetDocument();

    INamespaceRegistry LoadStyles(string[] names, bool strict);

    IFontMetrics DeriveFont(IFontMetrics font, FontWeight2 weight, Binding binding, ColorValue2 color);
}
