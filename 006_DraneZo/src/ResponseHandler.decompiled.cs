/*
 * Echoes a request back as a 200 response and then dispatches the context. The response body is
 * the request body's bytes up to its declared content length. The content type is copied from the
 * request, or from a configured token when the request has none. The request body's
 * Content-Location header is copied to both the response content headers and the response data.
 */
using System.Net;

internal sealed class ResponseHandler : BindingHost
{
	public override void Accept(RequestContext2 aosy)
	{
		RequestContext2 context = aosy;
		ResponseWrapper response = new ResponseWrapper(HttpStatusCode.OK);
		response.SetRequest(aosy.GetRequest());
		// The declared length is used both for how many bytes to read and as the reader's length.
		response.SetContent(new StreamBufferReader(aosy.GetRequest().GetBody().ReadBytes(aosy.GetRequest().GetContentLength()), aosy.GetRequest().GetContentLength()));
		context.SetResponse(response);
		aosy.GetResponse().GetData().GetContentType().SetMediaType((MediaType)(aosy.GetRequest().GetHeaders()[HttpRequestHeader.ContentType] ?? (string)Config2.Tokens.Token01));
		aosy.GetResponse().GetContent().GetHeaders()[HttpResponseHeader.ContentLocation] = aosy.GetRequest().GetBody().GetHeaders()[HttpRequestHeader.ContentLocation];
		aosy.GetResponse().GetData()[HttpResponseHeader.ContentLocation] = aosy.GetRequest().GetBody().GetHeaders()[HttpRequestHeader.ContentLocation];
		Dispatch(aosy);
	}
}
