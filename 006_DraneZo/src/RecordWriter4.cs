/// <summary>
/// Writes ResizableBox items through an ArchiveWriter3 and a DrawingVisitor, either from an array
/// through the static helpers or from a queue given to SetStore. Reset needs both the store and the
/// cache set first, then pulls queue entries until it reaches an end marker. Failures while writing
/// are handed to the cache instead of being thrown. Once past the entry gate, Reset calls
/// cache.fvip whether the run succeeds or fails. A lock-guarded counter gates entry against
/// GetCount, which is int.MaxValue.
/// </summary>
internal sealed class RecordWriter4 : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>
{
  private object syncRoot = new object();
  /// <summary>
  /// Volatile, so the unlocked first check in TryAcquire sees the latest value.
  /// </summary>
  private volatile int activeCount;
  private IndexedPageQueue<ResizableBox> store;
  private IFrameSink<ResizableBox> cache;
  private readonly System.IO.Stream stream;
  private readonly PdfExportOptions options;

  internal RecordWriter4(System.IO.Stream stream, PdfExportOptions options)
  {
    this.stream = stream;
    this.options = options;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IndexedPageQueue<ResizableBox> GetStore()
  {
    return store;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void SetStore(IndexedPageQueue<ResizableBox> value)
  {
    store = value;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IFrameSink<ResizableBox> GetCache()
  {
    return cache;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void __n9a8f02681e9b16c2701febea(IFrameSink<ResizableBox> value)
  {
    cache = value;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public int GetCount()
  {
    // A fixed limit; SetCount discards its argument, so the limit cannot be changed.
    return int.MaxValue;
  }

  public void SetCount(int value)
  {
  }

  public void Reset()
  {
    if (store == null)
    {
      throw new System.ArgumentException(StringTable5.Lookup(-844221309));
    }
    if (cache == null)
    {
      throw new System.ArgumentException(StringTable5.Lookup(-844221277));
    }
    // If the gate refuses, the method logs and returns without writing and without calling the
    // cache.
    if (!TryAcquire())
    {
      TraceLog.Write(StringTable5.Lookup(-844750478), this);
      return;
    }
    try
    {
      TraceLog.Write(StringTable5.Lookup(-844750591), this);
      // Passes 0 as the count, where SaveToStream passes the array length.
      ArchiveWriter3 writer = new ArchiveWriter3(stream, options.BuildRenderSettings(), 0);
      // The metadata string and the current local time are set before any box is drawn.
      writer.exru().ejws(StringTable5.Lookup(-845045961));
      writer.exru().ejxo(System.DateTime.Now);
      DrawingVisitor visitor = new DrawingVisitor(writer);
      try
      {
        // Stops at the first entry whose key is -1 or whose value is null; for example, with
        // entries (0,a), (1,b), (-1,null), it draws a and b.
        for (var entry = store.__n0477f58692bb191d562d8d71(); entry.Key != -1 && entry.Value != null; entry = store.__n0477f58692bb191d562d8d71())
        {
          visitor.Accept(entry.Value);
          TraceLog.Write(string.Format(StringTable5.Lookup(-844220971), entry.Key), this);
        }
        // Flush runs only after every entry has been drawn; the inner finally disposes the visitor
        // even when drawing throws.
        visitor.Flush();
      }
      finally
      {
        ((System.IDisposable)visitor).Dispose();
      }
    }
    catch (System.Exception ex)
    {
      // The exception is not rethrown, so callers see failures only through the cache.
      cache.fvij(ex);
    }
    finally
    {
      cache.fvip();
      TraceLog.Write(StringTable5.Lookup(-844750478), this);
    }
  }

  private bool TryAcquire()
  {
    // A quick unlocked check; the same comparison is repeated under the lock before the counter
    // changes.
    if (activeCount > GetCount())
    {
      return false;
    }
    // The loop repeats only when a ThreadInterruptedException escapes the locked block; every
    // other path returns.
    while (true)
    {
      try
      {
        lock (syncRoot)
        {
          if (activeCount <= GetCount())
          {
            activeCount++;
            return true;
          }
          return false;
        }
      }
      catch (System.Threading.ThreadInterruptedException)
      {
      }
    }
  }

  public static void SaveFile(ResizableBox[] boxes, string path, PdfExportOptions options)
  {
    // FileMode.Create replaces an existing file, and the using block closes the stream after
    // writing.
    using (System.IO.Stream fileStream = System.IO.File.Open(path, System.IO.FileMode.Create))
    {
      RecordWriter4.SaveToStream(boxes, fileStream, options);
    }
  }

  public static void SaveToStream(ResizableBox[] boxes, System.IO.Stream stream, PdfExportOptions options)
  {
    ArchiveWriter3 writer = new ArchiveWriter3(stream, options.BuildRenderSettings(), boxes.Length);
    writer.exru().ejws(StringTable5.Lookup(-845045961));
    writer.exru().ejxo(System.DateTime.Now);
    DrawingVisitor visitor = new DrawingVisitor(writer);
    try
    {
      for (int index = 0; index < boxes.Length; index++)
      {
        visitor.Accept(boxes[index]);
        // Each slot is nulled once drawn, so after a full run every element of the caller's array
        // is null, and after a failure the slots already drawn are null.
        boxes[index] = null;
      }
      visitor.Flush();
    }
    finally
    {
      ((System.IDisposable)visitor).Dispose();
    }
  }
}
