/*
 * Converts a presentation into a word-processing document by drawing each slide as an SVG image on
 * its own page. WriteOutput renders all slides in order and WritePage renders a single slide. Both
 * build the document through CreateBuilder, which makes the page size match the slide size, and
 * both save with the options from GetSaveOptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Slides;
using ZenbeMex;
using ZenbeMex.Drawing;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PresentationToWordConverter(ConversionRequest request) : ConverterBase<ProtectedPresentationLoader, WordProcessingConvertOptions>(request)
{
    /// <summary>
    /// Every source type in PresentationFileSet.CanLoad is paired with each of the eleven
    /// word-processing targets listed here.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ProtectedPresentationLoader, WordProcessingConvertOptions>.CreateSourceTargetPairs(PresentationFileSet.CanLoad, new FileType[] { WordProcessingFileType.Doc, WordProcessingFileType.Docm, WordProcessingFileType.Docx, WordProcessingFileType.Dot, WordProcessingFileType.Dotm, WordProcessingFileType.Dotx, WordProcessingFileType.Rtf, WordProcessingFileType.Odt, WordProcessingFileType.Ott, WordProcessingFileType.Txt, WordProcessingFileType.Md });

    protected override void WriteOutput(ProtectedPresentationLoader source, Stream output, CancellationToken cancellationToken = default)
    {
        var presentation = source;

        var builder = CreateBuilder(presentation);
        // The slide count is read again on each pass, and the page break is added only between
        // slides. Three slides therefore give three pages with two breaks and no blank page at the
        // end.
        for (var i = 0; i < presentation.GetDocument().Slides.Count; i++)
        {
            InsertSlide(builder, presentation.GetDocument().Slides[i]);
            if (i < (presentation.GetDocument().Slides.Count - 1))
            {
                builder.InsertBreak(BreakType.PageBreak);
            }
        }

        builder.Document.Save(output, this.GetSaveOptions(builder.Document));
    }

    protected override void WritePage(ProtectedPresentationLoader source, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        var presentation = source;

        var builder = CreateBuilder(presentation);
        // pageNumber starts at 1, so page 1 maps to slide index 0. A number outside 1 to the slide
        // count fails when the slide list is indexed.
        InsertSlide(builder, presentation.GetDocument().Slides[pageNumber - 1]);
        builder.Document.Save(output, this.GetSaveOptions(builder.Document));
    }

    private static void InsertSlide(DocumentBuilder a, ISlide b)
    {
        // The slide is written to memory as SVG and the stream is rewound, so InsertImage reads it
        // from the start. The stream is disposed when this method returns, after the insert.
        using var memoryStream = new MemoryStream();
        b.WriteAsSvg(memoryStream);
        memoryStream.Position = 0;
        // The image is anchored at the top-left of the margins with no text wrap. Passing -1 for
        // width and height keeps the image at 100% scale.
        a.InsertImage(memoryStream, RelativeHorizontalPosition.Margin, 0d, RelativeVerticalPosition.Margin, 0d, -1d, -1d, WrapType.None);
    }

    private static DocumentBuilder CreateBuilder(ProtectedPresentationLoader a)
    {
        // The page height and width are copied from the slide size, so each slide image fits one
        // page.
        return new DocumentBuilder(DocumentLoader2.CreateWordDocument()) { PageSetup = { PageHeight = a.GetDocument().SlideSize.Size.Height, PageWidth = a.GetDocument().SlideSize.Size.Width } };
    }
}
