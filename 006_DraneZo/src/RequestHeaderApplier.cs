/// <summary>
/// Abstract hook that applies a header collection to an outgoing web request.
/// </summary>
internal abstract class RequestHeaderApplier {
    public abstract void Apply(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
