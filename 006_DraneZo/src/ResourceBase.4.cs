/// <summary>
/// Makes subclasses return a ResourceList of IStorable items.
/// </summary>
internal abstract class ResourceBase
{
    internal abstract ResourceList<IStorable> GetResourceSet();
}
