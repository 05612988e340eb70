/*
 * Drives one export pass over a chunked input. A reader must be attached first. Prepare then
 * builds a fresh cache, queue, run context, item list and statistics, positions the reader at the
 * set range and queues the reader as the first work item. The processing loops hand queued items
 * to the run context one at a time until a step reports false. WritePages picks a target page and
 * passes it to the run context and to each collected item. MergeDuplicates and RemoveEmptyPending
 * tidy the pending result map, which is keyed by work item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PageLoader : PageBase, IPageLoader
{
    private ExportContext context;
    private bool production;
    private ChunkReader informationSource;
    /// <summary>
    /// Static, so one switch is shared by every loader.
    /// </summary>
    private static bool tracing;
    private bool paused;
    private ChunkRange section;
    private ResultCache cache;
    private WorkQueue workQueue;
    private RunContext runner;
    private ItemList items;
    private StatisticsTracker statistics;
    /// <summary>
    /// Null for the production constructor. When set, WritePages writes only pages whose number is
    /// below it and treats an equal number separately.
    /// </summary>
    private int? pageIndex;
    private Dictionary<WorkItem, ResultItem> resultsByKey;
    private Dictionary<WorkItem, ResultItem> pendingByKey;
    private bool enabled = true;
    /// <summary>
    /// Filled by AddError until SetErrors replaces the whole list.
    /// </summary>
    private IList<System.Exception> exceptions = new List<System.Exception>();
    private bool active = true;

    public PageLoader(ExportContext context, bool production)
    {
        this.context = context;
        this.production = production;
    }

    /// <summary>
    /// Builds a non-production loader limited to pages below the given number.
    /// </summary>
    public PageLoader(ExportContext context, int pageNumber) : this(context, false)
    {
        this.pageIndex = pageNumber;
    }

    public void Prepare(bool readAllValues)
    {
        // At this point runner still holds the previous run context, or null on the first call,
        // which makes the last argument false; it is replaced a few lines below.
        PageItem item = new PageItem(
            context,
            (SizeF)context.__n5a616eee63c1dd6af27baeec(),
            runner != null && runner.__n3865672d330ad85cfd61c666());
        // Each call replaces these objects, so anything fetched earlier through GetCache,
        // GetWorkQueue, GetRunner, GetItems or GetStatistics belongs to the previous run.
        cache = new ResultCache();
        workQueue = new WorkQueue();
        runner = new RunContext(this, item, production);
        items = new ItemList();
        statistics = new StatisticsTracker();
        // informationSource must already be set through AttachReader or SetReader, or the calls
        // below fail on null.
        ChunkReader dataSource = informationSource;
        // A range start of 0 means no range, so the reader is set up by the else branch with no
        // length limit.
        if (section.angg != 0)
        {
            // Moves reader to range start position
            while (dataSource.__nfb0d469fcc9dc7dc1bdbd097().Position < section.angg && !readAllValues)
            {
                // Consumes one byte at a time until the position reaches the range start. For
                // example, position 0 and start 100 read 100 bytes. When readAllValues is true the
                // loop does not run, and a -1 at end of stream ends it early.
                if (dataSource.__nfb0d469fcc9dc7dc1bdbd097().ReadByte() == -1)
                {
                    break;
                }
            }

            // First passes the range end, start plus length, so start 100 and length 20 give 120;
            // then the length of 20 becomes the reader's limit.
            dataSource.__nefa3715cf9d4d033b470ef28(section.angg + section.angh);
            dataSource.__nc4145973e663855f636090b4(section.angh);
        }
        else
        {
            dataSource.__n257393b043ad1ff3579b9f17();
            // This is the same unlimited length that AttachReader applies.
            dataSource.__nc4145973e663855f636090b4(int.MaxValue);
        }
        ((IQueueWriter)workQueue).__nf96a026960796e58fd7397d7(informationSource);
    }

    public void WritePages()
    {
        int id;

        // The run context's alternative target, used when the loader's own context cannot act as
        // the page.
        ExportContext target = runner.__nf1e6bd0ebb9c92c642024740().__n25fa4f0ed283f1a16fc5426b();
        PageNode page = context as PageNode;
        // Falls back to the target when the context flag or the reader check is false. If the
        // chosen object is not a PageNode, page is null and nothing happens.
        if (!IsContextPageUsable() || !informationSource.edfo())
        {
            page = target as PageNode;
        }

        if (page != null)
        {
            // With no page index, every page is written. With index 5, a page numbered 4 is
            // written, 5 takes the device branch, and 6 or more is left alone.
            if (!pageIndex.HasValue || page.__n5d61772d439c3c783c02561e() < pageIndex.Value)
            {
                try
                {
                    // Empty pending entries are dropped before the page is written.
                    RemoveEmptyPending();
                    page.__nd62ee694be096b8028446f36();
                    page.__nc723729feedfb7c959a534e7((string)null);

                    runner.__nf1e6bd0ebb9c92c642024740().__n1c2511e3296dead620e527c2(page);
                    // Walks the items in list order. Each must cast to PageItem and its result to
                    // PageNode, or an InvalidCastException escapes.
                    for (id = 0; id < items.__n5a616eee63c1dd6af27baeec(); id++)
                    {
                        PageItem item = (PageItem)items.__n94a8c097c199117cde661a1c(id);
                        ((PageNode)item.__n25fa4f0ed283f1a16fc5426b()).__nddfba0b1e88f415da8db3a5e(page);
                    }
                }
                catch (IOException e)
                {
                    // Only IOException is wrapped, with its original as the inner exception; other
                    // exceptions pass through unchanged.
                    throw new Exception(StringTable.euzi(-924340942), e);
                }
            }
            else if (pageIndex.HasValue && page.__n5d61772d439c3c783c02561e() == pageIndex.Value)
            {
                // Only a DevicePage reacts to the equal case; other page types do nothing.
                if (page is DevicePage)
                {
                    ((DevicePage)page).InternalDevice.admp(pageIndex.Value);
                }
            }
        }
    }

    public void AttachReader(ChunkReader reader) { SetReader(reader, int.MaxValue); }
    public ChunkReader GetReader() { return informationSource; }

    /// <summary>
    /// The limit applies at once, but Prepare later sets a new limit from the range.
    /// </summary>
    public void SetReader(ChunkReader reader, int maxLength)
    {
        informationSource = reader;
        reader.__nc4145973e663855f636090b4(maxLength);
    }

    public TableHeader GetTableHeader() { return informationSource.edex(); }
    internal TableData GetTableData() { return informationSource.edef; }
    /// <summary>
    /// Read only by Prepare, so a range set afterwards takes effect at the next Prepare.
    /// </summary>
    public void SetRange(ChunkRange value) { section = value; }
    public ResultCache GetCache() { return cache; }
    public WorkQueue GetWorkQueue() { return workQueue; }
    public RunContext GetRunner() { return runner; }
    public ItemList GetItems() { return items; }
    public StatisticsTracker GetStatistics() { return statistics; }

    /// <summary>
    /// Processes the next queued item
    /// </summary>
    /// <returns>true if an item was processed, false otherwise</returns>
    public bool ProcessNext() { return ProcessNext(true); }

    /// <summary>
    /// Runs the item obtained from the queue against the run context. Only when the run reports
    /// success does it make the second queue call, and a ReadOnlyItem it returns is written back to
    /// the queue.
    /// </summary>
    public bool ProcessNext(bool readAllValues)
    {
        bool ok;

        // Empty queue => nothing to process
        if (workQueue.__n68a5e3a52ef0846c8409000d())
        {
            // On an empty queue this reader call is made before false is returned, which ends
            // RunProcessingLoop.
            informationSource.edfj();
            ok = false;
        }
        else
        {
            WorkItem journalMark = workQueue.__n344e388e5ec1bd8e9fc25cb5();
            try
            {
                bool successFlag = journalMark.__n032a23ab0a6234783c0e9922(runner);

                if (successFlag)
                {
                    WorkItem journalEntry = (WorkItem)workQueue.__nc2d348b6e2f55fa0f3cc4c4e();
                    if (journalEntry is ReadOnlyItem)
                    {
                        ((IQueueWriter)workQueue).__nf96a026960796e58fd7397d7(journalEntry);
                    }
                }
            }
            catch (ProcessingException)
            {
                // A ProcessingException stops processing only when either run-context check is
                // true. Otherwise it is swallowed and true is returned, so the loop carries on
                // with the next item.
                if (runner.aoxu() || runner.aoxw())
                {
                    return false;
                }
            }
            ok = true;
        }
        return ok;
    }

    /// <summary>
    /// Works on the queue built by the last Prepare, so it must not run before Prepare.
    /// </summary>
    internal void ResetWorkQueue()
    {
        workQueue.__nbfd43820bf57107ce34768bf();
        workQueue.__nc2d348b6e2f55fa0f3cc4c4e();
        workQueue.__nf96a026960796e58fd7397d7(StringTable.euzi(-924326728));
    }

    /// <summary>
    /// Calls ProcessNext(false) until it returns false. A RetryException is reported on standard
    /// error and the loop goes on; an InvalidCastException anywhere ends the whole loop silently.
    /// </summary>
    public void RunProcessingLoop()
    {
        bool cont;

        // This loop skips all erroneous items & processes all the rest
        try
        {
            do
            {
                try
                {
                    cont = ProcessNext(false);
                }
                catch (RetryException)
                {
                    Console.Error.WriteLine(StringTable.euzi(-924335546));
                    cont = true;
                }
            } while (cont);
        }
        catch (InvalidCastException)
        {
        }
    }

    /// <summary>
    /// Prepare must come first, because the queue and run context exist only after it.
    /// </summary>
    public void StartProcessing(bool readFieldValues)
    {
        Prepare(readFieldValues);

        RunProcessingLoop();
    }

    /// <summary>
    /// Differs from ProcessNext in three ways: it makes no reader call on an empty queue, it
    /// swallows every ProcessingException, and it removes a SkippableItem at the head without
    /// running it. In that last case it returns false, which ends RunTryProcessLoop even if items
    /// remain.
    /// </summary>
    public bool TryProcessNext()
    {
        bool ok;
        // Empty queue => nothing to process
        if (workQueue.__n68a5e3a52ef0846c8409000d())
        {
            ok = false;
        }
        else
        {
            WorkItem journalMark = workQueue.__n344e388e5ec1bd8e9fc25cb5();
            if (journalMark is SkippableItem)
            {
                workQueue.__nc2d348b6e2f55fa0f3cc4c4e();
                ok = false;
            }
            else
            {
                try
                {
                    bool successFlag = journalMark.__n032a23ab0a6234783c0e9922(runner);

                    if (successFlag)
                    {
                        WorkItem journalEntry = (WorkItem)workQueue.__nc2d348b6e2f55fa0f3cc4c4e();
                        if (journalEntry is ReadOnlyItem)
                        {
                            ((IQueueWriter)workQueue).__nf96a026960796e58fd7397d7(journalEntry);
                        }
                    }
                }
                catch (ProcessingException)
                {
                }
                // Reached alike after success, failure or a swallowed exception.
                ok = true;
            }
        }
        return ok;
    }

    /// <summary>
    /// Same loop and exception handling as RunProcessingLoop, stepping with TryProcessNext instead.
    /// </summary>
    public void RunTryProcessLoop()
    {
        bool cont;

        // This loop skips all erroneous items & processes all the rest
        try
        {
            do
            {
                try
                {
                    cont = TryProcessNext();
                }
                catch (RetryException)
                {
                    Console.Error.WriteLine(StringTable.euzi(-924335546));
                    cont = true;
                }
            } while (cont);
        }
        catch (InvalidCastException)
        {
        }
    }

    public bool IsEnabled() { return enabled; }
    public void SetIsEnabled(bool value) { enabled = value; }
    public void AddError(string message) { exceptions.Add(new ErrorMessageException(message)); }
    public void SetErrors(IList<System.Exception> value) { exceptions = value; }
    public static bool IsTracing() { return tracing; }
    public static void SetTracing(bool value) { tracing = value; }
    public bool IsActive() { return active; }
    public void SetActive(bool value) { active = value; }
    public bool IsPaused() { return paused; }
    public void SetPaused(bool value) { paused = value; }

    private bool IsContextPageUsable()
    {
        // WritePages uses this flag to decide whether the loader's own context may serve as the
        // page.
        return context.hjud;
    }

    /// <summary>
    /// Never returns null: a null field, including one stored by SetPendingByKey, is replaced with
    /// a new empty map.
    /// </summary>
    internal Dictionary<WorkItem, ResultItem> GetPendingByKey()
    {
        if (pendingByKey == null)
        {
            pendingByKey = new Dictionary<WorkItem, ResultItem>();
        }
        return pendingByKey;
    }

    internal void SetPendingByKey(Dictionary<WorkItem, ResultItem> value)
    {
        pendingByKey = value;
    }

    internal Dictionary<WorkItem, ResultItem> GetResultsByKey()
    {
        if (resultsByKey == null)
        {
            resultsByKey = new Dictionary<WorkItem, ResultItem>();
        }
        return resultsByKey;
    }

    /// <summary>
    /// Merges pending results that share a key and moves them to the results
    /// </summary>
    internal void MergeDuplicates()
    {
        // A null or empty pending map leaves the results untouched.
        if (pendingByKey == null || pendingByKey.Count == 0)
        {
            return;
        }

        // Maps each name value to the first result item stored under it, so later pending entries
        // with that name share the same object.
        Dictionary<string, ResultItem> names = new Dictionary<string, ResultItem>();
        foreach (WorkItem key in pendingByKey.Keys)
        {
            ResultItem mapObject = pendingByKey[key];
            string idFormField = mapObject.__n5ad4f0af1328a83de1d1b797(StringTable.euzi(-924708743));

            if (!names.ContainsKey(idFormField))
            {
                // Looks up a related item. If it exists and its name is already known, that
                // earlier item's merge data, passed through Clone, is merged into this item.
                ResultItem originalMap = mapObject.__ndfb004d1a8353c2a45891748(StringTable.euzi(-924335484));

                if (originalMap != null)
                {
                    string tempKey = originalMap.__n5ad4f0af1328a83de1d1b797(StringTable.euzi(-924708743));
                    if (names.ContainsKey(tempKey))
                    {
                        ResultItem originalForm = names[tempKey];
                        MergeItem originalValueMap = (MergeItem)originalForm.__n94a8c097c199117cde661a1c(StringTable.euzi(-924349891));

                        MergeItem copyValueMap = (MergeItem)originalValueMap.Clone();

                        WorkItem nextValue = originalForm.__n94a8c097c199117cde661a1c(StringTable.euzi(-924349611));
                        WorkItem nextZeroValue = null;
                        if (nextValue != null)
                        {
                            mapObject.__nebe8db1056fcf36cacfaa418(StringTable.euzi(-924349611), nextZeroValue);
                        }

                        // This path stores the item in the results but adds nothing to names, so a
                        // later entry with the same name is not matched to it.
                        PageMerger.aptd(mapObject, copyValueMap);
                        GetResultsByKey()[key] = mapObject;
                    }
                    else
                    {
                        MergeFieldsInternal(key, idFormField, mapObject, names);
                    }
                }
                else
                {
                    MergeFieldsInternal(key, idFormField, mapObject, names);
                }
            }
            else
            {
                // For a repeated name, the key maps to the object already stored for the first
                // entry, not to its own pending item.
                GetResultsByKey()[key] = names[idFormField];
            }
        }

        // Cleared only after the loop, because the map must not change while its keys are being
        // enumerated. Entries that reached no storing branch, such as a flag other than 1 in
        // MergeFieldsInternal, are lost here.
        pendingByKey.Clear();
    }

    private void MergeFieldsInternal(WorkItem key, string name, ResultItem mapObject, Dictionary<string, ResultItem> names)
    {
        // Only a flag of exactly 1 leads to merging and storing; any other value leaves the key
        // out of both results and names.
        int listFlag = mapObject.__nf75dc227bf947750e9d1e9e6(StringTable.euzi(-924607320));
        if (listFlag == 1)
        {
            PageMerger.aptc(mapObject);
            ResultItem copyMap = mapObject;
            GetResultsByKey()[key] = copyMap;
            names[name] = copyMap;
        }
    }

    /// <summary>
    /// Removes pending entries whose content is empty
    /// </summary>
    private void RemoveEmptyPending()
    {
        List<WorkItem> contexts;

        if (pendingByKey == null)
        {
            return;
        }

        // Keys are gathered first and removed in a second loop, because removing from a Dictionary
        // while enumerating its Keys throws InvalidOperationException.
        contexts = new List<WorkItem>();
        foreach (WorkItem key in pendingByKey.Keys)
        {
            ResultItem customData = pendingByKey[key];

            // An entry is treated as empty when the call on its sub-item returns 0.
            if (customData.__ndfb004d1a8353c2a45891748(StringTable.euzi(-924708622)).__n3adc1e7d95fba816c5d8ef7c() == 0)
            {
                contexts.Add(key);
            }
        }

        foreach (WorkItem key in contexts)
        {
            pendingByKey.Remove(key);
        }
    }
}
