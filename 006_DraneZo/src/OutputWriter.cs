/*
 * Writes ResizableBox items to a stream through a BatchDispatcher and a renderer picked from the
 * document's format. For DocX output with a path set, the constructor first redirects the output
 * to a temporary file, then configures the document and builds the dispatcher and renderer,
 * deleting that file if this setup throws. Items go through WriteItem directly or are queued by
 * WriteItemDeferred. Reset drains the store, renders, deletes the temporary file and releases the
 * dispatcher's thread context. Dispose does the same release once.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class OutputWriter : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>, IDisposable
{
    private ConversionContext doc_;

    private BatchDispatcher dispatcher;

    private DocumentRenderer2 renderer;

    private bool disposed;

    private IndexedPageQueue<ResizableBox> store;

    private IFrameSink<ResizableBox> cache;

    private volatile int activeCount;

    private readonly object syncRoot = new object();

    public OutputWriter(ConversionContext doc, Stream stream)
    {
        doc_ = doc;
        var format = doc_.afwh();
        if (format == Aspose.Doc.wordcore.DocFormat.DocX && !string.IsNullOrEmpty(doc.afwp()))
        {
            var fileInfo = new FileInfo(doc.afwp());
            // Uses the full path when the file info has a name. Otherwise it builds a name in that
            // directory from the tick count and the managed thread id.
            doc_.afws(!string.IsNullOrEmpty(fileInfo.Name) ? fileInfo.FullName : Path.Combine(fileInfo.DirectoryName, string.Format(StringTable5.Lookup(-844714464), Environment.TickCount, System.Threading.Thread.CurrentThread.ManagedThreadId)));
            // FileMode.Create creates the file or truncates an existing one. The opened stream is
            // what DeleteTempFile later disposes.
            doc_.afwu(File.Open(doc_.afwr(), FileMode.Create));
        }

        // If setup throws, the temporary file is removed and the exception is rethrown.
        try
        {
            doc.afwg().bsdy(doc_.afwg().bsdo());
            doc.afwg().bsdm.dknl(true);
            doc.afwg().bsdm.dknp(true);
            dispatcher = new BatchDispatcher(doc_.afwg().bsdm);
            // Any format other than the default gets an OpenXmlExporter, and only the default
            // format gets a plain DocumentRenderer2.
            renderer =
                doc.afwh() != default(Aspose.Doc.wordcore.DocFormat) ?
                new OpenXmlExporter(doc_, stream) :
                new DocumentRenderer2(doc_, stream);

            renderer.Initialize();
        }
        catch (Exception)
        {
            DeleteTempFile();
            throw;
        }
    }

    public void WriteItem(ResizableBox objectToAdd)
    {
        dispatcher.ProcessSingle(objectToAdd, renderer);
    }

    public void WriteItemDeferred(ResizableBox objectToUpdate)
    {
        dispatcher.QueueRequest(objectToUpdate, renderer);
    }

    public IndexedPageQueue<ResizableBox> GetStore()
    {
        return store;
    }

    public void SetStore(IndexedPageQueue<ResizableBox> value)
    {
        store = value;
    }

    public IFrameSink<ResizableBox> GetCache()
    {
        return cache;
    }

    public void SetCache(IFrameSink<ResizableBox> value)
    {
        cache = value;
    }

    /// <summary>
    /// This fixed value is the limit TryAcquire checks. SetCount does not change it.
    /// </summary>
    public int GetCount()
    {
        return 1;
    }

    public void SetCount(int threadCount)
    {
        // The thread count goes to the dispatcher and is not stored here.
        dispatcher.RegisterThread(threadCount);
    }

    public void Reset()
    {
        // If another run already holds the counter, this logs and returns without touching the
        // store.
        if (!TryAcquire())
        {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            while (true)
            {
                var entry = store.__n0477f58692bb191d562d8d71();
                // A key of -1 or a null value ends the drain.
                if (entry.Key == -1 || entry.Value == null)
                {
                    break;
                }

                dispatcher.ProcessSingle(entry.Value, renderer);
                TraceLog.Write(string.Format(StringTable5.Lookup(-844750573), entry.Key), this);
            }
        }
        catch (Exception ex)
        {
            // Errors while draining are handed to the cache instead of propagating. The finally
            // block still renders and cleans up.
            cache.fvij(ex);
        }
        finally
        {
            // The nested finally deletes the temporary file even if Render throws. In that case
            // the thread-context release, the cache call and the last log line are skipped.
            try
            {
                renderer.Render();
            }
            finally
            {
                DeleteTempFile();
            }

            dispatcher.ReleaseThreadContext();
            cache.fvip();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }

    /// <summary>
    /// The check outside the lock is a fast path. The check is repeated inside because another
    /// thread may have incremented activeCount in between. With a limit of 1, acquisition succeeds
    /// only while activeCount is 0.
    /// </summary>
    private bool TryAcquire()
    {
        if (activeCount >= GetCount())
        {
            return false;
        }

        while (true)
        {
            try
            {
                var monitor = syncRoot;
                lock (monitor)
                {
                    if (activeCount >= GetCount())
                    {
                        return false;
                    }

                    activeCount++;

                    return true;
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
            }
        }
    }

    private void DeleteTempFile()
    {
        if (doc_.afwt() == null)
        {
            return;
        }

        // The stream is disposed first so the file is no longer held open when File.Delete runs.
        doc_.afwt().Dispose();
        File.Delete(doc_.afwr());
    }

    public void Dispose()
    {
        if (disposed)
        {
            return;
        }

        renderer.__n2f0d4051e7efebab999f3a15();
        renderer.Dispose();
        dispatcher.ReleaseThreadContext();
        DeleteTempFile();

        // Set only after every step succeeds, so if a step throws, a later Dispose repeats all of
        // them.
        disposed = true;
    }
}
