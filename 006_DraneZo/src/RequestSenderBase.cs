/*
 * Gives callers many ways to send a request, all built on a few abstract request factories.
 * Overloads without a token pass CancellationToken.None. Overloads that take an address or content
 * build a request with CreateRequest, send it, and hand the result a callback that disposes that
 * request. Overloads that take an HttpRequestOptions send it as given and attach no disposal, so
 * the caller keeps ownership. Every path ends in copl with a request, an optional response wrapper
 * and a token.
 */
using System.IO;
using System.Threading;

/// <summary>
/// Base for objects that build and send requests.
/// </summary>
internal abstract partial class RequestSenderBase
{
    /// <summary>
    /// Stored once by the constructor for subclasses to use. The base class never reads it.
    /// </summary>
    protected readonly DomDocument client;

    public abstract HttpRequestOptions CreateRequest(string address);

    public abstract HttpRequestOptions CreateRequest(Url address);

    public abstract HttpRequestOptions CreateRequest(string content, string address);

    public abstract HttpRequestOptions CreateRequest(string content, Url address);

    public abstract HttpRequestOptions CreateRequest(Stream content, string address);

    public abstract HttpRequestOptions CreateRequest(Stream content, Url address);

    /// <summary>
    /// Abstract, so each subclass decides how an event is applied. The send paths here never call
    /// it.
    /// </summary>
    public abstract void Configure(DomEvent domEvent);

    protected RequestSenderBase(DomDocument client)
    {
        this.client = client;
    }

    public CompletionArgs SendAsync(string address)
    {
        return SendAsync(address, CancellationToken.None);
    }

    /// <summary>
    /// The request is created here, so a dispose callback for it is attached to the returned
    /// result. The other address and content overloads follow the same pattern.
    /// </summary>
    public CompletionArgs SendAsync(string address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(Url address)
    {
        return SendAsync(address, CancellationToken.None);
    }

    public CompletionArgs SendAsync(Url address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(string content, string address)
    {
        return SendAsync(content, address, CancellationToken.None);
    }

    public CompletionArgs SendAsync(string content, string address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(content, address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(string content, Url address)
    {
        return SendAsync(content, address, CancellationToken.None);
    }

    public CompletionArgs SendAsync(string content, Url address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(content, address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(Stream content, string address)
    {
        return SendAsync(content, address, CancellationToken.None);
    }

    public CompletionArgs SendAsync(Stream content, string address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(content, address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(Stream content, Url address)
    {
        return SendAsync(content, address, CancellationToken.None);
    }

    /// <summary>
    /// This is the last of the request-creating overloads. The stream is passed to CreateRequest,
    /// and only the request is disposed through the callback.
    /// </summary>
    public CompletionArgs SendAsync(Stream content, Url address, CancellationToken cancellationToken)
    {
        HttpRequestOptions request = CreateRequest(content, address);
        CompletionArgs result = SendAsync(request, cancellationToken);
        result.besz(args => request.Dispose());
        return result;
    }

    public CompletionArgs SendAsync(HttpRequestOptions request)
    {
        return SendAsync(request, CancellationToken.None);
    }

    /// <summary>
    /// Sends with a null response wrapper.
    /// </summary>
    public CompletionArgs SendAsync(HttpRequestOptions request, CancellationToken cancellationToken)
    {
        ResponseWrapper response = null;
        return SendAsync(request, response, cancellationToken);
    }

    public CompletionArgs SendAsync(HttpRequestOptions request, ResponseWrapper response)
    {
        return copl(request, response, CancellationToken.None);
    }

    /// <summary>
    /// Both response-wrapper overloads go straight to copl. There, the request, wrapper and token
    /// are handled together.
    /// </summary>
    public CompletionArgs SendAsync(HttpRequestOptions request, ResponseWrapper response, CancellationToken cancellationToken)
    {
        return copl(request, response, cancellationToken);
    }
}
