/// <summary>
/// Abstract factory that creates an async renderer for an element node.
/// </summary>
abstract class RendererFactory
{
    internal abstract IAsyncRenderer Create(ElementNode element);
}
