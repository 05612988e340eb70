/*
 * Keeps the resource reference passed to the constructor; the HTTP request field is left unset
 * there.
 */
using System.Net;

internal sealed class RequestContext
{
    private HttpWebRequest request;
    private readonly ResourceReference reference;

    public RequestContext(ResourceReference resourceReference)
    {
        this.reference = resourceReference;
    }
}
