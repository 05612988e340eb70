/*
 * Holds shared state while a workbook is read or written: sheet entries keyed and ordered by
 * index, an index remapping table with per-sheet flags, shape lookups and formula tools created on
 * demand. InitializeIndexMap must run before SetSheetIndex or SetFlag, and the add methods fill
 * sheetEntries and sheetsByIndex together so the two stay in step. SerializeShape and
 * SerializeObject create the formula parser on first use and turn formula text into bytes. Dispose
 * drops the references to most collections and to the workbook.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class WorkbookLoadContext : IDisposable
{
    internal bool IsReading;

    internal bool IsWriting;

    [FieldFlag]
    internal Workbook SourceWorkbook;

    private Hashtable recordMap;

    internal Hashtable sheetsByIndex;

    internal ArrayList sheetEntries;

    internal int[] indexMap;

    private FlagSet2 sheetFlags;

    internal Hashtable externalNames;

    internal ArrayList pendingItems;

    internal Hashtable formulaMap;

    internal Hashtable shapeMap;

    [FieldFlag]
    internal LoadOptions LoadSettings;

    internal LoadDataFilterOptions DataFilter;

    internal FormulaParser3 drawingWriter;

    internal EvalContext3 formulaCalculator;

    internal bool HasLightHandler;

    internal string ContentType;

    internal string FileName;

    internal List<string> Names;

    internal string Prefix;

    internal string Suffix;

    internal ArrayList Relations;

    internal string MainPart;

    internal Hashtable Lookup;

    internal bool IsStrict;

    internal FileFormatType Format;

    internal bool Enabled;

    internal double[] Scales;

    internal ArrayList Sheets;

    internal ArrayList Extensions;

    internal Hashtable Cache;

    /// <summary>
    /// Same as passing null options.
    /// </summary>
    internal WorkbookLoadContext(Workbook workbook)
        : this(workbook, null)
    {
    }

    internal string Marker = StringTable.xjd(-301358616);

    internal ArrayList Records = new ArrayList();

    internal bool ParseOnDemand = true;

    internal bool ParseFormulasOnOpen = true;

    internal Hashtable Bindings = new Hashtable();

    private Hashtable localNames = new Hashtable();

    internal ArrayList Objects = new ArrayList();

    internal WorkbookLoadContext(Workbook workbook, LoadOptions options)
    {
        SourceWorkbook = workbook;
        sheetEntries = new ArrayList();
        sheetsByIndex = new Hashtable();
        externalNames = new Hashtable();
        LoadSettings = options;
        // Without options, every kind of data is loaded and no light-cell handler is used; with
        // options, the option's value replaces the default of true for ParseFormulasOnOpen.
        if (options == null)
        {
            DataFilter = LoadDataFilterOptions.All;
            HasLightHandler = false;
        }
        else
        {
            DataFilter = options.LoadFilter.LoadDataFilterOptions;
            HasLightHandler = options.LightCellsDataHandler != null;
            ParseFormulasOnOpen = options.ParsingFormulaOnOpen;
        }

        Lookup = new Hashtable();
        formulaMap = new Hashtable();
        Format = FileFormatType.Xlsx;
        Enabled = true;
        shapeMap = new Hashtable();
    }

    public void ReleaseResources()
    {
        Dispose();
    }

    /// <summary>
    /// After this, indexMap is null, so GetSheetIndex returns -1 and GetFlag returns true for every
    /// index, while the add methods that touch sheetEntries or sheetsByIndex would throw
    /// NullReferenceException.
    /// </summary>
    public void Dispose()
    {
        recordMap = null;
        pendingItems = null;
        LoadSettings = null;
        Records = null;
        externalNames = null;
        Objects = null;
        localNames = null;
        sheetFlags = null;
        sheetsByIndex = null;
        sheetEntries = null;
        Sheets = null;
        Extensions = null;
        SourceWorkbook = null;
        indexMap = null;
        Bindings = null;
        GC.SuppressFinalize(this);
    }

    internal int GetSheetIndex(int index)
    {
        // Returns -1 for a negative or out-of-range index and before InitializeIndexMap has run; a
        // slot never set with SetSheetIndex also holds -1.
        if (index < 0 || indexMap == null || index >= indexMap.Length)
        {
            return -1;
        }

        return indexMap[index];
    }

    /// <summary>
    /// Must run before SetSheetIndex and SetFlag use any slot. Every slot starts at -1, the same
    /// value GetSheetIndex returns out of range, and the flags are sized to the same count.
    /// </summary>
    internal void InitializeIndexMap(int count)
    {
        indexMap = new int[count];
        sheetFlags = FlagSet2.ajss(count);
        for (int e = 0; e < count; e++)
        {
            indexMap[e] = -1;
        }
    }

    internal void SetSheetIndex(int index, int value)
    {
        indexMap[index] = value;
    }

    internal void SetFlag(int index, bool value)
    {
        sheetFlags[index] = value;
    }

    internal bool GetFlag(int index)
    {
        // Bounds are checked against indexMap, which InitializeIndexMap sizes to match sheetFlags;
        // an unknown index counts as flagged.
        if (index < 0 || indexMap == null || index >= indexMap.Length)
        {
            return true;
        }

        return sheetFlags[index];
    }

    /// <summary>
    /// Both lookups read the same shapeMap, and a missing id or a value of another type gives null.
    /// </summary>
    internal DxfRef FindShape(int id)
    {
        return shapeMap[id] as DxfRef;
    }

    internal DxfRef FindDrawing(int id)
    {
        return shapeMap[id] as DxfRef;
    }

    internal void InitializeDrawingWriter()
    {
        // Created on first use with the workbook's own file format; adrt follows
        // ExceptionFormatter.ShouldLog.
        drawingWriter = new FormulaParser3(SourceWorkbook, CellFlags2.Text, false, SourceWorkbook.FileFormat)
        {
            adrt = ExceptionFormatter.ShouldLog()
        };
    }

    internal void InitializeCalculator()
    {
        CalculationOptions calculationOptions = new CalculationOptions();
        calculationOptions.Recursive = false;
        // Stores the calculator in formulaCalculator and keeps a local copy for setting adrt;
        // recursion is turned off.
        EvalContext3 calculator = (formulaCalculator = new EvalContext3(SourceWorkbook, CalcTarget.Automatic, calculationOptions));
        calculator.adrt = ExceptionFormatter.ShouldLog();
    }

    internal byte[] SerializeShape(Shape shape, string formula)
    {
        // A null or empty formula returns null before the parser is created.
        if (string.IsNullOrEmpty(formula))
        {
            return null;
        }

        if (drawingWriter == null)
        {
            InitializeDrawingWriter();
        }

        // Sets the worksheet and then the shape as parser context before parsing.
        drawingWriter.adry(shape.Worksheet);
        drawingWriter.adry(shape);
        return drawingWriter.ParseFormulaStringToBytes(formula, true);
    }

    internal byte[] SerializeObject(ActionKind kind, object target, Worksheet sheet, string formula)
    {
        if (string.IsNullOrEmpty(formula))
        {
            return null;
        }

        if (drawingWriter == null)
        {
            InitializeDrawingWriter();
        }

        drawingWriter.adry(kind, target);
        return drawingWriter.ParseFormulaStringToBytes(formula, true);
    }

    internal void AddSheetPath(int index, string path)
    {
        SheetContext3 entry = (SheetContext3)sheetsByIndex[index];
        bool isNew = false;
        if (entry == null)
        {
            isNew = true;
            entry = new SheetContext3(this, null);
        }

        entry.lzz = index;
        entry.lzy = new string[3];
        entry.lzy[0] = path;
        // The path must contain '/': without one, LastIndexOf gives -1 and Substring throws
        // ArgumentOutOfRangeException. For "xl/worksheets/sheet1.xml" the folder is
        // "xl/worksheets", and slot 1 joins it and "sheet1.xml" with two table strings.
        int slash = path.LastIndexOf('/');
        string folder = path.Substring(0, slash);
        entry.lzy[1] = folder + StringTable.xjd(-301431851) + path.Substring(slash + 1) + StringTable.xjd(-301383580);
        entry.lzy[2] = folder;
        // Only a new entry is inserted; an existing entry keeps its place and just gets the new
        // paths.
        if (isNew)
        {
            // Walks back from the end past entries with a larger index so sheetEntries stays
            // sorted; with indexes 0, 2, 5 and a new 3, pos stops at 1 and the entry goes in at 2,
            // giving 0, 2, 3, 5.
            int pos = sheetEntries.Count - 1;
            while (pos >= 0 && ((SheetContext3)sheetEntries[pos]).lzz > index)
            {
                pos--;
            }

            sheetEntries.Insert(pos + 1, entry);
            sheetsByIndex.Add(index, entry);
        }
    }

    /// <summary>
    /// Unlike AddSheetPath, this always builds a new entry, so an index already present makes
    /// Hashtable.Add throw ArgumentException.
    /// </summary>
    internal void AddSheetPathWithParts(int index, string path)
    {
        SheetContext3 entry = new SheetContext3(this, null);
        entry.lzz = index;
        entry.lzy = new string[3];
        entry.lzy[0] = path;
        int slash = path.LastIndexOf('/');
        string folder = path.Substring(0, slash);
        entry.lzy[1] = folder + StringTable.xjd(-301431851) + path.Substring(slash + 1) + StringTable.xjd(-301383580);
        entry.lzy[2] = folder;
        int pos = sheetEntries.Count - 1;
        while (pos >= 0 && ((SheetContext3)sheetEntries[pos]).lzz > index)
        {
            pos--;
        }

        sheetEntries.Insert(pos + 1, entry);
        sheetsByIndex.Add(index, entry);
    }

    /// <summary>
    /// Appends without the sorted insert used by the path methods, so sheetEntries stays ordered
    /// only if calls come in index order.
    /// </summary>
    internal void AddWorksheet(Worksheet sheet, int index, string sheetId, string relationId)
    {
        int number = 0;
        if (!string.IsNullOrEmpty(sheetId))
        {
            number = EnumStringConverter.adbk(sheetId);
        }

        if (number < 1)
        {
            number = sheetEntries.Count + 1;
        }

        // A missing relation id marks the sheet through ciyj.oqh.
        if (string.IsNullOrEmpty(relationId))
        {
            sheet.ciyj.oqh = true;
        }

        SheetContext3 entry = new SheetContext3(this, sheet)
        {
            lzz = index,
            maa = sheetId,
            mab = relationId
        };
        sheetEntries.Add(entry);
        sheetsByIndex.Add(index, entry);
    }

    /// <summary>
    /// Gives null when no entry exists for the index.
    /// </summary>
    internal Worksheet GetWorksheet(int index)
    {
        if (!sheetsByIndex.ContainsKey(index))
        {
            return null;
        }

        return ((SheetContext3)sheetsByIndex[index]).mac;
    }

    internal Hashtable GetRecordMap()
    {
        return recordMap;
    }

    internal void SetRecordMap(Hashtable map)
    {
        recordMap = map;
    }

    internal Hashtable GetLocalNames()
    {
        return localNames;
    }

    internal void SetLocalNames(Hashtable names)
    {
        localNames = names;
    }
}
