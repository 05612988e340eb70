/// <summary>
/// Holds a URI resolver that can be read and set, and opens a stream for a string against a base
/// Uri.
/// </summary>
internal interface IUriResolverHolder
{
    Aspose.Foundation.UriResolver.UriResolver GetResolver();
    void SetResolver(Aspose.Foundation.UriResolver.UriResolver p0);
    System.IO.Stream OpenUri(string p0, System.Uri p1);
}
