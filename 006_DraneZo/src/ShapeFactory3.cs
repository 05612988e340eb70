using System.IO;


internal sealed class ShapeFactory3 : IBuilderFactory
{
    private readonly ResourceProvider3 provider;

    public ShapeFactory3(ResourceProvider3 provider)
    {
        this.provider = provider;
    }

    /// <summary>
    /// A weight of 600 or more selects bold. Italic or oblique adds the italic flag. The size is
    /// given in thousandths. For example, 12000 becomes 12.
    /// </summary>
    public ITextMetrics CreateElement(IPageInfo info, IFontMetrics font)
    {
        FontStyle3 style;
        if ((int)info.GetWeight() >= 600)
        {
            style = FontStyle3.Bold;
        }
        else
        {
            style = FontStyle3.None;
        }
        if (info.GetMediaBox() == ColorValue2.Italic || info.GetMediaBox() == ColorValue2.Oblique)
        {
            style |= FontStyle3.Italic;
        }
        return this.CreateElement(info.GetRotation() / 1000f, style, font, info.GetResources());
    }

    public ITextMetrics CreateElement(float size, FontStyle3 style, IFontMetrics font)
    {
        return new FontMeasure(size, style, (IDocumentStyle)font);
    }

    public ITextMetrics CreateElement(float size, FontStyle3 style, IFontMetrics font, Capitalization capitalization)
    {
        return new FontMeasure(size, style, (IDocumentStyle)font, capitalization);
    }

    public IDecoder GetDocument()
    {
        return new ByteStreamDecoder(this.provider);
    }

    public INamespaceRegistry LoadStyles(string[] paths, bool recursive)
    {
        return new NodeCatalog(PathIndex.Create(paths, recursive));
    }

    /// <summary>
    /// A font whose host is the default is returned as it is, with no decorator.
    /// </summary>
    public IFontMetrics ApplyStyle(IFontMetrics font, FontWeight2 weight, Binding binding, ColorValue2 style)
    {
        if (((IDocumentStyle)font).Host().IsDefault())
        {
            return font;
        }
        return new StoreDecorator((IDocumentStyle)font, weight, binding, style);
    }

    public void Reset()
    {
    }
}
