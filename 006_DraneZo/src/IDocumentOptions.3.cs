/// <summary>
/// Document options with boolean state (some of it settable), rendering options, ScopeItem lookup
/// by name, and Build overloads that produce a RenderedPage. Builds start from a schema, from a
/// node with resources, or from a ScopeItem list. Some take a RenderResult as input and others
/// return one through out. FindItems returns the kind of ScopeItem list that the list-taking Build
/// accepts.
/// </summary>
internal interface IDocumentOptions
{
    bool IsEnabled();

    ScopeItem this[string name] { get; }

    string GetTitle();

    bool GetFlag();

    void SetFlag(bool value);

    bool IsReady();

    void SetReady(bool value);

    DraneZo.RenderingOptions GetRenderingOptions();

    void SetRenderingOptions(DraneZo.RenderingOptions value);

    bool IsVisible();

    void SetVisible(bool value);

    bool IsLocked();

    void SetLocked(bool value);

    RenderedPage Build(SignatureProcessor processor, Schema schema, IEntryTable entries);

    RenderedPage Build(SignatureProcessor processor, Schema schema, IEntryTable entries, out RenderResult result);

    RenderedPage Build(SignatureProcessor processor, INode3 node, IResourceGroup resources, IEntryTable entries, ITransformMatrix matrix);

    RenderedPage Build(System.Collections.Generic.List<ScopeItem> items, RenderResult result);

    System.Collections.Generic.List<ScopeItem> FindItems(INode3 node, IElementContext context);

    RenderedPage Build(SignatureProcessor processor, INode3 node, IResourceGroup resources, RenderResult result);

    RenderedPage Build(SignatureProcessor processor, Schema schema, RenderResult result);
}
