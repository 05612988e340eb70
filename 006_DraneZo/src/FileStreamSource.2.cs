/// <summary>
/// Wraps a raw data stream together with a codec and an entry dictionary, and serves the data raw,
/// decoded through the codec, or encoded through the codec. The decoded and encoded streams are
/// built lazily and cached until Reset replaces the data, and all stream access goes through one
/// lock. Reset also rewrites the length and filter entries in the info and then notifies the
/// handlers added through WriteHeader.
/// </summary>
internal sealed class FileStreamSource : IPackageWriter, System.IDisposable {
    private System.IO.Stream decodedStream;
    private System.IO.Stream encodedStream;
    private ICodec2 codec;
    private System.IO.Stream dataStream;
    private long length;
    private INamedNodeCollection entryInfo;
    private Callback changedHandlers;
    private readonly object syncRoot = new object();
    internal FileStreamSource(ICodec2 streamCodec, INamedNodeCollection info, System.IO.Stream stream) {
        Reset(streamCodec, info, stream);
    }
    public void WriteHeader(Callback handler) {
        Callback current = changedHandlers;
        Callback previous;
        // Lock-free subscribe: combine the handler with the last value seen and retry if another
        // thread changed the field in the meantime, so no concurrent subscription is lost.
        // WriteEntry repeats this pattern to remove a handler.
        do {
            previous = current;
            Callback combined = (Callback)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<Callback>(ref changedHandlers, combined, previous);
        } while ((object)current != (object)previous);
    }
    public void WriteEntry(Callback handler) {
        Callback current = changedHandlers;
        Callback previous;
        do {
            previous = current;
            Callback remaining = (Callback)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<Callback>(ref changedHandlers, remaining, previous);
        } while ((object)current != (object)previous);
    }
    public System.IO.Stream OpenHeaderStream() {
        lock (syncRoot) {
            // When the codec is not supported, the lock is released and the decoded stream is
            // returned instead.
            if (codec.IsSupported()) {
                // A null or closed encoded stream is rebuilt from the rewound raw data. Otherwise
                // the cached stream is rewound and reused.
                if (encodedStream == null || !encodedStream.CanRead) {
                    encodedStream = codec.Encode(OpenDataStream(), 0, new object[]{entryInfo});
                }
                if (encodedStream.CanSeek) {
                    encodedStream.Seek(0L, System.IO.SeekOrigin.Begin);
                }
                return encodedStream;
            }
        }
        return OpenEntryStream();
    }
    public ICodec2 GetContentItem() {
        return codec;
    }
    public System.IO.Stream OpenEntryStream() {
        lock (syncRoot) {
            if (decodedStream == null || !decodedStream.CanRead) {
                // An unreadable data stream is replaced with an empty MemoryStream through Reset,
                // which also clears the caches, rewrites the info and fires the handlers.
                if (!OpenDataStream().CanRead) {
                    Reset(codec, entryInfo, new System.IO.MemoryStream());
                }
                decodedStream = new System.IO.MemoryStream();
                codec.Transcode(OpenDataStream(), decodedStream, 0, new object[]{entryInfo});
            }
            decodedStream.Seek(0L, System.IO.SeekOrigin.Begin);
            return decodedStream;
        }
    }
    public INamedNodeCollection GetEntryInfo() {
        return entryInfo;
    }
    public long GetPosition() {
        return length;
    }
    public System.IO.Stream OpenDataStream() {
        lock (syncRoot) {
            // Every caller gets the same stream object, rewound when it is seekable. A
            // non-seekable stream keeps its current position.
            if (dataStream.CanSeek) {
                dataStream.Seek(0L, System.IO.SeekOrigin.Begin);
            }
            return dataStream;
        }
    }
    public void Reset(ICodec2 streamCodec, INamedNodeCollection info, System.IO.Stream stream) {
        lock (syncRoot) {
            if (streamCodec == null) {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844125219));
            }
            if (stream == null) {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844125214));
            }
            codec = streamCodec;
            dataStream = stream;
            // Both the decoded and the encoded caches are dropped.
            decodedStream = null;
            encodedStream = null;
            info.Remove(StringTable5.Lookup(-844915297));
            info.Remove(StringTable5.Lookup(-845037200));
            if (!info.Contains(StringTable5.Lookup(-845037200)) && streamCodec.Codec() != FilterKind.None) {
                // A composite codec adds one filter name for each inner codec, in order, as a
                // list. A single codec adds one name directly, and FilterKind.None adds nothing.
                if (streamCodec.Codec() == FilterKind.Composite) {
                    ContentGroup group = (ContentGroup)streamCodec;
                    IItemList3 filters = PdfObjectFactory.fpya((INodeContainer)info);
                    foreach (ICodec2 inner in group.aidb()) {
                        filters.Append((PdfObject)PdfObjectFactory.fpxp(EncodingConverter.csgs(inner.Codec())));
                    }
                    info.Add(StringTable5.Lookup(-845037200), (PdfObject)filters);
                } else {
                    info.Add(StringTable5.Lookup(-845037200), (PdfObject)PdfObjectFactory.fpxp(EncodingConverter.csgs(streamCodec.Codec())));
                }
            }
            // The length is captured from the stream when Reset runs, and it is the value
            // GetPosition returns.
            length = stream.Length;
            info.Add(StringTable5.Lookup(-844915297), (PdfObject)PdfObjectFactory.fpxx(length));
            // The info is kept as it is, or replaced by an object reached through it, depending on
            // two checks. If neither check holds, Reset throws after it has already replaced the
            // codec and stream.
            if (info.__nc2b89bead005e8517b410044()) {
                entryInfo = info;
            } else if (info.__neb5661315b71fd96414900ec()) {
                entryInfo = info.__n2ac0737d8fb08834d040709b().__nb86fcbca087e7fd5a0207988().__n7b868da539e74b19e6ccb12a();
            } else {
                throw new System.ArgumentException(StringTable5.Lookup(-844757959));
            }
            // Handlers run inside the lock, on the thread that called Reset.
            if (changedHandlers != null) {
                changedHandlers();
            }
        }
    }
    public void Dispose() {
        // Only the cached streams are disposed; the data stream is left open, and later open calls
        // rebuild the caches.
        if (decodedStream != null) {
            decodedStream.Dispose();
        }
        if (encodedStream != null) {
            encodedStream.Dispose();
        }
        decodedStream = null;
        encodedStream = null;
    }
}
