/*
 * Lays out SizedItem objects with PageLayoutBuilder, draws them through RegionRenderer and writes
 * the output to an IGraphicsOps target, reporting progress to subscribed RenderCallback handlers.
 * Each path collects page and item regions with a PageRegionTracker, builds a layout through
 * LoadWithRetry, then draws it at the item's size. LoadAll works in two numbered passes over a
 * whole list. LoadSynchronously writes a single item at once. LoadAsync parks its renderer under
 * the item's priority so FlushPending can write renderers in consecutive priority order starting
 * at 1. Layout settings travel through the thread-scoped TextMeasureContext, which the list, text
 * and release paths reset when they finish.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class AsyncDocumentLoader
{
      /// <summary>
      /// Lock taken around FlushPending, so only one caller drains pendingRenderers at a time.
      /// </summary>
      private object syncRoot = new object();

      /// <summary>
      /// Thread whose TextMeasureContext settings LoadAsync reads; stays 0 when the parameterless
      /// constructor is used.
      /// </summary>
      private int threadId;

      private RenderCallback progressHandler;

      /// <summary>
      /// Finished renderers from LoadAsync, keyed by item priority, waiting to be written in order;
      /// FlushPending disposes each one it removes.
      /// </summary>
      private LockedDictionary2<int, RegionRenderer> pendingRenderers = new LockedDictionary2<int, RegionRenderer>();

      /// <summary>
      /// Next priority key FlushPending will write; advances by one per written renderer, so a
      /// missing key holds back every later one.
      /// </summary>
      private int nextIndex = 1;

      /// <summary>
      /// FlushPending gives up after this many passes, about one second in total at
      /// waitMilliseconds each.
      /// </summary>
      private readonly int maxAttempts = 10;

      private readonly int waitMilliseconds = 100;

      public AsyncDocumentLoader()
      {
      }

      /// <summary>
      /// Installs the settings in the current thread's context and records this thread's id, so
      /// LoadAsync calls from other threads can look the settings up again through GetForThread.
      /// </summary>
      public AsyncDocumentLoader(TextLayoutSettings settings)
      {
            TextMeasureContext.GetCurrent().SetLayoutEngine(settings);
            threadId = Thread.CurrentThread.ManagedThreadId;
            SetThreadId(threadId);
      }

      public void SetThreadId(int id)
      {
            TextMeasureContext.RegisterThread(id);
      }

      /// <summary>
      /// Builds a layout for one item; on failure it may rebuild from a fallback item made by the
      /// style, recursing with one fewer retry.
      /// </summary>
      internal static ContainerNode8 LoadWithRetry(SizedItem item, int index, TextLayoutSettings settings, int retries, bool enabled)
      {
            ContainerNode8 result;
            try
            {
                  PageLayoutBuilder builder = new PageLayoutBuilder();
                  builder.SetEnabled(enabled);
                  builder.options = settings;
                  // Image downscaling is allowed only when the settings carry no style.
                  builder.allowImageDownscale = settings.GetStyle() == null;
                  ContainerNode8 layout = builder.Build(item);
                  result = layout;
            }
            catch (Exception ex)
            {
                  // Only out-of-memory and argument errors are retried, and only when a style
                  // exists to create the fallback. With retries 5, the attempts run with 5, 4, 3,
                  // 2, 1, 0 and -1, so up to seven builds happen before the last failure is
                  // rethrown.
                  if (retries >= 0 && settings.GetStyle() != null && (ex is OutOfMemoryException || ex is ArgumentException))
                  {
                        result = LoadWithRetry((settings.GetStyle() as IErrorFactory).CreateFallback(index, ex), index, settings, --retries, enabled);
                  }
                  else
                  {
                        throw;
                  }
            }
            return result;
      }

      /// <summary>
      /// Pass one builds every layout and feeds each item to the tracker. Pass two draws the
      /// layouts and reports progress. The output is then rendered to graphics, and the renderer
      /// and thread state are released even on failure.
      /// </summary>
      public void LoadAll(IList<SizedItem> items, IGraphicsOps graphics, TextLayoutSettings settings)
      {
            try
            {
                  Dictionary<int, ContainerNode8> dictionary = new Dictionary<int, ContainerNode8>();
                  TextMeasureContext.GetCurrent().SetLayoutEngine(settings);
                  RegionRenderer renderer = new RegionRenderer(settings);
                  try
                  {
                        int num = 0;
                        PageRegionTracker tracker = new PageRegionTracker();
                        IEnumerator<SizedItem> enumerator = items.GetEnumerator();
                        try
                        {
                              while (enumerator.MoveNext())
                              {
                                    SizedItem item = enumerator.Current;
                                    num++;
                                    ContainerNode8 layout = LoadWithRetry(item, num, settings, 5, false);
                                    // Keys are 1-based positions, so pass two must enumerate the
                                    // same items in the same order to find each layout.
                                    dictionary.Add(num, layout);
                                    item.Accept(tracker);
                              }
                        }
                        finally
                        {
                              if (enumerator != null)
                              {
                                    enumerator.Dispose();
                              }
                        }
                        renderer.GetStore().SetPageCount(items.Count);
                        // Regions given in the settings take precedence over those the tracker
                        // collected per page; item regions always come from the tracker.
                        if (settings.GetRegions() != null)
                        {
                              graphics.SetRegions(settings.GetRegions());
                        }
                        else
                        {
                              graphics.SetRegions(tracker.GetRegionsByPage());
                        }
                        graphics.SetItemRegions(tracker.GetItemRegions());
                        // Numbering restarts so the dictionary lookups below line up with the keys
                        // written in pass one.
                        num = 0;
                        enumerator = items.GetEnumerator();
                        try
                        {
                              while (enumerator.MoveNext())
                              {
                                    SizedItem item2 = enumerator.Current;
                                    num++;
                                    renderer.Draw(dictionary[num], item2.GetSize());
                                    ReportProgress(num, items.Count);
                              }
                        }
                        finally
                        {
                              if (enumerator != null)
                              {
                                    enumerator.Dispose();
                              }
                        }
                        // A renderer that produced no output after drawing every item is treated
                        // as an error rather than silently rendering nothing.
                        if (renderer.GetOutput() == null)
                        {
                              throw new InvalidOperationException(StringDecoder2.GetString(1580669355));
                        }
                        if (graphics != null)
                        {
                              renderer.GetOutput().RenderTo(graphics);
                        }
                  }
                  finally
                  {
                        if (renderer != null)
                        {
                              renderer.Dispose();
                        }
                  }
            }
            finally
            {
                  // Runs whether or not loading succeeded, clearing what SetLayoutEngine put on
                  // this thread.
                  TextMeasureContext.GetCurrent().ResetThreadState();
            }
      }

      public void FlushList(List<SizedItem> items, PageWriter pageWriter)
      {
            try
            {
                  // Text extraction runs with fresh default layout settings, not any the caller
                  // installed earlier.
                  TextMeasureContext.GetCurrent().SetLayoutEngine(new TextLayoutSettings());
                  PageWriter writer = pageWriter;
                  TextExtractor3 extractor = new TextExtractor3(new TextBlockWriter(writer));
                  extractor.ProcessPages(items);
            }
            finally
            {
                  TextMeasureContext.GetCurrent().ResetThreadState();
            }
      }

      public void LoadAll(string source, IGraphicsOps graphics, TextLayoutSettings settings)
      {
            // Strips one fixed substring and replaces another before RecordLoader.ReadFile turns
            // the text into items for the list overload.
            source = source.Replace(StringDecoder2.GetString(1580669035), string.Empty);
            source = source.Replace(StringDecoder2.GetString(1580669052), StringDecoder2.GetString(1580669046));
            LoadAll(RecordLoader.ReadFile(source, 0, null), graphics, settings);
      }

      private void ReportProgress(int current, int total)
      {
            if (progressHandler != null)
            {
                  progressHandler(this, new IntPairEventArgs(current, total));
            }
      }

      public void AddProgressHandler(RenderCallback handler)
      {
            RenderCallback expected;
            RenderCallback actual = progressHandler;
            do
            {
                  expected = actual;
                  // Lock-free subscribe: if another thread changed the handler between the read
                  // and the swap, the loop retries with the value it found.
                  actual = Interlocked.CompareExchange(ref progressHandler, (RenderCallback)Delegate.Combine(expected, handler), expected);
            }
            while ((object)actual != expected);
      }

      public void RemoveProgressHandler(RenderCallback handler)
      {
            RenderCallback expected;
            RenderCallback actual = progressHandler;
            do
            {
                  expected = actual;
                  actual = Interlocked.CompareExchange(ref progressHandler, (RenderCallback)Delegate.Remove(expected, handler), expected);
            }
            while ((object)actual != expected);
      }

      /// <summary>
      /// Uses the calling thread's current settings and writes the output to graphics immediately;
      /// index -1 is what any fallback item receives.
      /// </summary>
      public void LoadSynchronously(SizedItem item, IGraphicsOps graphics)
      {
            TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
            PageRegionTracker tracker = new PageRegionTracker();
            item.Accept(tracker);
            ContainerNode8 layout = LoadWithRetry(item, -1, settings, 5, false);
            RegionRenderer renderer = new RegionRenderer(settings);
            try
            {
                  // Unlike LoadAll, region lists from the settings are not passed on here; tracked
                  // page regions are set only when the settings have none.
                  if (settings.GetRegions() == null)
                  {
                        graphics.SetRegions(tracker.GetRegionsByPage());
                  }
                  graphics.SetItemRegions(tracker.GetItemRegions());
                  renderer.Draw(layout, item.GetSize());
                  if (graphics != null)
                  {
                        renderer.GetOutput().WriteTo(graphics);
                  }
            }
            finally
            {
                  if (renderer != null)
                  {
                        renderer.Dispose();
                  }
            }
            // When GetBold is true the item is marked complete, but only after its output has been
            // written.
            if (settings.GetBold())
            {
                  item.Complete();
            }
      }

      public void LoadAsync(SizedItem item, IGraphicsOps graphics)
      {
            // Reads settings registered for the constructing thread, so this can run on worker
            // threads that never installed settings themselves.
            TextLayoutSettings settings = TextMeasureContext.GetForThread(threadId).GetLayoutEngine();
            PageRegionTracker tracker = new PageRegionTracker();
            item.Accept(tracker);
            ContainerNode8 layout = LoadWithRetry(item, -1, settings, 5, false);
            RegionRenderer renderer = new RegionRenderer(settings);
            try
            {
                  if (settings.GetRegions() == null)
                  {
                        graphics.SetRegions(tracker.GetRegionsByPage());
                  }
                  graphics.SetItemRegions(tracker.GetItemRegions());
                  renderer.Draw(layout, item.GetSize());
            }
            catch
            {
                  // A failed layout or draw disposes the renderer here, because it never reaches
                  // pendingRenderers.
                  renderer.Dispose();
                  throw;
            }
            // From here the pending dictionary owns the renderer. With a null graphics target it
            // stays queued until a later call flushes it.
            pendingRenderers[item.GetPriority()] = renderer;
            if (graphics != null)
            {
                  // The renderer is queued before the lock is taken, so a flush running on another
                  // thread may write this item too.
                  lock (syncRoot)
                  {
                        FlushPending(graphics);
                  }
            }
            if (settings.GetBold())
            {
                  item.Complete();
            }
      }

      /// <summary>
      /// Example: nextIndex 1 and pending keys {1, 2, 4}. Keys 1 and 2 are written and disposed and
      /// nextIndex becomes 3. The loop then sleeps and retries; if key 3 never arrives, after ten
      /// passes it logs nextIndex and leaves 4 queued.
      /// </summary>
      private void FlushPending(IGraphicsOps graphics)
      {
            int num = 0;
            while (pendingRenderers.GetCount() > 0)
            {
                  if (num >= maxAttempts)
                  {
                        Console.WriteLine(string.Format(StringDecoder2.GetString(1580668937), nextIndex));
                        break;
                  }
                  RegionRenderer renderer;
                  while (pendingRenderers.TryRemove(nextIndex, out renderer))
                  {
                        renderer.GetOutput().WriteTo(graphics);
                        renderer.Dispose();
                        nextIndex++;
                  }
                  num++;
                  // The sleep also runs on a pass that emptied the dictionary, so each flush that
                  // writes anything waits at least once while holding syncRoot.
                  Thread.Sleep(waitMilliseconds);
            }
      }

      /// <summary>
      /// Replaces each item in place with the first result of running TreeBuilder over a one-child
      /// wrapper node; a result that is not a SizedItem becomes null.
      /// </summary>
      public static void TransformItems(IList<SizedItem> items)
      {
            for (int i = 0; i < items.Count; i++)
            {
                  using (TreeBuilder builder = new TreeBuilder())
                  {
                        items[i] = (builder.VisitChildren(new ElementNode6(new Node5[]
                              {
                                    items[i]
                              }))[0] as SizedItem);
                  }
            }
      }

      /// <summary>
      /// Clears the layout state this thread's TextMeasureContext holds, such as what the settings
      /// constructor installed.
      /// </summary>
      public void ReleaseThread()
      {
            TextMeasureContext.GetCurrent().ResetThreadState();
      }
}
