/// <summary>
/// Declares the element name and namespace for mxb bindings and registers no script properties,
/// because BuildBindings is empty.
/// </summary>
internal sealed class NoOpMxbBindings : StylePropertyGroupBase<mxb>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990681326); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990674972); }
    }

    protected override void BuildBindings(PropertyCollectionBase<mxb>.PropertyRegistrar registrar)
    {
    }
}
