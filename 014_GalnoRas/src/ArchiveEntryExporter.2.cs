/*
 * Lazily turns each non-directory entry of the loaded archive into a named in-memory stream
 * rewound to its start. Encrypted entries are refused when the load options carry no password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;

internal sealed class ArchiveEntryExporter : LoadedDocument<Archive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument, IDocumentLoader
{
    public IEnumerable<ArchiveEntry2> GetEntries()
    {
        foreach (var entry in GetDocument().Entries)
        {
            if (entry.IsDirectory)
            {
                continue;
            }

            var stream = new MemoryStream();
            // The password check runs per entry and only for encrypted ones. Entries that come
            // before the first encrypted entry have already been yielded when the exception is
            // thrown.
            if (entry is ArchiveEntryEncrypted && string.IsNullOrEmpty(((CompressionLoadOptions)((LoadedDocument<Archive>)this).GetPageCount2()).Password))
            {
                throw new PasswordRequiredException();
            }

            entry.Extract(stream, null);
            // Rewinds so readers start at the first extracted byte, not wherever extraction left
            // the position.
            stream.Seek(0L, SeekOrigin.Begin);
            yield return new NamedStream2(entry.Name, stream);
        }
    }
}
