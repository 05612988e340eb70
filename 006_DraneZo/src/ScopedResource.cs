/*
 * Bundles a request, its response and a form element. It exposes the response's content, its
 * success status and a document opened from it through the element's owner context. Dispose
 * releases the request and response once, after which the response-based methods throw
 * NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute((ElementKind)1)]
internal sealed class ScopedResource : IDisposable
{
    private HttpRequestOptions request;

    private ResponseWrapper response;

    private FormElement2 element;

    internal ScopedResource(HttpRequestOptions request, ResponseWrapper response, FormElement2 element)
    {
        this.request = request;
        this.response = response;
        this.element = element;
    }

    public ResponseWrapper GetSession()
    {
        return response;
    }

    public HttpContent2 GetState()
    {
        return response.GetContent();
    }

    public bool IsOpen()
    {
        return response.IsSuccessStatusCode();
    }

    /// <summary>
    /// Goes through the owner document's context, which must be a DocumentSession2, to open a new
    /// session for this response.
    /// </summary>
    public DomDocument ResolveHandle()
    {
        return ((DocumentSession2)element.OwnerDocument.Context).CreateSession().OpenDocument(response);
    }

    public void Dispose()
    {
        if (request != null)
        {
            request.Dispose();
            request = null;
        }
        if (response != null)
        {
            response.Dispose();
            response = null;
        }
        element = null;
    }
}
