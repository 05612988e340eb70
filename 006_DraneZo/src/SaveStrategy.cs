/*
 * Writes a document's objects to a byte writer in one pass, either synchronously or asynchronously
 * with cancellation checks. Both save methods follow the same order. First, the current stream's
 * table entry is released and the writer is rewound. Next, the value from document.Trailer() is
 * written, and the object table is prepared and preloaded. Each live entry is then written, and
 * the offset the writer returns is stored on that entry. Entries that are skipped as Deleted, and
 * entries that fail to load when the document has XMP metadata, go into a discard list that
 * BuildTrailer uses with the released object number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal sealed class SaveStrategy : EncryptionHandler
{
    /// <summary>
    /// Creates a LazyPdfObject with a fresh ValueProvider2 for each number from 1 to GetEnd()
    /// inclusive that has no entry at secondary 0. For example, with an end of 5 and only 3
    /// missing, only number 3 gets one. The new object is not kept here, and Rebuild runs once
    /// after the loop. Nothing happens on a read-only table.
    /// </summary>
    private void FillMissingObjects(IAnnotationHost document)
    {
        if (!document.Objects().IsReadOnly())
        {
            for (var i = 1; i <= document.Objects().GetEnd(); i++)
            {
                if (document.Objects().GetRange().FindEntry(i, 0) == null)
                {
                    new LazyPdfObject((DocumentContext)document.AcroForm(), i, 0, new ValueProvider2());
                }
            }

            document.Objects().GetRange().Rebuild();
        }
    }

    public override void Save(IByteWriter stream, IAnnotationHost document, SaveOptions options)
    {
        int objectNumber;
        // This must come before any write, because it rewinds the stream to offset 0. objectNumber
        // stays -1 when there is no current stream.
        ReleaseRootStreamEntry(stream, document, out objectNumber);
        IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
        writer.Write(stream, document.Trailer());
        ICollection<RecordHeader6> entries = PrepareEntries(stream, document);
        var discarded = new List<RecordHeader6>();
        // The loop iterates a snapshot of the prepared entries, so the calls made inside it do not
        // enumerate the live collection.
        foreach (var entry in new List<RecordHeader6>(entries))
        {
            // An entry is considered only while the table still resolves its (sequence, secondary)
            // pair.
            if (document.Objects().GetNode(entry.GetSequence(), entry.GetSecondary()) != null)
            {
                if (!IsSkipped(entry, discarded))
                {
                    IChannelState obj = LoadObject(document, entry);
                    if (obj != null)
                    {
                        var offset = writer.Write(stream, obj);
                        // The offset at which the writer placed this object is recorded on the
                        // entry through SetTicks.
                        entry.SetTicks(offset);
                    }
                    else if (document.HasXmpMetadata())
                    {
                        // A failed load is recorded as discarded only when the document has XMP
                        // metadata; otherwise the entry is left untouched.
                        discarded.Add(entry);
                    }
                }
            }
        }

        IStreamSurface trailer = BuildTrailer(document, discarded, objectNumber);
        PdfObjectFactory.CreateDefaultFontSet().Write(stream, trailer);
    }

    public override async Task SaveAsync(IByteWriter stream, IAnnotationHost document, SaveOptions options, CancellationToken cancellationToken)
    {
        // Cancellation is checked before anything runs and again before each entry. A cancel
        // inside the loop leaves the earlier writes already in the stream.
        cancellationToken.ThrowIfCancellationRequested();
        int objectNumber;
        ReleaseRootStreamEntry(stream, document, out objectNumber);
        IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
        await writer.WriteAsync(stream, document.Trailer()).ConfigureAwait(false);
        ICollection<RecordHeader6> entries = PrepareEntries(stream, document);
        var discarded = new List<RecordHeader6>();
        foreach (var entry in new List<RecordHeader6>(entries))
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (document.Objects().GetNode(entry.GetSequence(), entry.GetSecondary()) != null)
            {
                if (!IsSkipped(entry, discarded))
                {
                    IChannelState obj = LoadObject(document, entry);
                    if (obj != null)
                    {
                        var offset = await writer.WriteAsync(stream, obj).ConfigureAwait(false);
                        entry.SetTicks(offset);
                    }
                    else if (document.HasXmpMetadata())
                    {
                        discarded.Add(entry);
                    }
                }
            }
        }

        IStreamSurface trailer = BuildTrailer(document, discarded, objectNumber);
        await PdfObjectFactory.CreateDefaultFontSet().WriteAsync(stream, trailer).ConfigureAwait(false);
    }

    /// <summary>
    /// An entry with secondary 65535, kind Deleted and ticks 0 is first reset to kind None and
    /// secondary 0. For example, (7, 65535, Deleted, 0) becomes (7, 0, None) and can then be
    /// written. (0, 65535, Deleted, 0) also resets, but is still skipped because its sequence is 0.
    /// </summary>
    private bool IsSkipped(RecordHeader6 entry, List<RecordHeader6> discarded)
    {
        if (entry.GetSecondary() == 65535 && entry.GetValueKind() == CertificateStatus.Deleted && entry.GetTicks() == 0L)
        {
            entry.SetValueKind(CertificateStatus.None);
            entry.SetSecondary(0);
        }

        // Entries are skipped when quaternary is nonzero and IsBigEndian holds, when the kind is
        // Deleted, or when the sequence is 0. Only the Deleted case adds to discarded.
        if ((entry.GetQuaternary() != 0 && entry.IsBigEndian()) || (entry.GetValueKind() == CertificateStatus.Deleted || entry.GetSequence() == 0))
        {
            if (entry.GetValueKind() == CertificateStatus.Deleted)
            {
                discarded.Add(entry);
            }

            return true;
        }

        return false;
    }

    private void ReleaseRootStreamEntry(IByteWriter stream, IAnnotationHost document, out int objectNumber)
    {
        objectNumber = -1;
        // These casts throw InvalidCastException unless the document is a PdfDocument2 whose first
        // segment is a PdfDocumentStore.
        var store = (PdfDocumentStore)((PdfDocument2)document).GetSegments()[0];
        if (store != null)
        {
            if (store.GetCurrentStream() != null)
            {
                objectNumber = store.GetCurrentStream().GetWav().GetObjectNumber();
            }
        }

        if (objectNumber != -1)
        {
            RecordHeader6 entry = document.Objects().GetNode(objectNumber, 0);
            if (entry != null)
            {
                // The entry is marked Deleted and taken out of the range, so the main loop never
                // writes it.
                entry.SetValueKind(CertificateStatus.Deleted);
                document.Objects().GetRange().Remove(entry);
            }
        }

        // The stream is rewound whether or not an entry was removed.
        stream.Seek(0L, SeekOrigin.Begin);
    }

    private ICollection<RecordHeader6> PrepareEntries(IByteWriter stream, IAnnotationHost document)
    {
        // A modified document's permissions object is removed from the table before anything else
        // is prepared.
        if (document.IsModified() && (document.Permissions() != null))
        {
            document.Objects().Remove4((IChannelState)document.Permissions());
        }

        EncryptionHandler.ApplyXmpMetadata(document);
        WriteDocument(stream);
        ICollection<RecordHeader6> entries = document.Objects().GetRange();
        // Every entry is preloaded before the parent items are resolved and the gaps are filled.
        PreloadObjects(document, entries);
        foreach (RecordHeader6 parent in document.Objects().GetParentRange())
        {
            // The item for each parent entry's sequence is resolved; null items are passed over.
            IIndexedCollection2 item = document.Objects().GetItem(parent.GetSequence());
            if (item != null)
            {
                item.Resolve();
            }
        }

        FillMissingObjects(document);
        return entries;
    }

    private IChannelState LoadObject(IAnnotationHost document, RecordHeader6 entry)
    {
        IChannelState result = null;
        try
        {
            // If the first lookup throws, the table is reloaded with LoadXref and the lookup is
            // retried once. A second failure makes this return null.
            var obj = document.Objects().Slice(entry.GetSequence(), entry.GetSecondary());
            result = obj;
        }
        catch
        {
            (document.Objects() as XrefTable).LoadXref();
            try
            {
                var obj = document.Objects().Slice(entry.GetSequence(), entry.GetSecondary());
                result = obj;
            }
            catch
            {
            }
        }

        return result;
    }

    private IStreamSurface BuildTrailer(IAnnotationHost document, List<RecordHeader6> discarded, int objectNumber)
    {
        // Discarded entries are removed from the range here only when the table is read-only.
        if (document.Objects().IsReadOnly())
        {
            foreach (RecordHeader6 entry in discarded)
            {
                document.Objects().GetRange().Remove(entry);
            }
        }

        INamedValueMap dictionary = PdfObjectFactory.CreateAnnotationDictionary(document);
        if (document.HasFileStructure())
        {
            // When the document has file structure, a value is added only if that key is not
            // already present.
            if (!dictionary.ContainsKey(StringDecoder2.GetString(1581150574)))
            {
                dictionary.SetChild(StringDecoder2.GetString(1581150574), new EncodedText2((DocumentContext)dictionary, StringDecoder2.GetString(1580706915)));
            }
        }

        // This runs before GetEncryptionKey and GetEncryptionIv are read below.
        DeriveEncryptionKey(document);
        if (dictionary.GetChild(StringDecoder2.GetString(1580231791)) != null)
        {
            // Without document info, an existing entry under this key is dropped and replaced by a
            // two-element array of key and IV. With info present, an existing entry is kept and
            // none is added.
            if (document.DocumentInfo() == null)
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1580231791));
            }
        }

        if (document.DocumentInfo() == null)
        {
            var identifiers = new JsonArrayNode((DocumentContext)document.AcroForm(), new IStreamObject[]
            {
                new EncodedText2((DocumentContext)document.AcroForm(), GetEncryptionKey()),
                new EncodedText2((DocumentContext)document.AcroForm(), GetEncryptionIv())
            });
            dictionary.SetChild(StringDecoder2.GetString(1580231791), identifiers);
        }

        // The trailer's next object number is the released stream's number, or -1 when none was
        // found.
        IStreamSurface trailer = PdfObjectFactory.CreateTrailer(document, dictionary);
        ((PdfDocumentStore)trailer).SetNextObjectNumber(objectNumber);
        return trailer;
    }

    private void PreloadObjects(IAnnotationHost document, ICollection<RecordHeader6> entries)
    {
        var copy = new List<RecordHeader6>();
        copy.AddRange(entries);
        // Each entry is fetched once from a copy, and failures are ignored so that one bad entry
        // does not stop the rest.
        for (var i = 0; i < copy.Count; i++)
        {
            RecordHeader6 entry = copy[i];
            try
            {
                document.Objects().Slice(entry.GetSequence(), entry.GetSecondary());
            }
            catch
            {
            }
        }
    }
}
