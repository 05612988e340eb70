/// <summary>
/// Abstract lxl subtype whose subclasses must supply a resource name string.
/// </summary>
internal abstract class NamedResource : lxl
{
    internal abstract string GetResourceName();
}
