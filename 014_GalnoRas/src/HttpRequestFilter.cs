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

            if (allowedUrls.Any(url => context.Request.RequestUri.ToString().EndsWith(url))) {
                this.Next(context);
            }
        }
        else {
            this.Next(context);
        }
    }
}
