/*
 * Appends an incremental update to the end of an existing output and writes each object in the
 * document's object table. Entries for which IsBigEndian is true are packed into one lazily
 * created container object, and the others are written directly unless they already sit in an
 * object stream, with each written offset stored back on its entry. The container is then finished
 * and written, and a cross-reference stream listing every entry is written and put first in the
 * document's segments. Save and SaveAsync follow the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed class SectionWriter2 : EncryptionHandler
{
    /// <summary>
    /// Created on first use by GetObjectStream and kept in this field; while it is null, no
    /// container and no extra xref entry are written.
    /// </summary>
    private IIndexedCollection2 objectStream;

    private IIndexedCollection2 GetObjectStream(IAnnotationHost document)
    {
        if (this.objectStream == null)
        {
            PdfStream content = new LayeredContent((DocumentContext)document);
            IChannelState streamObject = new LazyPdfObject((DocumentContext)document, document.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)content);
            streamObject.GetDictionary().AddChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581158882)));
            streamObject.GetDictionary().AddChild(StringDecoder2.GetString(1580565994), new NumericValue4(0d));
            streamObject.GetDictionary().AddChild(StringDecoder2.GetString(1580231978), new NumericValue4(0d));
            objectStream = new RecordIndex(streamObject);
        }
        return objectStream;
    }

    public override void Save(IByteWriter output, IAnnotationHost document, DraneZo.SaveOptions options)
    {
        // An empty object table ends the save before anything is written, including the leading
        // newline.
        if (document.GetObjectTable().GetEntries().Length == 0)
        {
            return;
        }
        IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
        PrepareForWrite(output, document);
        WriteDocument(output);
        RecordHeader6[] entries = document.GetObjectTable().GetEntries();
        for (int i = 0; i < entries.Length; i++)
        {
            RecordHeader6 entry = entries[i];
            IChannelState obj = document.GetObjectTable().GetObject(entry.GetSequence(), entry.GetSecondary());
            if (obj != null)
            {
                IIndexedCollection2 container = document.GetObjectTable().FindObjectStream(entry.GetSequence());
                if (!entry.IsBigEndian())
                {
                    if (container == null)
                    {
                        // The returned position is stored on the entry so the xref stream can
                        // point at this object.
                        long offset = writer.Write(output, obj);
                        entry.SetTicks(offset);
                    }
                }
                else
                {
                    // Packed objects store the container's object number on their own xref entry
                    // instead of getting an offset.
                    GetObjectStream(document).SetCurrent(obj);
                    obj.GetXrefEntry().SetQuaternary(objectStream.GetCurrent().GetObjectNumber());
                }
            }
        }
        if (objectStream != null)
        {
            // Finish is called only after the loop has added every packed object; the container is
            // then written and its offset stored like any direct object's.
            objectStream.Finish();
            long offset = writer.Write(output, objectStream.GetCurrent());
            objectStream.GetCurrent().GetXrefEntry().SetTicks(offset);
        }
        IStreamSurface xrefStream = CreateXrefStream(document, entries);
        // The new xref stream goes to index 0 of the segments only after CreateXrefStream has read
        // the old index 0 as the previous segment.
        PdfObjectFactory.CreateDefaultFontSet().Write(output, xrefStream);
        ((IDataStreamSource)document).GetSegments().Insert(0, xrefStream);
    }

    public override async Task SaveAsync(IByteWriter output, IAnnotationHost document, DraneZo.SaveOptions options, CancellationToken cancellationToken)
    {
        // Cancellation is checked before starting, at each entry and before the container is
        // written, so a cancelled save can leave a partial update in the output.
        cancellationToken.ThrowIfCancellationRequested();
        if (document.GetObjectTable().GetEntries().Length == 0)
        {
            return;
        }
        IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
        PrepareForWrite(output, document);
        await WriteDocumentAsync(output).ConfigureAwait(false);
        RecordHeader6[] entries = document.GetObjectTable().GetEntries();
        for (int i = 0; i < entries.Length; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            RecordHeader6 entry = entries[i];
            IChannelState obj = document.GetObjectTable().GetObject(entry.GetSequence(), entry.GetSecondary());
            if (obj == null)
            {
                continue;
            }
            IIndexedCollection2 container = document.GetObjectTable().FindObjectStream(entry.GetSequence());
            if (entry.IsBigEndian())
            {
                GetObjectStream(document).SetCurrent(obj);
                obj.GetXrefEntry().SetQuaternary(objectStream.GetCurrent().GetObjectNumber());
            }
            else if (container == null)
            {
                long offset = await writer.WriteAsync(output, obj).ConfigureAwait(false);
                entry.SetTicks(offset);
            }
        }
        cancellationToken.ThrowIfCancellationRequested();
        if (objectStream != null)
        {
            objectStream.Finish();
            long offset = await writer.WriteAsync(output, objectStream.GetCurrent()).ConfigureAwait(false);
            objectStream.GetCurrent().GetXrefEntry().SetTicks(offset);
        }
        IStreamSurface xrefStream = CreateXrefStream(document, entries);
        await PdfObjectFactory.CreateDefaultFontSet().WriteAsync(output, xrefStream).ConfigureAwait(false);
        ((IDataStreamSource)document).GetSegments().Insert(0, xrefStream);
    }

    private void PrepareForWrite(IByteWriter output, IAnnotationHost document)
    {
        // Writing starts at the current end of the output after a newline, so the bytes already
        // there stay untouched.
        output.Seek(0L, SeekOrigin.End);
        output.WriteChar('\n');
        if (document.SecurityKey() != null)
        {
            IMetadata metadata = PdfObjectFactory.CreateFileSpecification(document);
            if (!metadata.IsLocked())
            {
                // The modification time is set only when the metadata is unlocked, XMP metadata
                // exists and the document has no form fields.
                if (document.HasXmpMetadata() && !document.HasFormFields())
                {
                    metadata.SetModifiedOn(DateTime.Now);
                }
            }
            foreach (IStreamObject value in document.SecurityKey().GetDictionary().GetValues())
            {
                // Values for which HasWav is true are skipped; every other value gets the security
                // key through SetStyle.
                if (value.HasWav())
                {
                    continue;
                }
                value.SetStyle(document.SecurityKey());
            }
        }
    }

    private IStreamSurface CreateXrefStream(IAnnotationHost document, RecordHeader6[] entries)
    {
        INamedValueMap trailer = PdfObjectFactory.CreateAnnotationDictionary(document);
        ICollection<RecordHeader6> allEntries = entries;
        if (objectStream != null)
        {
            List<RecordHeader6> list = new List<RecordHeader6>();
            list.AddRange(entries);
            // The container's own entry is added to a copy of the list, so the xref stream lists
            // it while entries stays unchanged.
            list.Add(objectStream.GetCurrent().GetXrefEntry());
            allEntries = list;
        }
        IStreamSurface xrefStream = PdfObjectFactory.CreateTrailer(document, trailer, allEntries);
        IStreamSurface previous = ((IDataStreamSource)document).GetSegments()[0];
        // Links the new xref stream to the current first segment by storing that segment's
        // Capacity value as a long number.
        xrefStream.GetRegion().SetChild(StringDecoder2.GetString(1580231964), PdfObjectFactory.CreateLongNumber(previous.Capacity()));
        return xrefStream;
    }
}
