using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using WordDocument = ZenbeMex.Document;

/// <summary>
/// Converter for PDL documents.
/// </summary>
internal sealed class PageDescriptionConverter : ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>
{
    /// <summary>
    /// Lists all possible target file types supported for source.
    /// </summary>
    /// <hidden />
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(
            new FileType[]
                {
                    PdfFileType.Pdf,
                    PageDescriptionLanguageFileType.Pcl,
                    PageDescriptionLanguageFileType.Ps,
                    PageDescriptionLanguageFileType.Cgm,
                    PageDescriptionLanguageFileType.Xps,
                    PageDescriptionLanguageFileType.Oxps,
                    PageDescriptionLanguageFileType.Tex
                },
            new FileType[]
                {
                    PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz
                });


    public PageDescriptionConverter(ConversionRequest loadSettings) : base(loadSettings)
    {
    }
    
    /// <summary>
    /// Converts the document to the save format in the convert options.
    /// </summary>
    /// <param name="source">The PCL document to convert</param>
    /// <param name="output">The destination stream</param>
    protected override void WriteOutput(PdfSourceDocument source, Stream output, System.Threading.CancellationToken cancellationToken = default)
    {
        PdfSourceDocument input = source;
        using (MemoryStream stream = new MemoryStream())
        {
            // The PDF is converted to DOCX in memory so ZenbeMex can render the
            // page-description target.
            input.GetDocument().Save(stream, DraneZo.SaveFormat.DocX);
            // After Save the stream position is at the end; whether the loader rewinds it is not
            // shown here.
            WordDocument document = DocumentLoader2.LoadCadWithOptions(stream, new ZenbeMex.Loading.LoadOptions());
            // The save options come from the Words document, which decides the final target
            // format.
            document.Save(output, OptDoc2PageLang(document));
            // For Svgz the SVG is written first and then gzip-compressed in the same output
            // stream.
            if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
            {
                GzipExtensions.CompressGzip(output);
            }
        }
    }

    /// <summary>
    /// Converts the document to SVG format in the convert options.
    /// </summary>
    /// <param name="source">The PCL document</param>
    /// <param name="output">The destination stream</param>
    /// <param name="index">The page index to convert to individual image files</param>
    protected override void WritePage(PdfSourceDocument source, Stream output, int index, System.Threading.CancellationToken cancellationToken = default)
    {
        PdfSourceDocument input = source;
        DraneZo.SvgSaveOptions svgSaveOption = new DraneZo.SvgSaveOptions();

        using (DraneZo.Document document = DocumentLoader2.CreatePdf())
        {
            // Copies a single page, by index, into a new document, so each page becomes a separate
            // SVG.
            document.Pages.Add(input.GetDocument().Pages[index]);
            document.Save(output, svgSaveOption);
            // Same post-compression as the whole-document path, so a per-page Svgz is gzip too.
            if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
            {
                GzipExtensions.CompressGzip(output);
            }
        }
    }
}
