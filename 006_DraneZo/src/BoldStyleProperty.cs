/// <summary>
/// This class describes the weight style property
/// </summary>
internal sealed class BoldStyleProperty : NamedValueParser
{
    /// <summary>
    /// Holds four keywords. Bolder and Lighter stay keyword values here, since this class has no
    /// resolution step of its own.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static BoldStyleProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
        keywords.Register(StringDecoder2.GetString(1580411365), ValueCatalog.Palette.Bold);
        keywords.Register(StringDecoder2.GetString(1580411295), ValueCatalog.Palette.Bolder);
        keywords.Register(StringDecoder2.GetString(1580411313), ValueCatalog.Palette.Lighter);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381690);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontWeight;
    }

    public override bool IsInherited()
    {
        // Inherited, so an element without its own value takes its parent's. The initial value is
        // Normal.
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
