/*
 * Builds Aspose.Slides PdfOptions for a presentation from the stored load options and the PDF
 * convert options. Hidden slides and the notes and comments layout come from the load options.
 * PDF/UA compliance and full font embedding are switched on by the rules below.
 */
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Convert;
using LoadOptions = GalnoRas.Conversion.Options.Load.LoadOptions;
using PdfOptions = Aspose.Slides.Export.PdfOptions;

internal sealed class PresentationPdfOptionsBuilder : ImageConverterBase<Presentation, PdfOptions>
{
    public PresentationPdfOptionsBuilder(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override PdfOptions __ne7ec30bab4b01bf5f19844b9(Presentation presentation, ConvertOptions convertOptions)
    {
        var pdfOption = new PdfOptions();
        // If the stored options are not PresentationLoadOptions, a default instance is used so the
        // property reads below still work.
        var loadOptions = fyi as PresentationLoadOptions ?? new PresentationLoadOptions();
        var presentationConvertOptions = convertOptions as PdfConvertOptions;

        pdfOption.ShowHiddenSlides = loadOptions.ShowHiddenSlides;
        pdfOption.SlidesLayoutOptions = (ISlidesLayoutOptions)SlideExporter.BuildNotesCommentsOptions(loadOptions);

        // PDF/UA is applied when document structure is preserved, or when the requested format is
        // PdfUA_1.
        if (ShouldApplyValidatePdfOption(loadOptions, presentationConvertOptions))
        {
            pdfOption.Compliance = PdfCompliance.PdfUa;
        }

        // When convertOptions is not a PdfConvertOptions the left side is null, which is not equal
        // to Default, so full fonts are embedded in that case too.
        if (presentationConvertOptions?.PdfOptions.PdfFormat != PdfFormats.Default)
        {
            pdfOption.EmbedFullFonts = true;
        }

        return pdfOption;
    }

    private bool ShouldApplyValidatePdfOption(PresentationLoadOptions loadOptions, PdfConvertOptions presentationConvertOptions)
    {
        // When structure is not preserved, a missing PdfConvertOptions gives null, which does not
        // equal PdfUA_1, so the result is false.
        if (!loadOptions.PreserveDocumentStructure)
        {
            return presentationConvertOptions?.PdfOptions.PdfFormat == PdfFormats.PdfUA_1;
        }
        return true;
    }
}
