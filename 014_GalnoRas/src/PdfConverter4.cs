/*
 * Saves presentations of the types in PresentationFileSet.CanLoad as PDF through Aspose.Slides.
 * The whole document is saved with PDF options built from it. A single page goes through
 * SlideExporter.ExportSingleSlide, which receives SavePresentation as its writer, so the same PDF
 * save path applies.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PdfConverter4 : ConverterBase<ProtectedPresentationLoader, PdfConvertOptions>
{
    public PdfConverter4(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        PresentationFileSet.CanLoad, new FileType[] { PdfFileType.Pdf });

    protected override void WriteOutput(ProtectedPresentationLoader source, Stream stream, CancellationToken _ = default)
    {
        ProtectedPresentationLoader itemValue = source;
        itemValue.GetDocument().Save(stream, Aspose.Slides.Export.SaveFormat.Pdf, CreatePdfOptions(itemValue.GetDocument()));
    }

    protected override void WritePage(ProtectedPresentationLoader source, Stream stream, int pageNumber, CancellationToken _ = default)
    {
        // SlideExporter receives the 1-based pageNumber unchanged, along with the callback that
        // performs the actual save.
        SlideExporter.ExportSingleSlide(source, stream, pageNumber, new SlideExporter.PresentationWriter(SavePresentation));
    }

    /// <summary>
    /// The options are built from the presentation passed in, not from the source loader, so they
    /// match the presentation being saved.
    /// </summary>
    private void SavePresentation(Stream stream, Aspose.Slides.Presentation presentation)
    {
        presentation.Save(stream, Aspose.Slides.Export.SaveFormat.Pdf, CreatePdfOptions(presentation));
    }
}
