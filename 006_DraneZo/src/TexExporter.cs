/*
 * Converts a document's math content to TeX and writes it to a stream. Export turns the document
 * into sized elements, optionally filters them by math tag index or count, serializes them through
 * TexSerializer and records how many were written. Temporary global state, namely the downscaler
 * GC count, font substitution and the font cache, is restored or cleaned in a finally block
 * whether or not export succeeds.
 */
using DraneZo;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class TexExporter : PdfConversionHelper
{
    internal static void Export(Document document, Stream stream, TeXSaveOptions options)
    {
        ImageDownscaler downscaler = null;
        PageRenderer2 renderer = null;
        int previousGcCount = 0;
        try
        {
            downscaler = ImageDownscaler.FromContext(document.rawDocument.GetOwner().GetContext());
            previousGcCount = downscaler.GcCount;
            // The old value is saved first so the finally block can put it back; it stays at 1
            // only for the duration of the export.
            downscaler.GcCount = 1;
            int index1 = 0;
            // The renderer is passed by reference and may be created here; the finally block uses
            // it for font substitution.
            List<SizedItem> list = PdfConversionHelper.ProcessDocument(document, ref renderer, options, ref index1, PdfConversionHelper.IsDocumentSaveable(document));
            // Filtering runs only when either a tag index or a tag count was given.
            if (options.MathTagIndexToExport != null || options.MathTagCountToExport != null)
                PdfConversionHelper.FilterElements(list, options.MathTagIndexToExport, options.MathTagCountToExport, options.MathJaxCssClass, true, options.MathChunkSpacing, options.ReadTimeout, PdfConversionHelper.CreateDocumentProperties(document), (PageRangeOptions) null);
            List<Node5> exportTo = new List<Node5>(list.Count);
            foreach (SizedItem rawExportElement in list)
                exportTo.Add((Node5) rawExportElement);
            WriteElements(new List<Node5>((IEnumerable<Node5>) exportTo), stream, options);
            // The page count reported back is the number of elements after filtering.
            options.SetPagesCount(list.Count);
        }
        finally
        {
            // Fonts are substituted only when the renderer was created and marked.
            if (renderer != null && renderer.IsMarked())
                renderer.SubstituteFonts();
            FontCacheCleaner.Clean();
            if (downscaler != null)
                downscaler.GcCount = previousGcCount;
        }
    }

    private static void WriteElements(List<Node5> elements, Stream s, TeXSaveOptions options)
    {
        NameList2 conversionContext = CreateOptions(options, s);
        TexSerializer serializer = new TexSerializer();
        byte[] bytes = serializer.Serialize(elements, conversionContext);
        s.Write(bytes, 0, bytes.Length);
        // The stream is flushed but left open for the caller.
        s.Flush();
    }

    private static NameList2 CreateOptions(TeXSaveOptions options, Stream s)
    {
        NameList2 conversionContext = new NameList2();
        // Null options give an empty context with no name and no font encodings.
        if (options == null)
            return conversionContext;
        if (options.GetFontEncs() != null)
            conversionContext.AddUniqueKeys(options.GetFontEncs().Cast<string>().ToArray<string>());
        // Without an output file name, the context name is just the output directory, which may
        // itself be null.
        if (string.IsNullOrEmpty(options.GetOutputFileName()))
        {
            conversionContext.SetName(options.OutDirectoryPath);
            return conversionContext;
        }
        string path = options.OutDirectoryPath;
        if (path == null)
            path = Path.GetDirectoryName(options.GetOutputFileName());
        conversionContext.SetName(path);
        // The flag is set when the output file's directory differs from the chosen path; for
        // "a.tex" with no output directory, path is empty, becomes ".", matches the current
        // directory and the flag stays false.
        conversionContext.SetEnabled(Path.GetDirectoryName(Path.GetFullPath(options.GetOutputFileName())) != Path.GetFullPath(path.Length == 0 ? "." : path));
        return conversionContext;
    }
}
