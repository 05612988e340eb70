/*
 * Renders each slide of a presentation as a preview image, one page per slide, in the image format
 * chosen from the preview options.
 */
using System.IO;
using GalnoRas.Metadata.Options;
using DrawingImageFormat = System.Drawing.Imaging.ImageFormat;

internal sealed class PresentationPreviewProvider : PagePreviewer
{
    private readonly Aspose.Slides.Presentation _presentation;

    private readonly DrawingImageFormat _imgFormat;

    public PresentationPreviewProvider(PreviewOptions previewOptions, Aspose.Slides.Presentation presentation)
        : base(previewOptions)
    {
        _presentation = presentation;
        _imgFormat = DrawingImageFormat.Bmp;

        // BMP stays Bmp, PNG maps to Png, and every other preview format falls back to Jpeg.
        if (previewOptions.PreviewFormat != PreviewOptions.PreviewFormats.BMP)
            _imgFormat = previewOptions.PreviewFormat != PreviewOptions.PreviewFormats.PNG ? DrawingImageFormat.Jpeg : DrawingImageFormat.Png;
    }

    protected override int ExportPages()
    {
        return _presentation.Slides.Count;
    }

    protected override void RenderPage(int pageNumber, Stream stream)
    {
        System.Drawing.Bitmap thumb;
        // Page numbers start at 1, so page 1 renders Slides[0]. Set dimensions give an explicit
        // size; otherwise a scale of 1 keeps the slide's own size.
        if (HasDimensions())
        {
            thumb = _presentation.Slides[pageNumber - 1].GetThumbnail(new System.Drawing.Size(GetOptions().Width, GetOptions().Height));
        }
        else
        {
            thumb = _presentation.Slides[pageNumber - 1].GetThumbnail(1f, 1f);
        }

        using (thumb)
        {
            thumb.Save(stream, _imgFormat);
        }
    }
}
