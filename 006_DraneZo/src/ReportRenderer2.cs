/// <summary>
/// Renders four kinds of source into a stream handle. Each string overload wraps the text in a
/// StringContentSource and calls the provider overload, which builds the matching context in a
/// using block and hands it to Render.
/// </summary>
internal sealed class ReportRenderer2 : ICellWriter
{
    public RenderOutcome Write(StreamHandle handle, ContentSource source, string text)
    {
        return Write(handle, source, new StringContentSource(text));
    }

    public RenderOutcome Write(StreamHandle handle, ContentSource source, IStreamProvider2 provider)
    {
        RenderOutcome result;
        // The context is disposed as soon as Render returns or throws, so it cannot be used after
        // this call.
        using (PageContext3 context = new PageContext3(source, provider))
        {
            result = Render(handle, context);
        }
        return result;
    }

    public RenderOutcome Write(StreamHandle handle, FontSource4 source, string text)
    {
        return Write(handle, source, new StringContentSource(text));
    }

    public RenderOutcome Write(StreamHandle handle, FontSource4 source, IStreamProvider2 provider)
    {
        RenderOutcome result;
        using (FontContext2 context = new FontContext2(source, provider))
        {
            result = Render(handle, context);
        }
        return result;
    }

    public RenderOutcome Write(StreamHandle handle, ImageContent source, string text)
    {
        return Write(handle, source, new StringContentSource(text));
    }

    public RenderOutcome Write(StreamHandle handle, ImageContent source, IStreamProvider2 provider)
    {
        RenderOutcome result;
        using (ImageContext context = new ImageContext(source, provider))
        {
            result = Render(handle, context);
        }
        return result;
    }

    public RenderOutcome Write(StreamHandle handle, ShapeContent source, string text)
    {
        return Write(handle, source, new StringContentSource(text));
    }

    public RenderOutcome Write(StreamHandle handle, ShapeContent source, IStreamProvider2 provider)
    {
        RenderOutcome result;
        using (ImagingTypes context = new ImagingTypes(source, provider))
        {
            result = Render(handle, context);
        }
        return result;
    }

    /// <summary>
    /// A new StreamRenderer2 is created and disposed on each call and writes into the handle's
    /// content stream with the handle's options. The result is always Completed2; an exception from
    /// rendering propagates instead, after both the renderer and the caller's context are disposed.
    /// </summary>
    private RenderOutcome Render(StreamHandle handle, IRenderContext context)
    {
        using (StreamRenderer2 renderer = new StreamRenderer2())
        {
            renderer.Render(context, handle.GetContentStream(), handle.GetOptions());
        }
        return RenderOutcome.Completed2;
    }
}
