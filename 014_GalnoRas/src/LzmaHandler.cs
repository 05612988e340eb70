/*
 * Extracts the single LZMA payload into a MemoryStream and yields it as one unnamed entry. The
 * extraction runs on the first MoveNext.
 */
using System.Runtime.Versioning;
using Aspose.Zip.LZMA;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Lzma contains files archiver
/// </summary>
internal sealed partial class LzmaHandler : ArchiveWrapper<LzmaArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var memoryStream = new MemoryStream();
        this.Source().Extract(memoryStream);
        // The stream is rewound after extraction; otherwise readers would start at the end and get
        // no bytes.
        memoryStream.Position = 0;
        yield return new EntryStream(string.Empty, memoryStream);
    }
}
