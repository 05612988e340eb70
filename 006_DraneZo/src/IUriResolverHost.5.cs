/// <summary>
/// Holds a replaceable UriResolver and opens streams by string with an optional base Uri;
/// OpenStream may return null.
/// </summary>
internal interface IUriResolverHost
{

    global::Aspose.Foundation.UriResolver.UriResolver GetResolver();

    void SetResolver(global::Aspose.Foundation.UriResolver.UriResolver p0);

    global::System.IO.Stream? OpenStream(string p0, global::System.Uri? p1);
}
