/// <summary>
/// Binds one read-write string property, Align, of an rgn element to script; reads go through elfy
/// and writes convert the incoming value to string.
/// </summary>
internal sealed class AlignBindings : StylePropertyGroupBase<rgn>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990689685); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990690106); }
    }

    protected override void BuildBindings(PropertyCollectionBase<rgn>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990690178), ValueKind.ReadWrite, new PropertyGetter<rgn, CssValue>(GetAlign), new PropertySetter<rgn, CssValue>(SetAlign));
    }

    private CssValue GetAlign(rgn element)
    {
        return elfy(element.Align);
    }

    private void SetAlign(rgn element, CssValue value)
    {
        // Convert.ChangeType leaves null as null, so a null value is assigned as null.
        element.Align = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
}
