/// <summary>
/// Creates text-metric layouts from a size or from a float sigma with colors and an optional blend
/// mode, supplies a token loader, measures arrays of names, and transforms image properties with
/// padding, border and a mode.
/// </summary>
internal interface ITextLayoutFactory
{
    ITextMetrics CreateLayout(ablv size, IImageProperties color);
    ITextMetrics CreateLayout(float sigma, IDocumentInfo color, IImageProperties penColor);
    ITextMetrics CreateLayout(float sigma, IDocumentInfo color, IImageProperties penColor, iqn blendMode);

    ITokenLoader GetTokenLoader();

    IAssemblyInfo MeasureText(string[] names, bool addGlyphsTest);

    IImageProperties Transform(IImageProperties blackAndWhiteMap, IPaddingInfo transform, IBorderInfo penColor, ivs mode);
}
