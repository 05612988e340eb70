/*
 * Replaces a stream's contents in place with their gzip-compressed form.
 */
using System.IO;
using Aspose.Zip.Gzip;

internal static class GzipExtensions
{
    public static void CompressGzip(this Stream stream)
    {
        stream.Position = 0L;
        // A full in-memory copy is taken first because the original stream is truncated before the
        // archive writes into it.
        using (var source = new MemoryStream(FileTypeMap.ToByteArray(stream)))
        using (GzipArchive archive = DocumentLoader2.CreateGzipArchive())
        {
            archive.SetSource(source);
            stream.SetLength(0L);
            archive.Save(stream);
            stream.Position = 0L;
        }
    }
}
