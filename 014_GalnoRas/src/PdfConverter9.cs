/*
 * Pairs each email type EmailLoader can load with PDF as a target. WritePage always throws
 * NotSupportedException, so email is never written to PDF one page at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class PdfConverter9 : ConverterBase<EmailDocumentLoader, PdfConvertOptions>
{
    public PdfConverter9(ConversionRequest a)
        : base(a)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<EmailDocumentLoader, PdfConvertOptions>.CreateSourceTargetPairs(EmailLoader.CanLoad, new FileType[]
    {
        FileTypes.PdfFileType.Pdf
    });

    protected override void WritePage(EmailDocumentLoader a, Stream b, int c, CancellationToken d = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061102602));
    }
}
