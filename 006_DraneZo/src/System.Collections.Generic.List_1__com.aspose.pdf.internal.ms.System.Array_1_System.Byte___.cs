/*
 * Holds the cross-reference index and trailer dictionary of a PDF document and converts them
 * between bytes and objects. Loading starts at LoadFromStream. It finds an index start and reads
 * either a text table (ReadXrefTable, ReadTrailer) or a binary stream (ParseXrefStream, through
 * LoadObjectStream or LoadUncompressedObjects). Entries the document range already holds are
 * dropped, and the rest are appended to both the range and the shared entries list. Saving goes
 * through GetSignerInfo, which returns FullSaver in stream mode and IncrementalSaver otherwise;
 * both rebuild the index from entries and record the written positions in xrefOffset and
 * writeOffset. The isXrefStream and isHybrid flags steer both directions, and PrepareForSave moves
 * a hybrid store into stream mode, which changes the saver GetSignerInfo returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

internal sealed partial class PdfDocumentStore : NodeBase3, IStreamSurface, IStreamObject, DocumentContext, ISignatureVerifier2
{
    /// <summary>
    /// Reports the trailer kind, the same value GetItemKind returns.
    /// </summary>
    [SpecialName]
    public PdfObjectKind GetTimestampToken() => PdfObjectKind.Trailer;

    /// <summary>
    /// Both Verify overloads test for the same decoded text: this one asks the reader whether it
    /// matches, the other searches the whole byte buffer with PdfUtility.ContainsSequence.
    /// </summary>
    bool ISignatureVerifier2.Verify(IStreamReader2 reader) => reader.MatchesText(StringDecoder2.GetString(1580248340), false);

    bool ISignatureVerifier2.Verify(byte[] data) => PdfUtility.ContainsSequence(data, StringDecoder2.GetString(1580248340));

    /// <summary>
    /// Accepts every writer; nothing about the writer is inspected.
    /// </summary>
    public bool CanWrite(IByteWriter writer)
    {
        return true;
    }

    /// <summary>
    /// Slice and Append read and replace the trailer field directly; Append does not apply the
    /// type-key bookkeeping that SetXrefStream performs on the trailer.
    /// </summary>
    [SpecialName]
    public INamedValueMap Slice() => this.trailer;

    [SpecialName]
    public void Append(INamedValueMap value)
    {
        this.trailer = value;
    }

    /// <summary>
    /// A hybrid store is switched to stream mode, which also stamps the type key on the trailer,
    /// and the hybrid flag is cleared in every case, so GetSignerInfo afterwards returns FullSaver
    /// for it. A store that was not hybrid keeps whatever mode it had.
    /// </summary>
    public void PrepareForSave()
    {
        if (this.IsHybrid())
        {
            this.SetXrefStream(true);
        }
        this.SetHybrid(false);
    }

    /// <summary>
    /// Picks one of two decoded type names according to stream mode (CanSeek), so the result
    /// follows every SetXrefStream call.
    /// </summary>
    [SpecialName]
    public override string GetTypeName()
    {
        if (this.CanSeek())
        {
            return StringDecoder2.GetString(1581150224);
        }
        return StringDecoder2.GetString(1581150210);
    }

    [SpecialName]
    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Trailer;
    }

    /// <summary>
    /// Passes this store as the context argument of the new instance.
    /// </summary>
    protected override IStreamObject CreateEmptyCopy()
    {
        return new PdfDocumentStore((DocumentContext)this);
    }

    /// <summary>
    /// currentStream is the stream-form index object, set by ApplyXrefStream when loading or by a
    /// saver when it builds the stream.
    /// </summary>
    public IChannelState GetCurrentStream()
    {
        return this.currentStream;
    }

    private void SetCurrentStream(IChannelState value)
    {
        this.currentStream = value;
    }

    /// <summary>
    /// Offset is the shift BuildXrefStream adds to entry positions and the savers subtract again
    /// afterwards; LoadFromStream resets it to 0.
    /// </summary>
    [SpecialName]
    public long Offset() => this.offset;

    [SpecialName]
    public void SetOffset(long value)
    {
        this.offset = value;
    }

    /// <summary>
    /// Length starts at -1, meaning no explicit value; while it is negative the savers write
    /// Capacity (the index offset) after the trailer instead.
    /// </summary>
    [SpecialName]
    public long Length() => this.length;

    [SpecialName]
    public void SetLength(long value)
    {
        this.length = value;
    }

    /// <summary>
    /// Capacity returns the recorded start of the cross-reference index and Remaining returns the
    /// write offset; LoadFromStream, the table reader, RecoverXref and the savers keep both up to
    /// date.
    /// </summary>
    [SpecialName]
    public long Capacity() => this.xrefOffset;

    [SpecialName]
    public long Remaining() => this.writeOffset;

    internal void SetWriteOffset(long value)
    {
        this.writeOffset = value;
    }

    internal void SetXrefOffset(long value)
    {
        this.xrefOffset = value;
    }

    /// <summary>
    /// document is the cursor whose object range receives loaded entries; the explicit
    /// DocumentContext.GetDocument returns the construction context's document instead.
    /// </summary>
    [SpecialName]
    public override IDocumentCursor GetDocument() => this.document;

    internal void SetDocument(IDocumentCursor value)
    {
        this.document = value;
    }

    [SpecialName]
    public IStreamReader2 GetStreamInfo() => this.reader;

    /// <summary>
    /// CanSeek simply reports stream mode.
    /// </summary>
    [SpecialName]
    public bool CanSeek() => this.isXrefStream;

    /// <summary>
    /// Keeps the trailer in step with the mode. Entering stream mode adds the key decoded from
    /// 1580725613 with a name value if it is absent; leaving stream mode removes that key. The
    /// trailer must already be assigned when this runs, as every constructor ensures.
    /// </summary>
    private void SetXrefStream(bool value)
    {
        this.isXrefStream = value;
        if (this.isXrefStream)
        {
            if (!this.trailer.ContainsKey(StringDecoder2.GetString(1580725613)))
            {
                this.trailer.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581150574)));
            }
        }
        else if (!this.isXrefStream)
        {
            this.trailer.RemoveChild(StringDecoder2.GetString(1580725613));
        }
    }

    /// <summary>
    /// Builds the handler lazily from the trailer with no password, passing the custom handler and
    /// certificate options stored on this instance; once built, it is reused even if those settings
    /// change later.
    /// </summary>
    [SpecialName]
    public override ISecurityHandler GetInnerValue()
    {
        if (this.securityHandler == null)
        {
            this.securityHandler = PdfObjectFactory.CreateSecurityHandler(this.context, this.GetRegion(), null, this.GetSecurityHandler(), this.GetCertificateOptions());
        }
        return this.securityHandler;
    }

    /// <summary>
    /// Resolves the trailer value under the key decoded from 1581150246 to its owning object via
    /// NodeTraversal2.GetOwnerOrSelf and returns that object's dictionary. The result is null when
    /// the key is absent or the resolution yields null.
    /// </summary>
    [SpecialName]
    public override INamedValueMap GetCatalog()
    {
        INamedValueMap catalog = null;
        if (this.GetRegion().ContainsKey(StringDecoder2.GetString(1581150246)))
        {
            IStreamObject root = NodeTraversal2.GetOwnerOrSelf(this.GetRegion().GetChild(StringDecoder2.GetString(1581150246)));
            if (root != null)
            {
                catalog = root.GetNamedValueMap();
            }
        }
        return catalog;
    }

    /// <summary>
    /// Looks the object up by number and generation in the document cursor.
    /// </summary>
    public IChannelState ReadBlock(int objectNumber, int generation)
    {
        return this.GetDocument().Slice(objectNumber, generation);
    }

    [SpecialName]
    public INamedValueMap GetRegion() => this.trailer;

    /// <summary>
    /// The explicit DocumentContext members forward to this store, except GetDocument and
    /// GetDisplayName, which go to the context passed at construction.
    /// </summary>
    INamedValueMap DocumentContext.GetCatalog()
    {
        return this.GetCatalog();
    }

    IDocumentCursor DocumentContext.GetDocument()
    {
        return this.context.GetDocument();
    }

    /// <summary>
    /// Returning itself makes the store the context for objects created against it, such as the
    /// dictionary LoadFromStream parses into.
    /// </summary>
    DocumentContext DocumentContext.GetContext()
    {
        return this;
    }

    string DocumentContext.GetDisplayName()
    {
        return this.context.GetDisplayName();
    }

    ISecurityHandler DocumentContext.GetInnerValue()
    {
        return this.GetInnerValue();
    }

    /// <summary>
    /// In stream mode FullSaver writes only a stream-form index. Otherwise IncrementalSaver writes
    /// a text table and trailer, preceded by a stream part when the store is hybrid.
    /// </summary>
    public override IAsyncWriter GetSignerInfo()
    {
        if (this.CanSeek())
        {
            return new PdfDocumentStore.FullSaver(PdfObjectSerializer.Instance);
        }
        return new PdfDocumentStore.IncrementalSaver(PdfObjectSerializer.Instance);
    }

    /// <summary>
    /// The handler is rebuilt only when none exists yet, or when a custom handler is supplied and
    /// the current one is not initialized; a password alone never replaces an existing handler.
    /// </summary>
    public ISecurityHandler EnsureSecurityHandler(string password, DraneZo.Security.ICustomSecurityHandler customHandler)
    {
        if (this.securityHandler == null || (customHandler != null && !this.securityHandler.IsInitialized()))
        {
            this.securityHandler = PdfObjectFactory.CreateSecurityHandler(this.context, this.GetRegion(), password, customHandler, null);
        }
        return this.securityHandler;
    }

    /// <summary>
    /// Rebuilt when missing or not yet initialized, using only the certificate options and no
    /// password.
    /// </summary>
    public ISecurityHandler EnsureSecurityHandler(DraneZo.Security.CertificateEncryptionOptions options)
    {
        if (this.securityHandler == null || !this.securityHandler.IsInitialized())
        {
            this.securityHandler = PdfObjectFactory.CreateSecurityHandler(this.context, this.GetRegion(), null, null, options);
        }
        return this.securityHandler;
    }

    /// <summary>
    /// Starts with an empty trailer dictionary and an empty entries list; stream mode and the
    /// hybrid flag stay false.
    /// </summary>
    internal PdfDocumentStore(IDocumentCursor document, DocumentContext context)
        : base(context)
    {
        this.SetDocument(document);
        this.trailer = PdfObjectFactory.CreateStreamDictionary(context, null);
        this.context = context;
        this.entries = new List<RecordHeader6>();
    }

    /// <summary>
    /// Stream mode is inferred from whether the trailer holds the key decoded from 1581150574. The
    /// store is marked hybrid when the host's owner dictionary holds the key decoded from
    /// 1581159715. Trailer and context are assigned before SetXrefStream because that call edits
    /// the trailer.
    /// </summary>
    internal PdfDocumentStore(IEnumerable<RecordHeader6> entries, INamedValueMap trailer, IAnnotationHost host)
        : base((DocumentContext)host)
    {
        this.entries = new List<RecordHeader6>(entries);
        this.trailer = trailer;
        this.context = host;
        this.SetDocument(host.GetDocument());
        this.SetXrefStream(this.IsXrefStreamTrailer(trailer));
        if (((IDataStreamSource)host).GetOwner().ContainsKey(StringDecoder2.GetString(1581159715)))
        {
            this.SetHybrid(true);
        }
    }

    /// <summary>
    /// Same as the previous constructor except that the caller fixes stream mode and the hybrid
    /// flag is left false.
    /// </summary>
    internal PdfDocumentStore(IEnumerable<RecordHeader6> entries, INamedValueMap trailer, IAnnotationHost host, bool isXrefStream)
        : base((DocumentContext)host)
    {
        this.entries = new List<RecordHeader6>(entries);
        this.trailer = trailer;
        this.context = host;
        this.SetDocument(host.GetDocument());
        this.SetXrefStream(isXrefStream);
    }

    /// <summary>
    /// The custom handler and certificate options stored here are consumed by GetInnerValue when it
    /// creates the security handler lazily.
    /// </summary>
    internal DraneZo.Security.ICustomSecurityHandler GetSecurityHandler()
    {
        return this.customSecurityHandler;
    }

    internal void SetSecurityHandler(DraneZo.Security.ICustomSecurityHandler value)
    {
        this.customSecurityHandler = value;
    }

    internal DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions()
    {
        return this.certificateOptions;
    }

    internal void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions value)
    {
        this.certificateOptions = value;
    }

    /// <summary>
    /// A trailer counts as stream-form when it holds the key decoded from 1581150574.
    /// </summary>
    private bool IsXrefStreamTrailer(INamedValueMap map)
    {
        return map.ContainsKey(StringDecoder2.GetString(1581150574));
    }

    private bool IsHybrid()
    {
        return this.isHybrid;
    }

    private void SetHybrid(bool value)
    {
        this.isHybrid = value;
    }

    /// <summary>
    /// Used when the parsed stream is the primary index. The trailer is replaced by the stream's
    /// own dictionary, and if that dictionary lacks the key decoded from 1580231791 while the old
    /// trailer had one, the old value is carried across. The stream is then read fully into memory,
    /// parsed and merged in the same way as in LoadUncompressedObjects.
    /// </summary>
    internal static void LoadObjectStream(PdfDocumentStore store, IStreamObject source)
    {
        PdfStream stream = source.GetAbma();
        if (stream == null)
        {
            return;
        }
        // The session is disposed at the end of the block, so every read of the stream data
        // happens inside it.
        using (stream.GetSession())
        {
            // Captured before the trailer reference is replaced, because afterwards the old
            // trailer is no longer reachable from the store.
            IStreamObject size = store.trailer[StringDecoder2.GetString(1580231791)];
            store.trailer = stream.GetSession().GetIdentity();
            if (!store.trailer.ContainsKey(StringDecoder2.GetString(1580231791)))
            {
                if (size != null)
                {
                    store.trailer.SetChild(StringDecoder2.GetString(1580231791), size);
                }
            }
            // Reads the whole decoded stream, from the start, into a buffer sized to its length.
            byte[] data = new byte[stream.GetSession().GetReadStream().Length];
            stream.GetSession().GetReadStream().Seek(0L, SeekOrigin.Begin);
            stream.GetSession().GetReadStream().Read(data, 0, (int)stream.GetSession().GetReadStream().Length);
            List<RecordHeader6> list = PdfDocumentStore.ParseXrefStream(data, stream.GetSession().GetIdentity());
            // Entries the range already knows are dropped first, so the range only gains new
            // numbers. Object streams referred to by the dropped entries are then registered, and
            // the surviving entries are recorded in the store.
            PdfDocumentStore.RemoveKnownEntries(list, store.GetDocument().GetRange(), out List<int> objectStreams);
            store.GetDocument().GetRange().AddRange(list);
            PdfDocumentStore.RegisterObjectStreams(store, objectStreams);
            store.entries.AddRange(list);
        }
    }

    /// <summary>
    /// Used for the stream part of a hybrid file: entries are merged as in LoadObjectStream, but
    /// the store's trailer is left untouched.
    /// </summary>
    internal static void LoadUncompressedObjects(PdfDocumentStore store, IStreamObject source)
    {
        PdfStream stream = source.GetAbma();
        if (stream == null)
        {
            return;
        }
        using (stream.GetSession())
        {
            byte[] data = new byte[stream.GetSession().GetReadStream().Length];
            stream.GetSession().GetReadStream().Seek(0L, SeekOrigin.Begin);
            stream.GetSession().GetReadStream().Read(data, 0, (int)stream.GetSession().GetReadStream().Length);
            List<RecordHeader6> list = PdfDocumentStore.ParseXrefStream(data, stream.GetSession().GetIdentity());
            List<int> objectStreams;
            PdfDocumentStore.RemoveKnownEntries(list, store.GetDocument().GetRange(), out objectStreams);
            store.GetDocument().GetRange().AddRange(list);
            PdfDocumentStore.RegisterObjectStreams(store, objectStreams);
            store.entries.AddRange(list);
        }
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift indexes still to be visited. Each entry
    /// already in known is removed, and the distinct non-zero GetQuaternary values of removed
    /// entries are collected. For each such number, the remaining entries with that GetQuaternary
    /// are renumbered through SetTertiary from 0 in list order. For example, if stream 7 held A, B
    /// and C and B was removed, A gets 0 and C gets 1.
    /// </summary>
    private static void RemoveKnownEntries(List<RecordHeader6> entries, QirHashSet known, out List<int> objectStreams)
    {
        objectStreams = new List<int>();
        for (int i = entries.Count - 1; i >= 0; i--)
        {
            RecordHeader6 entry = entries[i];
            if (known.Contains(entry))
            {
                int streamNumber = entry.GetQuaternary();
                if (streamNumber != 0)
                {
                    if (!objectStreams.Contains(streamNumber))
                    {
                        objectStreams.Add(streamNumber);
                    }
                }
                entries.RemoveAt(i);
            }
        }
        // Reversing turns the back-to-front collection order into first-seen order.
        objectStreams.Reverse();
        foreach (int streamNumber in objectStreams)
        {
            int index = 0;
            for (int j = 0; j < entries.Count; j++)
            {
                RecordHeader6 entry = entries[j];
                if (entry.GetQuaternary() == streamNumber)
                {
                    entry.SetTertiary(index);
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// For each number that has no item in the document yet, a reference to object (number,
    /// generation 0) is inserted. Any exception from the lookup or the insertion is swallowed, and
    /// the next number is tried.
    /// </summary>
    private static void RegisterObjectStreams(PdfDocumentStore store, List<int> objectNumbers)
    {
        foreach (int objectNumber in objectNumbers)
        {
            if (store.GetDocument().GetItem(objectNumber) != null)
            {
                continue;
            }
            try
            {
                IChannelState reference = store.GetDocument().Slice(objectNumber, 0);
                if (reference != null)
                {
                    IIndexedCollection2 item = PdfObjectFactory.CreateReference(reference);
                    store.GetDocument().Insert(item);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Decodes binary index rows as big-endian fields whose byte widths come from the array under
    /// the key decoded from 1580565906; only the first three fields are kept. Subsection pairs
    /// (first number, count) come from the array under the key decoded from 1581150650, or default
    /// to (0, size), with size taken from the key decoded from 1580722842 and 0 if that key is
    /// absent. Returns an empty list when the widths are missing, any width is negative or all
    /// widths are zero.
    /// </summary>
    internal static List<RecordHeader6> ParseXrefStream(byte[] data, INamedValueMap dictionary)
    {
        List<RecordHeader6> list = new List<RecordHeader6>();
        IMutableNodeList sections;
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581150650)))
        {
            sections = (IMutableNodeList)dictionary.GetChild(StringDecoder2.GetString(1581150650));
        }
        else
        {
            int size = (dictionary.ContainsKey(StringDecoder2.GetString(1580722842)) ? dictionary.GetChild(StringDecoder2.GetString(1580722842)).GetSm().IntValue() : 0);
            sections = PdfObjectFactory.CreateArray((DocumentContext)dictionary);
            sections.Add((IStreamObject)PdfObjectFactory.CreateNumber(0));
            sections.Add((IStreamObject)PdfObjectFactory.CreateNumber(size));
        }
        // Without widths the rows cannot be sized, so nothing is parsed.
        if (!dictionary.ContainsKey(StringDecoder2.GetString(1580565906)))
        {
            return list;
        }
        IMutableNodeList widths = (IMutableNodeList)dictionary.GetChild(StringDecoder2.GetString(1580565906));
        int[] fieldWidths = new int[widths.GetCount()];
        long rowLength = 0;
        for (int i = 0; i < fieldWidths.Length; i++)
        {
            fieldWidths[i] = ((INumericValue)widths[i]).IntValue();
            if (fieldWidths[i] < 0)
            {
                return list;
            }
            rowLength += fieldWidths[i];
        }
        // A zero-width first field carries no type in the data, so every row then defaults to type
        // 1.
        int defaultType = 0;
        if (fieldWidths.Length > 0 && fieldWidths[0] == 0)
        {
            defaultType = 1;
        }
        if (rowLength == 0)
        {
            return list;
        }
        // Rows are counted in whole row lengths, and the loop stops once rows is full, so a
        // trailing partial row is ignored. With widths [1,2,1], rowLength is 4, so 10 bytes yield
        // 2 rows and the last 2 bytes are never read.
        long[][] rows = new long[data.Length / rowLength][];
        long rowCount = 0L;
        int position = 0;
        while (position < data.Length)
        {
            long[] row = new long[3];
            row[0] = defaultType;
            if (rowCount >= rows.Length)
            {
                break;
            }
            // Fields past the third are skipped by advancing position by their width.
            for (int k = 0; k < fieldWidths.Length; k++)
            {
                int width = fieldWidths[k];
                if (k >= row.Length)
                {
                    position += width;
                    continue;
                }
                // Bytes accumulate most significant first: for width 2 and bytes 0x01 0x2C, the
                // field becomes (0x01 << 8) + 0x2C = 300.
                for (int l = 1; l <= width; l++)
                {
                    row[k] += (long)data[position++] << (width - l) * 8;
                }
            }
            rows[rowCount++] = row;
        }
        int start = 0;
        // Rows are consumed in order across the pairs: with [0 3 10 2], rows 0–2 become objects
        // 0–2 and rows 3–4 become objects 10–11. Only complete pairs are used, and a pair stops
        // early once rowCount is reached.
        for (int m = 0; m + 1 < sections.GetCount(); m += 2)
        {
            int objectNumber = ((INumericValue)sections[m]).IntValue();
            int end = ((INumericValue)sections[m + 1]).IntValue() + start;
            for (int n = start; n < end; n++)
            {
                if (n < 0 || n >= rowCount)
                {
                    break;
                }
                RecordHeader6 entry = new RecordHeader6();
                long type = rows[n][0];
                // A type outside 0..2 produces an entry with only its number set.
                if ((ulong)type <= 2UL)
                {
                    switch ((uint)type)
                    {
                        // Type 0 gives a free entry: field 2 goes to SetQuinary and field 3 to
                        // SetSecondary, the slot the builders treat as the generation.
                        case 0U:
                            entry.SetValueKind(CertificateStatus.Free);
                            entry.SetQuinary((int)rows[n][1]);
                            entry.SetSecondary((int)rows[n][2]);
                            break;
                        case 1U:
                            // A type 1 row with offset 0 is treated as free; otherwise the offset
                            // goes to SetTicks and field 3 to SetSecondary.
                            if (rows[n][1] == 0L)
                            {
                                entry.SetValueKind(CertificateStatus.Free);
                            }
                            else
                            {
                                entry.SetValueKind(CertificateStatus.InUse);
                                entry.SetTicks(rows[n][1]);
                                entry.SetSecondary((int)rows[n][2]);
                            }
                            break;
                        case 2U:
                            // Type 2 gives an in-use entry: field 2 goes to SetQuaternary, the
                            // number RemoveKnownEntries groups by, and field 3 to SetTertiary, the
                            // index it renumbers.
                            entry.SetValueKind(CertificateStatus.InUse);
                            entry.SetBigEndian(true);
                            entry.SetQuaternary((int)rows[n][1]);
                            entry.SetTertiary((int)rows[n][2]);
                            break;
                    }
                }
                entry.SetSequenceValue(objectNumber++);
                // Entries numbered 0 are never returned.
                if (entry.GetSequence() != 0)
                {
                    list.Add(entry);
                }
            }
            start = end;
        }
        return list;
    }

    /// <summary>
    /// Advances index past each examined character, including a failing one, so callers rely on the
    /// position only after a true result.
    /// </summary>
    private static bool IsDigits(char[] chars, ref int index, int count)
    {
        for (int i = 0; i < count; i++)
        {
            char current = chars[index++];
            if (current < '0' || current > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Accepts text that begins with 10 digits, a space, 5 digits and a space; "0000000015 00000 n"
    /// passes. The array must hold at least 17 characters.
    /// </summary>
    private static bool IsXrefEntryLine(char[] chars)
    {
        int index = 0;
        if (!PdfDocumentStore.IsDigits(chars, ref index, 10))
        {
            return false;
        }
        if (chars[index++] != ' ')
        {
            return false;
        }
        if (!PdfDocumentStore.IsDigits(chars, ref index, 5))
        {
            return false;
        }
        if (chars[index++] != ' ')
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads a text index. It skips four bytes, then reads subsections until the marker decoded
    /// from 1580248164 or the end of input. Each subsection header gives a first number and a
    /// count, and each entry is a fixed 18-character line parsed by RecordHeader6.Parse. Entries
    /// with non-zero numbers are merged into the document range and the store as in
    /// LoadObjectStream.
    /// </summary>
    internal static void ReadXrefTable(IStreamReader2 reader, PdfDocumentStore store)
    {
        char[] line = new char[18];
        bool stop = false;
        long failedPosition = 0L;
        reader.Reset();
        reader.Seek(4L, SeekOrigin.Current);
        reader.Reset();
        List<RecordHeader6> list = new List<RecordHeader6>();
        while (!stop && !reader.MatchesText(StringDecoder2.GetString(1580248164), false) && reader.Position() != reader.Length())
        {
            long sectionStart = reader.Position();
            // The header's two numbers are read in order, with Reset called after each.
            int firstNumber = (int)PdfObjectSerializer.Instance.ReadNumber(reader).Value;
            reader.Reset();
            int count = (int)PdfObjectSerializer.Instance.ReadNumber(reader).Value;
            reader.Reset();
            // Records where this subsection's entry lines start; after the loop it holds the value
            // for the last subsection read.
            store.SetWriteOffset(reader.Position());
            for (int i = 0; i < count; i++)
            {
                long entryStart = reader.Position();
                reader.ReadChars(line, 0, 18);
                reader.Reset();
                RecordHeader6 entry = new RecordHeader6();
                int lineNumber = firstNumber + i;
                // A line that fails to parse rewinds the reader to its start and ends this
                // subsection. If an earlier failure was already recorded, the whole table stops
                // being read.
                try
                {
                    entry.Parse(line, lineNumber);
                }
                catch (Exception)
                {
                    reader.Seek(entryStart, SeekOrigin.Begin);
                    if (failedPosition != 0)
                    {
                        stop = true;
                    }
                    failedPosition = entryStart;
                    break;
                }
                if (entry.GetSequence() != 0)
                {
                    list.Add(entry);
                }
            }
            reader.Reset();
            // After the declared count, further lines that still look like entries are accepted
            // too, numbered on from firstNumber + count. Header "5 2" followed by three entry
            // lines gives objects 5, 6 and 7.
            char[] nextLine = reader.PeekString(18).ToCharArray();
            if (PdfDocumentStore.IsXrefEntryLine(nextLine))
            {
                int extraNumber = firstNumber + count;
                while (true)
                {
                    long extraStart = reader.Position();
                    reader.Reset();
                    RecordHeader6 extra = new RecordHeader6();
                    try
                    {
                        extra.Parse(nextLine, extraNumber);
                    }
                    catch (Exception)
                    {
                        reader.Seek(extraStart, SeekOrigin.Begin);
                        break;
                    }
                    list.Add(extra);
                    reader.Seek(18L, SeekOrigin.Current);
                    reader.Reset();
                    nextLine = reader.PeekString(18).ToCharArray();
                    if (!PdfDocumentStore.IsXrefEntryLine(nextLine))
                    {
                        break;
                    }
                    // The number advances only after an extra entry with a non-zero number,
                    // although extras are added to the list whatever their number.
                    if (extra.GetSequence() != 0)
                    {
                        extraNumber++;
                    }
                }
            }
            // If nothing was consumed for this subsection, one raw byte is read so that the outer
            // loop always advances.
            if (reader.Position() == sectionStart)
            {
                reader.ReadRawByte();
            }
        }
        PdfDocumentStore.RemoveKnownEntries(list, store.GetDocument().GetRange(), out List<int> objectStreams);
        store.GetDocument().GetRange().AddRange(list);
        PdfDocumentStore.RegisterObjectStreams(store, objectStreams);
        store.entries.AddRange(list);
        // Seven bytes are skipped when input remains; ReadTrailer afterwards scans forward to its
        // own marker.
        if (reader.Position() < reader.Length())
        {
            reader.Seek(7L, SeekOrigin.Current);
        }
    }

    /// <summary>
    /// Produces the text body of a classic index. Entries are deduplicated by number, keeping the
    /// highest generation and, when generations are equal, preferring a non-zero offset. A free
    /// object-0 head with generation MaxGeneration (65535) takes part, so object 0 always appears.
    /// The survivors are sorted, split into runs of consecutive numbers, and each run is written as
    /// a header of first number and count followed by its entries. firstLineLength returns the
    /// length of the first header before its separator, such as 3 for "0 5".
    /// </summary>
    internal static string BuildXrefSection(List<RecordHeader6> entries, long shift, out int firstLineLength)
    {
        StringBuilder stringBuilder = new StringBuilder();
        RecordHeader6 head = new RecordHeader6();
        head.SetValueKind(CertificateStatus.Free);
        head.SetSequenceValue(0);
        head.SetTicks(0L);
        head.SetSecondary(PdfDocumentStore.MaxGeneration);
        // The head joins the caller's list only for the deduplication and is removed again right
        // after it.
        entries.Add(head);
        Dictionary<int, RecordHeader6> latest = new Dictionary<int, RecordHeader6>();
        for (int i = 0; i < entries.Count; i++)
        {
            int objectNumber = entries[i].GetSequence();
            if (latest.ContainsKey(objectNumber))
            {
                if (latest[objectNumber].GetSecondary() < entries[i].GetSecondary())
                {
                    latest[objectNumber] = entries[i];
                }
                else if (latest[objectNumber].GetSecondary() == entries[i].GetSecondary() && latest[objectNumber].GetTicks() == 0L && entries[i].GetTicks() != 0L)
                {
                    latest[objectNumber] = entries[i];
                }
            }
            else
            {
                latest[objectNumber] = entries[i];
            }
        }
        entries.Remove(head);
        // From here on, entries is a new local list, so sorting does not reorder the caller's
        // list; the free-chain offsets below still change the shared RecordHeader6 objects.
        entries = new List<RecordHeader6>();
        foreach (KeyValuePair<int, RecordHeader6> keyValuePair in latest)
        {
            entries.Add(keyValuePair.Value);
        }
        entries.Sort(new RecordHeader6.RecordHeaderComparer());
        List<List<RecordHeader6>> sections = new List<List<RecordHeader6>>();
        int sectionIndex = 0;
        sections.Add(new List<RecordHeader6>());
        int nextFree = 0;
        for (int j = 0; j < entries.Count; j++)
        {
            RecordHeader6 entry = entries[j];
            sections[sectionIndex].Add(entry);
            // Free entries are chained: each one's offset is set to the previous free number in
            // the same run, starting from 0. With free 0, in-use 1, free 2 and free 3 in one run,
            // 0 and 2 link to 0 and 3 links to 2.
            if (entry.GetValueKind() == CertificateStatus.Free)
            {
                entry.SetTicks(nextFree);
                nextFree = entry.GetSequence();
            }
            // A gap in numbering closes the current run and restarts the free chain.
            if (j + 1 < entries.Count && entry.GetSequence() + 1 != entries[j + 1].GetSequence())
            {
                nextFree = 0;
                sectionIndex++;
                sections.Add(new List<RecordHeader6>());
            }
        }
        bool first = true;
        firstLineLength = 0;
        foreach (List<RecordHeader6> section in sections)
        {
            stringBuilder.Append(section[0].GetSequence().ToString());
            stringBuilder.Append(' ');
            stringBuilder.Append(section.Count);
            if (first)
            {
                firstLineLength = stringBuilder.Length;
                first = false;
            }
            stringBuilder.Append(StringDecoder2.GetString(1580694430));
            foreach (RecordHeader6 entry in section)
            {
                // Positive numbers are written with the shift applied through ToTextAt; object 0
                // is written with ToText.
                if (entry.GetSequence() > 0)
                {
                    stringBuilder.Append(entry.ToTextAt(shift));
                }
                else
                {
                    stringBuilder.Append(entry.ToText());
                }
            }
        }
        entries.Remove(head);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds the binary index stream. A free object-0 head with generation 65535 is appended to
    /// the caller's list and stays there. When shift is positive, every positive-numbered entry's
    /// offset is increased in place, so callers subtract it again after writing. Field widths are
    /// the fewest bytes that hold the largest generation and the largest offset, and the type field
    /// is one byte. Trailer keys are copied into the stream dictionary except five, and the rows
    /// are Flate-encoded.
    /// </summary>
    internal static IStreamSession BuildXrefStream(List<RecordHeader6> entries, INamedValueMap trailerMap, long shift)
    {
        long largestOffset = 0L;
        long largestGeneration = 0L;
        RecordHeader6 head = new RecordHeader6();
        head.SetValueKind(CertificateStatus.Free);
        head.SetSequenceValue(0);
        head.SetTicks(0L);
        head.SetSecondary(PdfDocumentStore.MaxGeneration);
        entries.Add(head);
        foreach (RecordHeader6 entry in entries)
        {
            if (entry.GetSecondary() > largestGeneration)
            {
                largestGeneration = entry.GetSecondary();
            }
            if (shift > 0L && entry.GetSequence() > 0)
            {
                entry.SetTicks(entry.GetTicks() + shift);
            }
            if (entry.GetTicks() > largestOffset)
            {
                largestOffset = entry.GetTicks();
            }
        }
        entries.Sort(new RecordHeader6.RecordHeaderComparer());
        // Size is one more than the number of the last entry after sorting.
        int size = entries[entries.Count - 1].GetSequence() + 1;
        DocumentContext documentContext = (DocumentContext)trailerMap;
        IMutableNodeList index = PdfObjectFactory.CreateArray(documentContext);
        IMutableNodeList widths = PdfObjectFactory.CreateArray(documentContext);
        // With the head present the largest generation is at least 65535, so its width is at least
        // 2. An offset of 70000 (0x11170) needs 3 bytes, because 70000 >> 16 is 1 and 70000 >> 24
        // is 0.
        int generationWidth = 1;
        while (largestGeneration >> 8 * generationWidth > 0L)
        {
            generationWidth++;
        }
        int offsetWidth = 1;
        while (largestOffset >> 8 * offsetWidth > 0L)
        {
            offsetWidth++;
        }
        widths.Add((IStreamObject)PdfObjectFactory.CreateNumber(1));
        widths.Add((IStreamObject)PdfObjectFactory.CreateNumber(offsetWidth));
        widths.Add((IStreamObject)PdfObjectFactory.CreateNumber(generationWidth));
        // Builds index pairs from runs of consecutive numbers: 0, 1, 2, 5, 6 give [0 3 5 2]. The
        // final run is flushed after the loop.
        int count = 1;
        int firstNumber = entries[0].GetSequence();
        for (int i = 1; i < entries.Count; i++)
        {
            RecordHeader6 previous = entries[i - 1];
            RecordHeader6 current = entries[i];
            if (previous.GetSequence() != current.GetSequence() - 1)
            {
                index.Add((IStreamObject)PdfObjectFactory.CreateNumber(firstNumber));
                index.Add((IStreamObject)PdfObjectFactory.CreateNumber(count));
                count = 1;
                firstNumber = current.GetSequence();
            }
            else
            {
                count++;
            }
        }
        index.Add((IStreamObject)PdfObjectFactory.CreateNumber(firstNumber));
        index.Add((IStreamObject)PdfObjectFactory.CreateNumber(count));
        // Each row takes one type byte plus the offset and generation widths and is written in
        // sorted order by RecordHeader6.ToBytes.
        byte[] data = new byte[(generationWidth + offsetWidth + 1) * entries.Count];
        int position = 0;
        foreach (RecordHeader6 entry in entries)
        {
            foreach (byte value in entry.ToBytes(generationWidth, offsetWidth))
            {
                data[position++] = value;
            }
        }
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(documentContext, null);
        foreach (string key in trailerMap.Keys())
        {
            // These five keys are not copied; three of them are then set from the freshly computed
            // widths, index pairs and size.
            if (key != StringDecoder2.GetString(1580565906) && key != StringDecoder2.GetString(1581150650) && key != StringDecoder2.GetString(1580722842) && key != StringDecoder2.GetString(1581179903) && key != StringDecoder2.GetString(1580232699))
            {
                dictionary.SetChild(key, trailerMap.GetChild(key));
            }
        }
        dictionary.SetChild(StringDecoder2.GetString(1580565906), (IStreamObject)widths);
        dictionary.SetChild(StringDecoder2.GetString(1581150650), (IStreamObject)index);
        dictionary.SetChild(StringDecoder2.GetString(1580722842), (IStreamObject)PdfObjectFactory.CreateNumber(size));
        // The filter object and the encoded bytes both come from FlateDecode, so the declared
        // filter matches the encoding.
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
        byte[] encoded = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(data, new object[] { dictionary });
        return PdfObjectFactory.CreateStreamContent(filter, dictionary, encoded);
    }

    private static bool ContainsOffset(List<long> offsets, long offset)
    {
        return offsets.Contains(offset);
    }

    /// <summary>
    /// Scans backwards from the end of input for any of three decoded markers, looking for an index
    /// start that is neither in visited nor equal to excludedOffset. At an 's' hit (byte 115), the
    /// number after the marker is read as a target and accepted only if it lies inside the input
    /// and starts with the marker decoded from 1580468544. At an 'x' hit (120), the position is
    /// accepted unless the marker decoded from 1580248098 sits five bytes earlier. A '/' hit (47)
    /// triggers a backwards walk for an object header.
    /// </summary>
    private static bool SearchXref(IStreamReader2 reader, long excludedOffset, long start, long lowerBound, List<long> visited)
    {
        ObjectSerializer2.GetDefaultSerializer();
        long result = reader.Position();
        bool found = false;
        long position = reader.Length();
        while (position > lowerBound)
        {
            position = SearchHelpers.SearchStream(reader, new string[]
            {
                StringDecoder2.GetString(1580718625),
                StringDecoder2.GetString(1580468544),
                StringDecoder2.GetString(1581150286)
            }, position);
            if (position == -1L)
            {
                break;
            }
            reader.Seek(position, SeekOrigin.Begin);
            byte current = reader.PeekByte();
            if (current == 115)
            {
                if (reader.MatchesText(StringDecoder2.GetString(1580248098), false))
                {
                    // Moves nine bytes plus one past the start of the marker, then reads the
                    // number that follows.
                    reader.Seek(reader.Position() + 9L + 1L, SeekOrigin.Begin);
                    long target = (long)PdfObjectSerializer.Instance.ReadNumber(reader).Value;
                    if (target > reader.Length() || target == excludedOffset || PdfDocumentStore.ContainsOffset(visited, target) || target >= reader.Length() || target < 0L)
                    {
                        continue;
                    }
                    reader.Seek(target, SeekOrigin.Begin);
                    if (reader.MatchesText(StringDecoder2.GetString(1580468544), false))
                    {
                        result = target;
                        found = true;
                        break;
                    }
                }
            }
            if (current == 120 && reader.MatchesText(StringDecoder2.GetString(1580468544), false))
            {
                if (PdfDocumentStore.ContainsOffset(visited, reader.Position()))
                {
                    continue;
                }
                reader.Seek(reader.Position() - 5L, SeekOrigin.Begin);
                if (!reader.MatchesText(StringDecoder2.GetString(1580248098), false))
                {
                    result = position;
                    found = true;
                    break;
                }
            }
            if (current == 47 && reader.MatchesText(StringDecoder2.GetString(1581150286), false))
            {
                // Steps back one byte at a time. At each position followed by whitespace it tries
                // to parse an object header, accepting it unless its end position was visited and
                // restoring the position when parsing fails. The outer scan ends after this
                // branch.
                LazyPdfObject lazyObject = new LazyPdfObject();
                bool skip = false;
                while (!(found | skip))
                {
                    reader.Seek(-1L, SeekOrigin.Current);
                    reader.Flush();
                    reader.Skip();
                    if (PdfUtility.IsWhitespace(reader.PeekChar()))
                    {
                        long candidate = reader.Position();
                        reader.Reset();
                        int objectNumber;
                        int generation;
                        if (lazyObject.ParseReferenceHeader(reader, true, out objectNumber, out generation))
                        {
                            if (PdfDocumentStore.ContainsOffset(visited, reader.Position()))
                            {
                                skip = true;
                            }
                            else
                            {
                                result = reader.Position();
                                found = true;
                            }
                        }
                        else
                        {
                            reader.Seek(candidate, SeekOrigin.Begin);
                        }
                    }
                }
                break;
            }
        }
        // On failure the reader returns to where it was on entry.
        reader.Seek(result, SeekOrigin.Begin);
        return found;
    }

    /// <summary>
    /// Reads a text index followed by its trailer dictionary. The value under the key decoded from
    /// 1580231791 is captured from the store's trailer after the table is read. If the parsed
    /// trailer lacks that key, the captured value is set; if the parsed trailer has it but its
    /// first element's text is empty, the captured value is added as well. Leaving stream mode at
    /// the end removes the type key.
    /// </summary>
    private static void ReadTrailer(IStreamReader2 reader, PdfDocumentStore store)
    {
        IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
        PdfDocumentStore.ReadXrefTable(reader, store);
        IStreamObject trailerObject = store.trailer;
        IStreamObject previous = store.trailer[StringDecoder2.GetString(1580231791)];
        if (reader.Position() != reader.Length())
        {
            // Advances byte by byte to the marker decoded from 1580250660 before the serializer
            // parses the dictionary.
            while (reader.Position() < reader.Length() && !reader.MatchesText(StringDecoder2.GetString(1580250660), false))
            {
                reader.Seek(1L, SeekOrigin.Current);
            }
            serializer.Transfer(reader, ref trailerObject);
        }
        INamedValueMap map = trailerObject.GetNamedValueMap();
        if (!map.ContainsKey(StringDecoder2.GetString(1580231791)) && previous != null)
        {
            map.SetChild(StringDecoder2.GetString(1580231791), previous);
        }
        else if (map.ContainsKey(StringDecoder2.GetString(1580231791)) && previous != null)
        {
            IMutableNodeList list = map.GetChild(StringDecoder2.GetString(1580231791)).GetSdl();
            string text = string.Empty;
            // The value is read as an array; with no elements the text stays empty, which counts
            // as the empty case.
            if (list.GetCount() > 0)
            {
                text = list[0].GetEpg().GetText();
            }
            if (PdfUtility.IsEmptyString(text))
            {
                map.AddChild(StringDecoder2.GetString(1580231791), previous);
            }
        }
        store.SetXrefStream(false);
    }

    /// <summary>
    /// Looks for an index start near the current position, from up to 300 bytes before it (not
    /// below 1) to up to 250 bytes after it (not past length − 4). With position 1000 and length
    /// 1100 the window is 700 to 1096. Returns the first 'x' hit not preceded five bytes earlier by
    /// the marker decoded from 1580248098. Meeting that marker at an 's' first ends the scan and
    /// returns fallback, as does finding nothing.
    /// </summary>
    private static long FindNearbyXref(IStreamReader2 reader, long fallback)
    {
        int forward = 250;
        int backward = 300;
        long from = ((reader.Position() - (long)backward > 1L) ? (reader.Position() - (long)backward) : 1L);
        long to = ((reader.Position() + (long)forward > reader.Length() - 4L) ? (reader.Length() - 4L) : (reader.Position() + (long)forward));
        for (long position = from; position < to; position++)
        {
            reader.Seek(position, SeekOrigin.Begin);
            byte current = reader.PeekByte();
            if (Convert.ToByte('s') == current && reader.MatchesText(StringDecoder2.GetString(1580248098), false))
            {
                break;
            }
            if (Convert.ToByte('x') == current && reader.MatchesText(StringDecoder2.GetString(1580468544), false))
            {
                reader.Seek(-5L, SeekOrigin.Current);
                if (!reader.MatchesText(StringDecoder2.GetString(1580248098), false))
                {
                    return position;
                }
            }
        }
        return fallback;
    }

    /// <summary>
    /// Main load routine. It unseals the reader's context, resets the offsets, takes the visited
    /// list, and moves to an index start if the reader is not on one. A text index is read through
    /// ReadTrailer; if that adds entries and no hybrid stream offset exists, loading ends.
    /// Otherwise an object is parsed at the current position, with RecoverXref handling one
    /// specific failure, and ApplyXrefStream merges the result. InvalidCastException becomes
    /// ConversionException2, and InvalidPasswordException ends loading quietly.
    /// </summary>
    internal static void LoadFromStream(IStreamReader2 reader, IStreamObject target)
    {
        try
        {
            long startPosition = reader.Position();
            reader.Context().IsSealed = false;
            reader.Reset();
            PdfDocumentStore store = (PdfDocumentStore)target;
            store.SetOffset(0L);
            store.SetXrefOffset(reader.Position());
            store.SetWriteOffset(reader.Position());
            IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
            long position = reader.Position();
            List<long> visited = PdfDocumentStore.GetVisitedOffsets(reader.Context());
            bool needsObject = true;
            bool hasXrefStream = false;
            long resumePosition = -1L;
            if (!reader.MatchesText(StringDecoder2.GetString(1580468544), false))
            {
                position = PdfDocumentStore.FindNearbyXref(reader, position);
                reader.Seek(position, SeekOrigin.Begin);
            }
            // Skipped when this position is already in the visited list.
            if (reader.MatchesText(StringDecoder2.GetString(1580468544), false) && !visited.Contains(reader.Position()))
            {
                PdfDocumentStore.ReadTrailer(reader, store);
                // A table that added entries to the range means no object needs parsing, unless
                // HandleXrefStreamReference finds a hybrid stream offset and sets needsObject back
                // to true.
                if (store.GetDocument().GetRange().Count > 0)
                {
                    needsObject = false;
                }
                // For a hybrid table the reader is now at the stream part, and resumePosition
                // holds where to return afterwards.
                resumePosition = PdfDocumentStore.HandleXrefStreamReference(reader, store, resumePosition, ref needsObject, ref hasXrefStream);
            }
            if (!needsObject)
            {
                return;
            }
            // If the reader sits on a visited position, a backwards search picks another candidate
            // before parsing.
            if (visited.Contains(reader.Position()))
            {
                PdfDocumentStore.SearchXref(reader, startPosition, reader.Length() - 9L, 1L, visited);
            }
            // The object is created with the store as context and filled by the serializer.
            IStreamObject xrefObject = PdfObjectFactory.CreateDictionary(store);
            bool proceed = true;
            try
            {
                position = reader.Position();
                reader.Flush();
                reader.Skip();
                serializer.Transfer(reader, ref xrefObject);
            }
            catch (Exception ex)
            {
                // Only an exception whose message equals the text decoded from 1581152215 is
                // recoverable, and only when RecoverXref returns true; every other exception
                // propagates.
                if (ex.Message != StringDecoder2.GetString(1581152215) || !PdfDocumentStore.RecoverXref(reader, hasXrefStream, startPosition, visited, store, serializer, ref xrefObject, ref position, ref proceed))
                {
                    throw;
                }
            }
            // RecoverXref clears proceed when it has already read a text index, so there is no
            // stream left to apply.
            if (!proceed)
            {
                return;
            }
            PdfDocumentStore.ApplyXrefStream(reader, hasXrefStream, store, xrefObject, resumePosition);
        }
        catch (InvalidCastException ex2)
        {
            throw new ConversionException2(ex2.Message);
        }
        catch (DraneZo.InvalidPasswordException)
        {
            return;
        }
        finally
        {
            // The reader's context is sealed again on every exit path, including the quiet
            // password return.
            reader.Context().IsSealed = true;
        }
    }

    /// <summary>
    /// Fallback after a failed parse. It rewinds to the failed position and, when not following a
    /// hybrid stream, searches backwards. If the reader is then on the text index marker, the index
    /// is read with ReadTrailer. Otherwise an object header is tried, and if it parses, the object
    /// is read from there. As a last resort the document is normalized and, when its range holds
    /// more than two entries, a trailer is read from four bytes before startPosition. Returns false
    /// only when the normalized range holds two or fewer entries.
    /// </summary>
    private static bool RecoverXref(IStreamReader2 reader, bool hasXrefStream, long startPosition, List<long> visited, PdfDocumentStore store, IAsyncWriter serializer, ref IStreamObject xrefObject, ref long position, ref bool proceed)
    {
        reader.Seek(position, SeekOrigin.Begin);
        if (!hasXrefStream)
        {
            PdfDocumentStore.SearchXref(reader, startPosition, reader.Length() - 9L, 1L, visited);
        }
        if (reader.MatchesText(StringDecoder2.GetString(1580468544), false))
        {
            // xrefOffset records where the recovered index starts.
            store.SetXrefOffset(reader.Position());
            PdfDocumentStore.ReadTrailer(reader, store);
            proceed = false;
        }
        else
        {
            LazyPdfObject lazyObject = new LazyPdfObject();
            if (lazyObject.ParseReferenceHeader(reader, true, out int objectNumber, out int generation))
            {
                store.SetXrefOffset(reader.Position());
                position = reader.Position();
                serializer.Transfer(reader, ref xrefObject);
            }
            else
            {
                try
                {
                    store.GetDocument().Normalize();
                    if (store.GetDocument().GetRange().Count <= 2)
                    {
                        return false;
                    }
                    store.SetXrefOffset(startPosition);
                    // Any error in this last-resort read is reported as
                    // CorruptedDocumentException.
                    reader.Seek(startPosition - 4L, SeekOrigin.Begin);
                    PdfDocumentStore.ReadTrailer(reader, store);
                    proceed = false;
                }
                catch (Exception)
                {
                    throw new CorruptedDocumentException(StringDecoder2.GetString(1581150274));
                }
            }
        }
        return true;
    }

    /// <summary>
    /// For a hybrid stream, its entries are merged, the reader returns to resumePosition when one
    /// was saved, and the store is flagged hybrid. Otherwise the parsed object becomes the current
    /// stream, replaces the trailer through LoadObjectStream and sets stream mode.
    /// </summary>
    private static void ApplyXrefStream(IStreamReader2 reader, bool hasXrefStream, PdfDocumentStore store, IStreamObject xrefObject, long resumePosition)
    {
        if (hasXrefStream)
        {
            PdfDocumentStore.LoadUncompressedObjects(store, xrefObject);
            if (resumePosition != -1)
            {
                reader.Seek(resumePosition, SeekOrigin.Begin);
            }
            store.SetHybrid(true);
            return;
        }
        store.SetCurrentStream((IChannelState)xrefObject);
        PdfDocumentStore.LoadObjectStream(store, xrefObject);
        store.SetXrefStream(true);
        // The object returned by GetWav is inserted only if it belongs to this store's document
        // and the range has no entry, or only a free entry, for it.
        if (xrefObject == null || xrefObject.GetWav() == null || xrefObject.GetWav().GetDocument() != store.GetDocument())
        {
            return;
        }
        RecordHeader6 entry = store.GetDocument().GetNode(xrefObject.GetWav());
        if (entry == null || entry.GetValueKind() == CertificateStatus.Free)
        {
            store.GetDocument().Insert(xrefObject.GetWav());
        }
    }

    /// <summary>
    /// When the trailer holds the key decoded from 1581159715, the current position becomes the
    /// resume point, both flags are set, and the reader jumps to the offset stored under that key,
    /// read as an int. Without the key, resumePosition is returned unchanged and the flags are
    /// untouched.
    /// </summary>
    private static long HandleXrefStreamReference(IStreamReader2 reader, PdfDocumentStore store, long resumePosition, ref bool needsObject, ref bool hasXrefStream)
    {
        if (store.GetRegion()[StringDecoder2.GetString(1581159715)] == null)
        {
            return resumePosition;
        }
        resumePosition = reader.Position();
        long streamOffset = store.GetRegion()[StringDecoder2.GetString(1581159715)].GetSm().IntValue();
        needsObject = true;
        hasXrefStream = true;
        reader.Seek(streamOffset, SeekOrigin.Begin);
        return resumePosition;
    }

    /// <summary>
    /// Takes the offsets of the first option and then calls Pop; with no options, a new empty list
    /// is used.
    /// </summary>
    private static List<long> GetVisitedOffsets(IOptions options)
    {
        if (options.Count <= 0)
        {
            return new List<long>();
        }
        List<long> result = options.GetAt(0).GetOffsets();
        options.Pop();
        return result;
    }

    /// <summary>
    /// nextObjectNumber stays -1 until set; while it is -1, FullSaver numbers its stream object
    /// from the document's start.
    /// </summary>
    internal void SetNextObjectNumber(int value)
    {
        this.nextObjectNumber = value;
    }

    /// <summary>
    /// Generation given to the free object-0 head that both index builders add.
    /// </summary>
    private static readonly int MaxGeneration = 65535;

    /// <summary>
    /// Index entries: loaders append merged entries, and savers add the new stream object's entry
    /// and rebuild the written index from this list.
    /// </summary>
    private readonly List<RecordHeader6> entries;

    private readonly DocumentContext context;

    /// <summary>
    /// Created lazily by GetInnerValue or replaced by the EnsureSecurityHandler overloads.
    /// </summary>
    private ISecurityHandler securityHandler;

    /// <summary>
    /// Stream mode; change it only through SetXrefStream so that the trailer's type key stays
    /// consistent.
    /// </summary>
    private bool isXrefStream;

    /// <summary>
    /// Set when a text index also points to a stream part; IncrementalSaver then writes both forms,
    /// and PrepareForSave converts the store to stream mode.
    /// </summary>
    private bool isHybrid;

    private IChannelState currentStream;

    /// <summary>
    /// Trailer dictionary, replaced wholesale by LoadObjectStream and Append.
    /// </summary>
    private INamedValueMap trailer;

    /// <summary>
    /// Start of the cross-reference index, exposed as Capacity.
    /// </summary>
    private long xrefOffset;

    private IDocumentCursor document;

    private IStreamReader2 reader;

    /// <summary>
    /// Exposed as Remaining; savers set it just past the first subsection header or to the stream's
    /// returned position.
    /// </summary>
    private long writeOffset;

    private long offset;

    /// <summary>
    /// -1 means no explicit value; the savers then write the index offset instead.
    /// </summary>
    private long length = -1L;

    private int nextObjectNumber = -1;

    private DraneZo.Security.ICustomSecurityHandler customSecurityHandler;

    private DraneZo.Security.CertificateEncryptionOptions certificateOptions;

    /// <summary>
    /// Writes the index as a text table plus trailer. For a hybrid store it first writes a
    /// stream-form index, and after the table adds a second, empty table whose trailer points to
    /// both parts. Loading goes through LoadFromStream.
    /// </summary>
    private sealed class IncrementalSaver : IAsyncWriter
    {
        public IncrementalSaver(ConverterBase converter)
        {
            this.converter = converter;
        }

        /// <summary>
        /// Writes the stream part of a hybrid index. A new in-use entry, numbered from the document
        /// start with generation 0, is recorded at the current writer position and added to entries
        /// before BuildXrefStream, so the stream lists itself. After writing, the Offset shift is
        /// removed from the other positive entries and from the new entry. The serializer's
        /// returned position must equal that entry's offset; otherwise InvalidOperationException is
        /// thrown.
        /// </summary>
        private void WriteXrefStreamSection(IByteWriter writer, PdfDocumentStore store, bool isHybrid, ref long streamOffset, out IChannelState streamObject)
        {
            IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
            writer.WriteText(StringDecoder2.GetString(1580694430));
            RecordHeader6 entry = new RecordHeader6();
            entry.SetValueKind(CertificateStatus.InUse);
            entry.SetSequenceValue(store.GetDocument().GetStart());
            entry.SetSecondary(0);
            streamObject = PdfObjectFactory.CreateDictionaryWithSize(store.context, entry.GetSequence(), entry.GetSecondary());
            store.SetCurrentStream(streamObject);
            // The new object is inserted into the context's document so that it is serialized as
            // an object of that document.
            store.context.GetDocument().Insert(streamObject);
            entry.SetTicks(writer.Position());
            store.entries.Add(entry);
            PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)store);
            INamedValueMap trailerMap = store.GetRegion();
            stream.SetContent(PdfDocumentStore.BuildXrefStream(store.entries, trailerMap, store.Offset()));
            streamObject.Value(stream);
            // streamOffset records where the stream object begins; it is later written into the
            // trailer of the trailing empty table.
            streamOffset = writer.Position();
            writer.Context().IsSealed = false;
            ((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1581150574)));
            long xrefPosition = serializer.Write(writer, streamObject);
            // Capacity and Remaining both take the serializer's returned position, which the check
            // below compares with the entry.
            store.SetXrefOffset(xrefPosition);
            store.SetWriteOffset(store.Capacity());
            foreach (RecordHeader6 other in store.entries)
            {
                if (!ReferenceEquals(other, entry) && store.Offset() > 0L && other.GetSequence() > 0)
                {
                    other.SetTicks(other.GetTicks() - store.Offset());
                }
            }
            entry.SetTicks(entry.GetTicks() - store.Offset());
            if (store.Capacity() != entry.GetTicks())
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581150515));
            }
        }

        /// <summary>
        /// Writes, in order: the optional stream part, the table at xrefPosition, and a trailer
        /// with size set to document end + 1. Then comes the index offset, or Length when set. For
        /// a hybrid store, a second table with no entries follows, whose trailer carries keys for
        /// streamOffset and xrefPosition, and then hybridPosition. Returns Capacity, which by then
        /// is the table's start.
        /// </summary>
        public long Write(IByteWriter writer, IStreamObject obj)
        {
            long result;
            try
            {
                writer.Context().IsSealed = false;
                PdfDocumentStore store = (PdfDocumentStore)obj;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                long streamOffset = 0L;
                if (store.IsHybrid())
                {
                    this.WriteXrefStreamSection(writer, store, true, ref streamOffset, out IChannelState streamObject);
                }
                long xrefPosition = writer.Position();
                store.SetXrefOffset(writer.Position());
                writer.WriteText(StringDecoder2.GetString(1581150598));
                string section = PdfDocumentStore.BuildXrefSection(store.entries, store.Offset(), out int firstLineLength);
                // The write offset lands just past the first subsection header: if the position
                // after the leading text is 507 and the header is "0 5", it becomes 510.
                store.SetWriteOffset(writer.Position() + (long)firstLineLength);
                writer.WriteText(section);
                writer.WriteText(StringDecoder2.GetString(1581151669));
                // AddChild writes the size key into the live trailer on every save.
                store.GetRegion().AddChild(StringDecoder2.GetString(1580722842), (IStreamObject)PdfObjectFactory.CreateNumber(store.GetDocument().GetEnd() + 1));
                INamedValueMap trailerMap = store.Slice().GetNamedValueMap();
                // Flags each element of the array under the key decoded from 1580231791 as
                // modified before the trailer is serialized.
                this.MarkEntries(trailerMap);
                serializer.Write(writer, store.Slice());
                writer.WriteText(StringDecoder2.GetString(1581150618));
                // Length is -1 unless set, in which case the table's start is written.
                if (store.Length() < 0L)
                {
                    this.converter.WriteNumber(writer, store.Capacity());
                }
                else
                {
                    this.converter.WriteNumber(writer, store.Length());
                }
                writer.WriteText(StringDecoder2.GetString(1581150628));
                if (store.IsHybrid())
                {
                    long hybridPosition = writer.Position();
                    writer.WriteText(StringDecoder2.GetString(1581150598));
                    long first = 0L;
                    long count = 0L;
                    // The second table's header has a first number of 0 and a count of 0.
                    writer.WriteText(first.ToString() + StringDecoder2.GetString(1580706615) + count.ToString() + StringDecoder2.GetString(1580706464));
                    writer.WriteText(StringDecoder2.GetString(1581151669));
                    store.Slice().GetNamedValueMap().AddChild(StringDecoder2.GetString(1581159715), (IStreamObject)new NumericValue4((double)streamOffset));
                    store.Slice().GetNamedValueMap().AddChild(StringDecoder2.GetString(1580231964), (IStreamObject)new NumericValue4((double)xrefPosition));
                    serializer.Write(writer, store.Slice());
                    writer.WriteText(StringDecoder2.GetString(1581150618));
                    this.converter.WriteNumber(writer, hybridPosition);
                    writer.WriteText(StringDecoder2.GetString(1581150628));
                }
                result = store.Capacity();
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
            finally
            {
                writer.Context().IsSealed = true;
            }
            return result;
        }

        /// <summary>
        /// Does nothing for a null map or a missing key; elements without an Epg are skipped.
        /// </summary>
        private void MarkEntries(INamedValueMap map)
        {
            if (map != null && map.ContainsKey(StringDecoder2.GetString(1580231791)))
            {
                IStreamObject value = map[StringDecoder2.GetString(1580231791)];
                if (value.GetSdl() != null)
                {
                    foreach (IStreamObject item in value.GetSdl())
                    {
                        if (item.GetEpg() != null)
                        {
                            item.GetEpg().SetModified(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LoadFromStream also seals the context in its own finally, so this finally repeats that
        /// step.
        /// </summary>
        public void Transfer(IStreamReader2 reader, ref IStreamObject target)
        {
            try
            {
                reader.Context().IsSealed = false;
                PdfDocumentStore.LoadFromStream(reader, target);
            }
            finally
            {
                reader.Context().IsSealed = true;
            }
        }

        /// <summary>
        /// Async twin of Write with the same order of output; the stream part is still written
        /// synchronously through WriteXrefStreamSection.
        /// </summary>
        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject obj)
        {
            try
            {
                writer.Context().IsSealed = false;
                PdfDocumentStore store = (PdfDocumentStore)obj;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                long streamOffset = 0L;
                if (store.IsHybrid())
                {
                    this.WriteXrefStreamSection(writer, store, true, ref streamOffset, out IChannelState streamObject);
                }
                long xrefPosition = writer.Position();
                store.SetXrefOffset(writer.Position());
                await writer.WriteTextAsync(StringDecoder2.GetString(1581150598)).ConfigureAwait(false);
                string section = PdfDocumentStore.BuildXrefSection(store.entries, store.Offset(), out int firstLineLength);
                store.SetWriteOffset(writer.Position() + (long)firstLineLength);
                await writer.WriteTextAsync(section).ConfigureAwait(false);
                await writer.WriteTextAsync(StringDecoder2.GetString(1581151669)).ConfigureAwait(false);
                store.GetRegion().AddChild(StringDecoder2.GetString(1580722842), (IStreamObject)PdfObjectFactory.CreateNumber(store.GetDocument().GetEnd() + 1));
                INamedValueMap trailerMap = store.Slice().GetNamedValueMap();
                this.MarkEntries(trailerMap);
                await serializer.WriteAsync(writer, store.Slice()).ConfigureAwait(false);
                await writer.WriteTextAsync(StringDecoder2.GetString(1581150618)).ConfigureAwait(false);
                if (store.Length() < 0L)
                {
                    await this.converter.WriteNumberAsync(writer, store.Capacity()).ConfigureAwait(false);
                }
                else
                {
                    await this.converter.WriteNumberAsync(writer, store.Length()).ConfigureAwait(false);
                }
                await writer.WriteTextAsync(StringDecoder2.GetString(1581150628)).ConfigureAwait(false);
                if (store.IsHybrid())
                {
                    long hybridPosition = writer.Position();
                    await writer.WriteTextAsync(StringDecoder2.GetString(1581150598)).ConfigureAwait(false);
                    long first = 0L;
                    long count = 0L;
                    await writer.WriteTextAsync(first.ToString() + StringDecoder2.GetString(1580706615) + count.ToString() + StringDecoder2.GetString(1580706464)).ConfigureAwait(false);
                    await writer.WriteTextAsync(StringDecoder2.GetString(1581151669)).ConfigureAwait(false);
                    store.Slice().GetNamedValueMap().AddChild(StringDecoder2.GetString(1581159715), (IStreamObject)new NumericValue4((double)streamOffset));
                    store.Slice().GetNamedValueMap().AddChild(StringDecoder2.GetString(1580231964), (IStreamObject)new NumericValue4((double)xrefPosition));
                    await serializer.WriteAsync(writer, store.Slice()).ConfigureAwait(false);
                    await writer.WriteTextAsync(StringDecoder2.GetString(1581150618)).ConfigureAwait(false);
                    await this.converter.WriteNumberAsync(writer, hybridPosition).ConfigureAwait(false);
                    await writer.WriteTextAsync(StringDecoder2.GetString(1581150628)).ConfigureAwait(false);
                }
                return store.Capacity();
            }
            catch (InvalidCastException ex)
            {
                throw new ConversionException2(ex.Message);
            }
            finally
            {
                writer.Context().IsSealed = true;
            }
        }

        private readonly ConverterBase converter;
    }

    /// <summary>
    /// Writes only a stream-form index and its trailing offset text. Any failure, including the
    /// position check, is wrapped in ConfigurationException.
    /// </summary>
    private sealed class FullSaver : IAsyncWriter
    {
        public FullSaver(ConverterBase converter)
        {
            this.converter = converter;
        }

        /// <summary>
        /// Writes the leading decoded text, then creates the entry for the new stream object at the
        /// current writer position, with generation 0. The entry takes nextObjectNumber when set,
        /// or the document start otherwise. The entry is added to entries before BuildXrefStream so
        /// the stream indexes itself, the built content is attached to the current stream object,
        /// and the writer's context is left unsealed for the write that follows.
        /// </summary>
        private RecordHeader6 PrepareXrefStream(IByteWriter writer, PdfDocumentStore store)
        {
            writer.WriteText(StringDecoder2.GetString(1580694430));
            RecordHeader6 entry = new RecordHeader6();
            entry.SetValueKind(CertificateStatus.InUse);
            if (store.nextObjectNumber == -1)
            {
                entry.SetSequenceValue(store.GetDocument().GetStart());
            }
            else
            {
                entry.SetSequenceValue(store.nextObjectNumber);
            }
            entry.SetSecondary(0);
            store.SetCurrentStream(PdfObjectFactory.CreateDictionaryWithSize(store.context, entry.GetSequence(), entry.GetSecondary()));
            store.context.GetDocument().Insert(store.GetCurrentStream());
            entry.SetTicks(writer.Position());
            store.entries.Add(entry);
            PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)store);
            INamedValueMap trailerMap = store.GetRegion();
            stream.SetContent(PdfDocumentStore.BuildXrefStream(store.entries, trailerMap, store.Offset()));
            store.GetCurrentStream().Value(stream);
            writer.Context().IsSealed = false;
            return entry;
        }

        public long Write(IByteWriter writer, IStreamObject obj)
        {
            long result;
            try
            {
                PdfDocumentStore store = (PdfDocumentStore)obj;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                RecordHeader6 entry = this.PrepareXrefStream(writer, store);
                // The returned position becomes both the index offset and the write offset.
                long xrefPosition = serializer.Write(writer, store.GetCurrentStream());
                store.SetXrefOffset(xrefPosition);
                store.SetWriteOffset(store.Capacity());
                // BuildXrefStream shifted this entry by Offset, and subtracting it restores the
                // raw position, which must equal the position the serializer reported.
                entry.SetTicks(entry.GetTicks() - store.Offset());
                if (store.Capacity() != entry.GetTicks())
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581150515));
                }
                // After the stream come the decoded text, the index offset (or Length when set)
                // and the closing text.
                writer.WriteText(StringDecoder2.GetString(1581150711));
                if (store.Length() < 0L)
                {
                    this.converter.WriteNumber(writer, store.Capacity());
                }
                else
                {
                    this.converter.WriteNumber(writer, store.Length());
                }
                writer.WriteText(StringDecoder2.GetString(1581151306));
                result = store.Capacity();
            }
            catch (Exception ex)
            {
                throw new ConfigurationException(ex);
            }
            finally
            {
                writer.Context().IsSealed = true;
            }
            return result;
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject target)
        {
            try
            {
                reader.Context().IsSealed = false;
                PdfDocumentStore.LoadFromStream(reader, target);
            }
            finally
            {
                reader.Context().IsSealed = true;
            }
        }

        /// <summary>
        /// Async twin of Write with the same steps; PrepareXrefStream still runs synchronously.
        /// </summary>
        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject obj)
        {
            try
            {
                PdfDocumentStore store = (PdfDocumentStore)obj;
                IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
                RecordHeader6 entry = this.PrepareXrefStream(writer, store);
                long xrefPosition = await serializer.WriteAsync(writer, store.GetCurrentStream()).ConfigureAwait(false);
                store.SetXrefOffset(xrefPosition);
                store.SetWriteOffset(store.Capacity());
                entry.SetTicks(entry.GetTicks() - store.Offset());
                if (store.Capacity() != entry.GetTicks())
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581150515));
                }
                await writer.WriteTextAsync(StringDecoder2.GetString(1581150711)).ConfigureAwait(false);
                if (store.Length() < 0L)
                {
                    await this.converter.WriteNumberAsync(writer, store.Capacity()).ConfigureAwait(false);
                }
                else
                {
                    await this.converter.WriteNumberAsync(writer, store.Length()).ConfigureAwait(false);
                }
                await writer.WriteTextAsync(StringDecoder2.GetString(1581151306)).ConfigureAwait(false);
                return store.Capacity();
            }
            catch (Exception ex)
            {
                throw new ConfigurationException(ex);
            }
            finally
            {
                writer.Context().IsSealed = true;
            }
        }

        private readonly ConverterBase converter;
    }
}
