/// <summary>
/// Renders content sources of various kinds into the stream of a
/// <see cref="StreamHandle"/>.
/// </summary>
internal sealed partial class ReportRenderer : IBindingFactory
{
    /// <summary>
    /// Renders a content source using the provided text.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ContentSource source, string text)
    {
        return Render(handle, source, new StringContentSource(text));
    }

    /// <summary>
    /// Renders a content source using the provided stream provider.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ContentSource source, IStreamProvider2 provider)
    {
        using (PageContext3 context = new PageContext3((ContentContext)source, provider))
        {
            return RenderContext(handle, context);
        }
    }

    /// <summary>
    /// Renders a font source using the provided text.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, FontSource4 source, string text)
    {
        return Render(handle, source, new StringContentSource(text));
    }

    /// <summary>
    /// Renders a font source using the provided stream provider.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, FontSource4 source, IStreamProvider2 provider)
    {
        using (FontContext2 context = new FontContext2((FontHost)source, provider))
        {
            return RenderContext(handle, context);
        }
    }

    /// <summary>
    /// Renders an image using the provided text.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ImageContent image, string text)
    {
        return Render(handle, image, new StringContentSource(text));
    }

    /// <summary>
    /// Renders an image using the provided stream provider.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ImageContent image, IStreamProvider2 provider)
    {
        using (ImageContext context = new ImageContext((ImageHandle)image, provider))
        {
            return RenderContext(handle, context);
        }
    }

    /// <summary>
    /// Renders a shape using the provided text.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ShapeContent shape, string text)
    {
        return Render(handle, shape, new StringContentSource(text));
    }

    /// <summary>
    /// Renders a shape using the provided stream provider.
    /// </summary>
    public RenderOutcome Render(StreamHandle handle, ShapeContent shape, IStreamProvider2 provider)
    {
        using (ImagingTypes context = new ImagingTypes((RequestHandler)shape, provider))
        {
            return RenderContext(handle, context);
        }
    }

    /// <summary>
    /// Renders the given context into the content stream of the handle.
    /// </summary>
    private RenderOutcome RenderContext(StreamHandle handle, IRenderContext context)
    {
        using (StreamRenderer renderer = new StreamRenderer())
        {
            renderer.Render(context, handle.GetContentStream(), handle.GetOptions());
        }

        return RenderOutcome.Completed2;
    }
}
