using System.IO;

using Aspose.Note.Saving;

#pragma warning disable
internal abstract class DocumentWriter
{
    protected DocumentWriter()
    {
    }

    internal static Stream WriteToStream(Aspose.Note.Document document, FileFormat2 format)
    {
        return WriteToStreamWithOptions(document, format, null);
    }

    internal static Stream WriteToStreamWithOptions(Aspose.Note.Document document, FileFormat2 format, string password)
    {
        var saveOptions = SaveOptionsFactory.Create(format, password);
        var stream = new MemoryStream();
        document.Save(stream, saveOptions);
        stream.Position = 0L;
        return stream;
    }

    internal static void TrimPages(Aspose.Note.Document document)
    {
        var pages = document.GetChildNodes<Aspose.Note.Page>();
        if (!GalnoRas.Merger.License.CheckLicense() && pages.Count > 3)
            for (int index = pages.Count; index > 3; index--)
            {
                var page = pages[index - 1];
                document.RemoveChild(page);
            }
    }
}
