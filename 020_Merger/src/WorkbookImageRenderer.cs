/*
 * Renders selected worksheets of a workbook to images, one per sheet, and returns them as a list
 * paired with each sheet's 1-based number; the workbook is disposed when done, even on failure.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System.Collections.Generic;
using System.IO;
#pragma warning disable 1591

// Summary:
// Represents Excel document.
internal sealed class WorkbookImageRenderer : NotePageExporterBase
{
    public WorkbookImageRenderer()
    {
    }

    public List<PageImage2> ListPages(Stream stream, RenderOptions2 options)
    {
        ImageOrPrintOptions imageOptions;
        Workbook workbook;

        List<PageImage2> pages;
        Stream imageStream;

        CellsWorkbookLoader loadOptions = new CellsWorkbookLoader(options.GetFormat(), options.GetName());

        imageOptions = new ImageOrPrintOptions();
        imageOptions.HorizontalResolution = options.GetSpacing();
        imageOptions.VerticalResolution = options.GetSpacing();
        imageOptions.ImageType = ExportFormatMapper.GetCellsImageType(options.GetStyle());

        // The desired size is set only when both values are positive; if either is 0, image size
        // is left to the renderer.
        if (options.GetLeading() > 0 && options.GetTrailing() > 0)
        {
            imageOptions.SetDesiredSize(options.GetLeading(), options.GetTrailing());
        }

        workbook = new WorkbookLoader(stream, loadOptions).document;

        try
        {
            // Get filtered by pages list
            List<int> collection = options.GetUpTo(workbook.Worksheets.Count);

            pages = new List<PageImage2>();
            foreach (int index in collection)
            {
                imageStream = new MemoryStream();

                // Only page 0 of each sheet is rendered; GetUpTo gives 1-based sheet numbers, so
                // number 1 maps to Worksheets[0].
                new SheetRender(workbook.Worksheets[index - 1], imageOptions).ToImage(0, imageStream);

                PageImage2 page = new PageImage2(index, imageStream);
                pages.Add(page);
            }

            ResultPostProcessor.Process(pages);
            return pages;
        }
        finally
        {
            workbook?.Dispose();
        }
    }
}
#pragma warning restore 1591
