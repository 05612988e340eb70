/// <summary>
/// Wraps each element in an SvgPatternElement after casting it to ElementKind52.
/// </summary>
internal sealed class NodeWrapperFactory : RendererFactory3
{
    internal override IRenderer4 CreateRenderer(Element6 element)
    {
        return new SvgPatternElement((ElementKind52)element);
    }
}
