/// <summary>
/// Exposes a ListElement's Identifier, ListStyle and Separator to scripts as read-only properties.
/// </summary>
internal sealed class ListProperties : StylePropertyGroupBase<ListElement>
{
    public override string Name
    {
        get { return ResourceStrings.GetString(990685412); }
    }

    /// <summary>
    /// Each property is registered with ValueKind.ReadOnly and a null setter, so no script write is
    /// wired to a setter here.
    /// </summary>
    protected override void RegisterProperties(PropertyCollectionBase<ListElement>.PropertyRegistrar registrar)
    {
        registrar.RegisterProperty(ResourceStrings.GetString(990479399), ValueKind.ReadOnly, new PropertyGetter<ListElement, CssValue>(GetIdentifier), (PropertySetter<ListElement, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990479399), ValueKind.ReadOnly, new PropertyGetter<ListElement, CssValue>(GetListStyle), (PropertySetter<ListElement, CssValue>)null);
        registrar.RegisterProperty(ResourceStrings.GetString(990434327), ValueKind.ReadOnly, new PropertyGetter<ListElement, CssValue>(GetSeparator), (PropertySetter<ListElement, CssValue>)null);
    }

    /// <summary>
    /// The getters pass the element's member straight to CreateValue without a null check, unlike
    /// the FormInfo-based getters.
    /// </summary>
    private CssValue GetIdentifier(ListElement list)
    {
        return CreateValue(list.Identifier);
    }

    private CssValue GetListStyle(ListElement list)
    {
        return CreateValue(list.ListStyle);
    }

    private CssValue GetSeparator(ListElement list)
    {
        return CreateValue(list.Separator);
    }
}
