/*
 * Reads a binary diagram document into a Diagram object, and provides a few small record, value
 * and counter types used during the load. DiagramLoader5 drives the load. Execute2 opens the
 * stream, makes the root record its context, and then calls one Process method per top-level
 * record kind. Each Process method finds its child record and hands it to a dedicated loader that
 * fills the shared Diagram. Order matters: stylesheets and masters are read before pages, master
 * names are matched by position once all masters exist, and page order and back-page links are
 * settled only after every page has been added. UsageCounter is a process-wide singleton that adds
 * up counts under locks and may start a background refresh, while UShortValue converts other
 * property values to a 16-bit unsigned number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Diagram;

#region Internal Classes

// Handles data connection data.
internal sealed class DataConnectionLoader2 : ProcessorBase
{
    /// <summary>
    /// The diagram and the connection to fill, both given by the caller; OnProcess writes into the
    /// connection object in place.
    /// </summary>
    Diagram diagram;
    DataConnection dataConn;

    public DataConnectionLoader2(Diagram d, DataConnection dc, DisposableBase parent)
        : base(d.GetContext(), parent)
    {
        diagram = d;
        dataConn = dc;
    }

    protected void Initialize()
    { }

    /// <summary>
    /// Copies each attribute from the source into the connection. Every key except ID falls back to
    /// the connection's current value, so an attribute missing from the source leaves that property
    /// unchanged. A missing ID instead becomes 0, cast to uint.
    /// </summary>
    protected override void OnProcess()
    {
        dataConn.ID = (uint)GetSource().GetData("ID", 0);
        dataConn.FileName = GetSource().GetData("FileName", dataConn.FileName);
        dataConn.ConnectionString = GetSource().GetData("ConnectionString", dataConn.ConnectionString);
        dataConn.Command = GetSource().GetData("Command", dataConn.Command);
        dataConn.Timeout = GetSource().GetData("Timeout", dataConn.Timeout);
        dataConn.AlwaysUseConnectionFile = GetSource().GetData("AlwaysUseConnectionFile", dataConn.AlwaysUseConnectionFile);
    }
}

/// <summary>
/// Process-wide counter of processed items, kept as one long total and one decimal total. Each
/// total has its own lock, and the time of the last refresh sits under a third lock. Adding to a
/// total may start ServiceProxy's Refresh on a new thread. Reading a total returns it and resets it
/// to zero.
/// </summary>
[ReflectionSkip]
internal sealed class UsageCounter : INumericData
{
    /// <summary>
    /// Ticks are 100 ns, so 60 * 1000 * 1000 * 10 = 600,000,000 ticks is one minute.
    /// </summary>
    const long MINUTE = 60 * 1000 * 1000L * 10;
    /// <summary>
    /// Threshold that the long running total must exceed before the short-interval refresh check
    /// applies.
    /// </summary>
    const int EVALUATE_MEMORY_SIZE_PERIOD = 30;
    /// <summary>
    /// Same threshold for the decimal running total.
    /// </summary>
    const decimal EVALUATE_DECIMAL_PERIOD = 100;
    /// <summary>
    /// The single shared instance; the constructor is private, so callers reach it only through
    /// GetInstance.
    /// </summary>
    static readonly INumericData gGlobalCounter = new UsageCounter();
    long[] lastMemoryEvaluationTime;
    long[] longOffsets;
    int[] indices;
    object sourceObject;
    object cachedObject;
    long[] totalMinuteMemoryUsage;
    object tagObject;
    long[] longRanges;
    object defaultObject;
    /// <summary>
    /// One-element arrays hold the running totals; currentValue10 is guarded by lockObj10 and
    /// currentValue by lockObj.
    /// </summary>
    decimal[] currentValue10 = {0};
    long[] currentValue = {0};
    readonly object lockObj = new object();
    readonly object lockObj10 = new object();
    /// <summary>
    /// Time of the last refresh, in ticks, guarded by syncRoot. It starts at 0, so the first
    /// evaluating increment sees a huge gap and always triggers a refresh.
    /// </summary>
    long[] sample = new long[]{0};
    readonly object syncRoot = new object();

    /// <summary>
    /// Allocates the one-element holder arrays and sets each to -1, except the index, which is set
    /// to 0.
    /// </summary>
    UsageCounter()
    {
        SetSourceObject(new object());
        SetCachedObject(new object());
        SetDefaultObject(new object());
        SetLastMemoryEvaluationTime(new long[1]);
        SetLongOffsets(new long[1]);
        SetTotalMinuteMemoryUsage(new long[1]);
        SetIndices(new int[1]);
        SetLongRanges(new long[1]);
        GetLastMemoryEvaluationTime()[0] = -1;
        GetIndices()[0] = 0;
        GetLongOffsets()[0] = -1;
        GetTotalMinuteMemoryUsage()[0] = -1;
        GetLongRanges()[0] = -1;
    }

    public static INumericData GetInstance()
    {
        return gGlobalCounter;
    }

    public long[] GetLastMemoryEvaluationTime()
    {
        return lastMemoryEvaluationTime;
    }

    void SetLastMemoryEvaluationTime(long[] value)
    {
        lastMemoryEvaluationTime = value;
    }

    public long[] GetLongOffsets()
    {
        return longOffsets;
    }

    void SetLongOffsets(long[] value)
    {
        longOffsets = value;
    }

    public int[] GetIndices()
    {
        return indices;
    }

    void SetIndices(int[] value)
    {
        indices = value;
    }

    public object GetSourceObject()
    {
        return sourceObject;
    }

    void SetSourceObject(object value)
    {
        sourceObject = value;
    }

    public object GetCachedObject()
    {
        return cachedObject;
    }

    void SetCachedObject(object value)
    {
        cachedObject = value;
    }

    public long[] GetTotalMinuteMemoryUsage()
    {
        return totalMinuteMemoryUsage;
    }

    void SetTotalMinuteMemoryUsage(long[] value)
    {
        totalMinuteMemoryUsage = value;
    }

    public object GetTagObject()
    {
        return tagObject;
    }

    public long[] GetLongRanges()
    {
        return longRanges;
    }

    void SetLongRanges(long[] value)
    {
        longRanges = value;
    }

    public object GetDefaultObject()
    {
        return defaultObject;
    }

    void SetDefaultObject(object value)
    {
        defaultObject = value;
    }

    /// <summary>
    /// Reads the last refresh time under syncRoot. Monitor.Exit runs only if Enter actually took
    /// the lock, so an exception during Enter does not release a lock that was never held.
    /// </summary>
    long GetLastSampleTime()
    {
        long result = 0;
        bool gotLock = false;

        try
        {
            System.Threading.Monitor.Enter(syncRoot,
                ref gotLock);

            result = sample[0];
        }
        finally
        {
            if (gotLock)
                System.Threading.Monitor.Exit(syncRoot);
        }

        return result;
    }

    /// <summary>
    /// Stores the refresh time under the same lock GetLastSampleTime uses, so a reader never sees a
    /// half-written 64-bit value.
    /// </summary>
    void SetLastSampleTime(long sampleTime)
    {
        bool gotLock = false;

        try
        {
            System.Threading.Monitor.Enter(syncRoot,
                ref gotLock);

            sample[0] = sampleTime;
        }
        finally
        {
            if (gotLock)
                System.Threading.Monitor.Exit(syncRoot);
        }
    }

    /// <summary>
    /// Shortcut that always asks for the refresh evaluation.
    /// </summary>
    public void IncrementDevicesProcessed(decimal increaseByNumber)
    {
        IncrementDevicesProcessed(increaseByNumber, true);
    }

    public void IncrementDevicesProcessed(long increaseByNumber)
    {
        IncrementDevicesProcessed(increaseByNumber, true);
    }

    /// <summary>
    /// Adds to the long total and, when evaluateUsage is true, decides whether to start a
    /// background refresh from the elapsed time and the new total.
    /// </summary>
    public void IncrementDevicesProcessed(long increaseByNumber, bool evaluateUsage)
    {
        // When ServiceProxy.GetDefaults() casts to 0, Release is called on the shared proxy before
        // counting.
        if ((int)ServiceProxy.GetDefaults() == 0)
        {
            ServiceProxy.GetInstance().Release();
        }

        long numberOfDevicesProcessed = 0;

        bool gotLock = false;
        object lockObject = null;

        try
        {
            // Records which object was locked, so the finally block exits exactly that monitor.
            System.Threading.Monitor.Enter(
                lockObject = lockObj, ref gotLock);

            currentValue[0] = currentValue[0] + increaseByNumber;
            // Captures the total while the lock is still held; the threshold test below uses this
            // snapshot and not a later value.
            numberOfDevicesProcessed = currentValue[0];
        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        if (evaluateUsage)
        {
            bool evaluate = false;
            DateTime dtTmpEvaluate = DateTime.Now;
            long difference = dtTmpEvaluate.Ticks - GetLastSampleTime();

            // More than 12 hours (12 * 60 * MINUTE) since the last refresh always triggers one.
            if ((difference > (12 * 60 * MINUTE)))
            {
                evaluate = true;
            }
            else
            {
                // Otherwise a refresh needs both more than 5 seconds (MINUTE / 12 = 50,000,000
                // ticks) and a running total above 30. Example: a total of 31 reached 6 seconds
                // after the last refresh triggers it, and 31 reached after 4 seconds does not.
                if ((difference > (MINUTE / 12)) &&
                    (numberOfDevicesProcessed > EVALUATE_MEMORY_SIZE_PERIOD))
                {
                    evaluate = true;
                }
            }

            if (evaluate)
            {
                // Refresh runs on a separate thread, so the caller does not wait for it; the
                // refresh time is recorded right after the thread starts.
                System.Threading.Thread t =
                    new System.Threading.Thread(
                        new System.Threading.ThreadStart(
                            ServiceProxy.GetInstance().Refresh));

                t.Start();
                SetLastSampleTime(System.DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Decimal twin of the long overload. It uses its own lock and total, and a threshold of 100
    /// instead of 30, but shares the same refresh-time field.
    /// </summary>
    public void IncrementDevicesProcessed(
        decimal increaseByNumber, bool evaluateUsage)
    {
        if ((int)ServiceProxy.GetDefaults() == 0)
        {
            ServiceProxy.GetInstance().Release();
        }

        decimal numberOfDevicesProcessed = 0;

        bool gotLock = false;
        object lockObject = null;

        try
        {
            System.Threading.Monitor.Enter(
                lockObject = lockObj10, ref gotLock);

            currentValue10[0] = currentValue10[0] + increaseByNumber;
            numberOfDevicesProcessed = currentValue10[0];
        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        if (evaluateUsage)
        {
            bool evaluate = false;
            DateTime dtTmpEvaluate = DateTime.Now;
            long difference = dtTmpEvaluate.Ticks - GetLastSampleTime();

            if ((difference > (12 * 60 * MINUTE)))
            {
                evaluate = true;
            }
            else
            {
                if ((difference > (MINUTE / 12)) &&
                    (numberOfDevicesProcessed > EVALUATE_DECIMAL_PERIOD))
                {
                    evaluate = true;
                }
            }

            if (evaluate)
            {
                System.Threading.Thread t =
                    new System.Threading.Thread(
                        new System.Threading.ThreadStart(
                            ServiceProxy.GetInstance().Refresh));

                t.Start();
                SetLastSampleTime(System.DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Returns the decimal total and resets it to zero in one locked step, so no increment falls
    /// between the read and the reset.
    /// </summary>
    public decimal GetDecimalValue()
    {
        decimal result = 0;

        bool gotLock = false;
        object lockObject = null;

        try
        {
            System.Threading.Monitor.Enter(
                lockObject = lockObj10, ref gotLock);

            result = currentValue10[0];
            currentValue10[0] = 0;
        }
        finally
        {
            if (gotLock)
                System.Threading.Monitor.Exit(lockObject);
        }

        return result;
    }

    /// <summary>
    /// Long version of GetDecimalValue: returns the total and resets it to zero under lockObj.
    /// </summary>
    public long GetLongValue()
    {
        long result = 0;

        bool gotLock = false;
        object lockObject = null;

        try
        {
            System.Threading.Monitor.Enter(
                lockObject = lockObj, ref gotLock);

            result = currentValue[0];
            currentValue[0] = 0;
        }
        finally
        {
            if (gotLock)
                System.Threading.Monitor.Exit(lockObject);
        }

        return result;
    }
}

/// <summary>
/// Fixed token that passes a code of 3, a name from the string table and a fixed number to its
/// base; it adds no behaviour of its own.
/// </summary>
internal sealed class FixedRecord5 : LabeledIntToken
{
    public FixedRecord5()
        : base(3, StringTable.GetString2(-231465879), 1073742065)
    {
    }
}

/// <summary>
/// Property value holding an unsigned 16-bit number. The 16 passed to the base matches the case
/// that CopyFrom uses for UShortValue sources.
/// </summary>
internal sealed class UShortValue : PropertyValue
{
    ushort value;

    public UShortValue() : base(16)
    { }

    public ushort GetValue()
    {
        return value;
    }

    public void SetValue(ushort value)
    {
        this.value = value;
    }

    public override object GetValue5()
    {
        return GetValue();
    }

    /// <summary>
    /// Each numeric type is unboxed to its exact type before the explicit cast, because unboxing to
    /// any other type would throw. In the default unchecked context the casts wrap: int 70000
    /// becomes 4464 and int -1 becomes 65535, while double 3.9 truncates to 3. Types not listed,
    /// such as byte, decimal or string, go through Convert.ToUInt16. That path rounds (decimal 3.9
    /// becomes 4) and throws OverflowException when the value is out of range.
    /// </summary>
    public override void SetValue3(object value)
    {
        if (value is short)
        {
            SetValue((ushort)(short)value);
        }
        else if (value is int)
        {
            SetValue((ushort)(int)value);
        }
        else if (value is long)
        {
            SetValue((ushort)(long)value);
        }
        else if (value is uint)
        {
            SetValue((ushort)(uint)value);
        }
        else if (value is ulong)
        {
            SetValue((ushort)(ulong)value);
        }
        else if (value is float)
        {
            SetValue((ushort)(float)value);
        }
        else if (value is double)
        {
            SetValue((ushort)(double)value);
        }
        else
        {
            SetValue(Convert.ToUInt16(value));
        }
    }

    /// <summary>
    /// Copies both the number and the ValueType setting into a fresh instance.
    /// </summary>
    public override PropertyValue Clone()
    {
        UShortValue aui = new UShortValue();
        aui.SetValue(value);
        aui.ValueType(ValueType());

        return aui;
    }

    /// <summary>
    /// Takes the ValueType from the source before the switch. If the switch then throws, this
    /// instance has already taken the other value's ValueType. Each case casts the source to the
    /// class matching its real-type code and narrows the number to ushort.
    /// </summary>
    public override PropertyValue CopyFrom(PropertyValue otherValue)
    {
        this.ValueType(otherValue.ValueType());

        switch (otherValue.ValueRealType())
        {
            // A boolean becomes 0 or 1 through Convert.ToByte.
            case 15:
                SetValue((ushort)Convert.ToByte(((BooleanValue)otherValue).GetValue2()));
                break;

            case 12:
                SetValue((ushort)((ShortField)otherValue).GetValue());
                break;

            case 26:
                SetValue((ushort)((ShortValueCell)otherValue).Value());
                break;

            case 1:
                SetValue((ushort)((IndexedEntry)otherValue).GetIndex());
                break;

            case 17:
                SetValue((ushort)((SByteValue)otherValue).ReadValue());
                break;

            case 16:
                SetValue(((UShortValue)otherValue).GetValue());
                break;

            case 3:
                SetValue((ushort)((RowValue)otherValue).GetValue());
                break;

            case 13:
                SetValue((ushort)((IntegerValue)otherValue).GetValue());
                break;

            case 14:
                SetValue((ushort)((UInt64Value)otherValue).GetRawValue2());
                break;

            case 19:
                // Enum and object payloads go through Convert.ToUInt16, which throws when the
                // value does not fit in 0..65535, unlike the plain casts in the other cases.
                SetValue(Convert.ToUInt16(((EnumValueHolder)otherValue).GetValue()));
                break;

            case 7:
                SetValue(Convert.ToUInt16(((ObjectCarrier)otherValue).GetPayload()));
                break;

            case 0:
                SetValue((ushort)(int)(IntPtr)((NativeIntValue)otherValue).Value());
                break;

            case 20:
                SetValue((ushort)(uint)(UIntPtr)((NativeIntegerValue)otherValue).BoxedValue2());
                break;

            case 22:
                SetValue((ushort)((DoubleField)otherValue).GetValue());
                break;

            case 8:
                SetValue((ushort)((DoubleNode)otherValue).GetValue3());
                break;

            // A real-type code not listed here is rejected with ArgumentOutOfRangeException.
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

/// <summary>
/// Top-level loader that reads every section of the document stream into the Diagram. It is built
/// with a null record context, which Execute2 replaces with the stream's root before any Process
/// method runs.
/// </summary>
internal sealed class DiagramLoader5 : ExecutableStep
{
    private Diagram diagram;
    private DocumentContext2 windowData;
    private LoadOptions loadOptions;

    public DiagramLoader5(Diagram diagram, DocumentContext2 windowData,
        LoadOptions loadOptions)
        : base(diagram.GetContext(), (RecordNode)null)
    {
        // A null loadOptions is replaced with default options, so the filter checks below never
        // see null options.
        this.loadOptions = loadOptions == null ? new LoadOptions() : loadOptions;

        this.diagram = diagram;
        this.windowData = windowData;
    }

    /// <summary>
    /// The stream must be initialised before the version is read and the root record becomes the
    /// context, because every Process method searches that context.
    /// </summary>
    protected override void Execute2()
    {
        windowData.InitReadStream();
        diagram.Version = windowData.GetVersion().ToString();
        SetContext(windowData.GetRoot());

        // Everything except document properties loads unless the filter is exactly
        // DocumentProperties. Any other value, including one that combines DocumentProperties with
        // other flags, runs this whole block. OLE and solution data still need their own flags.
        if (loadOptions.LoadFilter.LoadDataFilterOptions != LoadDataFilterOptions.DocumentProperties)
        {
            FixWin95EntriesWithinHeader();
            ProcessColors();
            ProcessFonts();
            ProcessStyleSheets();
            ProcessDocumentSetting();
            ProcessMasters();
            ProcessPages();
            ProcessWindows();
            ProcessEventItems();
            ProcessHeaderFooter();
            if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.VBA) != 0)
                ProcessOleInfo();
            ProcessEmailRoutingData();
            if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.SolutionXML) != 0)
                ProcessSolutionXMLs();
            set_METRIC_and_language();
        }

        // Document properties load whenever their flag is set, whether or not the main block ran.
        if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.DocumentProperties) != 0)
            ProcessDocProps();
    }

    /// <summary>
    /// Runs the header handler only for versions above 5 and only when the root record has bytes.
    /// </summary>
    void FixWin95EntriesWithinHeader()
    {
        if (windowData.GetVersion() > 5 &&
            GetContext().GetReader().GetBytes().Length > 0)
        {
            new FixWin95EntriesWithinHeaderHandler(
                diagram.DocumentSettings, GetContext()).Execute();
        }
    }

    void ProcessDocProps()
    {
        new DocumentPropertiesLoader(diagram, windowData).Execute();
    }

    void ProcessColors()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.Colors);

        if (ce != null)
            new ColorTableReader(diagram.Colors, ce).Execute();
    }

    /// <summary>
    /// Version "4" or any version up to 5 reads font names from the FaceNames record; later
    /// versions read them from the FaceNamesPointer record.
    /// </summary>
    void ProcessFonts()
    {
        if (diagram.Version == "4" || windowData.GetVersion() <= 5)
        {
            RecordNode ce = GetContext().FindChild(VisioStreamRecord.FaceNames);
            if (ce != null)
                new FontLoader(diagram.Fonts, ce, diagram.Version).Execute();
        }
        else
        {
            RecordNode ce = GetContext().FindChild(VisioStreamRecord.FaceNamesPointer);
            if (ce != null)
                new FontLoader(diagram.Fonts, ce, diagram.Version).Execute();
        }
    }

    /// <summary>
    /// Builds the stylesheets first and then applies names, because the name pass looks stylesheets
    /// up by ID.
    /// </summary>
    void ProcessStyleSheets()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.StyleSheets);

        if (ce != null)
        {
            ProcessStyleSheetsStyleSheet(ce.GetAttributes());
            ProcessStyleSheetStringRef(ce.GetAttributes());
        }
    }

    /// <summary>
    /// Splits the flat attribute list into runs, each starting at a StyleSheet entry and ending
    /// just before the next one or at the end. Example: kinds [S, a, b, S, c] give runs 0..2 and
    /// 3..4. Entries before the first S are ignored.
    /// </summary>
    void ProcessStyleSheetsStyleSheet(ShapeList4 rd)
    {
        int i = rd.FindIndexOfKind(VisioSectionType.StyleSheet);
        int end;

        ItemList2 ec = new ItemList2();

        while (i != -1)
        {
            ShapeList4 subrd = new ShapeList4();

            end = rd.FindIndexOfKindFrom(i + 1, VisioSectionType.StyleSheet);

            int j = i;

            while (j < (end == -1 ? rd.Count : end))
            {
                BlockSegment ce = rd[j];

                subrd.AddShape(ce);

                j++;
            }

            StyleSheet ss = new StyleSheet(diagram.StyleSheets.NextFreeID());

            // The shared ec collects deferred items from every dispatch; they are applied only
            // after all stylesheets have been added and sorted.
            new RecordDispatcher(ss, subrd, windowData, ec, diagram).Execute();
            diagram.StyleSheets.Add(ss);

            i = end;
        }

        diagram.StyleSheets.TrimExcess();
        diagram.StyleSheets.Sort();

        ec.ApplyToAll();
    }

    /// <summary>
    /// Names stylesheets from the string-reference entry by matching entry IDs; entries whose ID
    /// has no stylesheet are skipped. Version 5 skips this lookup.
    /// </summary>
    void ProcessStyleSheetStringRef(ShapeList4 rd)
    {
        BlockSegment dbe = rd.FindShapeOfKind(VisioSectionType.StringRefs);

        if (dbe != null && windowData.GetVersion() != 5)
        {
            if (windowData.GetVersion() == 5)
                return;

            StringTableLoader vsr = windowData.GetVisioStreamReader();

            StyleCollection2 srp = new StyleCollection2(dbe, vsr, windowData.GetVersion());

            foreach (EntryData se in srp)
            {
                StyleSheet ss = diagram.StyleSheets.GetStyleSheet(se.GetId());

                if (ss != null)
                {
                    ss.Name = se.GetName();
                    ss.NameU = se.GetValue();
                }
            }
        }

        //Name the default stylesheets.
        if (diagram.StyleSheets.Count >= 4)
        {
            // After sorting, the first four stylesheets get localized names from fixed
            // string-table keys, with Name copied from NameU.
            diagram.StyleSheets[0].NameU = LocalizedStrings.Lookup(StringTable.GetString2(-231435536));
            diagram.StyleSheets[0].Name = diagram.StyleSheets[0].NameU;
            diagram.StyleSheets[1].NameU = LocalizedStrings.Lookup(StringTable.GetString2(-231435580));
            diagram.StyleSheets[1].Name = diagram.StyleSheets[1].NameU;
            diagram.StyleSheets[2].NameU = LocalizedStrings.Lookup(StringTable.GetString2(-231435560));
            diagram.StyleSheets[2].Name = diagram.StyleSheets[2].NameU;
            diagram.StyleSheets[3].NameU = LocalizedStrings.Lookup(StringTable.GetString2(-231435604));
            diagram.StyleSheets[3].Name = diagram.StyleSheets[3].NameU;
        }
    }

    /// <summary>
    /// Each Master record becomes a Master with the next free ID. It is added to the collection
    /// before its importer runs, and the collection keeps the order of the record's children.
    /// </summary>
    void ProcessMasters()
    {
        diagram.ClearPages();

        RecordNode ce = GetContext().FindChild(VisioStreamRecord.Masters);

        if (ce != null)
        {
            ChunkCollection masterEntries = ce.FindChildren(VisioStreamRecord.Master);

            for (int i = 0; i < masterEntries.Count; i++)
            {
                RecordNode sun = masterEntries[i];

                Master master = new Master(diagram.Masters.NextFreeID());

                diagram.Masters.Add(master);

                new MasterImporter2(diagram, master, sun, windowData).Execute();
            }

            //Handle the extra master entry data.
            ProcessMasterRelatedData(ce);
            ProcessMastersStyleSheetsExist(ce);
        }
    }

    /// <summary>
    /// Each MasterShortcut child becomes a shortcut with the next free ID from the master
    /// collection, added in record order.
    /// </summary>
    void ProcessMasterRelatedData(RecordNode ce)
    {
        ChunkCollection rdc = ce.FindChildren(VisioStreamRecord.MasterShortcut);

        MasterShortcut ms;

        foreach (RecordNode mse in rdc)
        {
            ms = new MasterShortcut(diagram.Masters.NextFreeID());

            new MShortcutHandler(ms, mse).Execute();

            diagram.Masters.MasterShortcuts.Add(ms);
        }
    }

    /// <summary>
    /// Version 3 reads names from StringRefs3. Other versions prefer StringRefs and fall back to
    /// StringRefs3. Without either, masters keep the IDs they were given earlier.
    /// </summary>
    void ProcessMastersStyleSheetsExist(RecordNode ce)
    {
        RecordNode ceTmp = null;

        if (windowData.GetVersion() == 3)
        {
            ceTmp = ce.FindChild(VisioStreamRecord.StringRefs3);
        }
        else
        {
            ceTmp = ce.FindChild(VisioStreamRecord.StringRefs);

            if (ceTmp == null)
            {
                ceTmp = ce.FindChild(VisioStreamRecord.StringRefs3);
            }
        }

        if (ceTmp != null)
        {
            int curMasterId = 0;
            int processedMasterCnt = 0;
            int processedMasterShortcutCnt = 0;

            StringTableLoader vsr = windowData.GetVisioStreamReader();

            StyleCollection2 srp = new StyleCollection2(ceTmp, vsr, windowData.GetVersion());

            // curMasterId counts every child, not only masters and shortcuts, so an ID is the
            // child's position. Example: children [Master, MasterShortcut, StringRefs, Master]
            // give IDs 0, 1 and 3. This relies on masters and shortcuts sitting in the collections
            // in the same order as these children.
            foreach (RecordNode cte in ce.GetChildren())
            {
                if (cte.GetTypedHeader() == VisioStreamRecord.Master)
                {

                    diagram.Masters[processedMasterCnt].ID = curMasterId;

                    EntryData se = srp.FindById(diagram.Masters[processedMasterCnt].ID);
                    if (se != null)
                    {
                        diagram.Masters[processedMasterCnt].Name = se.GetName();
                        diagram.Masters[processedMasterCnt].NameU = se.GetValue();
                    }

                    processedMasterCnt++;
                }

                if (cte.GetTypedHeader() == VisioStreamRecord.MasterShortcut)
                {
                    diagram.Masters.MasterShortcuts[processedMasterShortcutCnt].ID = curMasterId;

                    EntryData se = srp.FindById(curMasterId);
                    if (se != null)
                    {
                        diagram.Masters.MasterShortcuts[processedMasterShortcutCnt].Name = se.GetName();
                        diagram.Masters.MasterShortcuts[processedMasterShortcutCnt].NameU = se.GetValue();
                    }

                    processedMasterShortcutCnt++;
                }

                curMasterId++;
            }
        }
    }

    /// <summary>
    /// Builds pages in two passes, then reads the stored page order and links back pages.
    /// </summary>
    void ProcessPages()
    {
        diagram.ClearPages();

        RecordNode ce = GetContext().FindChild(VisioStreamRecord.Pages);

        if (ce != null)
        {
            ChunkCollection pageEntries = ce.FindChildren(VisioStreamRecord.Page);
            int pageCount = pageEntries.Count;

            if (pageCount > 0)
            {
                // For the VSD format only the first page entry is processed.
                if (diagram.IsFormat(0, FileFormatType.VSD))
                    pageCount = 1;

                //Process all Pages Data.
                for (int i = 0; i < pageCount; i++)
                {
                    RecordNode page = pageEntries[i];
                    Page p = new Page(diagram.Pages.NextFreeID());
                    diagram.Pages.Add(p);

                    // Applies the name and ID from the string table to the page just added,
                    // replacing the ID chosen by NextFreeID when an entry exists.
                    ProcessPagesStringRef(ce, i);

                    if (windowData.GetVersion() == 4)
                    {
                        // Version 4 keeps page IDs as 16-bit values at the end of the Pages
                        // record, so page i is read at length - pageCount*2 + i*2. Example: 100
                        // bytes and 3 pages give offsets 94, 96 and 98.
                        byte[] oArr = ce.GetReader().GetBytes();
                        int script = oArr.Length - pageCount * 2 + i * 2;
                        p.ID = BinaryConverter.ReadInt16(oArr, script);
                    }

                    // A header entry type of 210 marks a background page.
                    if (page.GetHeader() != null && page.GetHeader().GetEntryType() == 210)
                    {
                        p.Background = BOOL.True;
                    }
                    else
                    {
                        p.Background = BOOL.False;
                    }

                    // The first pass converts every page when the filter includes All, or only
                    // non-background pages when ForegroundPage is set; other pages are left
                    // unconverted.
                    if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.All) == LoadDataFilterOptions.All ||
                        ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.ForegroundPage) == LoadDataFilterOptions.ForegroundPage &&
                        p.Background != BOOL.True))
                    {
                        p.Pages = diagram.Pages;
                        new PageConverter(diagram, p, page, windowData).Execute();
                    }
                }

                //Process only the background Page data now.
                List<int> pageIds = diagram.Pages.GetPageIDs();

                for (int i = 0; i < pageCount; i++)
                {
                    RecordNode page = pageEntries[i];

                    Page p = diagram.Pages[i];

                    // The second pass converts a background page only when the filter lacks All,
                    // has ForegroundPage, and the page's ID appears in the list gathered after the
                    // first pass.
                    if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.All) != LoadDataFilterOptions.All &&
                        ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.ForegroundPage) == LoadDataFilterOptions.ForegroundPage && p.Background == BOOL.True))
                    if (pageIds.Contains(p.ID))
                    {
                        new PageConverter(diagram, p, page, windowData).Execute();
                    }
                }

                // Get the page count

                byte[] arr = ce.GetReader().GetBytes();

                int pcount;
                int pc;

                // The stored order table starts with a count, a 16-bit value at offset 8 for
                // versions up to 5 or a 32-bit value at offset 16 otherwise. The IDs fill the last
                // count entries of the record. Example: 60 bytes with count 3 in the newer layout
                // gives reads at 48, 52 and 56.
                if (windowData.GetVersion() <= 5)
                {
                    pc = BinaryConverter.ReadInt16(arr, 8);
                    pcount = arr.Length - pc * 2;
                }
                else
                {
                    pc = BinaryConverter.ReadInt32(arr, 16);
                    pcount = arr.Length - pc * 4;
                }

                int id = 0;

                // The order is applied only when the stored count does not exceed the number of
                // pages, so a larger count is ignored and pages keep their default order.
                if (pc <= diagram.Pages.Count)
                {
                    for (int j = 0; j < pc; j++)
                    {
                        if (windowData.GetVersion() <= 5)
                        {
                            id = BinaryConverter.ReadInt16(arr, pcount);
                        }
                        else
                        {
                            id = BinaryConverter.ReadInt32(arr, pcount);
                        }

                        Page pt = diagram.Pages.GetPage(id);

                        // A listed ID takes position j. An ID that matches no page instead marks
                        // the page at position j as background and moves it after the foreground
                        // range, to pageCount + j.
                        if (pt != null)
                        {
                            pt.SetIndexInCollection(j);
                        }
                        else
                        {
                            pt = diagram.Pages[j];
                            pt.Background = BOOL.True;
                            pt.SetIndexInCollection(pageCount + j);
                        }

                        if (windowData.GetVersion() <= 5)
                        {
                            pcount += 2;
                        }
                        else
                        {
                            pcount += 4;
                        }
                    }

                    // When counts differ, pages whose index is int.MaxValue are treated as
                    // background and placed after the foreground range.
                    if (pageCount != pc)
                    {
                        for (int j = 0; j < pageCount; j++)
                        {
                            Page pt = diagram.Pages[j];

                            if (pt.GetIndexInCollection() == int.MaxValue)
                            {
                                pt.SetIndexInCollection(pageCount + j);
                                pt.Background = BOOL.True;
                            }
                        }
                    }
                }

                // Sorting uses the indexes set above, and back-page links are resolved only
                // afterwards, once every page exists.
                diagram.Pages.Sort();

                //Set the back-page information for a page diagram.
                SetPageInfo();
            }
        }
    }

    /// <summary>
    /// Versions up to 5 use the older window loader; later versions use WindowsSection.
    /// </summary>
    void ProcessWindows()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.Windows);

        if (ce != null)
        {
            if (windowData.GetVersion() <= 5)
            {
                new WindowsPartLoader(diagram, ce).Execute();
            }
            else
            {
                new WindowsSection(diagram, ce).Execute();
            }
        }
    }

    /// <summary>
    /// Resolves back and associated pages from their IDs. Any page used as a back page is marked
    /// background, and a back-page ID that points to the page itself is cleared to -1.
    /// </summary>
    void SetPageInfo()
    {
        foreach (Page p in diagram.Pages)
        {
            p.BackPage = diagram.Pages.GetPage(p.GetBackPageID());
            p.AssociatedPage = diagram.Pages.GetPage(p.GetAssociatedPageID());

            if (p.BackPage != null)
            {
                Page p1 = diagram.Pages.GetPage(p.BackPage.ID);
                if (p1 != null)
                {
                    p1.Background = BOOL.True;

                    if (p1.GetBackPageID() == p1.ID)
                        p1.SetBackPageID(-1);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the string-reference list on each call and copies entry index into the page at the
    /// same position. Indexes past the end of the list leave the page unchanged.
    /// </summary>
    void ProcessPagesStringRef(RecordNode ce, int index)
    {
        RecordNode dbe = ce.FindChild(VisioStreamRecord.StringRefs);

        if (dbe != null)
        {
            StringTableLoader vsr = windowData.GetVisioStreamReader();

            StyleCollection2 srp = new StyleCollection2(dbe, vsr, windowData.GetVersion());

            if (index < srp.Count)
            {
                EntryData se = srp[index];

                diagram.Pages[index].ID = se.GetId();
                diagram.Pages[index].Name = se.GetName();
                diagram.Pages[index].NameU = se.GetValue();
            }
        }
    }

    void ProcessDocumentSetting()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.DocumentSheet);

        if (ce != null)
        {
            new VisioDocHandler(diagram, ce, windowData).Execute();
        }
    }

    void ProcessEventItems()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.EventItems);

        if (ce != null)
        {
            new EventItemsHandler(diagram.EventItems, ce, windowData.GetVersion()).Execute();
        }
    }

    void ProcessHeaderFooter()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.HeaderFooter);

        if (ce != null)
        {
            new HeaderFooterWriter(diagram, ce).Execute();
        }
    }

    /// <summary>
    /// VBA loading failures are swallowed, so a damaged OLE section does not stop the rest of the
    /// load.
    /// </summary>
    void ProcessOleInfo()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.OleInfo);

        if (ce != null)
        {
            try
            {
                new VbaProjectLoader(diagram, ce).Execute();
            }
            catch (Exception)
            {
                //do nothing
            }
        }
    }

    void ProcessEmailRoutingData()
    {
        RecordNode ce = GetContext().FindChild(VisioStreamRecord.EmailRoutingData);

        if (ce != null)
        {
            // Email routing data is kept as raw bytes without parsing.
            diagram.EmailRoutingData = ce.GetReader().GetBytes();
        }
    }

    void ProcessSolutionXMLs()
    {
        // The pages loaded earlier are kept as they are.
        ChunkCollection unicodeRdc = GetContext().FindChildren(VisioStreamRecord.UnicodeString);

        foreach (RecordNode ce in unicodeRdc)
        {
            // Each UnicodeString record is scanned from byte 20 as back-to-back null-terminated
            // UTF-16 strings. Version "4" instead reads a null-terminated string at offset 8 on
            // every pass.
            int parsePosn = 20;
            byte[] arr = ce.GetReader().GetBytes();
            string val;
            int index;

            while (parsePosn < arr.Length)
            {
                val = string.Empty;

                if (diagram.Version == "4")
                {
                    val = BinaryConverter.ReadNullTerminatedString(arr, 8);
                }
                else
                {
                    val = BinaryConverter.ReadUnicodeStringFrom(arr, parsePosn);
                }

                // Tags are tested in this fixed order, and the first match is decoded from the tag
                // onward. The break then stops scanning this record, so at most one block is taken
                // from each record.
                index = val.IndexOf("<SolutionXML>");
                if (index != -1)
                {
                    DecodeSolutionXML(val.Substring(index));
                    break;
                }
                index = val.IndexOf("<VisioDataConnection>");
                if (index != -1)
                {
                    DecodeDataConnection(val.Substring(index));
                    break;
                }
                index = val.IndexOf("<VisioDataRecordSetInfo>");
                if (index != -1)
                {
                    DecodeDataRecordSet(val.Substring(index));
                    break;
                }
                index = val.IndexOf("<VisioDataValidationRules>");
                if (index != -1)
                {
                    DecodeValidationRules(val.Substring(index));
                    break;
                }
                index = val.IndexOf("<VisioRibbonUI>");
                if (index != -1)
                {
                    DecodeRibbonX(val.Substring(index));
                    break;
                }
                index = val.IndexOf("<UICustomization>");
                if (index != -1)
                {
                    DecodeUserCustomUI(val.Substring(index));
                    break;
                }

                // Each UTF-16 character takes 2 bytes, and the terminator adds one more character.
                // Example: "abc" at 20 moves the next read to 28.
                parsePosn += (val.Length + 1) * 2;
            }
        }
    }

    void DecodeSolutionXML(string xmlString)
    {
        // Wraps the fragment in a string-table template and encodes it as UTF-8 for the XML
        // reader. The URI and inner XML are added only when a SolutionXML node is present.
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("SolutionXML"))
        {
            string uri = xmlReader.GetDataS("uri", string.Empty);
            string xml = xmlReader.ReadUntilName("SolutionXML");

            SolutionXML sxml = new SolutionXML(uri, xml);

            diagram.SolutionXMLs.Add(sxml);
        }
    }

    /// <summary>
    /// Same wrapping as DecodeSolutionXML; the connections are read only when a DataConnection node
    /// exists.
    /// </summary>
    void DecodeDataConnection(string xmlString)
    {
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("DataConnection"))
        {
            new DataConnectionCollectionSection(diagram.DataConnections, xmlReader).Execute();
        }
    }

    /// <summary>
    /// Same wrapping; the record sets are read only when a DataRecordSet node exists.
    /// </summary>
    void DecodeDataRecordSet(string xmlString)
    {
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("DataRecordSet"))
        {
            new DataRecordSetCollectionState(diagram.DataRecordSets, xmlReader).Execute();
        }
    }

    /// <summary>
    /// Same wrapping; the rules are read into diagram.Validation only when their root node exists.
    /// </summary>
    void DecodeValidationRules(string xmlString)
    {
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("VisioDataValidationRules"))
        {
            new ValidationSerializer(diagram.Validation, xmlReader).Execute();
        }
    }

    /// <summary>
    /// Stores the raw ribbon XML text read up to the closing VisioRibbonUI name.
    /// </summary>
    void DecodeRibbonX(string xmlString)
    {
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("VisioRibbonUI"))
        {
            diagram.RibbonX = xmlReader.ReadUntilName("VisioRibbonUI");
        }
    }

    /// <summary>
    /// Stores the raw UI customization XML text, read the same way as the ribbon XML.
    /// </summary>
    void DecodeUserCustomUI(string xmlString)
    {
        byte[] arr = BinaryConverter.GetUtf8Bytes(string.Format(StringTable.GetString2(-231435969), xmlString));

        MemoryStream ms = new MemoryStream(arr);
        RecordReader xmlReader = new RecordReader(ms);

        if (xmlReader.IsNodeExist("UICustomization"))
        {
            diagram.UserCustomUI = xmlReader.ReadUntilName("UICustomization");
        }
    }

    /// <summary>
    /// Metric is always set to false. The language ID comes from the document sheet and is narrowed
    /// to short before it is turned into a culture name, so it must be read after
    /// ProcessDocumentSetting.
    /// </summary>
    void set_METRIC_and_language()
    {
        diagram.Metric = BOOL.False;

        diagram.DocLangID = diagram.DocumentSheet.DocProps.DocLangID.Value;
        diagram.DocumentProps.Language = LocaleMap.CultureNameFromLcid((short)diagram.DocLangID);
    }
}

/// <summary>
/// Exception with no message or inner exception.
/// </summary>
internal sealed class DiagramLoadException : Exception
{
    public DiagramLoadException()
    {
    }
}

/// <summary>
/// Record base whose subclasses supply a ratio through GetRatio; the status is passed straight to
/// RecordBase.
/// </summary>
internal abstract class ScaledValue : RecordBase
{
    public ScaledValue(int status) : base(status)
    { }

    public abstract double GetRatio();
}

/// <summary>
/// Named string record with fixed string-table name and number, reporting record type 123. One
/// constructor reads from ba starting at index; the other builds it without data.
/// </summary>
internal sealed class TaggedRecord3 : NamedStringRecord
{
    public TaggedRecord3(byte[] ba, int index)
        : base(ba, index, StringTable.GetString2(-231421759), 1073742073)
    {
    }

    public TaggedRecord3()
        : base(StringTable.GetString2(-231421759), 1073742073)
    {
    }

    protected override byte GetRecordType()
    {
        return 123;
    }
}

/// <summary>
/// Text node that passes a code of 5, a string-table name and a fixed number to its base; it adds
/// no behaviour of its own.
/// </summary>
internal sealed class NamedRecord14 : TextNodeBase
{
    public NamedRecord14()
        : base(5, StringTable.GetString2(-231465428), 16494)
    {
    }
}

#endregion
