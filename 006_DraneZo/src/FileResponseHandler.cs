/// <summary>
/// Accepts only requests that report themselves as file requests. HandleRelease first tries a page
/// image lookup; on a hit it builds a 200 response carrying the image bytes and sets its content
/// type. Otherwise it builds a ContentResponse for the request path inside a checksum scope and
/// lets the host wrap it. A response whose content type is in the settings' excluded set marks the
/// request handled and stops. A failed response marks it unhandled. Otherwise the request takes the
/// response's content type, or a default, and is forwarded.
/// </summary>
internal sealed class FileResponseHandler : MessageDispatcher
{
    public override bool HandleMessage(ActionArgs a)
    {
        return a.GetRequest().IsFileRequest();
    }

    public override void HandleRelease(ActionArgs a)
    {
        ContentTypeValue b;
        byte[] c;
        if (PageImageLookup.TryGetImage(a, out b, out c)) {
            DocumentStream2 g = new DocumentStream2(System.Net.HttpStatusCode.OK);
            g.SetBody(new ByteContent(c));
            a.SetResponse(g);
            a.GetResponse().GetHeaders().GetContentInfo().SetContentType(b);
        } else {
            using (ChecksumScope d = new ChecksumScope(a.GetHost().GetScopeKey()))
            {
                ContentResponse e = new ContentResponse(a.GetRequest().GetPath());
                a.SetResponse(a.GetHost().CreateResponse(e));
                a.GetResponse().SetContent(e);
            }
        }

        if (a.GetHost().GetSettings().GetExcludedTypes() != null && a.GetHost().GetSettings().GetExcludedTypes().Contains(a.GetResponse().GetHeaders().GetContentInfo().GetContentType())) {
            a.GetRequest().GetOutcome().SetHandled();
            return;
        }

        if (!a.GetResponse().IsSuccess()) {
            a.GetRequest().GetOutcome().SetUnhandled();
            return;
        }

        a.GetRequest().SetContentType(a.GetResponse().GetHeaders().GetContentInfo().GetContentType() ?? AttributeNames.Values.DefaultContentType);
        this.Forward(a);
    }
}
