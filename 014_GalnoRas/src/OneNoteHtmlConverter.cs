/*
 * Converts OneNote documents to HTML by saving the loaded document with save options built for it;
 * the page variant limits those options to a single page.
 */
using System.Collections.Generic;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class OneNoteHtmlConverter : ConverterBase<NoteDocumentLoader, WebConvertOptions>
{
    public OneNoteHtmlConverter(ConversionRequest converter) : base(converter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<NoteDocumentLoader, WebConvertOptions>.CreateSourceTargetPairs(OneNoteLoader.CanLoad, new FileType[] { WebFileType.Html, WebFileType.Htm });

    protected override void WriteOutput(NoteDocumentLoader value, System.IO.Stream stream, CancellationToken c = default)
    {
        var document = value;
        document.GetDocument().Save(stream, CreateSaveOptions(document.GetDocument()));
    }

    protected override void WritePage(NoteDocumentLoader value, System.IO.Stream stream, int pageNumber, CancellationToken c = default)
    {
        var document = value;
        var saveOptions = CreateSaveOptions(document.GetDocument());
        // The 1-based page number becomes a zero-based index, so page 1 saves index 0, and a count
        // of 1 keeps the output to that page alone.
        saveOptions.PageIndex = pageNumber - 1;
        saveOptions.PageCount = 1;
        document.GetDocument().Save(stream, saveOptions);
    }
}
