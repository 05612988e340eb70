using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Feeds queued items into one renderer. TryAcquire caps how many Refresh runs may be active.
/// </summary>
internal sealed class ItemPump : ICollectionHolder<SizedItem>, IBufferPool<SizedItem>, IDisposable
{
    private readonly ReportRenderer renderer;
    private readonly AsyncDocumentLoader loader;
    private bool disposed;
    private QueuedPool<SizedItem> collection;
    private BoundedCache<SizedItem> entries;
    private volatile int activeCount;
    private readonly object syncRoot = new object();

    public ItemPump(string path, TextStyleBase style, ITextCodec codec, DocumentOwner owner, int lineCap = 1, bool flag = false)
    {
        renderer = (ReportRenderer)DocumentFactory.Create(style, path, style.GetText(), codec ?? new FileStore(path), owner, flag);
        TextLayoutSettings settings = new TextLayoutSettings();
        settings.SetMode(style.GetIsEnabled() ? AlignMode2.Normal : AlignMode2.Reversed);
        settings.SetJustify(true);
        settings.SetFontName(style.GetFontName());
        settings.SetAlignment(DisplayMode4.Visible);
        settings.SetScale(style.GetScale());
        settings.SetInteractive(style.GetIsHidden());
        settings.SetItalic(style.GetIsKerned());
        settings.SetDirty(style.GetIsStruck());
        settings.SetUnderline(style.GetIsSelected());
        settings.SetRotated(style.GetIsFlipped());
        settings.SetReadOnly(style.GetIsItalic());
        settings.SetLocked(style.GetIsWrapped());
        settings.SetKerning(!style.GetIsEnabled() && !style.GetIsItalic());
        settings.SetBold(style.GetMetrics().IsBold());
        settings.SetRegions(style.GetGlyphBounds());
        loader = new AsyncDocumentLoader(settings);
        // The line cap is applied only when expansion is on and there is no character map, or the
        // map is empty.
        if (style.GetIsExpanded() && (style.GetCharacterMap() == null || style.GetCharacterMap().Count == 0))
        {
            renderer.SetLineCap(lineCap);
        }
        else
        {
            renderer.OnIndexChanged();
        }
        renderer.SetRegions(style.GetGlyphBounds());
    }

    public void Process(SizedItem item)
    {
        loader.LoadSynchronously(item, renderer);
    }

    public QueuedPool<SizedItem> GetCollection()
    {
        return collection;
    }

    public void SetCollection(QueuedPool<SizedItem> value)
    {
        collection = value;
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
        if (!TryAcquire())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }
        try
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            KeyValuePair<int, SizedItem> entry;
            // Stops at the first entry with key -1 or a null value.
            while ((entry = collection.TakeNext()).Key != -1 && entry.Value != null)
            {
                loader.LoadSynchronously(entry.Value, renderer);
                TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1580695584), entry.Key), this);
            }
        }
        catch (Exception ex)
        {
            entries.OnError(ex);
        }
        finally
        {
            // The loader thread and entries are released even when finalizing the document throws.
            try
            {
                renderer.FinalizeDocument();
            }
            finally
            {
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

    /// <summary>
    /// Increments activeCount while it does not exceed Order(). With Order() at 1, that lets up to
    /// two runs in. The check outside the lock is only a fast reject, and the lock re-checks it.
    /// </summary>
    private bool TryAcquire()
    {
        if (activeCount > Order())
        {
            return false;
        }
        while (true)
        {
            try
            {
                lock (syncRoot)
                {
                    if (activeCount <= Order())
                    {
                        activeCount++;
                        return true;
                    }
                    return false;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// A second call does nothing. BeginFigure runs before the renderer is disposed.
    /// </summary>
    public void Dispose()
    {
        if (disposed)
        {
            return;
        }
        renderer.BeginFigure();
        renderer.Dispose();
        loader.ReleaseThread();
        disposed = true;
    }
}
