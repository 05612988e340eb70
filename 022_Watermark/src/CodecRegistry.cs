/*
 * Keeps a single lookup from each CodecKind to the loader that handles it, filled once in the
 * private constructor. The spreadsheet, word-processing and presentation loaders form a chain,
 * where each wrapper receives the next loader. The same word and presentation instances are
 * registered under their own kinds as well, so those kinds and the chain share objects.
 */
using System.Collections.Generic;
using System.Text;

internal sealed partial class CodecRegistry
{
    private readonly Dictionary<CodecKind, IContentLoader> loaders = new Dictionary<CodecKind, IContentLoader>();

    private static volatile CodecRegistry instance;

    private static readonly object syncRoot = new object();

    private CodecRegistry()
    {
        this.Register(CodecKind.Binary, new BinaryCodec());
        this.Register(CodecKind.Text, new TextCodec());
        this.Register(CodecKind.Image, new ImageCodec());
        // The innermost loader is built first and gets null, because each wrapper below needs its
        // inner loader at construction.
        IContentLoader presentationLoader = new PresentationInfoSearch(null);
        IContentLoader wordLoader = new WordProcessingFormatHolder(presentationLoader);
        IContentLoader spreadsheetLoader = new SpreadsheetFormatHolder(wordLoader);
        this.Register(CodecKind.Spreadsheet, spreadsheetLoader);
        this.Register(CodecKind.WordProcessing, wordLoader);
        this.Register(CodecKind.Presentation, presentationLoader);
        this.Register(CodecKind.Diagram, new DiagramFormatHolder());
        this.Register(CodecKind.Email, new EmailFormatHolder());
        // Makes the legacy code-page encodings available to Encoding.GetEncoding, which on .NET
        // Core only offers a few encodings without this provider.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }
}
