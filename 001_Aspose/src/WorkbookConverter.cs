/*
 * Converts a workbook file or stream from one spreadsheet format to another. It loads the workbook
 * once up front, then runs a loader thread and a saver thread side by side. Convert and
 * ConvertStream pick and check the load and save formats and return false for unsupported ones;
 * Run starts the threads and blocks until the saver ends. While the saver writes the preloaded
 * workbook, RowCollector takes rows from the loader into a shared SheetCache and SheetRowProvider
 * feeds rows to the save. The threads hand each sheet over through SheetFinished, sheetActive and
 * the cache flags, polling with sleeps that double from 16 up to 256 ms.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Aspose.Cells;

/// <summary>
/// Workbook format converter.
/// </summary>
internal sealed partial class WorkbookConverter
{
    /// <summary>
    /// Created afresh by each Run and shared by the loader's RowCollector and the saver's
    /// SheetRowProvider; FinishCache only works once Run has created it.
    /// </summary>
    private WorkbookConverter.SheetCache cache;
    /// <summary>
    /// Null means every sheet is tracked through the cache; otherwise a sheet is tracked only when
    /// its flag, looked up by sheet index, is set.
    /// </summary>
    private FlagSet2 sheetFlags;
    /// <summary>
    /// Checked by the handlers and by every wait loop, each of which stops waiting and returns
    /// early once it is true.
    /// </summary>
    private bool cancelled;
    /// <summary>
    /// True while the saver is on a tracked sheet; RowCollector.StartSheet returns it, so the
    /// loader collects a sheet only while the saver has that sheet active.
    /// </summary>
    private bool sheetActive;
    [FieldFlag]
    private Workbook workbook;
    /// <summary>
    /// The hand-over flag. The saver sets it when it starts or refuses a tracked sheet and when the
    /// save ends; the loader waits for it at each sheet start and then clears it.
    /// </summary>
    internal bool SheetFinished;
    /// <summary>
    /// With these values the cache gets 16 slots of 32 row records each, 512 records in all.
    /// </summary>
    private int slotCount = 16;
    private int rowsPerSlot = 32;
    /// <summary>
    /// The row the saver's reader last reached in reader mode, or -1 when there is none; Run resets
    /// both positions to -1.
    /// </summary>
    private int currentRow = -1;
    private int currentColumn = -1;

    public WorkbookConverter()
    {
    }

    /// <summary>
    /// Called after the source workbook has been loaded.
    /// </summary>
    protected void OnWorkbookLoaded(Workbook loaded)
    {
    }

    public int GetCurrentRow()
    {
        return currentRow;
    }

    public int GetCurrentColumn()
    {
        return currentColumn;
    }

    public void FinishCache()
    {
        cache.Finish();
    }

    /// <summary>
    /// Null options let the source format be detected and the save format follow the destination's
    /// extension.
    /// </summary>
    public bool Convert(string source, string destination)
    {
        return Convert(source, (LoadOptions)null, destination, (SaveOptions)null);
    }

    public bool Convert(string source, LoadOptions loadOptions, string destination, SaveOptions saveOptions)
    {
        SaveFormat saveFormat = saveOptions == null ? SaveFormat.Auto : saveOptions.SaveFormat;
        // With no explicit load format the file is sniffed, using the password when one is given,
        // and the detected type must pass the file-format check.
        if (loadOptions == null || loadOptions.LoadFormat == LoadFormat.Auto)
        {
            FileFormatType fileFormat = loadOptions == null || string.IsNullOrEmpty(loadOptions.Password)
                ? FileFormatUtil.DetectFileFormat(source).FileFormatType
                : FileFormatUtil.DetectFileFormat(source, loadOptions.Password).FileFormatType;
            if (!IsSupported(fileFormat))
            {
                return false;
            }
            if (saveFormat == SaveFormat.Auto)
            {
                // The destination's extension decides the save format, with the detected type as
                // the fallback.
                saveFormat = FileFormatUtil.FileFormatToSaveFormat(FileFormatUtil.FromExtension(Path.GetExtension(destination), fileFormat));
            }
        }
        else
        {
            // An explicit load format must be Xlsx or Excel97To2003.
            if (!IsSupported(loadOptions.LoadFormat))
            {
                return false;
            }
            if (saveFormat == SaveFormat.Auto)
            {
                // When FromExtension gives Unknown, the save format follows the load format
                // instead.
                FileFormatType byExtension = FileFormatUtil.FromExtension(Path.GetExtension(destination), FileFormatType.Unknown);
                saveFormat = byExtension == FileFormatType.Unknown
                    ? FileFormatUtil.LoadFormatToSaveFormat(loadOptions.LoadFormat)
                    : FileFormatUtil.FileFormatToSaveFormat(byExtension);
            }
        }
        // The final save format must fall in the numeric range 5 to 10 that IsSupported checks.
        if (!IsSupported(saveFormat))
        {
            return false;
        }
        // The handler and filter set from here on go on the object Copy returns, not on the
        // caller's options.
        loadOptions = loadOptions == null ? new LoadOptions() : loadOptions.Copy();
        // The caller's own handler stays inside ValueCellHandler, which is in force for the
        // up-front load on the next line.
        loadOptions.LightCellsDataHandler = new WorkbookConverter.ValueCellHandler(loadOptions.LightCellsDataHandler);
        // This preloaded workbook is the one the save tasks write; Run then loads the source a
        // second time on the loader thread.
        workbook = new Workbook(source, loadOptions);
        saveOptions = saveOptions == null ? new SaveOptions() : saveOptions.Copy();
        if (saveFormat != saveOptions.SaveFormat)
        {
            saveOptions.SetSaveFormat(saveFormat);
        }
        // Run blocks until the saver thread ends, so true is returned only after the save has run;
        // a thread interruption surfaces as a CellsException.
        Run(new WorkbookConverter.FileLoadTask(this, source, loadOptions), new WorkbookConverter.FileSaveTask(this, destination, saveOptions));
        return true;
    }

    /// <summary>
    /// Stream variant. Both option objects are dereferenced directly, so neither may be null, and
    /// with no destination extension an Auto save format follows the detected or load format.
    /// </summary>
    public bool ConvertStream(Stream source, LoadOptions loadOptions, Stream destination, SaveOptions saveOptions)
    {
        SaveFormat saveFormat = saveOptions.SaveFormat;
        FileFormatType fileFormat;
        if (loadOptions.LoadFormat == LoadFormat.Auto)
        {
            fileFormat = string.IsNullOrEmpty(loadOptions.Password)
                ? FileFormatUtil.DetectFileFormat(source).FileFormatType
                : FileFormatUtil.DetectFileFormat(source, loadOptions.Password).FileFormatType;
            if (!IsSupported(fileFormat))
            {
                return false;
            }
            if (saveOptions.SaveFormat == SaveFormat.Auto)
            {
                saveFormat = FileFormatUtil.FileFormatToSaveFormat(fileFormat);
            }
        }
        else
        {
            if (!IsSupported(loadOptions.LoadFormat))
            {
                return false;
            }
            if (saveOptions.SaveFormat == SaveFormat.Auto)
            {
                saveFormat = FileFormatUtil.LoadFormatToSaveFormat(loadOptions.LoadFormat);
            }
        }
        if (!IsSupported(saveFormat))
        {
            return false;
        }
        loadOptions = loadOptions.Copy();
        loadOptions.LightCellsDataHandler = new WorkbookConverter.ValueCellHandler(loadOptions.LightCellsDataHandler);
        // The position is restored after the up-front load, so the loader thread reads the stream
        // again from the same place.
        long position = source.Position;
        workbook = new Workbook(source, loadOptions);
        source.Position = position;
        saveOptions = saveOptions.Copy();
        if (saveFormat != saveOptions.SaveFormat)
        {
            saveOptions.SetSaveFormat(saveFormat);
        }
        Run(new WorkbookConverter.StreamLoadTask(this, source, loadOptions), new WorkbookConverter.StreamSaveTask(this, destination, saveOptions));
        return true;
    }

    /// <summary>
    /// Accepts the numeric values 5 to 10, plus Excel95 and Xlt.
    /// </summary>
    private bool IsSupported(FileFormatType format)
    {
        int value = (int)format;
        return (value >= 5 && value <= 10) || format == FileFormatType.Excel95 || format == FileFormatType.Xlt;
    }

    private bool IsSupported(LoadFormat format)
    {
        return format == LoadFormat.Xlsx || format == LoadFormat.Excel97To2003;
    }

    private bool IsSupported(SaveFormat format)
    {
        int value = (int)format;
        return value >= 5 && value <= 10;
    }

    /// <summary>
    /// Runs loading and saving on two threads and waits while both are alive. Once either thread
    /// ends, it also waits for the saver to finish before returning.
    /// </summary>
    private void Run(WorkbookConverter.LoadTask loadTask, WorkbookConverter.SaveTask saveTask)
    {
        // State from any earlier run is cleared before the threads exist, so the first sheet's
        // hand-over starts with SheetFinished false.
        sheetActive = false;
        SheetFinished = false;
        currentRow = -1;
        currentColumn = -1;
        // The sheet order filter and all the handlers below are installed before either thread
        // starts, so both threads see them from the start.
        PrepareSheetOrder(workbook, loadTask.Options);
        Thread loader = ThreadFactory.Create(loadTask);
        Thread saver = ThreadFactory.Create(saveTask);
        loadTask.Options.ParseOnLoad = false;
        cache = new WorkbookConverter.SheetCache(slotCount, rowsPerSlot);
        // RowCollector replaces the ValueCellHandler that the up-front load used.
        loadTask.Options.LightCellsDataHandler = new WorkbookConverter.RowCollector(this);
        // The caller's cells provider, if any, is kept inside SheetRowProvider, which merges its
        // rows with the workbook's rows.
        saveTask.Options.CellsProvider = new WorkbookConverter.SheetRowProvider(this, saveTask.Options.CellsProvider);
        loader.Start();
        saver.Start();
        try
        {
            // Polls once a second, logging each time, while both threads live; once either ends,
            // only the saver is joined.
            while (loader.IsAlive && saver.IsAlive)
            {
                Thread.Sleep(1000);
                Log(StringTable.Decode(-301283286));
            }
            saver.Join();
        }
        catch (Exception)
        {
            throw new CellsException(ExceptionType.Interrupted, StringTable.Decode(-301283298));
        }
    }

    /// <summary>
    /// Works out the order in which the sheets are loaded and which sheets are tracked.
    /// </summary>
    private void PrepareSheetOrder(Workbook source, LoadOptions options)
    {
        // A snapshot of the sheets by index, compared below with the order in which the worksheet
        // collection enumerates them.
        Worksheet[] sheets = new Worksheet[source.Worksheets.Count];
        for (int i = 0; i < sheets.Length; i++)
        {
            sheets[i] = source.Worksheets[i];
        }
        // The hook runs after the snapshot and before the order is worked out; its body here is
        // empty.
        OnWorkbookLoaded(source);
        sheetFlags = null;
        int[] order = null;
        int count = 0;
        // While enumeration matches index order, only count grows. At the first sheet out of
        // place, order is created with identity entries for the sheets before it; after that each
        // sheet's index is appended, using sheet.Index when it points back to the same object.
        // Example: sheets enumerated as indexes 0, 2, 1 give the order [0, 2, 1]. A sheet not
        // found in the snapshot starts flag tracking, once.
        foreach (Worksheet sheet in source.Worksheets)
        {
            if (order != null)
            {
                int index = sheet.Index;
                if (index >= sheets.Length || (object)sheets[index] != sheet)
                {
                    index = IndexOfSheet(sheets, sheet, 0);
                }
                if (index >= 0)
                {
                    order[count++] = index;
                    if (sheetFlags != null)
                    {
                        sheetFlags[index] = true;
                    }
                }
                else if (sheetFlags == null)
                {
                    CreateSheetFlags(source, sheet);
                }
            }
            else if ((object)sheets[count] != sheet)
            {
                int index = IndexOfSheet(sheets, sheet, count + 1);
                if (index >= 0)
                {
                    order = new int[sheets.Length];
                    order[count] = index;
                    for (int i = 0; i < count; i++)
                    {
                        order[i] = i;
                    }
                    count++;
                    if (sheetFlags != null)
                    {
                        sheetFlags[sheet.Index] = true;
                    }
                }
                else if (sheetFlags == null)
                {
                    CreateSheetFlags(source, sheet);
                }
            }
            else
            {
                count++;
                if (sheetFlags != null)
                {
                    sheetFlags[sheet.Index] = true;
                }
            }
            // The loop stops as soon as every sheet in the snapshot has been placed.
            if (count == sheets.Length)
            {
                break;
            }
        }
        if (order != null)
        {
            // The order is trimmed to the sheets actually placed before it becomes the filter's
            // loading order.
            if (count < order.Length)
            {
                int[] trimmed = new int[count];
                Array.Copy(order, 0, trimmed, 0, count);
                order = trimmed;
            }
            options.LoadFilter = new WorkbookConverter.SheetOrderFilter(options.LoadFilter, order);
            return;
        }
        // In natural order, the caller's filter is wrapped without a sheet order; a plain filter with
        // the fixed option mask is used when there is none.
        options.LoadFilter = options.LoadFilter == null
            ? new LoadFilter((LoadDataFilterOptions)83886143)
            : new WorkbookConverter.SheetOrderFilter(options.LoadFilter, null);
    }

    /// <summary>
    /// Searches by object identity from start onward; returns -1 when the sheet is not there.
    /// </summary>
    private static int IndexOfSheet(Worksheet[] sheets, Worksheet sheet, int start)
    {
        for (int i = start; i < sheets.Length; i++)
        {
            if ((object)sheets[i] == sheet)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Makes one flag per worksheet and sets a range starting at 0, with sheet.Index as the second
    /// argument; later sheets are flagged as they are placed.
    /// </summary>
    private void CreateSheetFlags(Workbook source, Worksheet sheet)
    {
        sheetFlags = FlagSet2.Create(source.Worksheets.Count);
        sheetFlags.SetRange(0, sheet.Index, true);
    }

    private static void Log(string message)
    {
        Console.WriteLine(message);
    }

    /// <summary>
    /// The abstract format convert task base class.
    /// </summary>
    private abstract class SheetStateBase
    {
        /// <summary>
        /// The index of the cache slot the saver reads; SheetRowProvider advances it while it is
        /// below SheetCount minus one.
        /// </summary>
        internal int CurrentSlot;

        internal int SheetCount;

        /// <summary>
        /// Set by the saver when it leaves a tracked sheet before loading has ended; RowCollector
        /// then refuses rows and cells, and clears the flag at its next sheet start.
        /// </summary>
        internal bool Abandoned;

        internal abstract int GetIndex();

        internal abstract int Advance();

        internal abstract int GetIndex(int row);

        /// <summary>
        /// Set by RowCollector at each sheet start; the saver takes slot 0 once it is false, and
        /// waits while it is true and Loaded is false.
        /// </summary>
        internal bool Pending = true;

        /// <summary>
        /// Marks that loading of the current sheet has ended. The load tasks set it when their load
        /// returns, and RowCollector sets it at a sheet start before handing over. Starting as true
        /// lets the first sheet start without touching a slot.
        /// </summary>
        internal bool Loaded = true;

        /// <summary>
        /// Once true, the saver's NextRow takes rows from the worksheet reader and the caller's
        /// provider instead of from the cache.
        /// </summary>
        internal bool Exhausted = true;
    }

    /// <summary>
    /// Loads the source file into a workbook.
    /// </summary>
    private sealed class FileLoadTask : WorkbookConverter.LoadTask
    {
        private readonly string path;

        internal FileLoadTask(WorkbookConverter converter, string path, LoadOptions options)
            : base(converter, options)
        {
            this.path = path;
        }

        /// <summary>
        /// The body of the load task. It loads the source again with Options, whose handler Run set
        /// to RowCollector, and then sets cache.Loaded to release a waiting saver. A CellsException
        /// passes through unchanged; any other exception is wrapped as an IO CellsException with
        /// its cause kept.
        /// </summary>
        [BoolFlag(false)]
        public override void Dispose()
        {
            try
            {
                new Workbook(path, Options);
                Converter.cache.Loaded = true;
            }
            catch (CellsException e)
            {
                throw e;
            }
            catch (Exception c)
            {
                throw new CellsException(ExceptionType.IO, StringTable.Decode(-301283121), c);
            }
        }
    }

    /// <summary>
    /// Load filter that applies the sheet loading order.
    /// </summary>
    private sealed class SheetOrderFilter : LoadFilter
    {
        /// <summary>
        /// The wrapped load filter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly LoadFilter inner;

        /// <summary>
        /// The loaded sheet list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int[] order;

        /// <summary>
        /// A null order stands for natural order; it is what SheetsInLoadingOrder returns.
        /// </summary>
        internal SheetOrderFilter(LoadFilter inner, int[] order)
        {
            this.inner = inner;
            this.order = order;
        }

        public override int[] SheetsInLoadingOrder
        {
            get { return order; }
        }

        /// <summary>
        /// After the wrapped filter has chosen its options for the sheet, only the bits also in the
        /// fixed mask are kept.
        /// </summary>
        public override void StartSheet(Worksheet sheet)
        {
            inner.StartSheet(sheet);
            LoadDataFilterOptions &= (LoadDataFilterOptions)83886143;
        }
    }

    /// <summary>
    /// Saves the workbook to a file.
    /// </summary>
    private sealed class FileSaveTask : WorkbookConverter.SaveTask
    {
        private readonly string path;

        internal FileSaveTask(WorkbookConverter converter, string path, SaveOptions options)
            : base(converter, options)
        {
            this.path = path;
        }

        /// <summary>
        /// Saves the preloaded workbook while SheetRowProvider supplies rows. Afterwards it clears
        /// sheetActive and sets SheetFinished, so a loader waiting at a sheet start can go on.
        /// Exceptions are handled as in the load tasks.
        /// </summary>
        [BoolFlag(false)]
        public override void Dispose()
        {
            try
            {
                Converter.workbook.Save(path, Options);
                Converter.sheetActive = false;
                Converter.SheetFinished = true;
            }
            catch (CellsException e)
            {
                throw e;
            }
            catch (Exception c)
            {
                throw new CellsException(ExceptionType.IO, StringTable.Decode(-301283121), c);
            }
        }
    }

    /// <summary>
    /// Cache of rows read from the source file.
    /// </summary>
    private sealed partial class SheetCache : WorkbookConverter.SheetStateBase
    {
        /// <summary>
        /// All parse tasks.
        /// </summary>
        internal WorkbookConverter.SheetSlot[] Slots;

        /// <summary>
        /// All slots and their records are allocated here, before loading starts.
        /// </summary>
        internal SheetCache(int slotCount, int rowsPerSlot)
        {
            Slots = new WorkbookConverter.SheetSlot[slotCount];
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i] = new WorkbookConverter.SheetSlot(rowsPerSlot);
            }
        }
    }

    /// <summary>
    /// Provides the cached rows to the saving workbook.
    /// </summary>
    private sealed class SheetRowProvider : LightCellsDataProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly WorkbookConverter converter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool hasInner;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly LightCellsDataProvider inner;

        /// <summary>
        /// Whether the current sheet is tracked: tracked sheets use the cache until it is
        /// exhausted, and the others go straight to the worksheet reader.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool tracked;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WorkbookConverter.SheetSlot slot;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISheetReader reader;

        /// <summary>
        /// The last node the reader returned; its depth is used as a row index.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TreeNode node;

        /// <summary>
        /// The row of node, or -1 once the reader has no more nodes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int nodeRow;

        /// <summary>
        /// The last row the caller's provider returned: -1 before it is first asked, and -2 once it
        /// has run out.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int innerRow;

        internal SheetRowProvider(WorkbookConverter converter, LightCellsDataProvider inner)
        {
            this.converter = converter;
            this.inner = inner;
            hasInner = inner != null;
        }

        /// <summary>
        /// If the previous tracked sheet is still loading, marks the cache abandoned and waits for
        /// Loaded. It sleeps 16, 32, 64, 128 and then 256 ms per round, until loading ends or the
        /// run is cancelled.
        /// </summary>
        public bool StartSheet(int sheetIndex)
        {
            if (tracked && !converter.cache.Loaded)
            {
                converter.cache.Abandoned = true;
                try
                {
                    int delay = 16;
                    Thread.Sleep(delay);
                    while (!converter.cancelled && !converter.cache.Loaded)
                    {
                        if (delay < 256)
                        {
                            delay <<= 1;
                        }
                        Thread.Sleep(delay);
                    }
                }
                catch (Exception)
                {
                    throw new CellsException(ExceptionType.Interrupted, StringTable.Decode(-301283194));
                }
            }
            // Tracking is worked out per sheet, so sheetFlags decides which sheets use the cache.
            tracked = converter.sheetFlags == null || converter.sheetFlags[sheetIndex];
            // A refused sheet still sets SheetFinished when it is tracked, so a loader waiting at
            // its sheet start is released; sheetActive false then makes the loader skip the sheet.
            if (converter.cancelled || hasInner && !inner.StartSheet(sheetIndex))
            {
                if (tracked)
                {
                    converter.sheetActive = false;
                    converter.SheetFinished = true;
                }
                return false;
            }
            // Setting SheetFinished here is the saver's signal that lets RowCollector.StartSheet
            // go on to collect this sheet.
            if (tracked)
            {
                converter.sheetActive = true;
                converter.SheetFinished = true;
            }
            // A fresh reader over the preloaded sheet, with innerRow set back to -1, restarts the
            // row merge below.
            reader = new RowReader(converter.workbook.Worksheets[sheetIndex]);
            innerRow = -1;
            return !converter.cancelled;
        }

        public int NextRow()
        {
            if (converter.cancelled)
            {
                return -1;
            }
            // Reader mode: rows from the worksheet reader and from the caller's provider are
            // merged in ascending order, and each row is reported once. Example: reader rows 3 and
            // 5 with provider rows 1 and 3 give 1, 3, 5. Without a provider, the reader is
            // advanced on every call and its row is returned. Once the reader is done, the
            // provider's rows are passed straight through.
            if (!tracked || converter.cache.Exhausted)
            {
                if (innerRow < 0 || innerRow == nodeRow)
                {
                    node = reader.Format();
                    if (node == null)
                    {
                        nodeRow = -1;
                        converter.currentRow = -1;
                        if (!hasInner)
                        {
                            return -1;
                        }
                        return inner.NextRow();
                    }
                    nodeRow = node.GetDepth();
                    converter.currentRow = nodeRow;
                }
                else if (nodeRow < 0)
                {
                    return inner.NextRow();
                }
                if (!hasInner)
                {
                    return nodeRow;
                }
                // The provider is asked again only when it has not been asked yet or lags behind
                // the reader; a negative answer is stored as -2.
                if (innerRow == -1 || (innerRow >= 0 && innerRow < nodeRow))
                {
                    innerRow = inner.NextRow();
                    if (innerRow < 0)
                    {
                        innerRow = -2;
                    }
                }
                else if (innerRow > nodeRow)
                {
                    // The reader row was returned last; moves the reader on and keeps the inner row.
                    node = reader.Format();
                    if (node == null)
                    {
                        nodeRow = -1;
                        converter.currentRow = -1;
                        return innerRow;
                    }
                    nodeRow = node.GetDepth();
                    converter.currentRow = nodeRow;
                }
                // The smaller of the two rows is returned; a finished provider or a larger
                // provider row yields the reader's row.
                if (innerRow < 0 || innerRow > nodeRow)
                {
                    return nodeRow;
                }
                return innerRow;
            }
            // Cache mode. On a fresh sheet the reader is advanced first. Then slot 0 is taken when
            // the cache is not pending; the cache is marked exhausted when loading has already
            // ended; otherwise the saver polls with doubling sleeps and returns -1 on cancel.
            if (innerRow < 0)
            {
                node = reader.Format();
                nodeRow = node == null ? -1 : node.GetDepth();
                if (!converter.cache.Pending)
                {
                    slot = converter.cache.Slots[0];
                }
                else if (converter.cache.Loaded)
                {
                    converter.cache.Exhausted = true;
                }
                else
                {
                    try
                    {
                        int delay = 16;
                        while (true)
                        {
                            Thread.Sleep(delay);
                            if (converter.cancelled)
                            {
                                return -1;
                            }
                            if (!converter.cache.Pending)
                            {
                                slot = converter.cache.Slots[0];
                                break;
                            }
                            if (converter.cache.Loaded)
                            {
                                converter.cache.Exhausted = true;
                                break;
                            }
                            if (delay < 256)
                            {
                                delay <<= 1;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw new CellsException(ExceptionType.Interrupted, StringTable.Decode(-301283194));
                    }
                }
            }
            // Moves to the next slot while one remains below SheetCount; cache mode always returns
            // -1.
            if (converter.cache.SheetCount > 0 && converter.cache.CurrentSlot + 1 < converter.cache.SheetCount)
            {
                converter.cache.CurrentSlot++;
                slot = converter.cache.Slots[converter.cache.CurrentSlot];
            }
            return -1;
        }

        public int NextCell()
        {
            return -1;
        }

        /// <summary>
        /// Row and cell starts are passed on only when a caller's provider exists.
        /// </summary>
        public void StartRow(Row row)
        {
            if (hasInner)
            {
                inner.StartRow(row);
            }
        }

        public void StartCell(Cell cell)
        {
            if (hasInner)
            {
                inner.StartCell(cell);
            }
        }

        public bool IsGatherString()
        {
            return !hasInner || inner.IsGatherString();
        }
    }

    /// <summary>
    /// Keeps only the cells whose values have to be computed while loading.
    /// </summary>
    private sealed class ValueCellHandler : LightCellsDataHandler
    {
        /// <summary>
        /// Indicates the link user light cells data handler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool hasInner;

        /// <summary>
        /// The light cells data handler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly LightCellsDataHandler inner;

        /// <summary>
        /// Set at each sheet start from whether the workbook has been calculated, and passed to the
        /// formula checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool needsCalculation;

        public ValueCellHandler()
        {
            hasInner = false;
            inner = null;
        }

        /// <summary>
        /// A null handler leaves hasInner false, so every callback below accepts without
        /// delegating.
        /// </summary>
        public ValueCellHandler(LightCellsDataHandler inner)
        {
            if (inner != null)
            {
                hasInner = true;
                this.inner = inner;
                return;
            }
            hasInner = false;
            this.inner = null;
        }

        public bool StartSheet(Worksheet sheet)
        {
            needsCalculation = !sheet.Workbook.HasCalculated();
            return !hasInner || inner.StartSheet(sheet);
        }

        public bool StartRow(int rowIndex)
        {
            return !hasInner || inner.StartRow(rowIndex);
        }

        public bool ProcessRow(Row row)
        {
            return !hasInner || inner.ProcessRow(row);
        }

        public bool StartCell(int columnIndex)
        {
            return !hasInner || inner.StartCell(columnIndex);
        }

        /// <summary>
        /// Keeps a cell when the caller's handler keeps it. Otherwise only formula cells that are
        /// volatile, need calculation or have dependencies are kept, and every other cell is
        /// dropped. A formula cell's Data.Value must be a FormulaCell, or the cast throws.
        /// </summary>
        public bool ProcessCell(Cell cell)
        {
            if (hasInner && inner.ProcessCell(cell))
            {
                return true;
            }
            if (cell.IsFormula)
            {
                FormulaCell formula = (FormulaCell)cell.Data.Value;
                if (formula.IsVolatile() || formula.RequiresCalculation(needsCalculation) || formula.HasDependencies(needsCalculation))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The format converter save task.
    /// </summary>
    private abstract class SaveTask : WorkerTask
    {
        /// <summary>
        /// The converter.
        /// </summary>
        internal readonly WorkbookConverter Converter;

        internal readonly SaveOptions Options;

        /// <summary>
        /// The body of the save run, supplied by the file and stream save tasks.
        /// </summary>
        public abstract void Dispose();

        protected SaveTask(WorkbookConverter converter, SaveOptions options)
        {
            Converter = converter;
            Options = options;
        }
    }

    /// <summary>
    /// Format convert task.
    /// </summary>
    private sealed partial class SheetSlot : WorkbookConverter.SheetStateBase
    {
        /// <summary>
        /// The cache cell data container.
        /// </summary>
        internal BorderStyles Rows;

        /// <summary>
        /// The cache row data container.
        /// </summary>
        internal CellRecord4[] Records;

        /// <summary>
        /// Allocates capacity row records up front, each one a new empty record.
        /// </summary>
        internal SheetSlot(int capacity)
        {
            Rows = new BorderStyles();
            Records = new CellRecord4[capacity];
            for (int i = 0; i < Records.Length; i++)
            {
                Records[i] = new CellRecord4();
            }
        }
    }

    /// <summary>
    /// Loads the source stream into a workbook.
    /// </summary>
    private sealed class StreamLoadTask : WorkbookConverter.LoadTask
    {
        /// <summary>
        /// The source file stream.
        /// </summary>
        private readonly Stream stream;

        internal StreamLoadTask(WorkbookConverter converter, Stream stream, LoadOptions options)
            : base(converter, options)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Works like the file load task, but reads the stream, whose position ConvertStream
        /// restored after the up-front load.
        /// </summary>
        [BoolFlag(false)]
        public override void Dispose()
        {
            try
            {
                new Workbook(stream, Options);
                Converter.cache.Loaded = true;
            }
            catch (CellsException e)
            {
                throw e;
            }
            catch (Exception c)
            {
                throw new CellsException(ExceptionType.IO, StringTable.Decode(-301283121), c);
            }
        }
    }

    /// <summary>
    /// The light cells data handler that collects the loaded rows into the cache.
    /// </summary>
    private sealed class RowCollector : LightCellsDataHandler
    {
        /// <summary>
        /// The linked converter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly WorkbookConverter converter;

        /// <summary>
        /// Slot 0 of the cache, taken at each sheet start; it is null until the first sheet starts.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WorkbookConverter.SheetSlot slot;

        /// <summary>
        /// The internal row to cache row.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BorderStyles rowKey = new BorderStyles();

        internal RowCollector(WorkbookConverter converter)
        {
            this.converter = converter;
        }

        /// <summary>
        /// The loader side of the sheet hand-over. If the saver abandoned the last sheet, loading
        /// is marked as ended and the flag is cleared. If the saver has not started the next sheet
        /// yet, Loaded is set to release it, and the loader polls until SheetFinished is set. On
        /// the first sheet Loaded is still true from its initializer, so the null slot is never
        /// touched. The flags are then reset, and the sheet is collected only if the saver has
        /// marked it active.
        /// </summary>
        public bool StartSheet(Worksheet sheet)
        {
            if (converter.cache.Abandoned)
            {
                converter.cache.Loaded = true;
                // Slot still holds slot 0, assigned when the previous sheet started.
                slot.Loaded = true;
                converter.cache.Abandoned = false;
            }
            if (!converter.SheetFinished)
            {
                if (!converter.cache.Loaded)
                {
                    converter.cache.Loaded = true;
                    slot.Loaded = true;
                }
                try
                {
                    int delay = 16;
                    Thread.Sleep(delay);
                    while (!converter.cancelled && !converter.SheetFinished)
                    {
                        if (delay < 256)
                        {
                            delay <<= 1;
                        }
                        Thread.Sleep(delay);
                    }
                }
                catch (Exception)
                {
                    throw new CellsException(ExceptionType.Interrupted, StringTable.Decode(-301283140));
                }
                if (converter.cancelled)
                {
                    return false;
                }
            }
            converter.SheetFinished = false;
            converter.cache.Pending = true;
            converter.cache.Loaded = false;
            slot = converter.cache.Slots[0];
            return !converter.cancelled && converter.sheetActive;
        }

        public bool StartRow(int rowIndex)
        {
            return !converter.cancelled && !converter.cache.Abandoned;
        }

        public bool ProcessRow(Row row)
        {
            if (converter.cancelled || converter.cache.Abandoned)
            {
                return false;
            }
            // The row's key is resolved using the shared rowKey buffer before it goes into the
            // cache.
            BorderStyles key = row.Node.ResolveKey(rowKey, 31);
            converter.cache.AddRow(key);
            // Stops taking rows once the saver has moved past this sheet or has finished saving.
            return !converter.cancelled && !converter.SheetFinished;
        }

        public bool StartCell(int columnIndex)
        {
            return !converter.cancelled && !converter.cache.Abandoned && !slot.Abandoned;
        }

        public bool ProcessCell(Cell cell)
        {
            if (converter.cancelled || converter.cache.Abandoned || slot.Abandoned)
            {
                return false;
            }
            // The cell's data goes into the slot; returning false keeps the loader from holding on
            // to the cell itself.
            slot.Add(cell.Data);
            return false;
        }
    }

    /// <summary>
    /// Saves the workbook to a stream.
    /// </summary>
    private sealed class StreamSaveTask : WorkbookConverter.SaveTask
    {
        private readonly Stream stream;

        internal StreamSaveTask(WorkbookConverter converter, Stream stream, SaveOptions options)
            : base(converter, options)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Works like the file save task, but writes to the stream.
        /// </summary>
        [BoolFlag(false)]
        public override void Dispose()
        {
            try
            {
                Converter.workbook.Save(stream, Options);
                Converter.sheetActive = false;
                Converter.SheetFinished = true;
            }
            catch (CellsException e)
            {
                throw e;
            }
            catch (Exception c)
            {
                throw new CellsException(ExceptionType.IO, StringTable.Decode(-301283121), c);
            }
        }
    }

    /// <summary>
    /// The format converter load task.
    /// </summary>
    private abstract class LoadTask : WorkerTask
    {
        /// <summary>
        /// The converter.
        /// </summary>
        internal readonly WorkbookConverter Converter;

        /// <summary>
        /// The converter load options.
        /// </summary>
        internal readonly LoadOptions Options;

        /// <summary>
        /// The body of the load run, supplied by the file and stream load tasks.
        /// </summary>
        public abstract void Dispose();

        protected LoadTask(WorkbookConverter converter, LoadOptions options)
        {
            Converter = converter;
            Options = options;
        }
    }
}
