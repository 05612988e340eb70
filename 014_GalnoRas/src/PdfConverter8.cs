/*
 * Saves a document loaded from CAD sources to PDF, choosing the save path from the requested PDF
 * format. Only whole-document output is possible, and single-page requests always throw.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class PdfConverter8 : ConverterBase<EldeTixSource, PdfConvertOptions>
{
    public PdfConverter8(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(CadSourceLoader.CanLoad,
        new FileType[] { PdfFileType.Pdf });

    private bool IsPdfUaConversion()
    {
        // True only for PdfUA_1; any other value takes the regular save path.
        return GetConvertOptions().PdfOptions.PdfFormat == PdfFormats.PdfUA_1;
    }

    protected override void WriteOutput(EldeTixSource document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var d = document;

        if (IsPdfUaConversion())
        {
            // The PDF/UA path receives the wrapper itself, while the regular path below receives
            // only the underlying document.
            SaveWithPdfUaLogic(d, stream);
        }
        else
        {
            SaveWithLogic(d.GetDocument(), stream);
        }
    }

    protected override void WritePage(EldeTixSource document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        throw new NotSupportedException("PdfRasterizationOption does not support conversion of a single page of the document." +
                                        " Use pdf to pdf conversion instead.");
    }
}
