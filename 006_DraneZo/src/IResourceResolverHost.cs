/// <summary>
/// Holds a replaceable URI resolver and opens a stream for a path together with a base Uri.
/// </summary>
internal interface IResourceResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();

    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver);

    System.IO.Stream OpenStream(string path, System.Uri baseUri);
}
