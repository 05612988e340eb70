/*
 * Converts between PostScript streams and the document model in both directions.
 * ReadPostScriptStream loads PostScript from the caller's stream and re-saves it into a new
 * MemoryStream, with writer options taken from the load options. SavePostScript lays the document
 * out into page items through PdfConversionHelper, then hands them to WritePostScript, which
 * configures an encoder and writes the pages to the caller's stream. Before writing, both paths
 * pass the document label, with one fixed substring replaced by another plus a newline, to
 * TypeScanner.RouteCall together with a flag from a dynamic call on the document.
 */
using System;
using System.IO;

internal sealed class PostScriptConverter : PdfConversionHelper {
    internal static Stream ReadPostScriptStream(DraneZo.Document document, Stream input, DraneZo.PsLoadOptions options) {
        PostScriptDocument postScript = new PostScriptDocument(input);
        MemoryStream output = new MemoryStream();
        PsWriterOptions writerOptions = new PsWriterOptions(true);
        writerOptions.__n042b5e0efd9e9a2955dbd927(false);
        writerOptions.dgnp(options.FontsFolders);
        writerOptions.__n2265ea637d89a72724d927e1(options.ConvertFontsToTTF);
        // The label edit expands each match into text ending with Environment.NewLine, so the
        // result depends on the platform's line ending.
        string label = CommonHelpers.GetDocumentLabel(document).Replace(StringDecoder2.GetString(1580694056), string.Concat(StringDecoder2.GetString(1580704052), Environment.NewLine));
        TypeScanner.RouteCall(postScript, (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "?>+(hCi+''", new object[1] { document }), label);
        try {
            postScript.SaveStreamWithSettings(output, writerOptions);
        }
        finally {
            // The input is closed even when saving throws, so the caller cannot reuse it after
            // this call.
            input.Close();
        }
        // The caller owns the returned stream and must dispose it.
        return output;
    }

    internal static void SavePostScript(DraneZo.Document document, Stream output, DraneZo.PsSaveOptions options) {
        int pageCount = 0;
        PageRenderer2 renderer = null;
        try {
            // The renderer and page count come back by ref; the renderer may still be null if
            // layout fails early, which the finally block checks.
            PdfConversionHelper.PageBatch batch = PdfConversionHelper.ProcessDocument(document, ref renderer, options, ref pageCount, false);
            PdfConversionHelper.cscp(batch, options, true, document.hflj);
            WritePostScript(document, options, batch, output, PdfConversionHelper.IsDocumentSaveable(document));
        }
        finally {
            // Runs on success and failure alike: marked renderers get font substitution, and the
            // font cache is always cleaned.
            if (renderer != null && renderer.IsMarked()) {
                renderer.SubstituteFonts();
            }
            FontCacheCleaner.gtjn();
        }
    }

    internal static void WritePostScript(DraneZo.Document document, DraneZo.PsSaveOptions options, System.Collections.Generic.List<SizedItem> pages, Stream output, bool postProcess) {
        if (postProcess) {
            // Post-processing changes the page list in place before it is encoded.
            PdfConversionHelper.ApplyPostProcessing(pages);
        }
        IStreamEncoder encoder = new IStreamEncoder();
        // Only the Eps format sets this encoder option; other formats keep the encoder's default.
        if (options.SaveFormat == DraneZo.SaveFormat.Eps) {
            encoder.eatb(DrawQuality.dmnb);
        }
        encoder.eatd(PaperSizes2.GetPaperSize(StringDecoder2.GetString(1580205556), StringDecoder2.GetString(1580205440)));
        encoder.eatf(PaperSizes2.GetMargins(StringDecoder2.GetString(1580205455)));
        encoder.eatl(true);
        encoder.eatn(StringDecoder2.GetString(1580665631));
        ProgressHandler progress = new ProgressHandler();
        progress.dbve(byte.MaxValue);
        // The page total is fixed from pages.Count before any page is added.
        PostScriptDocument postScript = new PostScriptDocument(output, encoder, pages.Count);
        string label = CommonHelpers.GetDocumentLabel(document).Replace(StringDecoder2.GetString(1580694056), string.Concat(StringDecoder2.GetString(1580704052), Environment.NewLine));
        TypeScanner.RouteCall(postScript, (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "?>+(hCi+''", new object[1] { document }), label);
        // The List of SizedItem becomes a Node5 array here, so SizedItem must derive from Node5.
        Node5[] items = pages.ToArray();
        ElementNode6 root = new ElementNode6(items);
        postScript.AddPages(root, progress);
    }
}
