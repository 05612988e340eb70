/*
 * Request handler for FTP requests whose header-writing step leaves the request unchanged.
 */
using Aspose.Foundation.UriResolver;

internal sealed class FtpHeaderWriter : RequestHandler2<System.Net.FtpWebRequest>
{
    protected override void WriteHeaders(System.Net.FtpWebRequest request, RequestHeaderCollection headers)
    {
    }
}
