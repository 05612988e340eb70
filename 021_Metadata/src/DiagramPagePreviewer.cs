/*
 * Renders single pages of an Aspose.Diagram document as PNG, BMP or JPEG images for the
 * PagePreviewer base class. The constructor fixes the image format once, and each RenderPage call
 * saves one page into the given stream, resized when the options carry dimensions.
 */
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using GalnoRas.Metadata.Options;

/// <summary>
/// Provides methods for Diagram document preview generation.
/// </summary>
internal sealed class DiagramPagePreviewer : PagePreviewer
{
    private readonly Diagram diagram;
    private readonly SaveFileFormat saveFormat;

    public DiagramPagePreviewer
    (
        PreviewOptions options,
        Diagram diagram
    )
        : base(options)
    {
        this.diagram = diagram;
        // Only PNG and BMP map to their own formats; every other preview format falls back to
        // JPEG.
        switch (options.PreviewFormat)
        {
            case PreviewOptions.PreviewFormats.PNG:
                this.saveFormat = SaveFileFormat.PNG;
                break;
            case PreviewOptions.PreviewFormats.BMP:
                this.saveFormat = SaveFileFormat.BMP;
                break;
            default:
                this.saveFormat = SaveFileFormat.JPEG;
                break;
        }
    }

    /// <summary>
    /// Returns the diagram's page count.
    /// </summary>
    protected override int ExportPages()
    {
        return this.diagram.Pages.Count;
    }

    protected override void RenderPage(int pageNumber, Stream pageStream)
    {
        ImageSaveOptions imageSaveOptions = new ImageSaveOptions(this.saveFormat);
        // Page numbers arrive 1-based while PageIndex is zero-based, so page 1 renders index 0.
        imageSaveOptions.PageIndex = pageNumber - 1;
        // Width and Height are converted with PointUnits.ToScaledPoints at the save options'
        // resolution, then cast to float for PageSize.
        if (this.HasDimensions())
            imageSaveOptions.PageSize = new PageSize((float)PointUnits.ToScaledPoints(this.GetOptions().Width, imageSaveOptions.Resolution), (float)PointUnits.ToScaledPoints(this.GetOptions().Height, imageSaveOptions.Resolution));
        this.diagram.Save(pageStream, imageSaveOptions);
    }
}
