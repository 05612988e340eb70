/*
 * Drives the export of a document. The constructor prepares the save context, an
 * AsyncDocumentLoader and a writer chosen by format, and items then reach the writer through the
 * loader either synchronously or asynchronously. Refresh drains the pool set through
 * SetCollection, writes the document, and releases the output, the loader thread and the entries,
 * while TryBeginRefresh limits how many refreshes run at once. CloseOutput closes the output
 * stream held in settings and deletes its file; it runs after a failed construction, after
 * WriteAsync and at the end of Refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Aspose.Doc.wordcore;

internal sealed class DocumentExporter2 : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>, IDisposable
{
    private DocumentSaveSettings settings;

    private AsyncDocumentLoader loader;

    private DocumentWriter5 writer;

    private bool disposed;

    private QueuedPool<SizedItem> pool;

    private BoundedCache<SizedItem> entries;

    /// <summary>
    /// Volatile so that TryBeginRefresh can read it without the lock for its early rejection.
    /// </summary>
    private volatile int activeCount;

    private readonly object syncRoot = new object();

    public DocumentExporter2(DocumentSaveSettings saveSettings, Stream output)
    {
        settings = saveSettings;
        if (settings.GetFormat() == DocFormat.DocX && !string.IsNullOrEmpty(saveSettings.GetFileName()))
        {
            FileInfo fileInfo = new FileInfo(saveSettings.GetFileName());
            // A path whose Name is empty gets a generated file name in that directory, built from
            // the tick count and the thread id.
            settings.SetBaseUri((!string.IsNullOrEmpty(fileInfo.Name) ? fileInfo.FullName : Path.Combine(fileInfo.DirectoryName, string.Format(StringDecoder2.GetString(1580666838), Environment.TickCount, Thread.CurrentThread.ManagedThreadId))));
            settings.SetOutputStream(File.Open(settings.GetBaseUri(), FileMode.Create));
        }
        try
        {
            saveSettings.GetContext().doog(settings.GetContext().donw());
            saveSettings.GetContext().donu.akyn(true);
            saveSettings.GetContext().donu.akyr(true);
            loader = new AsyncDocumentLoader(settings.GetContext().donu);
            // Format 0 uses DocumentWriter5 itself; any other format uses DocxLoader.
            writer = ((saveSettings.GetFormat() != 0) ? ((DocumentWriter5)new DocxLoader(settings, output)) : new DocumentWriter5(settings, output));
            writer.__na19871dbac444ed719caf361();
        }
        catch (Exception)
        {
            // Releases the output file opened above before the exception propagates.
            CloseOutput();
            throw;
        }
    }

    public void RenderItem(SizedItem item)
    {
        loader.LoadSynchronously(item, writer);
    }

    public void FinishItem(SizedItem item)
    {
        loader.LoadAsync(item, writer);
    }

    public async Task WriteAsync(CancellationToken token)
    {
        try
        {
            await writer.__n18bd1f25e81add0a235e243c(token);
        }
        finally
        {
            CloseOutput();
        }
    }

    public QueuedPool<SizedItem> GetCollection()
    {
        return pool;
    }

    public void SetCollection(QueuedPool<SizedItem> value)
    {
        pool = value;
    }

    public BoundedCache<SizedItem> GetEntries()
    {
        return entries;
    }

    public void SetEntries(BoundedCache<SizedItem> value)
    {
        entries = value;
    }

    public int Order()
    {
        return 1;
    }

    public void OnPageSaved(int threadId)
    {
        loader.SetThreadId(threadId);
    }

    public void Refresh()
    {
        if (!TryBeginRefresh())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }
        try
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            // Stops at the first entry with key -1 or a null value; SetCollection must have
            // supplied a pool before this runs.
            for (KeyValuePair<int, SizedItem> next = pool.TakeNext(); next.Key != -1 && next.Value != null; next = pool.TakeNext())
            {
                loader.LoadSynchronously(next.Value, writer);
                TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1580695584), next.Key), this);
            }
        }
        catch (Exception ex)
        {
            // The early return still runs the finally block, so after an error the document is
            // still written and the counter decremented.
            entries.OnError(ex);
            return;
        }
        finally
        {
            try
            {
                // The nested finally closes output and releases the loader thread and entries even
                // when writing the document throws.
                writer.WriteDocument();
            }
            finally
            {
                CloseOutput();
                loader.ReleaseThread();
                entries.Close();
            }
            lock (syncRoot)
            {
                activeCount--;
            }
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    private bool TryBeginRefresh()
    {
        // Order() returns 1 and the test is strictly greater, so counts 0 and 1 are admitted and
        // up to two refreshes can run at once. This unlocked check only spares the lock for
        // callers that would be refused anyway.
        if (activeCount > Order())
        {
            return false;
        }
        while (true)
        {
            // A ThreadInterruptedException while waiting for the lock is swallowed and the attempt
            // repeated, so an interrupt never ends the attempt.
            try
            {
                object lockObject = syncRoot;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lockObject, ref lockTaken);
                    if (activeCount > Order())
                    {
                        return false;
                    }
                    activeCount++;
                    return true;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    private void CloseOutput()
    {
        if (settings.GetOutputStream() != null)
        {
            settings.GetOutputStream().Dispose();
            File.Delete(settings.GetBaseUri());
        }
    }

    public void Dispose()
    {
        // The flag makes repeated calls do nothing.
        if (!disposed)
        {
            writer.BeginFigure();
            writer.Dispose();
            loader.ReleaseThread();
            disposed = true;
        }
    }
}
