/// <summary>
/// Creates ITextLayout runs from a font plus either a page context, or a size and style with
/// optional TextRunOptions. It also resolves font names to a FontSet, optionally with fallback, and
/// derives new metrics from a font given a character map, encoding and resources.
/// </summary>
internal interface IObjectFactory
{
    ITextLayout CreateRun(IPageContext context, IFontMetrics font);
    ITextLayout CreateRunStyled(float size, FontStyleInfo style, IFontMetrics font);
    ITextLayout CreateRunWithOptions(float size, FontStyleInfo style, IFontMetrics font, TextRunOptions options);
    ITryParser GetProfile();
    FontSet ResolveFonts(string[] names, bool includeFallback);
    IFontMetrics DeriveMetrics(IFontMetrics font, OutlineTree charMap, PageList encoding, ResourceList resources);
}
