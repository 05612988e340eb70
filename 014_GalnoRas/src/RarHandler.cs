/*
 * Extracts the file entries of a RAR archive into rewound MemoryStreams and yields each under its
 * entry name, skipping directories. The password from the load options is used for extraction. An
 * encrypted entry with no password raises PasswordRequiredException before anything is written for
 * it.
 */
using System.Runtime.Versioning;
using Aspose.Zip.Rar;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Rar contains files archiver
/// </summary>
internal sealed partial class RarHandler : ArchiveWrapper<RarArchive>, IEntryEnumerable, IArchiveSource, IStreamSource
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().Entries.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                if (entry.IsDirectory)
                {
                    continue;
                }
                var memoryStream = new MemoryStream();
                // The check runs per entry, so entries yielded before the first encrypted one have
                // already reached the consumer when the exception is thrown.
                if (entry is RarArchiveEntryEncrypted && string.IsNullOrEmpty(((CompressionLoadOptions)this.LoadOptions()).Password))
                {
                    throw new PasswordRequiredException();
                }
                // For unencrypted entries the password may be null or empty, which is passed
                // through as it is.
                entry.Extract(memoryStream, (this.LoadOptions() as CompressionLoadOptions)?.Password);
                memoryStream.Seek(0L, SeekOrigin.Begin);
                yield return new EntryStream(entry.Name, memoryStream);
            }
        }
    }
}
