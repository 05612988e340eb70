using System.IO;
using ZenbeMex;
using ZenbeMex.Layout;

#pragma warning disable
internal abstract class DocumentExporter
{
    protected DocumentExporter()
    {
    }

    internal static MemoryStream ExportToStream(FileFormat2 format, Document document)
    {
        var saveFormat = FormatMapper3.ToSaveFormat(format);
        var stream = new MemoryStream();
        document.Save(stream, saveFormat);
        stream.Seek(0L, SeekOrigin.Begin);
        return stream;
    }

    internal static MemoryStream ConvertStream(MemoryStream source, FileFormat2 format, string inputName)
    {
        var loadOptions = new WordsLoadOptions(format, inputName);
        source.Seek(0L, SeekOrigin.Begin);
        if (source.Length >= 0L) source.Position = 0L;
        var document = new WordsDocumentLoader(source, loadOptions).document;
        var result = new MemoryStream();
        if (document != null)
        {
            var saveFormat = FormatMapper3.ToSaveFormat(format);
            document.Save(result, saveFormat);
        }

        return result;
    }

    internal static Document LimitPages(Document document)
    {
        if (!GalnoRas.Merger.License.CheckLicense() && document.PageCount > 3)
        {
            var collector = new LayoutCollector(document);
            document.UpdatePageLayout();
            var extractor = new PageExtractor(collector);
            Document result = null;
            for (var page = 1; page <= 3; page++)
            {
                var pageDocument = extractor.GetPage(page);
                if (result == null)
                    result = pageDocument;
                else
                    result.AppendDocument(pageDocument, ImportFormatMode.UseDestinationStyles);
            }

            return result;
        }

        return document;
    }

    internal static Document AppendDocument(Document target, Document source)
    {
        if (target == null) return source;
        target.AppendDocument(source, ImportFormatMode.UseDestinationStyles);
        return target;
    }
}
