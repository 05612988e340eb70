/// <summary>
/// Leaves file requests unchanged, since ApplyHeaders has an empty body and copies no headers.
/// </summary>
internal sealed class FileRequestHeaderHandler :RequestHeaderCopier<System.Net.FileWebRequest>
{
    protected override void ApplyHeaders(System.Net.FileWebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers)
    {
    }
}
