/*
 * Exports a document as XML to a file, a stream or both. Save reloads the font configuration, sets
 * the image downscaler's GcCount to 0, builds and lays out the items, and passes them to
 * XmlDocumentExporter. The finally block restores GcCount and clears the font cache whether or not
 * the export succeeds.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;

internal sealed class MobiXmlWriter : PdfConversionHelper
{
    private static void Save(Document document, string outputFilename, Stream outputStream, MobiXmlSaveOptions options)
    {
        ImageDownscaler downscaler = null;
        PageRenderer2 renderer = null;
        List<SizedItem> items;
        int savedGcCount = 0;

        try
        {
            FontConfiguration.GetInstance().Reload();

            downscaler = ImageDownscaler.FromContext(document.rawDocument.GetEngine().GetContext());
            savedGcCount = downscaler.GcCount;
            downscaler.GcCount = 0;

            XmlDocumentExporter exporter;
            int pageCount = 0;
            // renderer is passed by ref, so the finally block can still substitute fonts if a
            // later step throws.
            items = ProcessDocument(document, ref renderer, options, ref pageCount, false);
            LayoutItems(items, options, false, null);

            exporter = new XmlDocumentExporter();

            if (!string.IsNullOrEmpty(outputFilename))
            {
                // The file name without its directory or extension serves as the document name.
                exporter.SaveDocumentToFile(items, outputFilename, Path.GetFileNameWithoutExtension(outputFilename));
            }

            if (outputStream != null)
            {
                // A null title is written as an empty string.
                exporter.WriteDocumentArchive(items, outputStream, document.Info.Title ?? string.Empty);
            }
        }
        finally
        {
            if (renderer != null && renderer.IsMarked())
            {
                renderer.SubstituteFonts();
            }

            FontCacheCleaner.Clear();

            if (downscaler != null)
            {
                downscaler.GcCount = savedGcCount;
            }
        }
    }

    /// <summary>
    /// Each entry point passes null for the target it does not use, so Save writes to only one of
    /// them.
    /// </summary>
    internal static void SaveToFile(Document document, string outputFilename, MobiXmlSaveOptions options) => Save(document, outputFilename, null, options);

    internal static void SaveToStream(Document document, Stream outputStream, MobiXmlSaveOptions options) => Save(document, null, outputStream, options);
}
