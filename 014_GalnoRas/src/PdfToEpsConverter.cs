/*
 * Converts a document to a single-page EPS by passing it through two libraries. WriteOutput
 * accepts only one-page documents and hands page 1 to WritePage. WritePage copies the requested
 * page into a new DraneZo document and saves it into memory with the options from
 * CreateSaveOptions. ZenbeMex then loads that memory stream and writes the EPS to the caller's
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfToEpsConverter : ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>
{
    public PdfToEpsConverter(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// Pairs each of the seven listed source types with EPS, which is the only target type.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>
        .CreateSourceTargetPairs(new FileType[] { PdfFileType.Pdf, PageDescriptionLanguageFileType.Pcl,
                                        PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Cgm,
                                        PageDescriptionLanguageFileType.Xps, PageDescriptionLanguageFileType.Oxps,
                                        PageDescriptionLanguageFileType.Tex },
            new FileType[] { PageDescriptionLanguageFileType.Eps });

    protected override void WriteOutput(PdfSourceDocument document, Stream stream, CancellationToken cancellationToken = default)
    {
        // Any document with more than one page is rejected here. For example, a 3-page document
        // throws, and the caller must convert one page at a time through WritePage.
        if (document.GetPageCount2() > 1){
            throw new NotSupportedException("A document can only be converted to EPS (Encapsulated PostScript) format if it has only one page. To convert a multi-page document to EPS use the overload that takes the desired page number.");
        }
        // Once the check above passes, page 1 is the document's only page.
        WritePage(document, stream, 1, cancellationToken);
    }
    
    protected override void WritePage(PdfSourceDocument source, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        PdfSourceDocument document = source;
        DraneZo.SaveOptions saveOptions = CreateSaveOptions();
        using (DraneZo.Document singlePageDocument = DocumentLoader2.CreatePdf())
        {
            // DraneZo page collections are 1-based, so pageNumber 1 is the first page. Only
            // this one page is added, so the new document never has more than one page.
            singlePageDocument.Pages.Add(document.GetDocument().Pages[pageNumber]);
            using (var memoryStream = new MemoryStream())
            {
                // The copied page is written to memory as DOCX rather than a temporary file, and
                // the same stream is then read back by ZenbeMex.
                singlePageDocument.Save(memoryStream, saveOptions);
                ZenbeMex.Document wordsDocument = DocumentLoader2.LoadCadWithOptions(memoryStream, new ZenbeMex.Loading.LoadOptions());
                // ZenbeMex renders the loaded document to EPS, which gives one EPS output for
                // the single copied page.
                ZenbeMex.Saving.ImageSaveOptions saveOptions2 = new ZenbeMex.Saving.ImageSaveOptions(ZenbeMex.SaveFormat.Eps);
                wordsDocument.Save(stream, saveOptions2);
            }
        }
    }
    
    /// <summary>
    /// Sets the intermediate format that WritePage passes between the two libraries, so changing
    /// Format changes what LoadCadWithOptions receives.
    /// </summary>
    private static DraneZo.DocSaveOptions CreateSaveOptions()
    {
        return new DraneZo.DocSaveOptions()
        {
            AddReturnToLineEnd = true,
            Format = DraneZo.DocSaveOptions.DocFormat.DocX,
            Mode = DraneZo.DocSaveOptions.RecognitionMode.Textbox
        };
    }
}
