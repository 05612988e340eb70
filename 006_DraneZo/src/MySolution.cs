/// <summary>
/// Builds a linear-gradient painter from an element, and supplies a resource name looked up by a
/// numeric key.
/// </summary>
internal sealed class WrappingFactory : ResourceFactory5 {
    internal override IRenderer3 CreateResource(Element6 element) {
        // The cast throws InvalidCastException for any element that is not an
        // SvgLinearGradientElement.
        return new LinearGradientPainter((SvgLinearGradientElement)element);
    }
}

internal sealed class LabelProvider3 : ValueResolver5 {
    protected override string GetResourceName() {
        return StringDecoder2.GetString(1580692139);
    }
}
