/// <summary>
/// Abstract factory that returns an IRenderer4 for an Element6; because its method is internal
/// abstract, only types in the same assembly can override it.
/// </summary>
internal abstract class RendererFactory3 {
    internal abstract IRenderer4 CreateRenderer(Element6 element);
}
