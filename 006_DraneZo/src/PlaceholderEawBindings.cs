/// <summary>
/// Declares the element name and namespace for eaw bindings while registering nothing, as
/// BuildBindings is empty.
/// </summary>
internal sealed class PlaceholderEawBindings : StylePropertyGroupBase<eaw>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990683126); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990676689); }
    }

    protected override void BuildBindings(PropertyCollectionBase<eaw>.PropertyRegistrar registrar)
    {
    }
}
