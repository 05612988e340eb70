/*
 * Extracts the single Lzip payload into a MemoryStream and yields it as one unnamed entry. The
 * extraction runs on the first MoveNext.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Lzip;
using System.Collections.Generic;
using System.Collections;
using System.IO;

/// <summary>
/// Lzip contains files archiver
/// </summary>
internal sealed partial class LzipHandler : ArchiveWrapper<LzipArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var memoryStream = new MemoryStream();
        this.Source().Extract(memoryStream);
        // Resetting Position to 0 has the same effect as seeking to the beginning, so the consumer
        // reads from the start.
        memoryStream.Position = 0;
        yield return new EntryStream(string.Empty, memoryStream);
    }
}
