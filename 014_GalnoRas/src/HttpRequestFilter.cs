/*
 * Gates network requests made while HTML documents load. When filtering is on and the request
 * protocol starts with a prefix from ResourceStrings, the request reaches the next handler only if
 * an allowed entry matches it; with no allowed entries, such requests stop here. Every other
 * request passes straight through.
 */
using System.Linq;

internal sealed class HttpRequestFilter : Aspose.Html.Net.MessageHandler {
    private readonly bool filterEnabled;
    private readonly System.Collections.Generic.IList<string> allowedUrls;
    public HttpRequestFilter(bool filterEnabled, System.Collections.Generic.IList<string> allowedUrls) {
        this.filterEnabled = filterEnabled;
        this.allowedUrls = allowedUrls;
    }

    public override void Invoke(Aspose.Html.Net.INetworkOperationContext context) {
        if (context.Request.RequestUri.Protocol.StartsWith(ResourceStrings.GetString(1061093379)) && filterEnabled) {
            if (allowedUrls == null || allowedUrls.Count == 0) {
                return;
            }

            string requestUrl = context.Request.RequestUri.ToString();
            if (allowedUrls.Any(url => requestUrl.EndsWith(url) && (requestUrl.Length == url.Length || requestUrl.Substring(0, requestUrl.Length - url.Length).EndsWith("://")))) {
                this.Next(context);
            }
        }
        else {
            this.Next(context);
        }
    }
}
