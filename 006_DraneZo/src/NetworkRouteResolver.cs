/// <summary>
/// Asks the document context's network layer for a tsy matched to the stored pattern. If one is
/// found it returns that object's euls result for the given resources and font factory, and
/// otherwise it returns null.
/// </summary>
internal sealed class NetworkRouteResolver : Evaluator {
    private readonly IPattern pattern;

    private Element3[] elements;

    internal NetworkRouteResolver(IPattern pattern, Element3[] elements) {
        this.pattern = pattern;
        this.elements = elements;
    }

    internal override GraphicsContext Evaluate(ResourceSet resources, IFontFactory2 fontFactory, IDocumentContext context) {
        tsy route = context.NetworkInternal.__nff945855f50fa802517db301(pattern);
        if (route != null) {
            return route.euls(resources, fontFactory);
        }

        return null;
    }
}
