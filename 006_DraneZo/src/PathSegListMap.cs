/// <summary>
/// Exposes an element's path segment list and its animated counterpart as two read-only script
/// properties. Each is wrapped through CollectionWrapperFactory with the current context and is
/// null when absent. No namespace is given.
/// </summary>
internal sealed class PathSegListMap : StylePropertyGroupBase<PathSegListElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990675795);
    }

    protected override void DefineProperties(PropertyCollectionBase<PathSegListElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990675893), ValueKind.ReadOnly, GetPathSegList, null);
        a.AddProperty(ResourceStrings.GetString(990675879), ValueKind.ReadOnly, GetAnimatedPathSegList, null);
    }

    private CssValue GetPathSegList(PathSegListElement a)
    {
        FormInfo value = a.PathSegList;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }

    private CssValue GetAnimatedPathSegList(PathSegListElement a)
    {
        FormInfo value = a.AnimatedPathSegList;
        return value == null ? null : CollectionWrapperFactory.Create(value, GetContext()).ToCssValue();
    }
}
