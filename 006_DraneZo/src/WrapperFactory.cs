/// <summary>
/// Returns a SvgPatternElement renderer wrapping the element cast to SvgPatternElement2.
/// </summary>
internal sealed class WrapperFactory : ResourceFactory5
{
    internal override IRenderer3 CreateResource(Element6 element) { return new SvgPatternElement((SvgPatternElement2)(object)element); }
}
