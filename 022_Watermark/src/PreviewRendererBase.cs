/*
 * Base for preview renderers: subclasses report a page count and render a page by index into a
 * stream, using options stored at construction.
 */
using System.IO;
using GalnoRas.Watermark.Options;

internal abstract partial class PreviewRendererBase
{
    protected abstract int GetPageCount();

    protected abstract void RenderPage(int pageIndex, Stream stream);

    private GalnoRas.Watermark.Options.PreviewOptions options;

    protected PreviewRendererBase(GalnoRas.Watermark.Options.PreviewOptions options)
    {
        SetOptions(options);
    }
}
