/*
 * Extracts the single XZ payload into a MemoryStream and yields it as one unnamed entry. The
 * extraction runs lazily on the first MoveNext.
 */
using System.Runtime.Versioning;
using System.Collections;
using Aspose.Zip.Xz;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Xz contains files archiver
/// </summary>
internal sealed partial class XzHandler : ArchiveWrapper<XzArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var memoryStream = new MemoryStream();
        this.Source().Extract(memoryStream);
        // The position is reset after Extract so the yielded stream can be read from its
        // beginning.
        memoryStream.Position = 0;
        yield return new EntryStream(string.Empty, memoryStream);
    }
}
