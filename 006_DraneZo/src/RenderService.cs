// ReSharper disable once CheckNamespace
internal sealed class RenderService : IElementFactory3
{
    public Failure2 CreateElement(SvgDocument a, DataSource2 b, string c)
    {
        // Each family of overloads narrows in steps: an SvgDocument is wrapped in a
        // DocumentHandle, a path string becomes an OutputFileFactory, and the ContentSource2
        // overload builds the session.
        return CreateElement(new DocumentHandle(a), b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, DataSource2 b, string c)
    {
        return CreateElement(a, b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, DataSource2 b, ContentSource2 c)
    {
        using DataSession session = new DataSession(b, c);
        // The session is disposed as the method returns, after rendering has completed.
        return RenderDocument(a, session);
    }

    public Failure2 CreateElement(SvgDocument a, Signer3 b, string c)
    {
        return CreateElement(new DocumentHandle(a), b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Signer3 b, string c)
    {
        return CreateElement(a, b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Signer3 b, ContentSource2 c)
    {
        using PageElement page = new PageElement(b, c);
        return RenderDocument(a, page);
    }

    public Failure2 CreateElement(SvgDocument a, Codec b, string c)
    {
        return CreateElement(new DocumentHandle(a), b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Codec b, string c)
    {
        return CreateElement(a, b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Codec b, ContentSource2 c)
    {
        using ScopeGuard3 guard = new ScopeGuard3(Permission.ReadWrite);
        using ListSession session = new ListSession(b, c);
        // The guard is created before the session, so it is disposed after the session, because
        // using declarations are disposed in reverse order.
        return RenderDocument(a, session);
    }

    public Failure2 CreateElement(SvgDocument a, Compressor2 b, string c)
    {
        return CreateElement(new DocumentHandle(a), b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Compressor2 b, string c)
    {
        return CreateElement(a, b, new OutputFileFactory(c));
    }

    public Failure2 CreateElement(DocumentHandle a, Compressor2 b, ContentSource2 c)
    {
        using ScopeGuard3 guard = new ScopeGuard3(Permission.Write);
        using SequenceSession session = new SequenceSession(b, c);
        // Same nesting as the Codec path, but the guard grants only write permission.
        return RenderDocument(a, session);
    }

    /// <summary>
    /// Renders the session onto the handle's document, disposes that document only when dwze
    /// returns true, and returns Failure2.Empty on every normal return; exceptions from rendering
    /// propagate instead of being turned into a failure value.
    /// </summary>
    private Failure2 RenderDocument(DocumentHandle a, IPrintSession b)
    {
        using (JobRenderer renderer = new JobRenderer())
            renderer.Render(b, a.dwzc());
        // Runs after the renderer has been disposed, so the document stays open for the whole
        // render.
        if (a.dwze())
            a.dwzc().Dispose();
        return Failure2.Empty;
    }
}
