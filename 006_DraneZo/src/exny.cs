/// <summary>
/// DisplayKeywordProperty and ClampedKeywordProperty each describe one property: its key, kind,
/// inheritance, initial value and keyword table. In both, ComputeValue throws when the base
/// computation returns a value of type 1 with primitive type 2, and ResolveValue replaces certain
/// inputs before base resolution runs. FlagSettingRule locks every item its base matcher accepts.
/// </summary>
internal sealed class DisplayKeywordProperty : ResolverBase4
{
    /// <summary>
    /// This table is shared by all instances and is filled once by the static constructor, with one
    /// keyword mapped to None.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static DisplayKeywordProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.None);
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580724296);

    public override ValueKind2 GetValueType() => ValueKind2.Display;

    public override bool IsInherited() => true;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.None;

    public override Registry2<CssValue3> GetKeywords() => keywords;

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var keyword = base.ComputeValue(measurement, engine);
        if (keyword.CSSValueType == 1)
        {
            if (((CssPrimitiveValue)keyword).PrimitiveType == 2)
            {
                throw PropertyHandlerBase.CreateFromToken(keyword.CSSText);
            }
        }

        return keyword;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The None keyword resolves to the length CssLength3(0, 5) instead of going through base
        // resolution.
        if (value == ValueCatalog.Palette.None)
        {
            return new CssLength3(0, 5);
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

internal sealed class ClampedKeywordProperty : ResolverBase4
{
    public override string GetKeyName() => StringDecoder2.GetString(1580692177);

    public override ValueKind2 GetValueType() => ValueKind2.Clamp;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Auto;

    public override Registry2<CssValue3> GetKeywords() => ValueCatalog.Lookups.KeywordSets.AutoOnly;

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var keyword = base.ComputeValue(measurement, engine);
        if (keyword.CSSValueType == 1)
        {
            if (((CssPrimitiveValue)keyword).PrimitiveType == 2)
            {
                throw CharUtils.DuplicateName(keyword.CSSText);
            }
        }

        // A value of either length type that is below zero is also rejected, with an exception
        // built the same way as the one above.
        var primitive = keyword as NotSupportedWriter;
        if (primitive is CssLength || primitive is CssLength3)
        {
            if (primitive.GetFloatValue(primitive.PrimitiveType) < 0)
            {
                throw CharUtils.DuplicateName(primitive.CSSText);
            }
        }

        return keyword;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The computed ClampSource value on the same element is checked first: Hidden or
        // Transparent yields Standard2, whatever value was declared.
        var source = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.ClampSource));
        if (ValueCatalog.Palette.Hidden == source || ValueCatalog.Palette.Transparent == source)
        {
            return ValueCatalog.Palette.Standard2;
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

internal abstract class FlagSettingRule : NodeMatcher
{
    public override bool Accept(LayoutItem5 item)
    {
        var accepted = base.Accept(item);
        if (accepted)
        {
            // Items that are already locked are left as they are, and rejected items are never
            // touched.
            if (!item.IsLocked())
            {
                item.SetLocked(true);
            }
        }

        return accepted;
    }
}
