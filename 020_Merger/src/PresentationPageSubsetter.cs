using System.IO;
using Aspose.Slides;

internal sealed class PresentationPageSubsetter : PageExtractorBase
{
    public PresentationPageSubsetter() {
    }

    public Stream ExtractPages(Stream stream, ExtractParameters options) {
        FileFormat2 fileType = options.GetFormat();
        PresentationLoader3 loadOptions;
        if (fileType == FileFormat2.Csv || fileType == FileFormat2.Tsv)
        {
            loadOptions = new PresentationLoader3(options.GetFormat(), null);
        }
        else
        {
            loadOptions = new PresentationLoader3(options.GetFormat(), options.GetName());
        }

        using (Presentation presentation = new PresentationLoader(stream, loadOptions).document) {
            Presentation tgt = new Presentation();
            tgt.Slides.RemoveAt(0);

            // Clone only those slides that are specified by page numbers
            foreach (int pageNumber in options.GetPageNumbers()) {
                // Page numbers are one-based, the slides collection is zero-based
                Aspose.Slides.ISlide slide = presentation.Slides[pageNumber - 1];
                tgt.Slides.AddClone(slide);
            }

            PresentationCleaner.Clean(tgt);
            return this.SaveToStream(tgt, options.GetFormat());
        }
    }

    private Stream SaveToStream(Presentation presentation, FileFormat2 fileType) {
        MemoryStream stream = new MemoryStream();

        //Write presentation using proper save options
        Aspose.Slides.Export.SaveFormat saveFormat = FormatMapper3.GetSaveFormat(fileType);
        presentation.Save(stream, saveFormat);
        stream.Position = 0;
        return stream;
    }
}
