using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Renders selected pages of an Aspose.Note document to images, one memory stream per page. A
/// single ImageSaveOptions is reused, with its page index moved for each page. The finished list
/// goes to ResultPostProcessor.ajr before it is returned.
/// </summary>
internal sealed class NotePageImageExporter : NotePageExporterBase {
    public NotePageImageExporter() {
    }

    public List<PageImage2> ExportPagesAsImages(Stream stream, RenderOptions2 options) {
        Aspose.Note.Saving.ImageSaveOptions saveOptions;
        List<PageImage2> images;
        LoadConfig config = new LoadConfig(options.GetFormat(), options.GetName());
        using (OneNoteDocument noteDocument = new OneNoteDocument(stream, config)) {
            Aspose.Note.Document document = noteDocument.document;
            // options.all receives the page count and returns page numbers, which are treated as
            // 1-based by the index subtraction below.
            List<int> pages = options.all(document.GetChildNodes<Aspose.Note.Page>().Count);
            saveOptions = new Aspose.Note.Saving.ImageSaveOptions(ExportFormatMapper.GetNoteSaveFormat(options.GetStyle()));
            saveOptions.Resolution = (float)options.GetSpacing();
            images = new List<PageImage2>();
            foreach (int page in pages) {
                // Each output stream is not disposed here; it stays with its PageImage2 after the
                // document is disposed.
                Stream output = new MemoryStream();
                // PageIndex is zero-based, so page 1 is saved as index 0.
                saveOptions.PageIndex = page - 1;
                document.Save(output, saveOptions);
                PageImage2 image = new PageImage2(page, output);
                images.Add(image);
            }
        }

        ResultPostProcessor.ajr(images);
        return images;
    }
}
