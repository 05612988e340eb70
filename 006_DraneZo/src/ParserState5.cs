/*
 * Bundles shared state: a graphics context, the document, a disposable tracker, a font catalog, a
 * style declaration, a stack of padding entries, a top-level flag and a cancellation token.
 * Everything except the top-level flag is fixed at construction. Callers read the state through
 * the getters and change the scope stack in place, since GetScopes returns the stack itself.
 */
using System.Threading;

internal sealed class ParserState5 : global::System.IDisposable
{
    private IGraphicsContext owner;

    private global::System.Threading.CancellationToken cancelToken;

    private IFontCatalog2 parser;

    private CssStyleDeclaration resolver;

    private DomDocument reader;

    private DisposableTracker settings;

    private global::System.Collections.Generic.Stack<PaddingInfo> scopes;

    private bool isTopLevel;

    public ParserState5(DomDocument document, DisposableTracker tracker, IFontCatalog2 fontCatalog, global::System.Threading.CancellationToken cancellationToken, IGraphicsFactory graphicsFactory)
    {
        // The cast throws InvalidCastException if the factory does not also implement
        // IGraphicsContext.
        SetOwner((IGraphicsContext)graphicsFactory);
        SetReader(document);
        SetSettings(tracker);
        // This object is passed out before the scopes, flag, parser and cancellation token are
        // set, so code reached from this call finds those getters returning null or default.
        SetResolver(fontCatalog.__nafa121dc242ff430a1095384(ElementFactory10.ResolveChild((Element6)null, StringDecoder2.GetString(1580287924), this)));
        SetScopes(new global::System.Collections.Generic.Stack<PaddingInfo>());
        // Seeds the stack with one default entry so that it starts non-empty.
        GetScopes().Push(default(PaddingInfo));
        SetIsTopLevel(true);
        SetParser(fontCatalog);
        SetCancelToken(cancellationToken);
    }

    internal IGraphicsContext GetOwner()
    {
        return owner;
    }

    private void SetOwner(IGraphicsContext orkAssets)
    {
        owner = orkAssets;
    }

    internal global::System.Threading.CancellationToken GetCancelToken()
    {
        return cancelToken;
    }

    private void SetCancelToken(global::System.Threading.CancellationToken cancellationToken)
    {
        cancelToken = cancellationToken;
    }

    internal IFontCatalog2 GetParser()
    {
        return parser;
    }

    private void SetParser(IFontCatalog2 value)
    {
        parser = value;
    }

    internal CssStyleDeclaration GetResolver()
    {
        return resolver;
    }

    private void SetResolver(CssStyleDeclaration value)
    {
        resolver = value;
    }

    internal DomDocument GetReader()
    {
        return reader;
    }

    private void SetReader(DomDocument value)
    {
        reader = value;
    }

    internal DisposableTracker GetSettings()
    {
        return settings;
    }

    private void SetSettings(DisposableTracker value)
    {
        settings = value;
    }

    internal global::System.Collections.Generic.Stack<PaddingInfo> GetScopes()
    {
        return scopes;
    }

    private void SetScopes(global::System.Collections.Generic.Stack<PaddingInfo> value)
    {
        scopes = value;
    }

    internal bool GetIsTopLevel()
    {
        return isTopLevel;
    }

    internal void SetIsTopLevel(bool value)
    {
        isTopLevel = value;
    }

    /// <summary>
    /// Releases nothing, and the objects passed in are not disposed here.
    /// </summary>
    public void Dispose()
    {
    }
}
