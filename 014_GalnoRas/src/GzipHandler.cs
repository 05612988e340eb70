/*
 * Decompresses the single gzip payload into memory and yields it as one entry named after the
 * archive's Name. The source stream is read to the end in 8192-byte chunks before the entry is
 * yielded.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Gzip;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Gzip contains files archiver
/// </summary>
internal sealed partial class GzipHandler : ArchiveWrapper<GzipArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var memoryStream = new MemoryStream();
        using (var stream = this.Source().Open())
        {
            byte[] array = new byte[8192];
            int num;
            // A return value of 0 from Read marks the end of the decompressed data and ends the
            // copy loop.
            while ((num = stream.Read(array, 0, array.Length)) > 0)
            {
                memoryStream.Write(array, 0, num);
            }
            memoryStream.Seek(0L, SeekOrigin.Begin);
            // Unlike the Bzip2, Lzip, Lzma and Xz handlers, this one yields a real name instead of
            // an empty string.
            yield return new EntryStream(this.Source().Name, memoryStream);
        }
    }
}
