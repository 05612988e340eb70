/// <summary>
/// Abstract ResourceItem subtype whose subclasses must supply a name through GetName.
/// </summary>
internal abstract class ResourceBase : ResourceItem
{
    //
    // Instance methods
    //
    internal abstract string GetName();
}
