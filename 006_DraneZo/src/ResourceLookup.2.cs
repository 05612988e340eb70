/// <summary>
/// Abstract lookup that creates an async renderer for a DOM element.
/// </summary>
internal abstract class ResourceLookup
{
    internal abstract IAsyncRenderer CreateRenderer(DomElement element);
}
