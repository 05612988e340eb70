using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Writes queued items to a stream, once per writer
/// </summary>
internal sealed class BatchItemWriter : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
    /// <summary>
    /// Items are taken from this pool until it returns key -1 or a null value.
    /// </summary>
    private QueuedPool<SizedItem> _collection;
    private BoundedCache<SizedItem> _entries;
    private readonly Stream _stream;
    private readonly ExportOptions2 _options;
    /// <summary>
    /// Counts the writes started; read without the lock as a quick check, then checked again and
    /// raised under the lock.
    /// </summary>
    private volatile int _runCount = 0;
    private object _syncRoot = new object();

    /// <summary>
    /// Initializes a new instance of the class <see cref="BatchItemWriter"/>.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="options">Export options.</param>
    internal BatchItemWriter(Stream stream, ExportOptions2 options)
    {
        _stream = stream;
        _options = options;
    }

    /// <summary>
    /// Get source of items
    /// </summary>
    public QueuedPool<SizedItem> GetCollection()
    {
        return _collection;
    }

    /// <summary>
    /// Set source of items
    /// </summary>
    public void SetCollection(QueuedPool<SizedItem> collection)
    {
        _collection = collection;
    }

    /// <summary>
    /// Get the cache that is told about errors and completion
    /// </summary>
    public BoundedCache<SizedItem> GetEntries()
    {
        return _entries;
    }

    /// <summary>
    /// Set the cache that is told about errors and completion
    /// </summary>
    public void SetEntries(BoundedCache<SizedItem> entries)
    {
        _entries = entries;
    }

    /// <summary>
    /// Order caps the start count: a start is refused once the count is above this value, and
    /// int.MaxValue is never exceeded by an int.
    /// </summary>
    public int Order()
    {
        return int.MaxValue;
    }

    public void OnPageSaved(int pageNumber)
    {
    }

    /// <summary>
    /// Take all queued items and write them to the stream
    /// </summary>
    public void Refresh()
    {
        // Both the pool and the cache must be set before a write; they are checked before the
        // start count is raised.
        if (_collection == null)
            throw new ArgumentException(StringDecoder2.GetString(1581224717));
        if (_entries == null)
            throw new ArgumentException(StringDecoder2.GetString(1581224749));

        // A refused start writes only a trace entry and returns, without telling the cache or
        // closing it.
        if (!TryStart())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }

        try
        {
            try
            {
                TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
                // The item count passed here is 0 because the pool does not expose how many items
                // it will yield.
                var signer = new PdfSigner(_stream, _options.CreateConfig(), 0);
                signer.GetDocumentInfo().SetProducer(StringDecoder2.GetString(1580205475));
                signer.GetDocumentInfo().SetCreationDate(DateTime.Now);
                using (var renderer = new ForwardingRenderer(signer))
                {
                    KeyValuePair<int, SizedItem> item;
                    // Stops on key -1 or a null value, so a null item ends the batch early even
                    // when more items are queued.
                    while ((item = _collection.TakeNext()).Key != -1 && item.Value != null)
                    {
                        renderer.Dispatch(item.Value);
                        TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1581224515), item.Key), this);
                    }
                    // Flush runs before the renderer is disposed, so buffered items reach the
                    // stream first.
                    renderer.Flush();
                }
            }
            catch (Exception ex)
            {
                // Errors are passed to the cache instead of being thrown to the caller.
                _entries.OnError(ex);
            }
        }
        finally
        {
            // Close always runs, after success, after an error, and also when OnError itself
            // throws.
            _entries.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    private bool TryStart()
    {
        if (_runCount > Order())
            return false;

        while (true)
        {
            // An interrupt while waiting for the lock is swallowed and the attempt is retried, so
            // the method returns only when a start is granted or refused.
            try
            {
                lock (_syncRoot)
                {
                    if (_runCount > Order())
                        return false;
                    _runCount++;
                    return true;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// Write items to a new file
    /// </summary>
    public static void Write(SizedItem[] items, string path, ExportOptions2 options)
    {
        // FileMode.Create truncates an existing file.
        using (Stream stream = File.Open(path, FileMode.Create))
        {
            Write(items, stream, options);
        }
    }

    /// <summary>
    /// Write items to the stream, releasing each one after it is written
    /// </summary>
    public static void Write(SizedItem[] items, Stream stream, ExportOptions2 options)
    {
        var signer = new PdfSigner(stream, options.CreateConfig(), items.Length);
        signer.GetDocumentInfo().SetProducer(StringDecoder2.GetString(1580205475));
        signer.GetDocumentInfo().SetCreationDate(DateTime.Now);
        using (var renderer = new ForwardingRenderer(signer))
        {
            for (int i = 0; i < items.Length; i++)
            {
                renderer.Dispatch(items[i]);
                // Each slot is nulled once dispatched, so the array holds no references to items
                // already written and cannot be reused by the caller.
                items[i] = null;
            }
            renderer.Flush();
        }
    }
}
