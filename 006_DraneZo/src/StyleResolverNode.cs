/// <summary>
/// Builds a font from the style set that the data source's style cache resolves for the stored URL,
/// or returns null when nothing resolves; the values array is only stored.
/// </summary>
internal sealed class StyleResolverNode : HandlerFactory
{
    private readonly Url url;
    private CssValue[] values;

    internal StyleResolverNode(Url url, CssValue[] values)
    {
        this.url = url;
        this.values = values;
    }

    internal override IFontInfo CreateHandler(ICompressionFactory factory, IShapeFactory shapeFactory, DataSource source)
    {
        StyleSet styles = source.GetStyleCache().Resolve(url);
        if (styles != null)
            return styles.CreateFont(factory, shapeFactory);
        return null;
    }
}
