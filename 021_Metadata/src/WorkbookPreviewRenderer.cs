/*
 * Renders each visible worksheet of a workbook as one preview page image. The constructor sets the
 * image options and collects the visible sheets once, in workbook order, and the page count and
 * page numbering come from that list.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using GalnoRas.Metadata.Options;

internal sealed class WorkbookPreviewRenderer : PagePreviewer
{
    private readonly ImageOrPrintOptions imageOptions;
    private readonly List<Worksheet> visibleSheets = new List<Worksheet>();

    public WorkbookPreviewRenderer(PreviewOptions previewOptions, Workbook workbook)
        : base(previewOptions)
    {
        imageOptions = new ImageOrPrintOptions();
        if (HasDimensions())
        {
            imageOptions.SetDesiredSize(previewOptions.Width, previewOptions.Height);
        }
        imageOptions.ImageType = Aspose.Cells.Drawing.ImageType.Bmp;
        // BMP is the default; PNG maps to PNG, and every other requested format becomes JPEG.
        if (previewOptions.PreviewFormat != PreviewOptions.PreviewFormats.BMP)
        {
            imageOptions.ImageType = previewOptions.PreviewFormat == PreviewOptions.PreviewFormats.PNG
                ? Aspose.Cells.Drawing.ImageType.Png
                : Aspose.Cells.Drawing.ImageType.Jpeg;
        }
        // An empty sheet still produces a blank image instead of nothing.
        imageOptions.OutputBlankPageWhenNothingToPrint = true;
        for (int i = 0; i < workbook.Worksheets.Count; i++)
        {
            if (workbook.Worksheets[i].IsVisible)
            {
                visibleSheets.Add(workbook.Worksheets[i]);
            }
        }
    }

    protected override int ExportPages
    {
        get { return visibleSheets.Count; }
    }

    protected override void RenderPage(int pageNumber, Stream stream)
    {
        // Page numbers are one-based, so page 1 renders visibleSheets[0]. Only the first rendered
        // page of each sheet is written to the stream.
        Worksheet sheet = visibleSheets[pageNumber - 1];
        new SheetRender(sheet, imageOptions).ToImage(0, stream);
    }
}
