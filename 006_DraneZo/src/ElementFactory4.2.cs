/// <summary>
/// Builds fonts, decoders, field catalogs and derived render settings for the graphics layer, and
/// passes its compression factory on to each decoder it creates.
/// </summary>
sealed class ElementFactory4 : IGraphicsFactory2
{
    readonly ICompressionFactory compressionFactory;

    public ElementFactory4(ICompressionFactory compressionFactory)
    {
        this.compressionFactory = compressionFactory;
    }

    public FontBase2 CreateBrush(IColorSpaceInfo fontInfo, IRenderSettings settings)
    {
        FontStyle3 style = FontStyle3.Regular;
        // A target of 600 or more adds Bold; for example, 700 gives Bold and 400 stays Regular.
        if ((int)fontInfo.GetTarget() >= 600)
        {
            style |= FontStyle3.Bold;
        }

        if (fontInfo.GetScope() == Brush2.Italic || fontInfo.GetScope() == Brush2.Oblique)
        {
            style |= FontStyle3.Italic;
        }

        // The size is divided by 1000, so 12000 becomes a font size of 12f.
        return CreateGradient(fontInfo.GetSize() / 1000f, style, settings, fontInfo.GetBehavior());
    }

    public FontBase2 CreateGradient(float size, FontStyle3 style, IRenderSettings settings)
    {
        // The cast throws InvalidCastException unless settings also implement IStyleProperties.
        return new ScaledFont(size, style, (IStyleProperties)settings);
    }

    public FontBase2 CreateGradient(float size, FontStyle3 style, IRenderSettings settings, Behavior behavior)
    {
        return new ScaledFont(size, style, (IStyleProperties)settings, behavior);
    }

    public IDecoder GetDeviceInfo()
    {
        return new PayloadDecoder(compressionFactory);
    }

    public IFieldCatalog CreateStyleSet(string[] names, bool ignoreCase)
    {
        return new FieldCatalog(NameSetBuilder.Build(names, ignoreCase));
    }

    public IRenderSettings ApplyMatrix(IRenderSettings settings, FontFamily2 family, Category2 category, Brush2 brush)
    {
        // Unlocked settings are wrapped in new derived settings; locked ones come back unchanged
        // and the other arguments are ignored.
        if (!((IStyleProperties)settings).GetFontInfo().IsLocked())
        {
            return new DerivedRenderSettings((IStyleProperties)settings, family, category, brush);
        }

        return settings;
    }

    public void Shutdown()
    {
    }
}
