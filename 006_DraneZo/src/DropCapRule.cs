/// <summary>
/// Describes a non-inherited style property of kind InitialLetter whose initial value is Normal and
/// whose keywords come from a static registry filled once by the static constructor. ResolveValue
/// first asks the engine for the element's computed Display value. When a non-zero boundary is
/// given, the declared value only survives for the FirstLetter boundary or an Inline display; every
/// other case returns the initial value. All remaining cases fall through to the base resolver.
/// </summary>
internal sealed class DropCapRule : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724734);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.InitialLetter;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssValue3 display = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Display));
        // With a zero boundary the check is skipped and the base resolver always runs, although
        // the display lookup above has still been made.
        if (boundary != 0)
        {
            if (boundary != TextBoundary.FirstLetter && display != ValueCatalog.Palette.Inline)
            {
                return GetInitialValue();
            }
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }

    static DropCapRule()
    {
        // Eight keywords are registered, covering Normal, Auto, Inherit, Initial, Raise, Unset,
        // Drop and Sink.
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.Normal);
        keywords.Register(StringDecoder2.GetString(1580666349), ValueCatalog.Palette.Auto);
        keywords.Register(StringDecoder2.GetString(1580666362), ValueCatalog.Palette.Inherit);
        keywords.Register(StringDecoder2.GetString(1580697898), ValueCatalog.Palette.Initial);
        keywords.Register(StringDecoder2.GetString(1580456040), ValueCatalog.Palette.Raise);
        keywords.Register(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Unset);
        keywords.Register(StringDecoder2.GetString(1580719880), ValueCatalog.Palette.Drop);
        keywords.Register(StringDecoder2.GetString(1580456057), ValueCatalog.Palette.Sink);
    }
}
