/*
 * Resolves href strings against a base URL for a document session, keeping the session, context
 * and href it was built with. Both the playback source and the base URL are held in Lazy values,
 * so neither is computed until first use. The default base URL comes from the active document's
 * base URI. WithHref derives a new resolver whose base is a resolved URL.
 */
using System;

internal sealed partial class UrlResolver
{
    private Lazy<IPlaybackSource> source;
    private Lazy<Url> baseUrl;
    private DocumentSession2 session;
    private Document4 context;
    private string href;

    public UrlResolver(DocumentSession2 session, string href, Document4 context)
    {
        DocumentHolder holder = new DocumentHolder();
        holder.document = session;
        SetDocument(holder.document);
        SetHref(href);
        SetContext(context);
        // These factories run on the first access to Value. With Lazy's default mode, concurrent
        // first calls run each factory only once.
        source = new Lazy<IPlaybackSource>(new Func<IPlaybackSource>(holder.CreateSource));
        baseUrl = new Lazy<Url>(new Func<Url>(holder.CreateBaseUrl));
    }

    private UrlResolver(DocumentSession2 session, Url baseUrl, string href, Document4 context) : this(session, href, context)
    {
        BaseUrlHolder holder = new BaseUrlHolder();
        holder.baseUrl = baseUrl;
        // This replaces the base URL that the chained constructor set, so resolution uses the
        // supplied URL, while the source stays lazily created from the session.
        this.baseUrl = new Lazy<Url>(new Func<Url>(holder.GetBaseUrl));
    }

    public UrlResolver WithHref(string href)
    {
        // The new base is the argument resolved against this resolver's base URL, and the session
        // and context are carried over unchanged.
        return new UrlResolver(GetDocument(), ResolveHref(href), GetHref(), GetContext());
    }

    internal DocumentSession2 GetDocument()
    {
        return session;
    }

    private void SetDocument(DocumentSession2 value)
    {
        session = value;
    }

    internal Document4 GetContext()
    {
        return context;
    }

    private void SetContext(Document4 value)
    {
        context = value;
    }

    internal string GetHref()
    {
        return href;
    }

    private void SetHref(string value)
    {
        href = value;
    }

    internal Url GetBaseUrl()
    {
        return baseUrl.Value;
    }

    internal ValueContext GetActiveWindow()
    {
        return GetDocument().GetValueContext();
    }

    public Url ResolveHref(string href)
    {
        return ResolveHref(GetBaseUrl(), href);
    }

    public Url ResolveHref(Url baseUrl, string href)
    {
        // The factory from the lazy source combines the base URL's href with the given href.
        ObjectFactory5 factory = GetSource().GetPosition();
        return factory.Create(baseUrl.Href, href);
    }

    internal bool IsDocumentNotReady()
    {
        // The document counts as not ready for every phase except Complete.
        return !(Accessors.GetPhase(GetDocument().ActiveDocument) == DocumentLocator.Complete);
    }

    private IPlaybackSource GetSource()
    {
        return source.Value;
    }

    private sealed class BaseUrlHolder
    {
        public Url baseUrl;

        internal Url GetBaseUrl()
        {
            return baseUrl;
        }
    }

    private sealed partial class DocumentHolder
    {
        public DocumentSession2 document;

        internal Url CreateBaseUrl()
        {
            return new Url(document.ActiveDocument.BaseURI);
        }
    }
}
