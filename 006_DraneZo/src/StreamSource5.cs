/// <summary>
/// Builds a code table for the font resource and turns codes into glyph information; construction
/// calls Clear and then EnsureFallback. For OpenTypeFont metrics, GetSpan delegates to an adapter
/// that is created on first use and kept until ResetCachedProvider. For three other metrics types
/// it wraps the table's code, and for anything else it returns SymbolKey(0).
/// </summary>
sealed class StreamSource5 : TextKeyResolver
{
    private StreamProcessorBase cachedProvider;
    public StreamSource5(IFontHost host)
        : base(host)
    {
        Clear();
        EnsureFallback();
    }
    public StreamProcessorBase GetCachedProvider()
    {
        return cachedProvider;
    }
    public override void Clear()
    {
        base.Clear();
        ReadKeyNames(GetFontResource(), out var name, out var entries);
        // A name from ReadKeyNames selects both the table and Mode; without a name, the WinAnsi
        // table is used and UseFallback is cleared.
        if (name != null)
        {
            ImageFormat2 format = PdfUtility.ParseImageFormat(name);
            BaseMap handler = HandlerRegistry2.GetOrCreateHandler(format);
            SetKeyTable(handler.Copy());
            Mode = format;
        }
        else
        {
            UseFallback = false;
            SetKeyTable(HandlerRegistry2.GetOrCreateHandler(ImageFormat2.WinAnsi).Copy());
        }
        // Entries wrap the chosen table in a ResourceMapper, which becomes the key table, and set
        // UseFlag.
        if (entries != null)
        {
            ResourceMapper mapper = new ResourceMapper(GetKeyTable(), entries);
            SetKeyTable(mapper);
            UseFlag = true;
        }
        BaseMap standard = HandlerRegistry2.GetOrCreateHandler(ImageFormat2.Standard);
        // Fills gaps in codes 0 to 255 from the Standard table: a code the table lacks but
        // Standard has is copied in, while codes already present keep their value.
        for (int i = 0; i < 256; i++)
        {
            if (!GetKeyTable().HasCode(i) && standard.HasCode(i))
            {
                GetKeyTable().SetCode(i, standard.GetCode(i));
            }
        }
    }
    public override GlyphInfo GetSpan(int a, bool b)
    {
        if (GetFontResource().GetMetrics() is OpenTypeFont)
        {
            if (cachedProvider == null)
            {
                cachedProvider = AdapterFactory.CreateAdapter(this);
            }
            return cachedProvider.Evaluate(a);
        }
        if (GetFontResource().GetMetrics() is TextMeasurer7 || GetFontResource().GetMetrics() is ValueNode2 || GetFontResource().GetMetrics() is ScriptSession)
        {
            return new LabelValue2(GetKeyTable().GetCode(a));
        }
        return new SymbolKey(0u);
    }
    public void ResetCachedProvider()
    {
        // Clears the adapter only while the metrics are OpenTypeFont; otherwise the cached adapter
        // is kept.
        if (GetFontResource().GetMetrics() is OpenTypeFont)
        {
            cachedProvider = null;
        }
    }
    protected override bool IsModeActive()
    {
        return TextKeyResolver.IsModeActiveFor(GetFontResource(), Mode, GetKeyTable());
    }
}
