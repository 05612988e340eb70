/// <summary>
/// Tries to resolve properties or a value for an ElementStore and passes results back by ref.
/// </summary>
internal interface IRangeResolver
{
    bool TryResolveProperties(ElementStore store, ref IPropertyHolder holder);
    bool TryResolveValue(ElementStore store, ref pvt value);
}
