/*
 * A network message handler that lets the caller change the headers and credentials of each
 * outgoing request before passing the request down the handler chain. Both callbacks are optional
 * and each one receives the request URL.
 */
using System;
using System.Collections.Specialized;
using Aspose.Html;
using Aspose.Html.Net;

internal sealed class RequestCustomizer(Action<string, NameValueCollection> customizeHeaders, Func<string, System.Net.ICredentials> getCredentials) : MessageHandler
{
    private readonly Action<string, NameValueCollection> headersCustomizer = customizeHeaders;
    private readonly Func<string, System.Net.ICredentials> credentialsProvider = getCredentials;

    public override void Invoke(INetworkOperationContext context)
    {
        if (this.headersCustomizer != null)
        {
            // The headers are copied into a separate collection so the callback can add, change or
            // remove entries freely.
            var headers = new NameValueCollection();
            foreach (var key in context.Request.Headers.AllKeys)
            {
                string value = context.Request.Headers[key];
                headers.Add(key, value);
            }

            this.headersCustomizer(context.Request.RequestUri.Href, headers);

            // The request headers are cleared and refilled from the edited copy, so a header the
            // callback removed is really dropped from the request.
            context.Request.Headers.Clear();
            context.Request.Headers.Add(headers);
        }

        if (this.credentialsProvider != null)
        {
            // The provider is asked for credentials once for each request, by URL, and its result
            // replaces the request credentials, even when that result is null.
            context.Request.Credentials = this.credentialsProvider(context.Request.RequestUri.Href);
        }

        // Next runs last, so the next handler sees the changed headers and credentials.
        this.Next(context);
    }
}
