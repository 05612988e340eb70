/// <summary>
/// Exposes four read-only script properties on a conditional element: its target element and the
/// lists of required features, required extensions and system languages. Each getter wraps the
/// element's FormInfo through CollectionWrapperFactory with the current context and yields null
/// when the element has none. The three list properties and the namespace reuse the resource
/// entries of PatternElementMap, so scripts see identical names on both element types. There are no
/// setters or methods.
/// </summary>
internal sealed class ConditionalAttributesMap : StylePropertyGroupBase<ConditionalElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990675984);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990675499);
    }

    protected override void DefineProperties(PropertyCollectionBase<ConditionalElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990675460), ValueKind.ReadOnly, GetTargetElement, null);
        a.AddProperty(ResourceStrings.GetString(990675568), ValueKind.ReadOnly, GetRequiredFeatures, null);
        a.AddProperty(ResourceStrings.GetString(990675567), ValueKind.ReadOnly, GetRequiredExtensions, null);
        a.AddProperty(ResourceStrings.GetString(990675520), ValueKind.ReadOnly, GetSystemLanguage, null);
    }

    private CssValue GetTargetElement(ConditionalElement a)
    {
        FormInfo value = a.TargetElement;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetRequiredFeatures(ConditionalElement a)
    {
        FormInfo value = a.RequiredFeatures;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetRequiredExtensions(ConditionalElement a)
    {
        FormInfo value = a.RequiredExtensions;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetSystemLanguage(ConditionalElement a)
    {
        FormInfo value = a.SystemLanguage;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }
}
