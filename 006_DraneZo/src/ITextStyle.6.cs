/// <summary>
/// Text style carrying font format, fill, font style, family, weight, size, foreground, background,
/// geometry, decorations, and storage and index helpers. Fill, family and weight can be changed,
/// and GetFont returns a font for a given format.
/// </summary>
internal interface ITextStyle
{
    FontFormat GetFontFormat();

    string GetFill();

    void SetFill(string fill);

    bnm GetFontStyle();

    string GetFontFamily();

    void SetFontFamily(string family);

    string GetFontWeight();

    void SetFontWeight(string weight);

    gig GetForeground();

    gig GetBackground();

    int GetFontSize();

    IShapeGeometry GetGeometry();

    IBlockStore GetStore();

    IItemIndex GetIndex();

    ebq GetDecorations();

    IStreamSaver GetSaver();

    vkc GetFont(FontFormat format);
}
