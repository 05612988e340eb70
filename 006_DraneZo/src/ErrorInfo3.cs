/*
 * Holds an error's code, HTTP status and description as settable properties.
 */
using System.Net;

internal sealed class ErrorInfo3
{
    public string Code { get; set; }
    public HttpStatusCode HttpStatusCode { get; set; }
    public string Description { get; set; }
}
