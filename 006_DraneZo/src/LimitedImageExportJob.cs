/*
 * Runs as a worker that drains SizedItem entries from a QueuedPool and saves each through
 * SaveImage, with a cap on how many Refresh calls run the loop at once. TryAcquireSlot takes a
 * slot under _syncRoot, and the finally block in Refresh gives it back, closes the BoundedCache
 * and logs. Both the pool and the cache have to be set through their setters before Refresh runs,
 * and errors in the loop are reported to the cache rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class LimitedImageExportJob : ImageExportJob, ICollectionHolder<SizedItem> , IBufferPool<SizedItem>
{
    private QueuedPool<SizedItem> _collection;
    private BoundedCache<SizedItem> _entries;
    /// <summary>
    /// Refresh calls currently inside the worker loop; changed only under _syncRoot, but read
    /// without the lock for an early rejection.
    /// </summary>
    private volatile int _activeCount;
    private readonly object _syncRoot = new object();

    public LimitedImageExportJob(string name) : base(null, name)
    {
    }

    [SpecialName]
    public QueuedPool<SizedItem> GetCollection()
    {
        return _collection;
    }

    [SpecialName]
    public void SetCollection(QueuedPool<SizedItem> value)
    {
        this._collection = value;
    }

    [SpecialName]
    public BoundedCache<SizedItem> GetEntries()
    {
        return _entries;
    }

    [SpecialName]
    public void SetEntries(BoundedCache<SizedItem> value)
    {
        _entries = value;
    }

    [SpecialName]
    public int Order()
    {
        return 1;
    }

    public void OnPageSaved(int value)
    {
    }

    public override void Refresh()
    {
        if (!TryAcquireSlot())
        {
            TraceLog.WriteEntry("Limit Thread ", this);
            return;
        }

        try
        {
            TraceLog.WriteEntry("Worker started", this);
            // The loop ends when TakeNext returns key -1 or a null value.
            KeyValuePair<int, SizedItem> keyValuePair = _collection.TakeNext();
            
            while (keyValuePair.Key != -1 && keyValuePair.Value != null)
            {
                SaveImage(keyValuePair.Value, keyValuePair.Key);
                TraceLog.WriteEntry($"Worker processed image {keyValuePair.Key}", this);

                keyValuePair = _collection.TakeNext();
            }
        }
        catch (Exception e2)
        {
            _entries.OnError(e2);
        }
        finally
        {
            // Runs on every exit after a slot was taken; a caller rejected above returned before
            // the try and so frees no slot.
            _entries.Close();
            lock (_syncRoot)
            {
                _activeCount--;
            }
            TraceLog.WriteEntry("Limit Thread ", this);
        }
    }

    private bool TryAcquireSlot()
    {
        if (_activeCount > Order())
        {
            return false;
        }

        // An interrupt while waiting for the lock is swallowed and the acquisition retried.
        while (true)
        {
            try
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(_syncRoot, ref lockTaken);
                    // Rechecked under the lock because another thread may have taken a slot since
                    // the unlocked check.
                    if (_activeCount > Order())
                    {
                        return false;
                    }
                    _activeCount++;
                    return true;
                }
                finally
                {
                    // lockTaken ensures Exit runs only when Enter actually acquired the lock.
                    if (lockTaken) Monitor.Exit(_syncRoot);
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }
}
