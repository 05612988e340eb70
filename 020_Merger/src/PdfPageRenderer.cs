using System.Collections.Generic;
using System.IO;
using DraneZo.Devices;

internal sealed class PdfPageRenderer : NotePageExporterBase
{
    public PdfPageRenderer()
    {
    }

    public List<PageImage2> RenderPages(Stream stream, RenderOptions2 options)
    {
        PdfDocumentLoader loadOptions = new PdfDocumentLoader(options.GetFormat(), options.GetName());
        using (DraneZo.Document document = new PdfMergeSource(stream, loadOptions).document)
        {
            Resolution resolution = new Resolution(options.GetSpacing());
            ImageDevice device = ExportFormatMapper.CreateImageDevice(options.GetStyle(), options.GetLeading(), options.GetTrailing(), resolution);
            List<int> pageNumbers = options.GetPageNumbers(document.Pages.Count);
            List<PageImage2> images = new List<PageImage2>();
            foreach (int pageNumber in pageNumbers)
            {
                Stream imageStream = new MemoryStream();
                device.Process(document.Pages[pageNumber], imageStream);
                PageImage2 image = new PageImage2(pageNumber, imageStream);
                images.Add(image);
            }
            ResultPostProcessor.Complete(images);
            return images;
        }
    }
}
