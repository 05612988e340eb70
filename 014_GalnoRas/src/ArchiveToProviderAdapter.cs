using Aspose.Zip;
using Aspose.Zip.Z;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Adapts a compressed archive so it fits under common loading abstractions.
/// </summary>
internal sealed class ArchiveSource : ArchiveWrapper<ZArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    /// <summary>
    /// Enumerates input objects of the common loading abstraction.
    /// </summary>
    /// <returns>Retuns enumeration of input objects.</returns>
    IEnumerable<ConvertibleEntry> IEntryEnumerable.EnumerateSources()
    {
        MemoryStream archiveStream = new MemoryStream();
        Container.Extract(archiveStream);
        archiveStream.Seek(0, SeekOrigin.Begin);
        yield return new EntryStream(string.Empty, archiveStream);
    }
}

/// <summary>
/// Adapts a compressed archive with entries so it fits under common loading abstractions.
/// </summary>
internal sealed class ArchiveEntrySource : ArchiveWrapper<Archive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    /// <summary>
    /// Enumerates input objects of the common loading abstraction.
    /// </summary>
    /// <returns>Retuns enumeration of input objects.</returns>
    IEnumerable<ConvertibleEntry> IEntryEnumerable.EnumerateSources()
    {
        IEnumerator<ArchiveEntry> entries = Container.Entries.GetEnumerator();
        try
        {
            while (entries.MoveNext())
            {
                ArchiveEntry entry = entries.Current;
                if (entry.IsDirectory)
                    continue;

                MemoryStream archiveEntryStream = new MemoryStream();
                if (entry is ArchiveEntryEncrypted && string.IsNullOrEmpty(((CompressionLoadOptions)(object)LoadOptions).Password))
                    throw new PasswordRequiredException();

                entry.Extract(archiveEntryStream);
                archiveEntryStream.Seek(0, SeekOrigin.Begin);
                yield return new EntryStream(entry.Name, archiveEntryStream);
            }
        }
        finally
        {
            if (entries != null)
                entries.Dispose();
        }
    }
}
