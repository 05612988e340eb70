/*
 * Decompresses the single bzip2 payload into a MemoryStream and yields it as one entry with an
 * empty name. Bzip2 holds no file names, so there is nothing else to report.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Bzip2;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Bzip2 contains files archiver
/// </summary>
internal sealed partial class Bzip2Handler : ArchiveWrapper<Bzip2Archive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var memoryStream = new MemoryStream();
        using (var stream = this.Source().Open())
        {
            // Copies in chunks of 8192 bytes until Read returns 0, which signals the end of the
            // decompressed data.
            byte[] array = new byte[8192];
            int num;
            while ((num = stream.Read(array, 0, array.Length)) > 0)
            {
                memoryStream.Write(array, 0, num);
            }
            memoryStream.Seek(0L, SeekOrigin.Begin);
            // Yielding inside the using keeps the decompression stream open until the consumer
            // advances or disposes the enumerator.
            yield return new EntryStream(string.Empty, memoryStream);
        }
    }
}
