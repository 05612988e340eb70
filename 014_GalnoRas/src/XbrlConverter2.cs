/*
 * Saves an inline XBRL or XBRL source to IXbrl or Xbrl targets in a single pass. WriteOutput
 * builds save options from the loaded document and saves that document to the stream, while
 * writing page by page always throws NotSupportedException.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class XbrlConverter2 : ConverterBase<InlineXbrlDocumentLoader, FinanceConvertOptions>
{
    public XbrlConverter2(ConversionRequest request) : base(request) { }
   
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<InlineXbrlDocumentLoader, FinanceConvertOptions>.CreateSourceTargetPairs(
            XbrlLoader.CanLoad,
            new FileType[] { FinanceFileType.IXbrl, FinanceFileType.Xbrl });

    protected override void WriteOutput(InlineXbrlDocumentLoader document, Stream stream, CancellationToken cancellationToken = default)
    {
        var xbrl = document;
        // The save options are derived from the same document that is saved on the next line, so
        // GetSaveOptions sees exactly what will be written.
        Aspose.Finance.Xbrl.SaveOptions saveOptions = GetSaveOptions(xbrl.GetDocument());
        xbrl.GetDocument().Save(stream, saveOptions);
    }

    protected override void WritePage(InlineXbrlDocumentLoader document, Stream stream, int fragmentNumber, CancellationToken cancellationToken = default)
    {
        // Throws on every call, whatever the fragment number or cancellation token.
        throw new NotSupportedException("This method is not supported");
    }
}
