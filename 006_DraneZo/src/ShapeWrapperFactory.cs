/// <summary>
/// Wraps a RadialGradientElement in a new RadialGradientRenderer; any other element type fails the
/// cast.
/// </summary>
internal sealed class ShapeWrapperFactory : ResourceFactory5 {
    internal override IRenderer3 CreateResource(Element6 a) {
        return new RadialGradientRenderer((RadialGradientElement)a);
    }
}
