/*
 * Holds a source stream together with a filter and an entries map, and exposes decoded and
 * writable views of it. Write, which the constructor also calls, checks its arguments and stores
 * the filter and source. It then drops both cached streams, rebuilds the length and filter entries
 * in the map, picks the identity map and fires the change callback. GetReadStream decodes the
 * whole source into a cached MemoryStream the first time it is called. GetWriteStream returns a
 * cached transforming stream when the filter is reversible. All stream fields are guarded by
 * syncRoot, while the callback list is updated lock-free.
 */
using System;
using System.IO;
using System.Threading;

internal sealed class CachedResourceStream : IStreamSession, IDisposable
{
    private System.IO.Stream readStream;
    private System.IO.Stream writeStream;
    private IStreamFilter2 filter;
    private System.IO.Stream source;
    private System.Int64 length;
    private INamedValueMap identity;
    private Callback changed;
    /// <summary>
    /// Guards source, filter, both cached streams, length and identity.
    /// </summary>
    private readonly System.Object syncRoot = new System.Object();

    internal CachedResourceStream(IStreamFilter2 filter, INamedValueMap entries, System.IO.Stream source)
    {
        Write(filter, entries, source);
    }

    /// <summary>
    /// Compare-and-swap loop: builds the combined delegate from the current value and stores it
    /// only if no other thread changed the field in between, otherwise retries. Registering the
    /// same handler twice adds it twice.
    /// </summary>
    public void Register(Callback handler)
    {
        Callback current = changed;
        Callback previous;
        do
        {
            previous = current;
            Callback combined = (Callback)System.Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref changed, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void Unregister(Callback handler)
    {
        Callback current = changed;
        Callback previous;
        do
        {
            previous = current;
            // Delegate.Remove takes out the last matching entry; if the handler is absent, the
            // same list is stored back.
            Callback remaining = (Callback)System.Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref changed, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public System.IO.Stream GetWriteStream()
    {
        lock (syncRoot)
        {
            // A non-reversible filter leaves the lock and falls back to the shared decoded read
            // stream.
            if (filter.IsReversible())
            {
                // Recreated when absent or already closed, since a disposed stream reports CanRead
                // as false.
                if (writeStream == null || !writeStream.CanRead)
                {
                    writeStream = filter.TransformStream(GetBuffer(), 0, new System.Object[]{ identity });
                }
                if (writeStream.CanSeek)
                {
                    writeStream.Seek(0, System.IO.SeekOrigin.Begin);
                }
                return writeStream;
            }
        }
        return GetReadStream();
    }

    public IStreamFilter2 GetProvider()
    {
        return this.filter;
    }

    public System.IO.Stream GetReadStream()
    {
        lock (syncRoot)
        {
            if (this.readStream == null || !this.readStream.CanRead)
            {
                // An unreadable source is replaced by an empty MemoryStream through Write. This
                // also resets the length to 0 and fires the change callback.
                if (!this.GetBuffer().CanRead)
                {
                    Write(filter, identity, new System.IO.MemoryStream());
                }
                this.readStream = new System.IO.MemoryStream();
                filter.Transform(this.GetBuffer(), this.readStream, 0, new System.Object[]{ identity });
            }
            // Every caller receives the same instance, rewound to position 0.
            this.readStream.Seek(0, System.IO.SeekOrigin.Begin);
            return readStream;
        }
    }

    public INamedValueMap GetIdentity()
    {
        return this.identity;
    }

    public System.Int64 GetLength()
    {
        return this.length;
    }

    public System.IO.Stream GetBuffer()
    {
        lock (syncRoot)
        {
            // Rewinds on every call, so the source must be seekable; otherwise Seek throws
            // NotSupportedException.
            this.source.Seek(0, System.IO.SeekOrigin.Begin);
            return this.source;
        }
    }

    public void Write(IStreamFilter2 filter, INamedValueMap entries, System.IO.Stream source)
    {
        lock (syncRoot)
        {
            if (filter == null)
            {
                throw new System.ArgumentNullException(StringDecoder2.GetString(1581150409));
            }
            if (source == null)
            {
                throw new System.ArgumentNullException(StringDecoder2.GetString(1581150402));
            }
            this.filter = filter;
            this.source = source;
            // Drops the decoded and write caches so the next read or write uses the new source.
            this.readStream = null;
            this.writeStream = null;
            // Both entries are removed and then rebuilt from the current filter and source.
            entries.RemoveChild(StringDecoder2.GetString(1580350018));
            entries.RemoveChild(StringDecoder2.GetString(1580232699));
            if (!entries.ContainsKey(StringDecoder2.GetString(1580232699)) && filter.CreateContext() != ObjectKind3.None)
            {
                // A chained filter gets an array with one name per child, in child order. Any
                // other filter gets a single name, and a filter whose context is None gets no
                // entry.
                if (filter.CreateContext() == ObjectKind3.Chained)
                {
                    ChainedFilter chain = (ChainedFilter)filter;
                    IMutableNodeList names = PdfObjectFactory.CreateArray((DocumentContext)entries);
                    foreach (IStreamFilter2 child in chain.GetChildren())
                    {
                        names.Add(PdfObjectFactory.CreateName(FilterKindNames.ToName(child.CreateContext())));
                    }
                    entries.SetChild(StringDecoder2.GetString(1580232699), names);
                }
                else
                {
                    entries.SetChild(StringDecoder2.GetString(1580232699), PdfObjectFactory.CreateName(FilterKindNames.ToName(filter.CreateContext())));
                }
            }
            this.length = source.Length;
            entries.SetChild(StringDecoder2.GetString(1580350018), PdfObjectFactory.CreateLongNumber(this.length));
            // If neither check passes, the ArgumentException is thrown after the filter, source,
            // caches and entries have already been updated.
            if (entries.HasOsu())
            {
                this.identity = entries;
            }
            else if (entries.HasAbma())
            {
                this.identity = entries.GetAbma().GetStreamSession().GetIdentity();
            }
            else
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1580707277));
            }
            // Handlers run while syncRoot is still held.
            if (changed != null)
            {
                changed();
            }
        }
    }

    public void Dispose()
    {
        // Only the cached derived streams are disposed, not the source. This method does not take
        // the lock.
        if (this.readStream != null)
        {
            this.readStream.Dispose();
        }
        if (this.writeStream != null)
        {
            this.writeStream.Dispose();
        }
        this.readStream = null;
        this.writeStream = null;
    }
}
