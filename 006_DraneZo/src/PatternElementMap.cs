/// <summary>
/// Exposes a pattern element to scripts as thirteen read-only properties: its unit settings and
/// transform, its position and size, its link, the three conditional-processing lists, its view box
/// and its aspect-ratio setting. Each getter reads one FormInfo from the element and returns null
/// when it is absent. Otherwise the getter wraps it with CollectionWrapperFactory using the map's
/// current context. No property has a setter, so this map offers scripts nothing to write. The
/// conditional-list properties and the namespace use the same resource entries as
/// ConditionalAttributesMap, so scripts see the same names on both.
/// </summary>
internal sealed class PatternElementMap : StylePropertyGroupBase<PatternElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990700346);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990675499);
    }

    protected override void DefineProperties(PropertyCollectionBase<PatternElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990700306), ValueKind.ReadOnly, GetPatternUnits, null);
        a.AddProperty(ResourceStrings.GetString(990700301), ValueKind.ReadOnly, GetPatternContentUnits, null);
        a.AddProperty(ResourceStrings.GetString(990700391), ValueKind.ReadOnly, pattern =>
        {
            FormInfo value = pattern.PatternTransform;
            return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
        }, null);
        a.AddProperty(ResourceStrings.GetString(990437358), ValueKind.ReadOnly, GetX, null);
        a.AddProperty(ResourceStrings.GetString(990437339), ValueKind.ReadOnly, GetY, null);
        a.AddProperty(ResourceStrings.GetString(990438813), ValueKind.ReadOnly, GetWidth, null);
        a.AddProperty(ResourceStrings.GetString(990439405), ValueKind.ReadOnly, GetHeight, null);
        a.AddProperty(ResourceStrings.GetString(990479774), ValueKind.ReadOnly, GetHref, null);
        a.AddProperty(ResourceStrings.GetString(990675568), ValueKind.ReadOnly, GetRequiredFeatures, null);
        a.AddProperty(ResourceStrings.GetString(990675567), ValueKind.ReadOnly, GetRequiredExtensions, null);
        a.AddProperty(ResourceStrings.GetString(990675520), ValueKind.ReadOnly, GetSystemLanguage, null);
        a.AddProperty(ResourceStrings.GetString(990703203), ValueKind.ReadOnly, GetViewBox, null);
        a.AddProperty(ResourceStrings.GetString(990680941), ValueKind.ReadOnly, GetPreserveAspectRatio, null);
    }

    private CssValue GetPatternUnits(PatternElement a)
    {
        FormInfo value = a.PatternUnits;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetPatternContentUnits(PatternElement a)
    {
        FormInfo value = a.PatternContentUnits;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetPatternTransform(PatternElement a)
    {
        FormInfo value = a.PatternTransform;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetX(PatternElement a)
    {
        FormInfo value = a.X;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetY(PatternElement a)
    {
        FormInfo value = a.Y;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetWidth(PatternElement a)
    {
        FormInfo value = a.Width;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetHeight(PatternElement a)
    {
        FormInfo value = a.Height;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetHref(PatternElement a)
    {
        FormInfo value = a.Href;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetRequiredFeatures(PatternElement a)
    {
        FormInfo value = a.RequiredFeatures;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetRequiredExtensions(PatternElement a)
    {
        FormInfo value = a.RequiredExtensions;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetSystemLanguage(PatternElement a)
    {
        FormInfo value = a.SystemLanguage;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetViewBox(PatternElement a)
    {
        FormInfo value = a.ViewBox;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetPreserveAspectRatio(PatternElement a)
    {
        FormInfo value = a.PreserveAspectRatio;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }
}
