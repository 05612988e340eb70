/*
 * Renders a note document to PNG images, one per page, and passes them to SavePages to produce the
 * spreadsheet formats listed in CanSaveTo. WriteOutput renders every page into its own rewound
 * memory stream, makes a single SavePages call, then disposes the streams. WritePage does the same
 * for one page in a one-item list.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class NoteImageExporter : ConverterBase<NoteDocumentLoader, SpreadsheetConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(OneNoteLoader.CanLoad, new FileType[]
    {
        SpreadsheetFileType.Xls,
        SpreadsheetFileType.Xlsx,
        SpreadsheetFileType.Xlsm,
        SpreadsheetFileType.Xlsb,
        SpreadsheetFileType.Csv,
        SpreadsheetFileType.Ods,
        SpreadsheetFileType.Xltx,
        SpreadsheetFileType.Xltm,
        SpreadsheetFileType.Tsv,
        SpreadsheetFileType.Xlam
    });

    public NoteImageExporter(ConversionRequest request) : base(request)
    {
    }

    protected override void WriteOutput(NoteDocumentLoader document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var d = document;
        var streams = new List<Stream>();

        // Pages are 1-based here and the count is read again on each pass of the loop.
        for (var pageNumber = 1; pageNumber <= d.GetPageCount2(); ++pageNumber)
        {
            var pageStream = new MemoryStream();
            SaveDocumentToPageStream(d, pageNumber, pageStream);
            // Rewound so SavePages reads each image from its first byte.
            pageStream.Position = 0;
            streams.Add(pageStream);
        }

        SavePages(stream, streams);

        DisposePageStreams(streams);
    }

    protected override void WritePage(NoteDocumentLoader document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The using block disposes the single page stream after SavePages returns.
        using (var pageStream = new MemoryStream())
        {
            SaveDocumentToPageStream(document, pageNumber, pageStream);
            var streams = new List<Stream>();
            pageStream.Position = 0;
            streams.Add(pageStream);
            SavePages(stream, streams);
        }
    }

    private static void SaveDocumentToPageStream(NoteDocumentLoader document, int pageNumber, Stream stream)
    {
        Aspose.Note.Saving.ImageSaveOptions saveOptions = new Aspose.Note.Saving.ImageSaveOptions(Aspose.Note.SaveFormat.Png);
        // Converts to the saver's 0-based index, so page 3 becomes index 2.
        saveOptions.PageIndex = pageNumber - 1;

        document.GetDocument().Save(stream, saveOptions);
    }

    private static void DisposePageStreams(IEnumerable<Stream> streams)
    {
        foreach (var stream in streams)
        {
            if (stream == null)
            {
                break;
            }

            stream.Dispose();
        }
    }
}
