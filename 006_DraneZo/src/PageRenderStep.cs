/// <summary>
/// Renderer task for PDF renderer.
/// </summary>
internal sealed class PageRenderStep : RenderableBase2
{
    private readonly PageRenderer4 pageRenderer;

    private readonly TextLayoutEngine3 device;

    private readonly System.Tuple<LayoutBuilder.LayoutSection, IPageList> reference;

    internal PageRenderStep(System.Tuple<LayoutBuilder.LayoutSection, IPageList> reference, EnumerableSourceBase options, PageRenderer4 page, TextLayoutEngine3 device)
        : base(options)
    {
        this.reference = reference;
        pageRenderer = page;
        this.device = device;
    }

    /// <summary>
    /// Renders one page.
    /// </summary>
    /// <param name="session">Print session that receives the page.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    public override void Render(IPrintSession session, System.Threading.CancellationToken cancellationToken)
    {
        // Cancellation is checked only once, before any drawing, so a page that has started always
        // finishes.
        cancellationToken.ThrowIfCancellationRequested();

        LayoutBuilder.LayoutSection passwords = reference.Item1;
        IPageList lockedPage = reference.Item2;
        // The page size is set from the page's own dimensions before rendering so the session gets
        // the right size.
        session.SetPageSize(new System.Drawing.SizeF((float)lockedPage.Weight(), (float)lockedPage.Velocity2()));

        try
        {
            pageRenderer.RenderPage(lockedPage, passwords, false, device);
            session.Flush();
        }
        finally
        {
            // The page is disposed after the session has been flushed, and also when rendering or
            // flushing throws.
            lockedPage.Dispose();
        }
    }
}
