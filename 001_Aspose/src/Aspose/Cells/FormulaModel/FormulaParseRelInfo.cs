/*
 * Turns formula text into an expression tree and then into binary token buffers, and holds the
 * context the tree nodes consult during a parse: reference mode, separators, owner type, and
 * caches of sheet references, supbook file names, add-in names and table row keywords. ParseNode
 * reads the characters in one pass and pushes literals, numbers, strings and unfilled operator
 * nodes onto _treeNodeStack. Each closing character, and the end of input, calls RebuildNode to
 * fold the stacked pieces into a subtree by operator Priority. Parse and NodeToBin then run the
 * root through ToSize, FormulaBinaryBuffer.BuildBuffer and ToBinary in that order, while
 * ParseModel prints the tree back as text. The scanner state (_cs, _pos, _start, the number
 * accumulators and the string builder) lives in fields shared by every entry point, so InitParser
 * must run before each scan. Errors go through OnFormulaError and surface as a null result.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Tables;

namespace Aspose.Cells.FormulaModel
{
/// <summary>
/// Reports FormulaRelInfoType.Parse. One instance can parse many formulas in turn: each entry point
/// reinitialises the scanner, while the reference and file-name caches persist until Dispose or
/// OnRemove.
/// </summary>
class FormulaParseRelInfo : FormulaExpressionRelInfo
{
    internal byte TokenId = 255;
    /// <summary>
    /// The mode the parsed expression is expected to return. The ResetFor* overrides set it per
    /// owner kind, and RefModeOfRef may turn Value into Array.
    /// </summary>
    internal RefMode RefMode = RefMode.Value;

    /// <summary>
    /// InRefModeR, Volatile and InMem are cleared by InitParser at the start of every parse, so
    /// their values only reflect what was set since the latest InitParser.
    /// </summary>
    internal bool InRefModeR = false;

    /// <summary>
    /// Not reset by InitParser. RefModeOfRef reads it together with InRefModeR and a Value RefMode.
    /// </summary>
    internal bool ArrayMode = false;

    internal bool Volatile = false;
    internal bool InMem = false;

    internal bool Revision = false;
    /// <summary>
    /// Copied from the workbook's formula settings in each constructor. When true, ParseNode
    /// records runs of spaces and line breaks in attrSpaceValue and attaches them to nodes; when
    /// false, that whitespace is dropped.
    /// </summary>
    internal bool PreserveSpaces;

    /// <summary>
    /// Defaults to true. In CheckAddIn, a true value returns any cached add-in name at once and
    /// lets supbooks with a non-empty EncodedURL be searched; false limits the search to supbooks
    /// whose EncodedURL is empty.
    /// </summary>
    internal bool IsCheckAddIn = true;

    /// <summary>
    /// CheckArrayWrapper is set per owner kind by the ResetFor* overrides. NeedArrayWrapper is
    /// cleared by ResetToDefault and InitParser.
    /// </summary>
    internal bool CheckArrayWrapper = false;
    internal bool NeedArrayWrapper = false;
    /// <summary>
    /// Taken from the is2003 argument, or from the base Is2003 value in the overloads that derive
    /// it.
    /// </summary>
    internal bool AddInFmt2003;

    internal CustomFunctionDefinition CustomFunctionDefinition;

    /// <summary>
    /// Case-insensitive map from a sheet name or reference prefix to its ExternRefPart, created by
    /// InitExtRefs; it may also hold the key '#REF!'. The lookup methods index it directly, so they
    /// need it to exist first.
    /// </summary>
    Hashtable ExtRefs;
    /// <summary>
    /// Map from a file name, a path or an '[n]' key to a boxed supbook index, built on the first
    /// GetSupbook call. Unlike ExtRefs, it is a default Hashtable and compares keys with case.
    /// </summary>
    Hashtable ExtFileNames;

    /// <summary>
    /// Working stack of the scanner, holding operands, open containers and unfilled binary
    /// operators in source order, with the rightmost item on top. RebuildNode pops from it to build
    /// subtrees.
    /// </summary>
    readonly Stack _treeNodeStack = new Stack();
    /// <summary>
    /// Stays true until a '#REF!' entry is cached in ExtRefs. InitExtRefs and CreateErrorRefValue
    /// both set it to false only after ExtRefs has been created.
    /// </summary>
    bool CheckREF = true;
    /// <summary>
    /// How many of this workbook's sheet names have been cached in ExtRefs. When it equals
    /// Worksheets.Count, a miss in ExtRefs is taken as final by IsSheetName and
    /// CheckExternReference, which then skip the sheet scan.
    /// </summary>
    int mSheetRefInitedCount = 0;
    /// <summary>
    /// TableRowMap, AddInNameRefs and LocaleErrors are lazy caches. TableRowMap is filled by
    /// GetTableRowType, AddInNameRefs by CheckAddIn and CacheAddIn, and LocaleErrors on the first
    /// '#' read while LocaleDependent. Dispose drops all three.
    /// </summary>
    Hashtable TableRowMap;
    Hashtable AddInNameRefs;
    char[][] LocaleErrors;

    /// <summary>
    /// Directory prefix, normally ending in a backslash, that GetSupbook strips from paths so they
    /// can be matched as names relative to the workbook. It is null when no directory is known.
    /// </summary>
    string CurrentFilePath;

    /// <summary>
    /// is2003 goes straight to the base constructor and is also stored as AddInFmt2003. The other
    /// overloads instead pass the negation of the workbook's Is2007Process flag.
    /// </summary>
    public FormulaParseRelInfo(Workbook workbook, CellsProcessType processType, bool local, FileFormatType fft, bool is2003)
        : base(workbook, processType, local, fft, is2003)
    {
        PreserveSpaces = workbook.m_settings.InnerFormulaSettings.PreservePaddingSpaces;
        AddInFmt2003 = is2003;
    }

    /// <summary>
    /// Like the full overload, but Is2003 is derived from Is2007Process, and AddInFmt2003 copies
    /// the base value.
    /// </summary>
    public FormulaParseRelInfo(Workbook workbook, CellsProcessType processType, bool local, FileFormatType fft)
        : base(workbook, processType, local, fft, !workbook.Is2007Process)
    {
        PreserveSpaces = workbook.m_settings.InnerFormulaSettings.PreservePaddingSpaces;
        AddInFmt2003 = Is2003;
    }

    /// <summary>
    /// Uses FileFormatType.Unknown as the file format.
    /// </summary>
    public FormulaParseRelInfo(Workbook workbook, CellsProcessType processType, bool local)
        : base(workbook, processType, local, FileFormatType.Unknown, !workbook.Is2007Process)
    {
        PreserveSpaces = workbook.m_settings.InnerFormulaSettings.PreservePaddingSpaces;
        AddInFmt2003 = Is2003;
    }

    /// <summary>
    /// After the base setup, calls ResetSheet with the given sheet so that the Sheet-based members
    /// have a sheet to work on.
    /// </summary>
    public FormulaParseRelInfo(Worksheet sheet, CellsProcessType processType, bool local)
        : base(sheet.InnerWorkbook, processType, local, FileFormatType.Unknown, !sheet.Workbook.Is2007Process)
    {
        PreserveSpaces = sheet.InnerWorkbook.m_settings.InnerFormulaSettings.PreservePaddingSpaces;
        AddInFmt2003 = Is2003;
        ResetSheet(sheet);
    }

    /// <summary>
    /// Releases the lazily built caches after the base cleanup. CheckREF and mSheetRefInitedCount
    /// keep their values.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (ExtRefs != null)
        {
            ExtRefs.Clear();
            ExtRefs = null;
        }
        if (ExtFileNames != null)
        {
            ExtFileNames.Clear();
            ExtFileNames = null;
        }
        if (TableRowMap != null)
        {
            TableRowMap.Clear();
            TableRowMap = null;
        }
        if (AddInNameRefs != null)
        {
            AddInNameRefs.Clear();
            AddInNameRefs = null;
        }
        LocaleErrors = null;
    }

    /// <summary>
    /// Builds a one-token buffer. The xls layout is 7 bytes: 0x05 in byte 0, the token in byte 2,
    /// the row as 16 bits at offset 3 and the column's low byte at offset 5. The other layout is 15
    /// bytes: 0x07 in byte 0, the token in byte 4, the 32-bit row at offset 5 and the column as 16
    /// bits at offset 9. Unwritten bytes stay zero. In the xls layout the casts cut the row to 16
    /// bits and the column to 8, so column 300 is stored as 44.
    /// </summary>
    public static byte[] CreateAreaFormulaBinary(int row, int column, bool isXls, byte token)
    {
        if (isXls)
        {
            byte[] expressToken = new byte[7];
            expressToken[0] = 0x05;
            expressToken[2] = token;
            PalConvertUtil.ToBytes(expressToken, 3, (short)row);
            expressToken[5] = (byte)column;
            return expressToken;
        }
        else
        {
            byte[] expressToken = new byte[15];
            expressToken[0] = 0x07;
            expressToken[4] = token;
            PalConvertUtil.ToBytes(expressToken, 5, row);
            PalConvertUtil.ToBytes(expressToken, 9, (short)column);
            return expressToken;
        }
    }

    /// <summary>
    /// Both layouts start with 0x02 and end with 0x1C followed by errValue. The non-xls layout is
    /// six bytes instead of four, adding two zero bytes.
    /// </summary>
    public static byte[] CreateErrorBinary(byte errValue, bool isXls)
    {
        if (isXls)
        {
            return (new byte[] { 0x02, 0x00, 0x1C, errValue });
        }
        else
            return (new byte[] { 0x02, 0x00, 0x00, 0x00, 0x1C, errValue });
    }

    /// <summary>
    /// On top of the base reset, restores Value mode and clears NeedArrayWrapper. CheckArrayWrapper
    /// keeps whatever the last ResetFor* call set.
    /// </summary>
    public override void ResetToDefault()
    {
        base.ResetToDefault();
        RefMode = RefMode.Value;
        NeedArrayWrapper = false;
    }

    public override FormulaRelInfoType InfoType
    {
        get { return FormulaRelInfoType.Parse; }
    }

    /// <summary>
    /// Cell formulas get Value mode and no array-wrapper check. The other ResetFor* overrides
    /// differ only in these two settings. Reference mode is used everywhere except cells and format
    /// conditions. CheckArrayWrapper is true for names, charts, sparklines, sparkline groups,
    /// shapes and format conditions.
    /// </summary>
    public override void ResetForCell()
    {
        base.ResetForCell();
        RefMode = RefMode.Value;
        CheckArrayWrapper = false;
    }

    public override void ResetForName()
    {
        base.ResetForName();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = true;
    }

    public override void ResetForChart()
    {
        base.ResetForChart();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = true;
    }

    public override void ResetForSparkline()
    {
        base.ResetForSparkline();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = true;
    }

    public override void ResetForSparklineGroup()
    {
        base.ResetForSparklineGroup();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = true;
    }

    public override void ResetForShape()
    {
        base.ResetForShape();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = true;
    }

    /// <summary>
    /// The only owner besides cells that keeps Value mode, yet it still asks for the array-wrapper
    /// check.
    /// </summary>
    public override void ResetForFormatCondition()
    {
        base.ResetForFormatCondition();
        RefMode = RefMode.Value;
        CheckArrayWrapper = true;
    }

    /// <summary>
    /// Reference mode without the array-wrapper check, as for the pivot and list-column owners
    /// below.
    /// </summary>
    public override void ResetForValidation()
    {
        base.ResetForValidation();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = false;
    }

    public override void ResetForPivotSource()
    {
        base.ResetForPivotSource();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = false;
    }

    public override void ResetForPivotCache()
    {
        base.ResetForPivotCache();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = false;
    }

    public override void ResetForPivotItem()
    {
        base.ResetForPivotItem();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = false;
    }

    public override void ResetForListColumn()
    {
        base.ResetForListColumn();
        RefMode = RefMode.Reference;
        CheckArrayWrapper = false;
    }


    /// <summary>
    /// Promotes Value to Array only when ArrayMode and InRefModeR are both set. With RefMode Value,
    /// ArrayMode true and InRefModeR true, the result is Array. With RefMode Reference the result
    /// stays Reference whatever the flags are.
    /// </summary>
    public RefMode RefModeOfRef
    {
        get
        {
            return ArrayMode && InRefModeR && RefMode == RefMode.Value ? RefMode.Array : RefMode;
        }
    }

    /// <summary>
    /// Checks the ExtRefs cache first. Any key found there answers true, including keys that
    /// GetExternReference cached for other reference text. Once every sheet is cached, a miss is
    /// final. Otherwise, or when there is no cache, the sheet names are scanned from last to first,
    /// ignoring case.
    /// </summary>
    public bool IsSheetName(string strRef)
    {
        if (ExtRefs != null)
        {
            if (ExtRefs.ContainsKey(strRef))
            {
                return true;
            }

            if (mSheetRefInitedCount == Worksheets.Count)
            {
                return false;
            }
        }

        for (int i = Worksheets.Count - 1; i > -1; i--)
        {
            if (PalString.EqualsIgnoreCase(Worksheets[i].Name, strRef))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks up the global entry of the internal supbook through FindGlobalRef, with true as the
    /// last argument, and wraps its index, cast to short, in an ExternRefPart.
    /// </summary>
    public ExternRefPart GlobalRefPart
    {
        get
        {
            return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindGlobalRef(Worksheets.InternalSupbook, true));
        }
    }

    /// <summary>
    /// When ExtRefs exists, returns the part cached under Sheet.Name, or caches a new one and bumps
    /// mSheetRefInitedCount. Without ExtRefs, a new part is computed on every call and nothing is
    /// cached. Sheet must be set.
    /// </summary>
    public ExternRefPart CurrentSheetRefPart
    {
        get
        {
            if (ExtRefs != null)
            {
                object v = ExtRefs[Sheet.Name];
                if (v != null)
                {
                    return (ExternRefPart)v;
                }

                ExternRefPart erp = ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, Sheet.Index, Sheet.Index, true));
                ExtRefs.Add(Sheet.Name, erp);
                mSheetRefInitedCount++;
                return erp;
            }


            return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, Sheet.Index, Sheet.Index, true));
        }
    }

    /// <summary>
    /// Same caching as CurrentSheetRefPart, keyed by the name of the sheet at sheetIndex; FindIndex
    /// receives that index as both sheet bounds.
    /// </summary>
    public ExternRefPart GetSheetRefPart(int sheetIndex)
    {
        if (ExtRefs != null)
        {
            string k = Worksheets[sheetIndex].Name;
            object v = ExtRefs[k];
            if (v != null)
            {
                return (ExternRefPart)v;
            }

            ExternRefPart erp = ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, sheetIndex, sheetIndex, true));
            ExtRefs.Add(k, erp);
            mSheetRefInitedCount++;
            return erp;
        }


        return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, sheetIndex, sheetIndex, true));
    }

    /// <summary>
    /// Resolves a reference prefix in this order: build ExtRefs if needed, return a cached part,
    /// special-case '#REF!' while it isn't cached yet, then ask ReferenceParser. Only non-null
    /// results are cached, so a failed lookup is retried on the next call. strRef matches without
    /// regard to case because ExtRefs is case-insensitive.
    /// </summary>
    public ExternRefPart GetExternReference(string strRef, int colonPosition, bool create)
    {
        if (CheckREF && ExtRefs == null)
        {
            InitExtRefs();
        }

        object v = ExtRefs[strRef];
        if (v != null)
        {
            return (ExternRefPart)v;
        }

        // Reached only while CheckREF is true. After that, '#REF!' is found in the cache above.
        if (CheckREF && PalString.EqualsIgnoreCase("#REF!", strRef))
        {
            return CreateErrorRefValue();
        }



        ExternRefPart newERF = ReferenceParser.GetExternReference(this, strRef, colonPosition, create);
        if (newERF == null)
        {
            return null;
        }

        ExtRefs.Add(strRef, newERF);
        return newERF;
    }

    /// <summary>
    /// Overwrites any existing entry for strRef. ExtRefs must already exist; GetExternReference and
    /// CheckExternReference create it.
    /// </summary>
    public void MapExternReference(string strRef, ExternRefPart v)
    {
        ExtRefs[strRef] = v;
    }

    /// <summary>
    /// While loading, or with fewer than 10 sheets, every sheet is cached at once and marked as
    /// cached. Otherwise the table starts empty and the lookup methods add sheets one at a time.
    /// For example, 3 sheets while editing cache all 3 names and set mSheetRefInitedCount to 3,
    /// while 12 sheets outside loading cache nothing yet.
    /// </summary>
    void InitExtRefs()
    {
        ExtRefs = PalCollectionUtil.CreateCaseInsensitiveHashtable();
        if (ProcessType == CellsProcessType.Loading || Worksheets.Count < 10)
        {
            // Sheet names become keys through Add, which throws on a duplicate. In this
            // case-insensitive table, names that differ only in case count as duplicates.
            for (int i = Worksheets.Count - 1; i > -1; i--)
            {
                ExtRefs.Add(Worksheets[i].Name, ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, i, i, true)));
            }
            mSheetRefInitedCount = Worksheets.Count;
            // FindErrorRef is called with false here. An existing entry is cached under '#REF!'
            // and CheckREF turns off. With -1, CheckREF stays true and CreateErrorRefValue makes
            // the entry later.
            int errorRef = Worksheets.ExternSheets.FindErrorRef(Worksheets.InternalSupbook, false);
            if (errorRef != -1)
            {
                CheckREF = false;
                ExtRefs.Add("#REF!", ExternRefPart.CreateInstance((short)errorRef));
            }
        }
    }

    /// <summary>
    /// Resolves only this workbook's sheet names and never adds a supbook. A cached entry is
    /// returned directly. Once all sheets are cached, the indexer result is final, null on a miss.
    /// Otherwise Worksheets.GetIndex finds the sheet, null for an unknown name, and the new part is
    /// cached and counted.
    /// </summary>
    public ExternRefPart CheckExternReference(string strRef)
    {
        if (CheckREF && ExtRefs == null)
        {
            InitExtRefs();
        }

        if (mSheetRefInitedCount == Worksheets.Count)
        {
            return (ExternRefPart)ExtRefs[strRef];
        }

        object v = ExtRefs[strRef];
        if (v != null)
        {
            return (ExternRefPart)v;
        }

        int index = Worksheets.GetIndex(strRef);
        if (index < 0)
        {
            return null;
        }

        ExternRefPart erp = ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(Worksheets.InternalSupbook, index, index, true));
        ExtRefs.Add(strRef, erp);
        mSheetRefInitedCount++;

        return erp;
    }

    /// <summary>
    /// On first use, creates and caches the '#REF!' part through CreateErrorRefValue. That sets
    /// CheckREF to false, so later calls read the cached part.
    /// </summary>
    public ExternRefPart GetErrorRefValue()
    {
        if (CheckREF)
        {
            return CreateErrorRefValue();
        }

        return (ExternRefPart)ExtRefs["#REF!"];
    }

    /// <summary>
    /// Drops cached ExtRefs parts whose external sheet has SupbookIndex supbookBackCount or above,
    /// and ExtFileNames entries with such an index. Parts for which GetExternalSheet returns null
    /// are kept. Keys are collected during enumeration and removed afterwards, because a Hashtable
    /// must not be changed while its keys are being enumerated.
    /// </summary>
    internal void OnRemove(int supbookBackCount)
    {
        Object[] oldKeys = null;
        int oldKeyLen = 0;
        foreach (string key in ExtRefs.Keys)
        {
            ExternalSheet es = ((ExternRefPart)ExtRefs[key]).GetExternalSheet(this);
            if (es != null && es.SupbookIndex >= supbookBackCount)
            {
                // The key buffer starts at the smaller of the entry count and 8, and doubles when
                // full. For 20 matches it grows from 8 to 16 to 32 slots.
                if (oldKeyLen == 0)
                {
                    oldKeys = new String[Math.Min(ExtRefs.Count, 8)];
                }
                else if (oldKeyLen == oldKeys.Length)
                {
                    Object[] oldKeysT = new String[oldKeyLen << 1];
                    Array.Copy(oldKeys, 0, oldKeysT, 0, oldKeyLen);
                    oldKeys = oldKeysT;
                }
                oldKeys[oldKeyLen++] = key;
            }
        }
        if (oldKeyLen > 0)
        {
            oldKeyLen--;
            for (; oldKeyLen > -1; oldKeyLen--)
            {
                ExtRefs.Remove(oldKeys[oldKeyLen]);
            }
        }

        // The second pass reuses the buffer from the first pass and allocates one only if none
        // exists yet. ExtFileNames values are plain supbook indices, so they are compared with the
        // bound directly.
        oldKeyLen = 0;
        if (ExtFileNames != null)
        {
            foreach (string key in ExtFileNames.Keys)
            {
                int es = (int)ExtFileNames[key];
                if (es >= supbookBackCount)
                {
                    if (oldKeyLen == 0)
                    {
                        if (oldKeys == null)
                        {
                            oldKeys = new String[Math.Min(ExtFileNames.Count, 8)];
                        }
                    }
                    else if (oldKeyLen == oldKeys.Length)
                    {
                        Object[] oldKeysT = new String[oldKeyLen << 1];
                        Array.Copy(oldKeys, 0, oldKeysT, 0, oldKeyLen);
                        oldKeys = oldKeysT;
                    }
                    oldKeys[oldKeyLen++] = key;
                }
            }
            if (oldKeyLen > 0)
            {
                oldKeyLen--;
                for (; oldKeyLen > -1; oldKeyLen--)
                {
                    ExtFileNames.Remove(oldKeys[oldKeyLen]);
                }
            }
        }
    }

    /// <summary>
    /// Drops every ExtRefs entry whose external sheet compares == to es, using the same
    /// collect-then-remove pattern. ExtFileNames is not touched.
    /// </summary>
    internal void OnRemove(ExternalSheet es)
    {
        Object[] oldKeys = null;
        int oldKeyLen = 0;
        foreach (string key in ExtRefs.Keys)
        {
            if (((ExternRefPart)ExtRefs[key]).GetExternalSheet(this) == es)
            {
                if (oldKeyLen == 0)
                {
                    oldKeys = new String[Math.Min(ExtRefs.Count, 8)];
                }
                else if (oldKeyLen == oldKeys.Length)
                {
                    Object[] oldKeysT = new String[oldKeyLen << 1];
                    Array.Copy(oldKeys, 0, oldKeysT, 0, oldKeyLen);
                    oldKeys = oldKeysT;
                }
                oldKeys[oldKeyLen++] = key;
            }
        }
        if (oldKeyLen > 0)
        {
            oldKeyLen--;
            for (; oldKeyLen > -1; oldKeyLen--)
            {
                ExtRefs.Remove(oldKeys[oldKeyLen]);
            }
        }
    }

    /// <summary>
    /// Maps a file name or path to a supbook index. The first call builds ExtFileNames from the
    /// workbook's own name and path, every external supbook's URL and, while loading, '[n]' index
    /// keys. A lookup then tries fn after removing a file URL prefix, after slash normalisation,
    /// relative to CurrentFilePath, and finally in encoded form. With no match it returns -2 when
    /// create is false; otherwise it appends a new external supbook and returns its index.
    /// </summary>
    public int GetSupbook(string fn, bool create, string sheetName)
    {
        if (ExtFileNames == null)
        {
            ExtFileNames = new Hashtable();
            // Example: FileName 'X:/dir/Book1.xlsx' becomes 'X:\dir\Book1.xlsx'. If GetFileName
            // returns 'Book1.xlsx', both that name and the full path map to InternalSupbook, and
            // CurrentFilePath becomes 'X:\dir\'.
            CurrentFilePath = Workbook.FileName;
            if (CurrentFilePath != null)
            {
                CurrentFilePath = CurrentFilePath.Replace('/', '\\');
                string fileName = PalPathUtil.GetFileName(CurrentFilePath);
                if (CurrentFilePath != fileName)
                {
                    ExtFileNames.Add(fileName, Worksheets.InternalSupbook);
                    ExtFileNames.Add(CurrentFilePath, Worksheets.InternalSupbook);
                    CurrentFilePath = CurrentFilePath.Substring(0, CurrentFilePath.Length - fileName.Length);
                    if (CurrentFilePath.Length == 0)
                    {
                        CurrentFilePath = null;
                    }
                }
                else
                {
                    // Reached when FileName has no directory part. The directory then comes from
                    // Worksheets.AbsPath with a trailing backslash added; an empty AbsPath leaves
                    // CurrentFilePath null.
                    ExtFileNames.Add(fileName, Worksheets.InternalSupbook);
                    //add {abspath}{filename}
                    CurrentFilePath = Worksheets.AbsPath;
                    if (CurrentFilePath != null)
                    {
                        if (CurrentFilePath.Length < 1)
                        {
                            CurrentFilePath = null;
                        }
                        else
                        {
                            CurrentFilePath = CurrentFilePath.Replace('/', '\\');
                            if (CurrentFilePath[CurrentFilePath.Length - 1] != '\\')
                            {
                                CurrentFilePath += ("\\");
                            }
                            ExtFileNames.Add(CurrentFilePath + fileName, Worksheets.InternalSupbook);
                        }
                    }
                }
            }
            else
            {
                // Without a FileName only the directory prefix is set up, and no name is mapped to
                // InternalSupbook.
                CurrentFilePath = Worksheets.AbsPath;
                if (CurrentFilePath != null)
                {
                    if (CurrentFilePath.Length < 1)
                    {
                        CurrentFilePath = null;
                    }
                    else
                    {
                        CurrentFilePath = CurrentFilePath.Replace('/', '\\');
                        if (CurrentFilePath[CurrentFilePath.Length - 1] != '\\')
                        {
                            CurrentFilePath += ("\\");
                        }
                    }
                }
            }
            SupbookCollection supbooks = Worksheets.SupbookList;
            // Supbooks are scanned from the last index down and assigned through the indexer. If
            // two supbooks share a URL, the lower index is written last and wins.
            for (int i = supbooks.Count - 1; i > -1; i--)
            {
                SupbookData sup = supbooks[i];
                if (sup.IsExternalRef)
                {
                    string supUrl = sup.URL;
                    if (!string.IsNullOrEmpty(supUrl))
                    {
                        supUrl = supUrl.Replace('/', '\\');
                        // Example: with CurrentFilePath 'X:\dir\', the URL 'X:/dir/Other.xlsx' is
                        // stored under 'Other.xlsx'. A URL outside that directory is stored whole.
                        if (CurrentFilePath != null && supUrl.StartsWith(CurrentFilePath))
                        {
                            ExtFileNames[supUrl.Substring(CurrentFilePath.Length)] = i;
                        }
                        else
                        {
                            ExtFileNames[supUrl] = i;
                        }
                    }
                    // While loading, bracketed index keys such as '[2]' also resolve. For Xlsb,
                    // supbooks before InternalSupbook are keyed one higher, so supbook 0 answers
                    // to '[1]'.
                    if (ProcessType == CellsProcessType.Loading)
                    {
                        if (FileFormat == FileFormatType.Xlsb && i < Worksheets.InternalSupbook)
                        {
                            ExtFileNames["[" + PalFormatter.IntToStr(i + 1) + "]"] = i;
                        }
                        else
                            ExtFileNames["[" + PalFormatter.IntToStr(i) + "]"] = i;
                    }
                }
            }
        }

        // Both prefixes are eight characters long, so Substring(8) keeps exactly the path that
        // follows either of them.
        if (fn.StartsWith("file:///") || fn.StartsWith("file:\\\\\\"))
        {
            fn = fn.Substring(8);
        }
        object v = ExtFileNames[fn];
        if (v != null)
        {
            return (int)v;
        }

        // Names for which SupbookData.IsHref is true keep their forward slashes; any other name is
        // retried with backslashes.
        bool isHref = SupbookData.IsHref(fn);
        if (!isHref)
        {
            fn = fn.Replace('/', '\\');
        }

        v = ExtFileNames[fn];
        if (v != null)
        {
            return (int)v;
        }
        // Removes the workbook's own directory, so an absolute path to a file beside the workbook
        // matches the relative key stored above.
        if (CurrentFilePath != null && fn.StartsWith(CurrentFilePath))
        {
            fn = fn.Substring(CurrentFilePath.Length);
            v = ExtFileNames[fn];
            if (v != null)
            {
                return (int)v;
            }
        }
        bool unknowPath;

        // A name without any backslash counts as having no path. That flag is passed to EncodeURL
        // and, for a new supbook, selects the path-missing relationship type.
        if (fn.IndexOf('\\') == -1)
        {
            unknowPath = true;
        }
        else
        {
            unknowPath = false;
        }

        string encodedURL = SupbookData.EncodeURL(fn, EncodedFlag.None, unknowPath);
        v = ExtFileNames[encodedURL];
        if (v != null)
        {
            return (int)v;
        }

        if (!create)
        {
            return -2;
        }

        SupbookCollection supbookList = Worksheets.SupbookList;
        SupbookData newSupbook = new SupbookData();
        newSupbook.Type = SupbookType.External;
        if (unknowPath)
        {
            newSupbook.relType = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
        }
        newSupbook.EncodedURL = encodedURL;

        // The new supbook's index is the old count. Both fn and its encoded form are mapped, so a
        // later call with either form hits the cache. Add cannot meet a duplicate fn here, because
        // the exact fn was already looked up above without a match.
        int index = supbookList.Count;
        supbookList.Add(newSupbook);
        ExtFileNames.Add(fn, index);
        ExtFileNames[encodedURL] = index;
        return index;
    }

    /// <summary>
    /// Searches from the last supbook down for a DDE or OLE link whose EncodedURL equals dde
    /// exactly, and returns its global entry. With create, a new DDE-link supbook is appended and
    /// AddREF is called with 65534 for both of its last arguments. Without create, the part comes
    /// from ExternRefPart.CreateDDE and no supbook is added.
    /// </summary>
    public ExternRefPart GetRefPartDDE(string dde, bool create)
    {
        SupbookCollection supbooks = Worksheets.SupbookList;
        for (int i = supbooks.Count - 1; i > -1; i--)
        {
            SupbookData sup = supbooks[i];
            if ((sup.Type == SupbookType.DDELink || sup.Type == SupbookType.OLELink) && sup.EncodedURL == dde)
            {
                return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindGlobalRef(i, true));
            }
        }
        if (create)
        {
            SupbookData sup = new SupbookData(SupbookType.DDELink);
            sup.EncodedURL = dde;
            supbooks.Add(sup);
            return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.AddREF(supbooks.Count - 1, 65534, 65534));
        }
        return ExternRefPart.CreateDDE(dde);
    }

    /// <summary>
    /// Same search-or-create pattern as GetRefPartDDE, for a supbook of type Same. Here no URL has
    /// to match, so the last such supbook is used.
    /// </summary>
    public ExternRefPart GetRefPartSame(bool create)
    {
        SupbookCollection supbooks = Worksheets.SupbookList;
        for (int i = supbooks.Count - 1; i > -1; i--)
        {
            SupbookData sup = supbooks[i];
            if (sup.Type == SupbookType.Same)
            {
                return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindGlobalRef(i, true));
            }
        }
        if (create)
        {
            SupbookData sup = new SupbookData(SupbookType.Same);
            sup.EncodedURL = "\x0000";
            supbooks.Add(sup);
            return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.AddREF(supbooks.Count - 1, 65534, 65534));
        }
        return ExternRefPart.CreateSame();
    }
    /// <summary>
    /// Resolves an add-in or external-workbook name rn to a name node. The AddInNameRefs cache is
    /// checked first. With IsCheckAddIn, any hit is returned. Otherwise a hit is returned only when
    /// it has no extern part, no external sheet, or a supbook with an empty EncodedURL; other hits
    /// fall through to a fresh search. The search walks supbooks and their extern names in index
    /// order, so the first match wins. A new node is cached under rn, and null is returned when
    /// nothing matches.
    /// </summary>
    public IFormulaTreeNode CheckAddIn(string rn)
    {
        if (AddInNameRefs != null)
        {
            IFormulaTreeNode tn2 = (IFormulaTreeNode)AddInNameRefs[rn];
            if (tn2 != null)
            {
                if (IsCheckAddIn)
                {
                    return tn2;
                }

                ExternRefPart erp = ReferenceParser.GetExternPart(tn2);
                if (erp == null)
                {
                    return tn2;
                }

                ExternalSheet es = erp.GetExternalSheet(this);
                if (es == null || string.IsNullOrEmpty(this.Worksheets.SupbookList[es.SupbookIndex].EncodedURL))
                {
                    return tn2;
                }
            }
        }

        SupbookCollection supbooks = Worksheets.SupbookList;
        int supTotal = supbooks.Count;
        for (int i = 0; i < supTotal; i++)
        {
            SupbookData sup = supbooks[i];
            if ((!sup.IsAddIn && !sup.IsExternalRef) || (!IsCheckAddIn && !string.IsNullOrEmpty(sup.EncodedURL)))
            {
                continue;
            }

            ArrayList externNames = sup.ExternNameList;
            int ecCount = externNames.Count;
            if (ecCount < 1)
            {
                continue;
            }

            for (int j = 0; j < ecCount; j++)
            {
                ExternName en = (ExternName)externNames[j];
                // Names are compared ignoring case, after Function.RemovePrefix has been applied
                // to the stored name; rn is compared as given.
                if (PalString.EqualsIgnoreCase(Function.RemovePrefix(en.Name), rn))
                {
                    // The node refers to the supbook's entry found with 65534 for both bounds, and
                    // to j, the name's position in ExternNameList.
                    IFormulaTreeNode tn = ReferenceParser.CreateName(ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindIndex(i, 65534, 65534, true)), j);
                    if (AddInNameRefs == null)
                    {
                        AddInNameRefs = new Hashtable(8);
                    }
                    AddInNameRefs[rn] = tn;
                    return tn;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Stores or replaces the node for rn so that later CheckAddIn calls find it. The table is
    /// created with capacity 8 on first use.
    /// </summary>
    public void CacheAddIn(string rn, IFormulaTreeNode val)
    {
        if (AddInNameRefs == null)
        {
            AddInNameRefs = new Hashtable(8);
        }
        AddInNameRefs[rn] = val;
    }

    /// <summary>
    /// Same search-or-create pattern for add-in supbooks: the last add-in supbook wins. Without
    /// create, an unattached part from CreateAddIn is returned.
    /// </summary>
    public ExternRefPart GetRefPartAddIn(bool create)
    {
        SupbookCollection supbooks = Worksheets.SupbookList;
        for (int i = supbooks.Count - 1; i > -1; i--)
        {
            SupbookData sup = supbooks[i];
            if (sup.IsAddIn)
            {
                return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindGlobalRef(i, true));
            }
        }
        if (create)
        {
            SupbookData sup = new SupbookData();
            sup.Type = SupbookType.AddIn;
            supbooks.Add(sup);
            return ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.AddREF(supbooks.Count - 1, 65534, 65534));
        }
        return ExternRefPart.CreateAddIn();
    }

    /// <summary>
    /// Finds or creates the error-reference entry of the internal supbook through FindErrorRef with
    /// true, caches it under '#REF!' and turns CheckREF off. ExtRefs.Add would throw if '#REF!'
    /// were already a key; the callers reach this only while CheckREF is true.
    /// </summary>
    ExternRefPart CreateErrorRefValue()
    {
        ExternRefPart v = ExternRefPart.CreateInstance((short)Worksheets.ExternSheets.FindErrorRef(Worksheets.InternalSupbook, true));
        CheckREF = false;
        ExtRefs.Add("#REF!", v);
        return v;
    }


    /// <summary>
    /// Maps a row keyword, including its '#', to a flag. The keywords for all, headers, data,
    /// totals and current row come from GlobalizationSettings and give 1, 2, 4, 8 and 16. The table
    /// is built once and compared without case. An unknown keyword is reported and 17 is returned.
    /// </summary>
    internal byte GetTableRowType(string name)
    {
        if (TableRowMap == null)
        {
            TableRowMap = PalCollectionUtil.CreateCaseInsensitiveHashtable();

            GlobalizationSettings gs = Workbook.Settings.GlobalizationSettings;
            TableRowMap.Add("#" + gs.GetTableRowTypeOfAll(), (byte)1);
            TableRowMap.Add("#" + gs.GetTableRowTypeOfHeaders(), (byte)2);
            TableRowMap.Add("#" + gs.GetTableRowTypeOfData(), (byte)4);
            TableRowMap.Add("#" + gs.GetTableRowTypeOfTotals(), (byte)8);
            TableRowMap.Add("#" + gs.GetTableRowTypeOfCurrent(), (byte)16);

        }
        object v = TableRowMap[name];
        if (v == null)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("Invalid table rows type: ");
            msg.Append(name);
            OnFormulaError(msg);
            return 17;
        }

        return (byte)v;
    }

    /// <summary>
    /// Returns the first table, in sheet order and then table order, whose InnerDisplayName equals
    /// tableName ignoring case; null if none does.
    /// </summary>
    internal ListObject GetListObject(string tableName)
    {
        foreach (Worksheet sheet in Worksheets)
        {
            if (sheet.HasListObject)
            {
                foreach (ListObject table in sheet.m_ListObjects)
                {
                    if (PalString.EqualsIgnoreCase(table.InnerDisplayName, tableName))
                    {
                        return table;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the table on Sheet whose inclusive row and column range contains BaseRow and
    /// BaseColumn. A table over rows 2 to 10 and columns 0 to 3 matches base cell (10, 3) but not
    /// (11, 3). Returns null when there is no sheet or no table there.
    /// </summary>
    internal ListObject GetCurrentTable()
    {
        if (Sheet == null || !Sheet.HasListObject)
        {
            return null;
        }
        foreach (ListObject table in Sheet.m_ListObjects)
        {
            if (table.StartRow <= BaseRow && table.StartColumn <= BaseColumn && table.EndRow >= BaseRow && table.EndColumn >= BaseColumn)
            {
                return table;
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the text and prints the tree back, so the result is the normalised formula with a
    /// leading '='. Both '' and '=' alone are reported as empty, and a failed parse returns null.
    /// </summary>
    internal string ParseModel(string formula)
    {

        char[] cs = formula.ToCharArray();
        if (cs.Length < 1)
        {
            OnFormulaError("Formula is empty.");
            return null;
        }
        if (cs[0] == '=')
        {
            if (cs.Length < 2)
            {
                OnFormulaError("Formula is empty.");
                return null;
            }
            InitParser(cs, 1, cs.Length);
        }
        else
        {
            InitParser(cs, 0, cs.Length);
        }


        IFormulaTreeNode root = ParseNode();
        if (root == null)
        {
            return null;
        }

        StringBuilder sb = new StringBuilder();
        sb.Append('=');
        root.ToString(cs, this, sb);

        return sb.ToString();
    }

    /// <summary>
    /// Encodes an already built tree in three ordered steps: ToSize measures into fbb, BuildBuffer
    /// allocates with onlyBody, and ToBinary writes. Each node pass may return a different node to
    /// continue with, and a null from either pass aborts with null.
    /// </summary>
    [CXXDetachLocalMemberReturn]
    internal byte[] NodeToBin(IFormulaTreeNode n, char[] cs, bool onlyBody)
    {
        FormulaBinaryBuffer fbb = new FormulaBinaryBuffer();
        n = n.ToSize(cs, this, fbb);
        if (n == null)
        {
            return null;
        }
        fbb.BuildBuffer(this, onlyBody);
        n = n.ToBinary(cs, this, fbb);
        if (n == null)
        {
            return null;
        }
        return fbb.Buffer;
    }

    /// <summary>
    /// Same as the two-argument overload with onlyBody false.
    /// </summary>
    internal byte[] Parse(string formula)
    {
        return Parse(formula, false);
    }

    /// <summary>
    /// Skips one leading '='. Unlike ParseModel, '=' alone is passed on; it then fails in
    /// RebuildNode with 'Formula is empty.' because nothing was pushed.
    /// </summary>
    internal byte[] Parse(string formula, bool onlyBody)
    {
        if (string.IsNullOrEmpty(formula))
        {
            OnFormulaError("Formula is empty.");
            return null;
        }
        char[] cs = formula.ToCharArray();
        return Parse(cs, cs[0] == '=' ? 1 : 0, cs.Length, onlyBody);
    }

    /// <summary>
    /// Parses cs from start up to the exclusive end and encodes the tree in the same ToSize,
    /// BuildBuffer, ToBinary order as NodeToBin. The tree itself is not kept.
    /// </summary>
    [CXXDetachLocalMemberReturn]
    internal byte[] Parse(char[] cs, int start, int end, bool onlyBody)
    {
        InitParser(cs, start, end);

        IFormulaTreeNode root = ParseNode();
        if (root == null)
        {
            return null;
        }

        FormulaBinaryBuffer fbb = new FormulaBinaryBuffer();
        root = root.ToSize(cs, this, fbb);
        if (root == null)
        {
            return null;
        }

        fbb.BuildBuffer(this, onlyBody);

        root = root.ToBinary(cs, this, fbb);
        if (root == null)
        {
            return null;
        }

        return fbb.Buffer;
    }

    /// <summary>
    /// Unlike Parse, a null or empty formula returns null without calling OnFormulaError.
    /// </summary>
    internal IFormulaTreeNode ParseNode(string formula)
    {
        if (string.IsNullOrEmpty(formula))
        {
            return null;
        }
        char[] cs = formula.ToCharArray();
        return ParseNode(cs, cs[0] == '=' ? 1 : 0, cs.Length);
    }

    /// <summary>
    /// Parses a sub-range of an existing buffer; end is exclusive.
    /// </summary>
    internal IFormulaTreeNode ParseNode(char[] cs, int start, int end)
    {
        InitParser(cs, start, end);

        return ParseNode();
    }


    #region parser
    /// <summary>
    /// Resets all scanner state for a new parse: the node stack, the '@' marks, builder mode and
    /// the number accumulators, and points _pos and _start at start. InRefModeR, Volatile, InMem
    /// and NeedArrayWrapper restart at false.
    /// </summary>
    private void InitParser(char[] cs, int start, int end)
    {

        InRefModeR = false;
        Volatile = false;
        InMem = false;

        NeedArrayWrapper = false;

        _treeNodeStack.Clear();
        _lastSingle = -1;
        _singlePosStack.Clear();
        _sbSV = null;
        _useSB = false;
        _cs = cs;
        _end = end;
        _pos = start;
        _start = start;
        ClearNumber();
        // These fields are static, so the latest instance to start a parse overwrites them for
        // every instance.
        DEBUG_RELINFO = this;
        DEBUG_CHARSEQUENCE = cs;
    }

    /// <summary>
    /// Abandons any number in progress. A value of -1 in _iPart, _dPart or _ePart means that part
    /// has not started; the counters return to zero. The characters read so far then remain part of
    /// the literal span that starts at _start.
    /// </summary>
    private void ClearNumber()
    {
        _isNumeric = false;
        _significant = 0;
        _iPart = -1;
        _iCount = 0;
        _dPart = -1;
        _dCount = 0;
        _ePart = -1;
        _negativeE = false;
    }

    /// <summary>
    /// Reads _cs[_pos.._end) once, dispatching on the current character. Pending token text runs
    /// from _start to _pos, and FinishNode turns it into a number or literal node when a delimiter
    /// arrives. Operators are pushed unfilled; closing characters, row separators, '%', an
    /// unmatched '#' and the end of input call RebuildNode. inDE, inSE and inBracket are true
    /// inside double quotes, single quotes and square brackets; while they are set, most characters
    /// only feed _sbSV.
    /// </summary>
    IFormulaTreeNode ParseNode()
    {
        bool inSE = false;
        bool inDE = false;
        bool inBracket = false;
        bool inArray = false;
        // For pivot item, source and cache owners, a closing single quote ends the quoted text
        // whatever follows it, and an apostrophe inside brackets is not an escape.
        bool passParen = OwnerType == FormulaOwnerType.PivotItem || OwnerType == FormulaOwnerType.PivotSource || OwnerType == FormulaOwnerType.PivotCache;

        // Packed whitespace from FormulaAttrSpace that is waiting for a node; 0 means nothing is
        // pending. Each handler either attaches this value to a node or clears it.
        int attrSpaceValue = 0;
        while (_pos < _end)
        {
            switch (_cs[_pos])
            {
                case '\r':
                    {
                        // Inside quotes or brackets a carriage return is dropped from the value.
                        // UseSB copies only the text before it, and the CR itself is never
                        // appended.
                        if (inDE || inSE || inBracket)
                        {
                            if (!_useSB)
                            {
                                UseSB();
                            }
                            break;
                        }
                        // Outside quotes the CR ends the pending token. If that token did not take
                        // the whitespace, ClearSpaces is applied to what is still pending.
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            attrSpaceValue = FormulaAttrSpace.ClearSpaces(attrSpaceValue);
                        }

                        // Counts the line feeds in the run of CR and LF characters that follows.
                        // The first other character becomes _start, and _pos steps back so the
                        // loop's increment lands on it. '\r\n\r\nX' counts 2.
                        int carriageReturns = 0;
                        for (++_pos; _pos < _end;
                        ++_pos)
                        {
                            if (_cs[_pos] == '\n')
                            {
                                ++carriageReturns;
                            }
                            else if (_cs[_pos] != '\r')
                            {
                                _start = _pos;
                                --_pos;
                                break;
                            }
                        }
                        // Line breaks are recorded only outside array constants, and only with
                        // PreserveSpaces.
                        if (!inArray && PreserveSpaces && carriageReturns > 0)
                        {
                            attrSpaceValue = attrSpaceValue == 0
                                ? FormulaAttrSpace.BuildValue(carriageReturns, true)
                                : FormulaAttrSpace.Combine(attrSpaceValue, carriageReturns, true);
                        }
                    }
                    break;
                case '\n':
                    {
                        // Inside quotes or brackets a line feed is kept: it is appended when _sbSV
                        // is active and otherwise stays inside the raw span.
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                if (_cs[_pos] == '\n')
                                {
                                    _sbSV.Append(_cs[_pos]);
                                }
                            }
                            break;
                        }

                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            attrSpaceValue = FormulaAttrSpace.ClearSpaces(attrSpaceValue);
                        }
                        // Here the current character is itself a line feed, so counting starts at
                        // 1; '\n\nX' gives 2.
                        int carriageReturns = _cs[_pos] == '\n' ? 1 : 0;
                        for (++_pos; _pos < _end;
                        ++_pos)
                        {
                            if (_cs[_pos] == '\n')
                            {
                                ++carriageReturns;
                            }
                            else if (_cs[_pos] != '\r')
                            {
                                _start = _pos;
                                --_pos;
                                break;
                            }
                        }
                        if (!inArray && PreserveSpaces && carriageReturns > 0)
                        {
                            attrSpaceValue = attrSpaceValue == 0
                                ? FormulaAttrSpace.BuildValue(carriageReturns, true)
                                : FormulaAttrSpace.Combine(attrSpaceValue, carriageReturns, true);
                        }
                    }
                    break;
                case ' ':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(' ');
                            }
                            break;
                        }

                        // Outside quotes a space first ends any pending token.
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            attrSpaceValue = FormulaAttrSpace.ClearSpaces(attrSpaceValue);
                        }
                        // A space that is the last character is dropped; stepping back lets the
                        // loop end normally.
                        if (++_pos == _end)
                        {
                            --_pos;
                            break;
                        }

                        // A space before anything has been pushed is only padding and never an
                        // operator.
                        bool breakSpace = _treeNodeStack.Count == 0;
                        int cntCarriageReturn = 0;
                        int cntSpace = 0;
                        // Skips the rest of the whitespace run. Spaces after the last line feed
                        // are counted in cntSpace and line feeds in cntCarriageReturn; the first
                        // space of the run is not counted yet. An operator, quote, separator or
                        // brace after the run makes the whitespace mere padding, as does '.' under
                        // IsOD. Any other character leaves the decision to the stack check below.
                        while (true)
                        {
                            switch (_cs[_pos])
                            {
                                case ' ':
                                    ++cntSpace;
                                    if (++_pos == _end)
                                    {
                                        breakSpace = true;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    break;
                                case '\n':
                                    ++cntCarriageReturn;
                                    cntSpace = 0;
                                    if (++_pos == _end)
                                    {
                                        breakSpace = true;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    break;
                                case '\r':
                                    if (++_pos == _end)
                                    {
                                        breakSpace = true;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    break;
                                case '"':
                                case '%':
                                case '&':
                                case ')':
                                case '*':
                                case '+':
                                case ',':
                                case '-':
                                case '/':
                                case ':':
                                case ';':
                                case '<':
                                case '=':
                                case '>':
                                case '@':
                                case '^':
                                case '{':
                                case '}':
                                    breakSpace = true;
                                    break;
                                case '.':
                                    if (IsOD)
                                    {
                                        breakSpace = true;
                                    }
                                    break;
                            }
                            break;
                        }
                        // For padding, the first space is now added to cntSpace. If the run
                        // reached the end of input, the trailing whitespace is dropped instead.
                        if (breakSpace)
                        {
                            if (_pos == _end)
                            {
                                --_pos;
                                break;
                            }
                            else
                                ++cntSpace;
                        }
                        else
                        {
                            // The whitespace sits between the top node and a following operand. An
                            // open top node makes it padding, and so does a closed node that
                            // doesn't return a Reference. For a TokenId 31 top node, breakSpace is
                            // set unless that node sits directly above a TokenId 17 node, and the
                            // break then leaves the space case, skipping everything below. A
                            // closed Reference node followed by an operand keeps breakSpace false.
                            IFormulaTreeNode pon = (IFormulaTreeNode)_treeNodeStack.Peek();
                            if (!pon.IsClosed)
                            {
                                breakSpace = true;
                            }
                            else
                            {
                                if (pon.RetMode != RefMode.Reference)
                                {
                                    if (pon.TokenId == 31)
                                    {
                                        if (_treeNodeStack.Count == 1)
                                        {
                                            breakSpace = true;
                                        }
                                        else
                                        {
                                            _treeNodeStack.Pop();
                                            if (((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId != 17)
                                            {
                                                breakSpace = true;
                                            }
                                            _treeNodeStack.Push(pon);
                                        }
                                        break;
                                    }
                                    breakSpace = true;
                                }
                            }
                            if (breakSpace)
                            {
                                ++cntSpace;
                            }
                        }

                        // _start moves to the character after the run, and _pos steps back so the
                        // loop revisits that character.
                        _start = _pos;
                        --_pos;

                        // With PreserveSpaces and outside arrays, the counts are merged into
                        // attrSpaceValue. Two spaces before '+' give cntSpace 2, one counted in
                        // the loop plus the first, and BuildValue(2, false) when nothing was
                        // pending.
                        if (!inArray && PreserveSpaces)
                        {
                            if (cntSpace != 0)
                            {
                                if (cntCarriageReturn != 0)
                                {
                                    if (attrSpaceValue == 0)
                                    {
                                        attrSpaceValue = FormulaAttrSpace.BuildValue(cntCarriageReturn, cntSpace);
                                    }
                                    else
                                    {
                                        attrSpaceValue = FormulaAttrSpace.Combine(FormulaAttrSpace.Combine(attrSpaceValue, cntSpace, false), cntCarriageReturn, true);
                                    }
                                }
                                else
                                {
                                    attrSpaceValue = attrSpaceValue == 0
                                        ? FormulaAttrSpace.BuildValue(cntSpace, false)
                                        : FormulaAttrSpace.Combine(attrSpaceValue, cntSpace, false);
                                }
                            }
                            else if (cntCarriageReturn != 0)
                            {
                                attrSpaceValue = attrSpaceValue == 0
                                    ? FormulaAttrSpace.BuildValue(cntCarriageReturn, true)
                                    : FormulaAttrSpace.Combine(attrSpaceValue, cntCarriageReturn, true);
                            }
                        }

                        // Whitespace that is not padding becomes a binary operator node:
                        // CreateInstanceBlocks under IsOD, otherwise CreateInstanceIntersect
                        // carrying the pending whitespace.
                        if (!breakSpace)
                        {
                            IFormulaTreeNode it;
                            if (IsOD)
                            {
                                it = FormulaTreeNodeOperatorTwo.CreateInstanceBlocks();
                            }
                            else
                            {
                                it = FormulaTreeNodeOperatorTwo.CreateInstanceIntersect().CombineAttrSpace(attrSpaceValue);
                                attrSpaceValue = 0;
                            }
                            _treeNodeStack.Push(it);
                        }
                    }
                    break;
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        // As in most character cases below, inside quotes or brackets the
                        // character is only text. It is appended when _sbSV is active and
                        // otherwise remains inside the raw span from _start.
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        // An active builder means the token is literal text, so the digit joins
                        // that text.
                        if (_useSB)
                        {
                            _sbSV.Append(_cs[_pos]);
                            break;
                        }
                        // A digit starts a number only at the start of a token. After other
                        // characters, as in 'A1', it stays part of the literal span.
                        if (!_isNumeric)
                        {
                            if (_start < _pos)
                            {
                                break;
                            }
                            _isNumeric = true;
                        }

                        // Digits feed the exponent once 'E' has been read, else the fraction after
                        // a decimal separator, else the integer part. At most 15 significant
                        // digits are kept. Extra fraction digits are dropped, and extra integer
                        // digits only raise _iCount, the power of ten applied later. '12.5' leaves
                        // _iPart 12, _dPart 5 and _dCount 1.
                        if (_ePart > -1)
                        {
                            _ePart = _ePart * 10 + (_cs[_pos] - '0');
                        }
                        else if (_dPart > -1)
                        {
                            // _dCount counts every kept fraction digit, including leading zeros,
                            // which do not count as significant. '0.05' ends with _dPart 5 and
                            // _dCount 2.
                            if (_significant < 15)
                            {
                                if (_dPart > 0)
                                {
                                    _dPart = _dPart * 10 + (_cs[_pos] - '0');
                                    ++_significant;
                                }
                                else
                                {
                                    _dPart = _cs[_pos] - '0';
                                    if (_dPart > 0 || _significant > 0)
                                    {
                                        ++_significant;
                                    }
                                }
                                ++_dCount;
                            }
                        }
                        else if (_iPart > 0)
                        {
                            if (_significant < 15)
                            {
                                _iPart = _iPart * 10 + (_cs[_pos] - '0');
                                ++_significant;
                            }
                            else
                            {
                                ++_iCount;
                            }
                        }
                        else
                        {
                            // Handles the first integer digit, or a digit after leading zeros,
                            // because _iPart stays 0 while zeros are read. Zeros are not counted
                            // as significant.
                            _iPart = _cs[_pos] - '0';
                            if (_iPart > 0)
                            {
                                ++_significant;
                            }
                        }
                    }
                    break;
                case '.':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        // When the decimal separator is not '.', the dot goes through
                        // CheckSeparator like any other possible separator; a negative result
                        // means an error was reported.
                        if (DecimalSeparator != '.')
                        {
                            attrSpaceValue = CheckSeparator(inArray, '.', attrSpaceValue);
                            if (attrSpaceValue < 0)
                            {
                                return null;
                            }
                            break;
                        }
                        // Under IsOD, a dot after pending non-numeric text is a sheet qualifier
                        // when that text starts with '$' or IsSheetName accepts it. The text is
                        // then finished and an ExtRef operator pushed. Otherwise the dot stays
                        // part of the name, as it also does when the raw text starts with a single
                        // quote.
                        if (IsOD && !_isNumeric && _start < _pos)
                        {
                            if (_useSB)
                            {
                                if (_sbSV[0] != '$' && !IsSheetName(_sbSV.ToString()))
                                {
                                    _sbSV.Append(_cs[_pos]);
                                    break;
                                }
                            }
                            else
                            {
                                if (_cs[_start] != '\'')
                                {
                                    if (_cs[_start] != '$' && !IsSheetName(new string(_cs, _start, _pos - _start)))
                                    {
                                        break;
                                    }
                                }
                                else
                                    break;
                            }
                            FinishNode(attrSpaceValue);
                            attrSpaceValue = 0;
                            _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceExtRef());
                            break;
                        }


                        // Otherwise the dot is the decimal point of a number.
                        OnDecimalSeparator();
                    }
                    break;
                case 'E':
                case 'e':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        // Inside a number, 'E' starts the exponent. A second 'E', or an 'E' right
                        // after a token that is just the decimal separator, abandons the number so
                        // the text becomes a literal. An optional '-' or '+' is consumed; any
                        // other character is stepped back over so the next digit is read as the
                        // exponent. '2.5E-3' ends with _ePart 3 and _negativeE true.
                        if (_isNumeric)
                        {
                            if (_ePart > -1 || (_start == _pos - 1 && _cs[_start] == DecimalSeparator))
                            {
                                ClearNumber();
                                break;
                            }

                            _ePart = 0;
                            // An 'E' at the very end of the input abandons the number.
                            if (++_pos == _end)
                            {
                                ClearNumber();
                                break;
                            }
                            if (_cs[_pos] == '-')
                            {
                                _negativeE = true;
                            }
                            else
                            {
                                _negativeE = false;
                                if (_cs[_pos] != '+')
                                {
                                    --_pos;
                                }
                            }
                        }
                        else if (_useSB)
                        {
                            _sbSV.Append(_cs[_pos]);
                        }
                    }
                    break;
                case '!':
                case '！':
                    {
                        // Under IsOD, '!' and its full-width form are plain text, as they are
                        // inside quotes and brackets.
                        if (inDE || inSE || inBracket || IsOD)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('!');
                            }
                            break;
                        }
                        // The pending text becomes the left side of an ExtRef operator. With
                        // nothing before '!', only a Name owner is allowed, and
                        // FormulaTreeNodeMiss stands in for the missing left side.
                        FinishNode(attrSpaceValue);
                        attrSpaceValue = 0;
                        if (IsOD)
                        {
                            _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceIntersect());
                            break;
                        }

                        if (_treeNodeStack.Count < 1)
                        {
                            if (OwnerType != FormulaOwnerType.Name)
                            {
                                OnFormulaError("Invalid '!'");
                                return null;
                            }
                            _treeNodeStack.Push(FormulaTreeNodeMiss.Instance);
                        }
                        _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceExtRef());
                    }
                    break;
                case '+':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('+');
                            }
                            break;
                        }
                        // Every binary operator case follows the same pattern. End the pending
                        // token; attach the whitespace to that token if one was made, or else to
                        // the operator; push the operator unfilled for RebuildNode. Unary '+' and
                        // '-' are resolved there, when the operator finds no closed left operand.
                        IFormulaTreeNode pls = FormulaTreeNodeOperatorTwo.CreateInstanceAdd();
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            pls = pls.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(pls);
                    }
                    break;
                case '-':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('-');
                            }
                            break;
                        }
                        IFormulaTreeNode mns = FormulaTreeNodeOperatorTwo.CreateInstanceMinus(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            mns = mns.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(mns);
                    }
                    break;
                case '*':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('*');
                            }
                            break;
                        }
                        IFormulaTreeNode ml = FormulaTreeNodeOperatorTwo.CreateInstanceMultiply();
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            ml = ml.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(ml);
                    }
                    break;
                case '/':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('/');
                            }
                            break;
                        }
                        IFormulaTreeNode dv = FormulaTreeNodeOperatorTwo.CreateInstanceDiv();
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            dv = dv.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(dv);
                    }
                    break;
                case '=':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('=');
                            }
                            break;
                        }
                        IFormulaTreeNode eq = FormulaTreeNodeOperatorTwo.CreateInstanceEQ(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            eq = eq.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(eq);
                    }
                    break;
                case ':':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(':');
                            }
                            break;
                        }
                        IFormulaTreeNode rng = FormulaTreeNodeOperatorTwo.CreateInstanceRange(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            rng = rng.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(rng);
                    }
                    break;
                case '&':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('&');
                            }
                            break;
                        }
                        IFormulaTreeNode ct = FormulaTreeNodeOperatorTwo.CreateInstanceConcat(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            ct = ct.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(ct);
                    }
                    break;
                case '^':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('^');
                            }
                            break;
                        }
                        IFormulaTreeNode pwr = FormulaTreeNodeOperatorTwo.CreateInstancePower(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            pwr = pwr.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(pwr);
                    }
                    break;
                case '<':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('<');
                            }
                            break;
                        }
                        // FinishNode leaves _start one past '<', so _cs[_start] is the next
                        // character. '=' gives '<=' and '>' gives '<>', both consuming that
                        // character; anything else gives '<'. The bounds check catches '<' as the
                        // last character.
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        if (_start < _end)
                        {
                            switch (_cs[_start])
                            {
                                case '=':
                                    {
                                        IFormulaTreeNode l = FormulaTreeNodeOperatorTwo.CreateInstanceLE();
                                        ++_start;
                                        ++_pos;
                                        if (attrSpaceValue != 0)
                                        {
                                            l = l.CombineAttrSpace(attrSpaceValue);
                                            attrSpaceValue = 0;
                                        }
                                        _treeNodeStack.Push(l);
                                    }
                                    break;
                                case '>':
                                    {
                                        IFormulaTreeNode ne = FormulaTreeNodeOperatorTwo.CreateInstanceNE();
                                        ++_start;
                                        ++_pos;
                                        if (attrSpaceValue != 0)
                                        {
                                            ne = ne.CombineAttrSpace(attrSpaceValue);
                                            attrSpaceValue = 0;
                                        }
                                        _treeNodeStack.Push(ne);
                                    }
                                    break;
                                default:
                                    {
                                        IFormulaTreeNode lt = FormulaTreeNodeOperatorTwo.CreateInstanceLT();
                                        if (attrSpaceValue != 0)
                                        {
                                            lt = lt.CombineAttrSpace(attrSpaceValue);
                                            attrSpaceValue = 0;
                                        }
                                        _treeNodeStack.Push(lt);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            OnFormulaError("Absent operand for '<'");
                            return null;
                        }
                    }
                    break;
                case '>':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('>');
                            }
                            break;
                        }
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }

                        // Same lookahead as for '<': '>=' consumes the '=', otherwise the operator
                        // is '>'.
                        if (_start < _end)
                        {
                            if (_cs[_start] == '=')
                            {
                                IFormulaTreeNode ge = FormulaTreeNodeOperatorTwo.CreateInstanceGE();
                                ++_start;
                                ++_pos;
                                if (attrSpaceValue != 0)
                                {
                                    ge = ge.CombineAttrSpace(attrSpaceValue);
                                    attrSpaceValue = 0;
                                }
                                _treeNodeStack.Push(ge);
                            }
                            else
                            {
                                IFormulaTreeNode gt = FormulaTreeNodeOperatorTwo.CreateInstanceGT();
                                if (attrSpaceValue != 0)
                                {
                                    gt = gt.CombineAttrSpace(attrSpaceValue);
                                    attrSpaceValue = 0;
                                }
                                _treeNodeStack.Push(gt);
                            }
                        }
                        else
                        {
                            OnFormulaError("Absent operand for '>'");
                            return null;
                        }

                    }
                    break;
                case '%':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('%');
                            }
                            break;
                        }

                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        // Postfix percent. Its operand is folded with limit 3, so only operators
                        // whose Priority is at most 3 are pulled in. A looser operator is pushed
                        // back and stays on the stack, and the folded operand becomes the percent
                        // node's child.
                        IFormulaTreeNode last = RebuildNode(3);
                        if (last == null)
                        {
                            OnFormulaError("Absent operand for '%'");
                            return null;
                        }

                        FormulaTreeNodeOperatorUnary pcs = FormulaTreeNodeOperatorUnary.CreateInstancePercent();
                        pcs.AttachChild(last, this);
                        if (attrSpaceValue != 0)
                        {
                            _treeNodeStack.Push(pcs.CombineAttrSpace(attrSpaceValue));
                            attrSpaceValue = 0;
                        }
                        else
                        {
                            _treeNodeStack.Push(pcs);
                        }
                    }
                    break;
                case ',':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(',');
                            }
                            break;
                        }
                        // CheckSeparator decides from the locale separators whether ',' separates
                        // arguments, array columns or decimals.
                        attrSpaceValue = CheckSeparator(inArray, ',', attrSpaceValue);
                        if (attrSpaceValue < 0)
                        {
                            return null;
                        }
                    }
                    break;
                case ';':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(';');
                            }
                            break;
                        }

                        // Under IsOD, ';' always separates list items.
                        if (IsOD)
                        {
                            FinishNode(attrSpaceValue);
                            attrSpaceValue = 0;
                            _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceList());
                            break;
                        }

                        attrSpaceValue = CheckSeparator(inArray, ';', attrSpaceValue);
                        if (attrSpaceValue < 0)
                        {
                            return null;
                        }
                    }
                    break;
                case '{':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('{');
                            }
                            break;
                        }
                        // Opens an array constant. inArray switches separators to their array
                        // meaning and stops whitespace from being recorded.
                        IFormulaTreeNode ary = new FormulaTreeNodeArray(); 
                        if (FinishNode(attrSpaceValue))
                        {
                            attrSpaceValue = 0;
                        }
                        else if (attrSpaceValue != 0)
                        {
                            ary = ary.CombineAttrSpace(attrSpaceValue);
                            attrSpaceValue = 0;
                        }
                        _treeNodeStack.Push(ary);
                        inArray = true;
                    }
                    break;
                case '}':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('}');
                            }
                            break;
                        }
                        // Closes the last row: pending whitespace is dropped, and the stack is
                        // folded into the open array node, which must come back with TokenId 32.
                        FinishNode(0);
                        attrSpaceValue = 0;
                        IFormulaTreeNode tnt = RebuildNode(100);
                        if (tnt == null)
                        {
                            return null;
                        }
                        if (tnt.TokenId != 32)
                        {
                            OnFormulaError("Invalid '}'");
                            return null;
                        }
                        inArray = false;
                        if (_treeNodeStack.Count < 1)
                        {
                            _treeNodeStack.Push(tnt);
                            break;
                        }

                        // A TokenId 15 node before the array is removed. With PreserveSpaces, its
                        // whitespace is folded onto the array as one space plus its own value.
                        if (((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 15)
                        {
                            IFormulaTreeNode par = (IFormulaTreeNode)_treeNodeStack.Pop();
                            if (PreserveSpaces)
                            {
                                tnt = tnt.CombineAttrSpace(FormulaAttrSpace.AttrValue_SingleSpace).CombineAttrSpace(par.AttrSpaceValue);
                            }
                            if (_treeNodeStack.Count < 1)
                            {
                                _treeNodeStack.Push(tnt);
                                break;
                            }
                        }

                        // Rows left on the stack by the row separator are merged. Earlier rows are
                        // popped until a non-array node is met, skipping TokenId 15 nodes, and
                        // every row must have the same column count. With ',' as the column
                        // separator and ';' as the row separator, '{1,2;3,4}' leaves two one-row
                        // arrays that become one 2x2 array.
                        FormulaTreeNodeArray ary = (FormulaTreeNodeArray)tnt;
                        //merge
                        if (((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 32)
                        {
                            ArrayList rows = new ArrayList(Math.Min(16, _treeNodeStack.Count));
                            rows.Add(ary);
                            int cols = ary.ItemArray[0].Length;
                            ary = (FormulaTreeNodeArray)_treeNodeStack.Pop();
                            while (true)
                            {
                                if (ary.ItemArray[0].Length != cols)
                                {
                                    OnFormulaError("Invalid array data for formula: different column size");
                                    return null;
                                }
                                rows.Add(ary);
                                if (_treeNodeStack.Count < 1)
                                {
                                    break;
                                }
                                tnt = (IFormulaTreeNode)_treeNodeStack.Pop();
                                if (tnt.TokenId == 15)
                                {
                                    if (_treeNodeStack.Count < 1)
                                    {
                                        break;
                                    }
                                    tnt = (IFormulaTreeNode)_treeNodeStack.Pop();
                                }
                                if (tnt.TokenId != 32)
                                {
                                    _treeNodeStack.Push(tnt);
                                    break;
                                }

                                ary = (FormulaTreeNodeArray)tnt;
                            }
                            // rows was filled from the last row backwards, so it is reversed into
                            // arys to restore source order. arys[0] is the first row, which is the
                            // array popped last.
                            IFormulaTreeNode[][] arys = new IFormulaTreeNode[rows.Count][];
                            arys[0] = ary.ItemArray[0];
                            for (int i = arys.Length - 1; i > 0; --i)
                            {
                                arys[i] = ((FormulaTreeNodeArray)rows[arys.Length - i - 1]).ItemArray[0];
                            }
                            tnt = new FormulaTreeNodeArray(arys);
                            if (ary.AttrSpaceValue != 0)
                            {
                                tnt.CombineAttrSpace(ary.AttrSpaceValue);
                            }
                        }
                        _treeNodeStack.Push(tnt);
                    }
                    break;
                case '(':
                case '（':
                    {
                        // ASCII '(' always opens a group or call. The full-width form does so only
                        // when LocaleDependent and calculating; otherwise it goes through
                        // CheckSeparator like other characters.
                        if (LocaleDependent && ProcessType == CellsProcessType.Calculating || _cs[_pos] == '(')
                        {
                            if (inDE || inSE || inBracket)
                            {
                                if (_useSB)
                                {
                                    _sbSV.Append('(');
                                }
                                break;
                            }

                            // Pending text is finished, so a name such as SUM becomes a literal
                            // node before the parenthesis. With no pending text, _start just moves
                            // past '('.
                            if (_start < _pos)
                            {
                                if (FinishNode(attrSpaceValue))
                                {
                                    attrSpaceValue = 0;
                                }
                            }
                            else
                            {
                                ++_start;
                            }
                            // A closed node right before '(' names a function, and each branch
                            // below pushes a function node built by CreateRawInstance around some
                            // name. A lone name always becomes a function. Only an empty stack or
                            // an open top node leads to a plain parenthesis.
                            if (_treeNodeStack.Count > 0)
                            {
                                IFormulaTreeNode lastNode = (IFormulaTreeNode)_treeNodeStack.Peek();
                                if (lastNode.IsClosed)
                                {
                                    _treeNodeStack.Pop();
                                    bool lastNodeIsSingle = SingleOnPopNode();
                                    if (_treeNodeStack.Count < 1)
                                    {
                                        attrSpaceValue = 0;
                                        _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                        break;
                                    }
                                    // A literal names the function if ParseAddress answers with
                                    // the tested constant, or if Function.GetFunction knows its
                                    // text. In the constant case, a preceding TokenId 252 operator
                                    // is merged into the name by BuildFuncName.
                                    if (lastNode.TokenId == 255)
                                    {
                                        FormulaTreeNodeLiteral lit = (FormulaTreeNodeLiteral)lastNode;
                                        if (lit.ParseAddress(_cs, this) == 13510798882111488L)
                                        {
                                            // Under IsOD, a literal preceded by a TokenId 252
                                            // operator is rebuilt by RefToLiteral into one literal
                                            // that spans the source text from the qualifier up to
                                            // '('.
                                            if (IsOD)
                                            {
                                                if (_treeNodeStack.Count < 1)
                                                {
                                                    attrSpaceValue = 0;
                                                    _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                                    break;
                                                }
                                                IFormulaTreeNode lastExpr = (IFormulaTreeNode)_treeNodeStack.Peek();
                                                if (lastExpr.TokenId == 252)
                                                {
                                                    if (!RefToLiteral())
                                                    {
                                                        return null;
                                                    }
                                                    attrSpaceValue = 0;
                                                    _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(FormulaTreeNodeLiteral.CreateInstance(_start, _pos - _start)));
                                                    _start = _pos + 1;
                                                    break;
                                                }
                                            }
                                            lastNode = BuildFuncName(lastNode);
                                            if (lastNode == null)
                                            {
                                                return null;
                                            }

                                            attrSpaceValue = 0;
                                            _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                            break;
                                        }

                                        if (Function.GetFunction(lit.GetContent(_cs)) != null)
                                        {
                                            attrSpaceValue = 0;
                                            _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                            break;
                                        }
                                    }
                                    else if (IsRC && lastNode.TokenId == 253)
                                    {
                                        // With IsRC, a bracket node that ParseAddress answers with
                                        // the same constant also names a function.
                                        FormulaTreeNodeBracket b = (FormulaTreeNodeBracket)lastNode;
                                        if (b.ParseAddress(_cs, this) == 13510798882111488L)
                                        {
                                            attrSpaceValue = 0;
                                            _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                            break;
                                        }
                                    }

                                    // Otherwise the name may be the right operand of a binary
                                    // operator with Priority 0 or 1. That operator's left operand
                                    // is popped and must be closed. It goes through BuildFuncName
                                    // when Priority is above 0, and the whole operator becomes the
                                    // function name. Looser operators leave the node alone as the
                                    // name.
                                    IFormulaTreeNode top2 = (IFormulaTreeNode)_treeNodeStack.Peek();
                                    if (!top2.IsOperatorTwo)
                                    {
                                        attrSpaceValue = 0;
                                        _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                        break;
                                    }
                                    FormulaTreeNodeOperatorTwo top = (FormulaTreeNodeOperatorTwo)top2;
                                    if (top.Priority > 1)
                                    {
                                        attrSpaceValue = 0;
                                        _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(lastNode));
                                        break;
                                    }
                                    //remove top2
                                    _treeNodeStack.Pop();
                                    // '@' marks recorded by PushSingle apply here: a marked
                                    // operand is wrapped by CreateSingleFunction before it joins
                                    // the name.
                                    if (lastNodeIsSingle)
                                    {
                                        lastNode = CreateSingleFunction(lastNode);
                                        if (attrSpaceValue != 0)
                                        {
                                            lastNode = lastNode.CombineAttrSpace(attrSpaceValue);
                                            attrSpaceValue = 0;
                                        }
                                    }
                                    if (!top.SetRight(lastNode, this))
                                    {
                                        return null;
                                    }

                                    if (_treeNodeStack.Count < 1)
                                    {
                                        StringBuilder msg = new StringBuilder();
                                        msg.Append("Invalid '");
                                        msg.Append(top.Sign);
                                        msg.Append('\'');
                                        OnFormulaError(msg);
                                        return null;
                                    }
                                    top2 = (IFormulaTreeNode)_treeNodeStack.Pop();
                                    lastNodeIsSingle = SingleOnPopNode();
                                    if (!top2.IsClosed)
                                    {
                                        StringBuilder msg = new StringBuilder();
                                        msg.Append("Invalid '");
                                        msg.Append(top.Sign);
                                        msg.Append('\'');
                                        OnFormulaError(msg);
                                        return null;
                                    }
                                    if (top.Priority > 0)
                                    {
                                        top2 = BuildFuncName(top2);
                                        if (top2 == null)
                                        {
                                            return null;
                                        }
                                    }
                                    if (lastNodeIsSingle)
                                    {
                                        top2 = CreateSingleFunction(top2);
                                    }

                                    if (!top.SetLeft(top2, this))
                                    {
                                        return null;
                                    }

                                    _treeNodeStack.Push(FormulaTreeNodeFunction.CreateRawInstance(top));
                                    break;
                                }
                            }
                            // Nothing to call, so this is a grouping parenthesis carrying the
                            // pending whitespace.
                            _treeNodeStack.Push(FormulaTreeNodeOperatorUnary.CreateInstanceParen().CombineAttrSpace(attrSpaceValue));
                            attrSpaceValue = 0;
                        }
                        else
                        {
                            if (inDE || inSE || inBracket)
                            {
                                if (_useSB)
                                {
                                    _sbSV.Append(_cs[_pos]);
                                }
                                break;
                            }
                            attrSpaceValue = CheckSeparator(inArray, _cs[_pos], attrSpaceValue);
                            if (attrSpaceValue < 0)
                            {
                                return null;
                            }
                        }
                    }
                    break;
                case ')':
                case '）':
                    {
                        // As for '(', only ASCII ')' always closes; the full-width form closes
                        // only when LocaleDependent and calculating.
                        if (LocaleDependent && ProcessType == CellsProcessType.Calculating || _cs[_pos] == ')')
                        {
                            if (inDE || inSE || inBracket)
                            {
                                if (_useSB)
                                {
                                    _sbSV.Append(')');
                                }
                                break;
                            }
                            if (FinishNode(attrSpaceValue))
                            {
                                attrSpaceValue = 0;
                            }

                            // A ')' with an empty stack has nothing to close.
                            if (_treeNodeStack.Count < 1)
                            {
                                OnFormulaError("Invalid ')'");
                                return null;
                            }
                            // A trailing TokenId 15 node before ')' is removed. With
                            // PreserveSpaces, one space plus that node's whitespace go to the
                            // closing side.
                            if (((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 15)
                            {
                                IFormulaTreeNode par = (IFormulaTreeNode)_treeNodeStack.Pop();
                                if (PreserveSpaces)
                                {
                                    attrSpaceValue = FormulaAttrSpace.Combine(attrSpaceValue, 1, false);
                                    if (par.AttrSpaceValue != 0)
                                    {
                                        attrSpaceValue = FormulaAttrSpace.Combine(attrSpaceValue, par.AttrSpaceValue);
                                    }
                                }
                            }
                            // Folding up to the nearest open container must give a parenthesis
                            // (TokenId 21) or a function (TokenId 249). An open bracket or array
                            // here is a mismatch.
                            IFormulaTreeNode tn = RebuildNode(100);
                            if (tn == null)
                            {
                                return null;
                            }
                            if (tn.TokenId == 21)
                            {
                                if (attrSpaceValue != 0)
                                {
                                    ((FormulaTreeNodeOperatorParen)tn).SetCloseAttrSpace(attrSpaceValue);
                                    attrSpaceValue = 0;
                                }
                            }
                            else if (tn.TokenId == 249)
                            {
                                if (attrSpaceValue != 0)
                                {
                                    ((FormulaTreeNodeFunction)tn).SetCloseAttrSpace(attrSpaceValue);
                                    attrSpaceValue = 0;
                                }
                            }
                            else
                            {
                                OnFormulaError("Invalid ')'");
                                return null;
                            }
                            _treeNodeStack.Push(tn);

                        }
                        else
                        {
                            if (inDE || inSE || inBracket)
                            {
                                if (_useSB)
                                {
                                    _sbSV.Append(_cs[_pos]);
                                }
                                break;
                            }
                            attrSpaceValue = CheckSeparator(inArray, _cs[_pos], attrSpaceValue);
                            if (attrSpaceValue < 0)
                            {
                                return null;
                            }

                        }
                    }
                    break;
                case '[':
                    {
                        // Inside double or single quotes '[' is text. Inside brackets it is still
                        // special, and opens a nested bracket node.
                        if (inDE || inSE)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        // Under IsOD, brackets do not create nodes. At the start of a token they
                        // are skipped; elsewhere the token switches to the builder, so the bracket
                        // is left out of the text.
                        if (IsOD)
                        {
                            if (_start == _pos)
                            {
                                ++_start;
                            }
                            else if (!_useSB)
                            {
                                UseSB();
                            }
                            break;
                        }
                        // Leading spaces inside a bracket are trimmed from the pending text.
                        if (inBracket && _start < _pos)
                        {
                            if (_cs[_start] == ' ')
                            {
                                ++_start;
                                while (_start < _pos && _cs[_start] == ' ')
                                {
                                    ++_start;
                                }
                            }
                        }

                        FinishNode(attrSpaceValue);
                        attrSpaceValue = 0;

                        // A literal just before '[' becomes the new bracket's prefix. If that
                        // literal follows a closed bracket with no Right part, it is stored as
                        // that bracket's Right and the combined bracket becomes the prefix. A
                        // closed bracket directly before '[' is also taken as the prefix.
                        if (_treeNodeStack.Count > 0)
                        {
                            IFormulaTreeNode tt = (IFormulaTreeNode)_treeNodeStack.Peek();
                            if (tt.TokenId == 255)
                            {
                                _treeNodeStack.Pop();
                                if (_treeNodeStack.Count > 0 && ((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 253)
                                {
                                    FormulaTreeNodeBracket b = (FormulaTreeNodeBracket)_treeNodeStack.Peek();
                                    if (b.IsClosed && b.Right == null)
                                    {
                                        b.Right = tt;
                                        _treeNodeStack.Push(new FormulaTreeNodeBracket((IFormulaTreeNode)_treeNodeStack.Pop()));
                                        inBracket = true;
                                        break;
                                    }
                                }
                                _treeNodeStack.Push(new FormulaTreeNodeBracket(tt));
                                inBracket = true;
                                break;
                            }
                            if (tt.IsClosed && tt.TokenId == 253)
                            {
                                _treeNodeStack.Push(new FormulaTreeNodeBracket((IFormulaTreeNode)_treeNodeStack.Pop()));
                                inBracket = true;
                                break;
                            }
                        }
                        _treeNodeStack.Push(new FormulaTreeNodeBracket(null));
                        inBracket = true;
                    }
                    break;
                case ']':
                    {
                        if (inDE || inSE)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        if (IsOD)
                        {
                            if (_start == _pos)
                            {
                                ++_start;
                            }
                            else if (!_useSB)
                            {
                                UseSB();
                            }
                            break;
                        }


                        // Folds the bracket contents into the open bracket node, which must have
                        // TokenId 253.
                        FinishNode(attrSpaceValue);
                        attrSpaceValue = 0;

                        IFormulaTreeNode b = RebuildNode(100);
                        if (b == null)
                        {
                            return null;
                        }
                        if (b.TokenId != 253)
                        {
                            OnFormulaError("Invalid ']'");
                            return null;
                        }

                        // The bracket is still open only when nothing was attached, as with '[]';
                        // FormulaTreeNodeMiss becomes its content.
                        if (!b.IsClosed)
                        {
                            ((FormulaTreeNodeBracket)b).Content = FormulaTreeNodeMiss.Instance;
                        }
                        if (IsOD)
                        {
                            b = ((FormulaTreeNodeBracket)b).Content;
                        }
                        inBracket = false;
                        _treeNodeStack.Push(b);
                    }
                    break;
                case '\'':
                    {
                        // Inside single quotes, a quote is read together with the next character.
                        // A doubled quote is an escaped quote; otherwise the quote closes the text
                        // and the following character decides what comes next.
                        if (inSE)
                        {
                            // A closing quote at the very end is accepted only for pivot owners or
                            // right after a TokenId 252 operator.
                            if (++_pos == _end)
                            {
                                if (passParen || (_treeNodeStack.Count > 0 && ((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 252))
                                {
                                    --_pos;
                                    FinishNode(attrSpaceValue);
                                    attrSpaceValue = 0;
                                    inSE = false;
                                    break;
                                }
                                OnFormulaError("Absent operand after \"'\"");
                                return null;
                            }
                            if (_cs[_pos] == '\'')
                            {
                                OnEscaped();
                            }
                            else if (passParen)
                            {
                                --_pos;
                                if (FinishNode(attrSpaceValue))
                                {
                                    attrSpaceValue = 0;
                                }
                                inSE = false;
                            }
                            else if (!IsOD && FormulaNodeStringUtil.IsRefSign(_cs[_pos]) || IsOD && _cs[_pos] == '.')
                            {
                                // Followed by a reference sign, or by '.' under IsOD, the quoted
                                // text is a qualifier: it is finished, the sign is skipped and an
                                // ExtRef operator is pushed.
                                --_pos;
                                FinishNode(attrSpaceValue);
                                attrSpaceValue = 0;
                                inSE = false;
                                ++_pos;
                                ++_start;
                                _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceExtRef());
                            }
                            else if (IsOD && _cs[_pos] == '#')
                            {
                                // Under IsOD, '#' after the quote marks a file path. The last path
                                // segment is wrapped in brackets, so quoted text dir/Book.xls
                                // becomes dir/[Book.xls], or '[]' is appended when the text ends
                                // in a slash. An optional '$' after '#' is skipped, and a further
                                // quote continues the quoted text.
                                if (!_useSB)
                                {
                                    --_pos;
                                    // An empty quoted part before '#' closes the quote with
                                    // nothing recorded, and moves _start past '#' and an optional
                                    // '$'.
                                    if (_pos == _start)
                                    {
                                        inSE = false;
                                        ++_pos;
                                        _start = _pos + 1;
                                        if (_start < _end && _cs[_start] == '$')
                                        {
                                            ++_pos;
                                            ++_start;
                                        }
                                        break;
                                    }
                                    UseSB();
                                    ++_pos;
                                }
                                char lastSV = _sbSV[_sbSV.Length - 1];
                                if (lastSV == '/' || lastSV == '\\')
                                {
                                    _sbSV.Append("[]");
                                }
                                else
                                {
                                    string path = _sbSV.ToString();
                                    int charPos = path.LastIndexOf('/');
                                    if (charPos < 0)
                                    {
                                        charPos = path.LastIndexOf('\\');
                                    }
                                    else
                                    {
                                        int charPos2 = path.LastIndexOf('\\');
                                        if (charPos2 > charPos)
                                        {
                                            charPos = charPos2;
                                        }
                                    }
                                    _sbSV.Insert(charPos + 1, '[');
                                    _sbSV.Append(']');
                                }
                                if (++_pos == _end)
                                {
                                    OnFormulaError("Absent operand after \"'\"");
                                    return null;
                                }
                                if (_cs[_pos] == '$')
                                {
                                    if (++_pos == _end)
                                    {
                                        OnFormulaError("Absent operand after \"'\"");
                                        return null;
                                    }
                                }
                                if (_cs[_pos] == '\'')
                                {
                                    ++_pos; //continue single quote
                                }
                                else
                                {
                                    inSE = false;
                                }
                            }
                            else if (_treeNodeStack.Count > 0 && ((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 252)
                            {
                                // After a TokenId 252 operator any closing quote is accepted;
                                // every other case is an error.
                                --_pos;
                                FinishNode(0);
                                attrSpaceValue = 0;
                                inSE = false;
                            }
                            else
                            {
                                OnFormulaError("Invalid \"'\"");
                                return null;
                            }
                        }
                        else if (inBracket && !passParen)
                        {
                            // In brackets, except for pivot owners, an apostrophe before '#', ''',
                            // '@', '[' or ']' is dropped and that character is kept as text.
                            // Before any other character the apostrophe stays in the span.
                            if (++_pos == _end)
                            {
                                OnFormulaError("Invalid '['");
                                return null;
                            }
                            switch (_cs[_pos])
                            {
                                case '#':
                                case '\'':
                                case '@':
                                case '[':
                                case ']':
                                    OnEscaped();
                                    break;
                            }
                        }
                        else if (_useSB)
                        {
                            _sbSV.Append('\'');
                        }
                        else if (inDE)
                        {
                            // Inside double quotes an apostrophe is ordinary text within the raw
                            // span.
                            break;
                        }
                        else
                        {
                            // An opening quote must start the token. Under IsOD, a lone '$' before
                            // it is skipped. Otherwise the only allowed prefix ends in '|': the
                            // quote is dropped and the quoted text continues the token, so
                            // app|'topic' collects app| and then the quoted characters.
                            inSE = true;
                            if (_start != _pos)
                            {
                                char lastCh = _cs[_pos - 1];
                                if (IsOD && lastCh == '$')
                                {
                                    if (_start == _pos - 1)
                                    {
                                        _start += 2;
                                        break;
                                    }
                                    lastCh = _cs[_pos - 2];
                                }
                                if (lastCh != '|')
                                {
                                    OnFormulaError("Invalid \"'\"");
                                    return null;
                                }
                                else
                                {
                                    OnEscaped();
                                    _sbSV[_sbSV.Length - 1] = '|';
                                }
                            }
                            else
                            {
                                ++_start;
                            }
                        }
                    }
                    break;
                case '"':
                    {
                        // Inside a string, a doubled quote is an escaped quote and any other
                        // follower closes the string. The value is limited to 255 characters. With
                        // the builder its length is checked; for a raw span, _pos is one past the
                        // closing quote, so _pos - _start may be at most 256.
                        if (inDE)
                        {
                            if (++_pos < _end && _cs[_pos] == '"')
                            {
                                OnEscaped();
                            }
                            else
                            {
                                inDE = false;

                                IFormulaTreeNode st;
                                if (_useSB)
                                {
                                    if (_sbSV.Length > 255)
                                    {
                                        OnFormulaError("string value cannot exceed 255 characters");
                                        return null;
                                    }
                                    st = FormulaTreeNodeString.CreateInstance(_sbSV.ToString());
                                    _useSB = false;
                                }
                                else
                                {
                                    if (_pos - _start > 256)
                                    {
                                        OnFormulaError("string value cannot exceed 255 characters");
                                        return null;
                                    }
                                    st = FormulaTreeNodeString.CreateInstance(_start, _pos - _start - 1);
                                }
                                if (attrSpaceValue != 0)
                                {
                                    st = st.CombineAttrSpace(attrSpaceValue);
                                    attrSpaceValue = 0;
                                }
                                _treeNodeStack.Push(st);

                                // The character after the closing quote is reprocessed normally,
                                // with _start pointing at it. For "ab"X, _start ends at X.
                                _start = _pos;
                                --_pos;
                            }
                        }
                        else if (_useSB)
                        {
                            // Outside a string, a double quote inside builder text is kept. Inside
                            // single quotes or brackets without the builder, it simply stays in
                            // the span.
                            _sbSV.Append(_cs[_pos]);
                        }
                        else if (!inSE && !inBracket)
                        {

                            // A string must start a token, so text such as ab"c is rejected.
                            if (_start != _pos)
                            {
                                OnFormulaError("Invalid '\"'");
                                return null;
                            }
                            else
                            {
                                ++_start;
                                inDE = true;
                            }
                        }
                    }
                    break;
                case '#':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append('#');
                            }
                            break;
                        }
                        // Under IsOD an error value may follow only '$', '.' or '.$'. Any pending
                        // number is abandoned, and the prefix is dropped by moving _start to '#'.
                        if (IsOD && _start != _pos)
                        {
                            if (_start < _pos - 2)
                            {
                                OnFormulaError("Invalid '#'");
                                return null;
                            }
                            else if (_start == _pos - 1)
                            {
                                if (_cs[_start] != '$' && _cs[_start] != '.')
                                {
                                    OnFormulaError("Invalid '#'");
                                    return null;
                                }
                                if (_isNumeric)
                                {
                                    ClearNumber();
                                }
                            }
                            else if (_cs[_start] != '.' || _cs[_start + 1] != '$')
                            {
                                OnFormulaError("Invalid '#'");
                                return null;
                            }
                            _start = _pos;
                        }

                        int oldPos = _pos;
                        // Locale-dependent text is matched against translated error names.
                        // LocaleErrors is built once. It stays empty when every translation equals
                        // the standard name, and then this branch matches nothing.
                        if (LocaleDependent)
                        {
                            if (LocaleErrors == null)
                            {
                                GlobalizationSettings gs = Workbook.Settings.GlobalizationSettings;
                                if (gs.GetErrorValueString("#DIV/0!") != "#DIV/0!"
                                        || gs.GetErrorValueString("#VALUE!") != "#VALUE!"
                                        || gs.GetErrorValueString("#NAME?") != "#NAME?"
                                        || gs.GetErrorValueString("#NULL!") != "#NULL!"
                                        || gs.GetErrorValueString("#NUM!") != "#NUM!"
                                        || gs.GetErrorValueString("#N/A") != "#N/A" || gs.GetErrorValueString("#REF!") != "#REF!")
                                {
                                    // The order DIV/0!, N/A, NAME?, NULL!, NUM!, REF!, VALUE! must
                                    // match the indices that MatchLocalError tests. The names are
                                    // upper-cased because the input is upper-cased before
                                    // comparing.
                                    LocaleErrors = new char[][]{
                                            gs.GetErrorValueString("#DIV/0!").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#N/A").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#NAME?").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#NULL!").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#NUM!").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#REF!").ToUpper().ToCharArray(),
                                            gs.GetErrorValueString("#VALUE!").ToUpper().ToCharArray()
                                    };
                                }
                                else
                                    LocaleErrors = new char[0][];
                            }
                            if (LocaleErrors.Length != 0)
                            {
                                // A match pushes the error node, and any pending whitespace is
                                // then moved onto it.
                                if (MatchLocalError() && attrSpaceValue != 0)
                                {
                                    IFormulaTreeNode neo = (IFormulaTreeNode)_treeNodeStack.Pop();
                                    _treeNodeStack.Push(neo.CombineAttrSpace(attrSpaceValue));
                                    attrSpaceValue = 0;
                                }
                            }
                        }
                        else
                        {
                            // Standard names need at least four characters from '#' onwards, the
                            // length of #N/A; MatchStandardError checks the longer names itself.
                            if (_pos + 4 <= _end && MatchStandardError() && attrSpaceValue != 0)
                            {
                                IFormulaTreeNode neo = (IFormulaTreeNode)_treeNodeStack.Pop();
                                _treeNodeStack.Push(neo.CombineAttrSpace(attrSpaceValue));
                                attrSpaceValue = 0;
                            }
                        }
                        // A match moved _pos past the error. It is valid only if no text preceded
                        // '#', and scanning then resumes at the character after the error.
                        if (_pos != oldPos) //success
                        {
                            if (_start != oldPos)
                            {
                                OnFormulaError("Invalid '#'");
                                return null;
                            }
                            else
                            {
                                _start = _pos;
                                --_pos;
                            }
                        }
                        else
                        {
                            // An unmatched '#' after an operand: the operand is folded with limit
                            // 0 and becomes the only argument of function 598.
                            if (FinishNode(attrSpaceValue))
                            {
                                attrSpaceValue = 0;
                            }
                            IFormulaTreeNode err = RebuildNode(0);
                            if (err == null)
                            {
                                OnFormulaError("Invalid '#'");
                                return null;
                            }
                            IFormulaTreeNode[] arg = new IFormulaTreeNode[] { err };
                            err = FormulaTreeNodeFunction.CreateParsedInstance(Function.GetFunction(598), arg, this);
                            if (attrSpaceValue != 0)
                            {
                                err = err.CombineAttrSpace(attrSpaceValue);
                                attrSpaceValue = 0;
                            }
                            _treeNodeStack.Push(err);
                        }
                    }
                    break;
                case '@':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }
                        // Only an '@' that starts a token is special. It discards pending
                        // whitespace, drops a preceding TokenId 15 node, and marks through
                        // PushSingle that the next node pushed will be wrapped by
                        // CreateSingleFunction. Inside a token, '@' stays part of the text.
                        if (_pos == _start)
                        {
                            attrSpaceValue = 0;
                            if (_treeNodeStack.Count > 0 && ((IFormulaTreeNode)_treeNodeStack.Peek()).TokenId == 15)
                            {
                                _treeNodeStack.Pop();
                            }
                            PushSingle();
                            ++_start;
                        }
                    }
                    break;
                case '~':
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }

                        // While loading IsOD text outside arrays, '~' separates list items;
                        // otherwise it is checked as a possible separator.
                        if (!inArray && IsOD && ProcessType == CellsProcessType.Loading)
                        {
                            FinishNode(0);
                            attrSpaceValue = 0;
                            _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceList());
                        }
                        else
                        {

                            attrSpaceValue = CheckSeparator(inArray, '~', attrSpaceValue);
                            if (attrSpaceValue < 0)
                            {
                                return null;
                            }
                        }
                    }
                    break;
                default:
                    {
                        if (inDE || inSE || inBracket)
                        {
                            if (_useSB)
                            {
                                _sbSV.Append(_cs[_pos]);
                            }
                            break;
                        }

                        // Any other character is either a locale separator or ordinary text.
                        // CheckSeparator decides, and also abandons a number in progress, so
                        // '12ab' ends up as a single literal.
                        attrSpaceValue = CheckSeparator(inArray, _cs[_pos], attrSpaceValue);
                        if (attrSpaceValue < 0)
                        {
                            return null;
                        }
                    }
                    break;
            }
            ++_pos;
        }
        // After the scan, open quotes or brackets are errors.
        if (inDE || inSE)
        {
            OnFormulaError("Unclosed quote sign");
            return null;
        }
        if (inBracket)
        {
            OnFormulaError("Invalid '['");
            return null;
        }

        // The whole stack is folded with limit 111, above every limit used by closing characters,
        // so any node still open is reported as unclosed. More than one node left afterwards means
        // pieces that never joined, such as two operands with nothing between them.
        FinishNode(attrSpaceValue);
        IFormulaTreeNode n = RebuildNode(111);
        if (_treeNodeStack.Count > 1)
        {
            OnFormulaError("More than one root node");
            return null;
        }
        return n;
    }

    /// <summary>
    /// Classifies c against the locale separators; checks run in this order, so a character
    /// configured as two separators takes the first meaning. In an array, the column separator
    /// pushes a list operator, the row separator closes the row, the decimal separator feeds the
    /// number, and the argument separator is an error. Outside arrays, the argument separator ends
    /// the token and pushes a list operator, and array separators are errors. Returns -1 after an
    /// error, otherwise the whitespace still pending.
    /// </summary>
    int CheckSeparator(bool inArray, char c, int attrSpaceValue)
    {
        if (inArray)
        {
            if (SeparatorArrayCols == c)
            {
                FinishNode(0);
                _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceList());
                return 0;
            }
            if (SeparatorArrayRows == c)
            {
                if (OnArrayRowsSeparator())
                {
                    return 0;
                }
                return -1;
            }
            if (DecimalSeparator == c)
            {
                OnDecimalSeparator();
                return attrSpaceValue;
            }
            if (SeparatorParam == c)
            {
                OnFormulaError(string.Concat("Invalid '", c, "' in array"));
                return -1;
            }
        }
        else
        {
            if (SeparatorParam == c)
            {
                bool isFlush = FinishNode(attrSpaceValue);
                _treeNodeStack.Push(FormulaTreeNodeOperatorTwo.CreateInstanceList());
                
                return isFlush ? 0 : attrSpaceValue;
            }
            if (DecimalSeparator == c)
            {
                OnDecimalSeparator();
                return attrSpaceValue;
            }

            if (SeparatorArrayCols == c ||
                 SeparatorArrayRows == c)
            {
                FailArraySeparator();
                return -1;
            }
        }
        // Not a separator. A number in progress is abandoned so the text becomes a literal, or the
        // character joins builder text; in raw mode it simply stays in the span.
        if (_isNumeric)
        {
            ClearNumber();
        }
        else
        {
            if (_useSB)
            {
                _sbSV.Append(c);
            }
        }
        return attrSpaceValue;
    }

    /// <summary>
    /// A decimal separator at the start of a token starts a number with integer part 0, so '.5'
    /// reads as 0.5. After other text it is part of the name. A second separator, as in '11.22.33',
    /// abandons the number and the text stays a literal.
    /// </summary>
    void OnDecimalSeparator()
    {
        if (!_isNumeric)
        {
            if (_start < _pos)
            {
                return;
            }
            _isNumeric = true;
            _iPart = 0;
        }
        if (_dPart > -1)
        { //ok, 11.22.33 skip
            ClearNumber();
        }
        else
        {
            _dPart = 0;
            _dCount = 0;
        }
    }

    /// <summary>
    /// Reports the current character, an array separator used outside an array constant.
    /// </summary>
    void FailArraySeparator()
    {
        StringBuilder msg = new StringBuilder();
        msg.Append("Invalid '");
        msg.Append(_cs[_pos]);
        msg.Append("' which has been taken as separator of array");
        OnFormulaError(msg);
    }

    /// <summary>
    /// Ends one array row. The last item is finished and folded into the open array node, which
    /// must have TokenId 32. That closed row is pushed, followed by a fresh empty array node for
    /// the next row; '}' later merges the rows.
    /// </summary>
    bool OnArrayRowsSeparator()
    {
        FinishNode(0);

        IFormulaTreeNode op = RebuildNode(100);
        if (op == null)
        {
            return false;
        }
        if (op.TokenId != 32)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("Invalid '");
            msg.Append(SeparatorArrayRows);
            msg.Append("' which has been taken as separator of array row");
            OnFormulaError(msg);

            return false;
        }

        _treeNodeStack.Push(op);
        _treeNodeStack.Push(new FormulaTreeNodeArray());
        return true;
    }

    /// <summary>
    /// Switches the current token to builder mode. _sbSV is seeded with the raw text from _start up
    /// to, but excluding, _pos, and the character at _pos is left to the caller. A number in
    /// progress is abandoned. The builder is reused across tokens and emptied here.
    /// </summary>
    void UseSB()
    {
        if (_isNumeric)
        {
            ClearNumber();
        }
        if (_sbSV == null)
        {
            _sbSV = new StringBuilder(Math.Min(16, _end - _start));
        }
        else
            _sbSV.Length = 0;

        _useSB = true;
        _sbSV.Append(_cs, _start, _pos - _start);
    }

    /// <summary>
    /// Keeps the character at _pos, whose escape sits at _pos - 1. In raw mode the builder first
    /// gets the text from _start without the escape, then the character itself. For It''s, at the
    /// second quote the builder holds It', and later characters are appended to it. In builder mode
    /// only the character is appended.
    /// </summary>
    void OnEscaped()
    {
        if (_useSB)
        {
            _sbSV.Append(_cs[_pos]);
        }
        else
        {
            if (_isNumeric)
            {
                ClearNumber();
            }

            if (_sbSV == null)
            {
                _sbSV = new StringBuilder(Math.Min(16, _end - _start - 2));
            }
            else
                _sbSV.Length = 0;

            _useSB = true;
            _sbSV.Append(_cs, _start, _pos - _start - 1);
            _sbSV.Append(_cs[_pos]);
        }
    }

    /// <summary>
    /// Under IsOD, when a name followed by '(' sits behind TokenId 252 operators, this pops each
    /// operator and the literal before it. It checks that the literal is not preceded by a quote
    /// and matches the source text at its StartIndex, then moves _start back to it. This repeats
    /// while further TokenId 252 operators precede, so _start ends where the combined text begins.
    /// Returns false after an error.
    /// </summary>
    private bool RefToLiteral()
    {
        while (true)
        {
            _treeNodeStack.Pop();
            IFormulaTreeNode top2 = (IFormulaTreeNode)_treeNodeStack.Peek();
            if (top2.TokenId != 255)
            {
                return true;
            }

            FormulaTreeNodeLiteral literal = (FormulaTreeNodeLiteral)top2;
            int start = literal.StartIndex;
            if (start > 0 && _cs[start - 1] == '\'')
            {
                OnFormulaError("Invalid '.'");
                return false;
            }
            // When NeedSource is false, the literal's content is compared character by character
            // with _cs at its StartIndex; otherwise only the quote check applies.
            if (!literal.NeedSource)
            {
                if (start < 0)
                {
                    OnFormulaError("Invalid '.'");
                    return false;
                }
                string content = literal.GetContent(_cs);
                if (start + content.Length >= _end || _cs[start] != content[0])
                {
                    OnFormulaError("Invalid '.'");
                    return false;
                }
                for (int i = 1; i < content.Length; i++)
                {
                    if (_cs[start + i] != content[i])
                    {
                        OnFormulaError("Invalid '.'");
                        return false;
                    }
                }
            }
            _start = start;

            _treeNodeStack.Pop();
            if (_treeNodeStack.Count < 1)
            {
                return true;
            }
            top2 = (IFormulaTreeNode)_treeNodeStack.Peek();
            if (top2.TokenId != 252)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// If the top of the stack is a TokenId 252 operator with a node beneath it, p becomes the
    /// operator's right side and that node, which must be closed, its left side. The operator is
    /// returned as a qualified name. Otherwise p is returned unchanged; null follows an error.
    /// </summary>
    IFormulaTreeNode BuildFuncName(IFormulaTreeNode p)
    {
        if (_treeNodeStack.Count < 2)
        {
            return p;
        }

        IFormulaTreeNode par = (IFormulaTreeNode)_treeNodeStack.Peek();
        if (par.TokenId != 252)
        {
            return p;
        }
        _treeNodeStack.Pop();

        FormulaTreeNodeOperatorTwo o = (FormulaTreeNodeOperatorTwo)par;
        if (!o.SetRight(p, this))
        {
            return null;
        }

        par = (IFormulaTreeNode)_treeNodeStack.Pop();

        if (!par.IsClosed)
        {
            OnFormulaError("Invalid '!'");
            return null;
        }
        if (!o.SetLeft(par, this))
        {
            return null;
        }
        return o;
    }

    /// <summary>
    /// The stack depth at which the node marked by the latest '@' will sit, or -1 when no mark is
    /// open. Earlier open marks wait in _singlePosStack.
    /// </summary>
    int _lastSingle = -1;
    readonly Stack _singlePosStack = new Stack();
    /// <summary>
    /// Records the current stack depth as the mark, saving any previous one so nested marks unwind
    /// in order. An '@' with 2 nodes on the stack marks depth 2, so the next node pushed, at index
    /// 2, is the marked one.
    /// </summary>
    void PushSingle()
    {
        if (_lastSingle > -1)
        {
            _singlePosStack.Push(_lastSingle);
        }
        _lastSingle = _treeNodeStack.Count;
    }

    /// <summary>
    /// Callers invoke this right after a Pop. If the depth now equals the mark, the popped node was
    /// the marked one: it returns true and restores the previous mark. A mark deeper than the stack
    /// is logged, and saved marks are unwound until one fits exactly (true), one lies below the
    /// depth (false, kept), or none remain.
    /// </summary>
    bool SingleOnPopNode()
    {
        if (_lastSingle < 0)
        {
            return false;
        }
        if (_lastSingle == _treeNodeStack.Count)
        {
            _lastSingle = _singlePosStack.Count > 0 ? (int)_singlePosStack.Pop() : -1;
            return true;
        }

        if (_lastSingle > _treeNodeStack.Count)
        {
            PalDebugUtil.Debug("Invalid logic of processing stack: expected size is greater than actual.");
            while (_singlePosStack.Count > 0)
            {
                _lastSingle = (int)_singlePosStack.Pop();
                if (_lastSingle == _treeNodeStack.Count)
                {
                    _lastSingle = _singlePosStack.Count > 0 ? (int)_singlePosStack.Pop() : -1;
                    return true;
                }
                if (_lastSingle < _treeNodeStack.Count)
                {
                    return false;
                }
            }
            _lastSingle = -1;
        }
        return false;
    }

    /// <summary>
    /// Wraps ps as the single argument of function 597; this is how an '@' mark ends up in the
    /// tree.
    /// </summary>
    IFormulaTreeNode CreateSingleFunction(IFormulaTreeNode ps)
    {
        return FormulaTreeNodeFunction.CreateParsedInstance(Function.GetFunction(597), new IFormulaTreeNode[] { ps }, this);
    }

    /// <summary>
    /// Folds the top of _treeNodeStack into one subtree. The rightmost operand is popped as cur,
    /// then the item before it (tmp) is examined repeatedly. A binary operator with Priority at
    /// most priorityLimit takes the next closed node as its left side and is placed into an
    /// OperatorTree chain by Priority. A looser operator is pushed back and the tree so far is
    /// returned. An open container ends the fold. Returns null after an error.
    /// </summary>
    [CXXDetachLocalMemberReturn]
    private IFormulaTreeNode RebuildNode(int priorityLimit)
    {
        // An empty stack: under a closing character (limit up to 100) that character is reported;
        // at the end of input the formula is empty.
        if (_treeNodeStack.Count < 1)
        {
            StringBuilder msg = new StringBuilder();
            if (priorityLimit <= 100)
            {
                msg.Append("Invalid '");
                msg.Append(_cs[_pos]);
                msg.Append('\'');
            }
            else
            {
                msg.Append("Formula is empty.");
            }
            OnFormulaError(msg);
            return null;
        }

        IFormulaTreeNode cur = (IFormulaTreeNode)_treeNodeStack.Pop();
        bool curSingle = SingleOnPopNode();
        // A TokenId 15 node on top is dropped in favour of the operand beneath it, and an '@' mark
        // on either node carries over.
        if (cur.TokenId == 15)
        {
            if (_treeNodeStack.Count < 1)
            {
                OnFormulaError("Absent operand");
                return null;
            }
            cur = (IFormulaTreeNode)_treeNodeStack.Pop();
            if (SingleOnPopNode())
            {
                curSingle = true;
            }
        }
        // The top itself may be open. A TokenId 16 operator without a right side is put back, and
        // FormulaTreeNodeMiss becomes the operand, unless its Priority exceeds the limit, in which
        // case null is returned. Any other open node is either closed empty at limit 100 or
        // reported as unclosed above it.
        if (!cur.IsClosed)
        {
            if (cur.TokenId == 16)
            {
                if (curSingle)
                {
                    PushSingle();
                }
                _treeNodeStack.Push(cur);
                if (((FormulaTreeNodeOperatorTwo)cur).Priority > priorityLimit)
                {
                    return null;
                }
                cur = FormulaTreeNodeMiss.Instance;
                curSingle = false;
            }
            else
            {
                if (priorityLimit > 100)
                {
                    StringBuilder msg = new StringBuilder();
                    msg.Append("Unclosed: ");
                    cur.ToString(_cs, this, msg);
                    OnFormulaError(msg);
                    return null;
                }

                // At limit 100, an open container with nothing inside, such as '()', is closed
                // with a null child and returned.
                if (priorityLimit == 100) //end ( ) arg
                {
                    return cur.AttachChild(null, this)
                        ? (curSingle ? CreateSingleFunction(cur) : cur)
                        : null;
                }
                return null;
            }
        }
        if (curSingle)
        {
            cur = CreateSingleFunction(cur);
        }

        // A lone operand is fine at the end of input or under a lower limit, but a closing
        // character needs an open container beneath it.
        if (_treeNodeStack.Count < 1)
        {
            if (priorityLimit == 100) //arg
            {
                StringBuilder msg = new StringBuilder();
                msg.Append("Invalid '");
                msg.Append(_cs[_pos]);
                msg.Append('\'');
                OnFormulaError(msg);
                return null;
            }

            return cur;
        }

        IFormulaTreeNode tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
        bool tmpSingle = SingleOnPopNode();
        // treepos is the chain of operators built so far, innermost (leftmost) first. cur is the
        // operand still waiting for an operator; after each operator is placed, cur becomes that
        // operator's left operand.
        FormulaParseRelInfo.OperatorTree treepos = null;
        while (true)
        {
            // Under IsOD, a TokenId 252 operator before a literal that ParseAddress answers with
            // the tested constant is not kept. The closed node before the operator, printed as
            // text, then '.', then the literal's content are joined into one literal, which
            // replaces cur or the chain's leftmost operand. If the node before is open, only '.'
            // and the content are used, and the open node is examined next.
            if (IsOD && tmp.TokenId == 252)
            {

                if (treepos != null)
                {
                    cur = treepos.Operator.Left;
                }
                if (cur.TokenId == 255 && ((FormulaTreeNodeLiteral)cur).ParseAddress(_cs, this) == 13510798882111488L)
                {
                    StringBuilder b = new StringBuilder();
                    if (_treeNodeStack.Count > 0)
                    {
                        tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                        tmpSingle = SingleOnPopNode();
                        if (tmp.IsClosed)
                        {
                            tmp.ToString(_cs, this, b);
                        }
                        else
                        {
                            b.Append('.');
                            ((FormulaTreeNodeLiteral)cur).AppendContent(_cs, b);
                            cur = FormulaTreeNodeLiteral.CreateInstance(0, b.ToString()).CombineAttrSpace(cur.AttrSpaceValue);
                            if (treepos != null && !treepos.Operator.SetLeft(cur, this))
                            {
                                return null;
                            }
                            continue;
                        }
                    }
                    b.Append('.');
                    ((FormulaTreeNodeLiteral)cur).AppendContent(_cs, b);
                    cur = FormulaTreeNodeLiteral.CreateInstance(0, b.ToString()).CombineAttrSpace(cur.AttrSpaceValue);
                    if (treepos != null)
                    {
                        if (!treepos.Operator.SetLeft(cur, this))
                        {
                            return null;
                        }
                        if (_treeNodeStack.Count < 1)
                        {
                            return treepos.RootOperator;
                        }
                    }
                    else
                    {
                        if (_treeNodeStack.Count < 1)
                        {
                            return cur;
                        }
                    }
                    tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                    tmpSingle = SingleOnPopNode();
                    continue;
                }
            }
            // A binary operator beyond the limit is pushed back with its '@' mark, and the result
            // so far is returned for the caller to continue from.
            if (tmp.IsOperatorTwo)
            {
                FormulaTreeNodeOperatorTwo cur2 = (FormulaTreeNodeOperatorTwo)tmp;
                if (cur2.Priority > priorityLimit)
                {
                    if (tmpSingle)
                    {
                        PushSingle();
                    }
                    _treeNodeStack.Push(tmp);
                    if (treepos != null)
                    {
                        return treepos.RootOperator;
                    }
                    return cur;
                }
                if (_treeNodeStack.Count < 1)
                {
                    tmp = null;
                }
                else
                {
                    tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                    tmpSingle = SingleOnPopNode();
                    // With a closed left operand the operator is complete. A marked left operand
                    // is wrapped first when the operator's Priority is above 2. At Priority 2 or
                    // less the mark covers more: without a chain it wraps the whole operator, and
                    // in a chain it wraps the root operator's left side.
                    if (tmp.IsClosed)
                    {
                        if (tmpSingle && cur2.Priority > 2)
                        {
                            tmp = CreateSingleFunction(tmp);
                            tmpSingle = false;
                        }

                        if (!cur2.SetLeft(tmp, this))
                        {
                            return null;
                        }
                        if (treepos == null)
                        {
                            if (!cur2.SetRight(cur, this))
                            {
                                return null;
                            }
                            else if (tmpSingle)
                            {
                                cur = CreateSingleFunction(cur2);
                            }
                            else
                            {
                                // The first operator starts the chain. For a+b it holds +(a, b),
                                // and a becomes cur in case a further operator sits to its left.
                                treepos = new OperatorTree(null, cur2);
                                cur = tmp;
                            }
                        }
                        else
                        {
                            treepos = AttachOperator(cur2, treepos);
                            if (treepos == null)
                            {
                                return null;
                            }
                            else if (tmpSingle)
                            {
                                cur2 = treepos.RootOperator;
                                cur = CreateSingleFunction(cur2.Left);
                                if (!cur2.SetLeft(cur, this))
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                cur = tmp;
                            }
                        }

                        if (_treeNodeStack.Count < 1)
                        {
                            return treepos == null ? cur : treepos.RootOperator;
                        }
                        tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                        tmpSingle = SingleOnPopNode();
                        continue;
                    }
                    // A TokenId 15 node between an operator and its left operand is dropped; with
                    // PreserveSpaces its whitespace is folded onto the operator, and the operator
                    // is tried again.
                    if (tmp.TokenId == 15)
                    {
                        if (PreserveSpaces)
                        {
                            tmp = cur2.CombineAttrSpace(FormulaAttrSpace.AttrValue_SingleSpace).CombineAttrSpace(tmp.AttrSpaceValue);
                        }
                        else
                        {
                            tmp = cur2;
                        }
                        continue;
                    }
                }
                // No closed left operand follows: the stack is empty, or an operator or open node
                // comes next. TokenId 3 and 4 become unary plus and minus. TokenId 16, and TokenId
                // 252 for Name owners only, get FormulaTreeNodeMiss as their left side. TokenId 15
                // is dropped, and any other operator lacks an operand.
                switch (cur2.TokenId)
                {
                    // A sign binds looser than operators of Priority up to 2. It climbs the chain
                    // past them and applies to the left operand of the first looser operator, or,
                    // if there is none, wraps the current chain operator. At Priority 3 or above
                    // it applies directly to the leftmost operand. For '-a op b' with op at
                    // Priority 2, the result is -(a op b).
                    case 3:
                    case 4:
                        if (treepos != null)
                        {
                            if (treepos.Operator.Priority < 3)
                            {
                                while (true)
                                {
                                    if (treepos.Parent != null)
                                    {
                                        treepos = treepos.Parent;
                                        if (treepos.Operator.Priority <= 2)
                                        {
                                            continue;
                                        }
                                        if (!treepos.Operator.SetLeft(CombineSignNode(treepos.Operator.Left, cur2.TokenId == 4).CombineAttrSpace(cur2.AttrSpaceValue), this))
                                        {
                                            return null;
                                        }
                                        if (tmp == null)
                                        {
                                            return treepos.RootOperator;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        FormulaTreeNodeOperatorUnary uny = cur2.TokenId == 3
                                            ? FormulaTreeNodeOperatorUnary.CreateInstanceUplus() : FormulaTreeNodeOperatorUnary.CreateInstanceUminus();
                                        uny.Child = treepos.Operator;
                                        if (tmp == null)
                                        {
                                            tmp = uny.CombineAttrSpace(cur2.AttrSpaceValue);
                                            return tmp;
                                        }
                                        else
                                        {
                                            treepos = null;
                                            cur = uny.CombineAttrSpace(cur2.AttrSpaceValue);
                                            break;
                                        }
                                    }
                                }
                                continue;
                            }
                            else
                            {
                                if (!treepos.Operator.SetLeft(CombineSignNode(treepos.Operator.Left, cur2.TokenId == 4).CombineAttrSpace(cur2.AttrSpaceValue), this))
                                {
                                    return null;
                                }
                                if (tmp == null)
                                {
                                    return treepos.RootOperator;
                                }
                            }
                        }
                        else
                        {
                            cur = CombineSignNode(cur, cur2.TokenId == 4).CombineAttrSpace(cur2.AttrSpaceValue);
                            if (tmp == null)
                            {
                                return cur;
                            }
                        }
                        continue;
                    // A TokenId 16 operator with nothing on its left gets FormulaTreeNodeMiss
                    // there.
                    case 16:
                        if (!cur2.SetLeft(FormulaTreeNodeMiss.Instance, this))
                        {
                            return null;
                        }
                        if (treepos == null)
                        {
                            if (!cur2.SetRight(cur, this))
                            {
                                return null;
                            }
                            if (tmp == null)
                            {
                                return cur2;
                            }
                            treepos = new OperatorTree(null, cur2);
                        }
                        else
                        {
                            treepos = AttachOperator(cur2, treepos);
                            if (treepos == null)
                            {
                                return null;
                            }
                            if (tmp == null)
                            {
                                return treepos.RootOperator;
                            }
                        }
                        continue;
                    // For Name owners, a TokenId 252 operator may lack its left side, matching the
                    // '!' handler; elsewhere that is reported as an invalid reference.
                    case 252:
                        if (OwnerType == FormulaOwnerType.Name)
                        {
                            if (!cur2.SetLeft(FormulaTreeNodeMiss.Instance, this))
                            {
                                return null;
                            }
                            if (treepos == null)
                            {
                                if (!cur2.SetRight(cur, this))
                                {
                                    return null;
                                }
                                if (tmp == null)
                                {
                                    return cur2;
                                }
                                treepos = new OperatorTree(null, cur2);
                            }
                            else
                            {
                                treepos = AttachOperator(cur2, treepos);
                                if (treepos == null)
                                {
                                    return null;
                                }
                                if (tmp == null)
                                {
                                    return treepos.RootOperator;
                                }
                            }
                            continue;
                        }
                        StringBuilder m = new StringBuilder();
                        m.Append("Invalid reference: ");
                        cur2.ToString(_cs, this, m);
                        OnFormulaError(m);
                        return null;
                    // TokenId 15 without a left operand is dropped. With PreserveSpaces, its
                    // whitespace, as one space plus its value, moves onto cur.
                    case 15:
                        if (PreserveSpaces)
                        {
                            cur = cur.CombineAttrSpace(FormulaAttrSpace.AttrValue_SingleSpace).CombineAttrSpace(cur2.AttrSpaceValue);
                        }
                        if (tmp == null)
                        {
                            return treepos != null ? treepos.RootOperator : cur;
                        }
                        continue;
                    default:
                        OnFormulaError(string.Concat("Absent operand for '", cur2.Sign, "'"));
                        return null;
                }
            }
            // An open node before the operand. Below limit 100 it is put back, as when '%' or '#'
            // stops at a container. At limit 100 it receives the tree and is returned. Above 100
            // it is reported as unclosed.
            if (!tmp.IsClosed)
            {
                if (priorityLimit < 100)
                {
                    _treeNodeStack.Push(tmp);
                    if (tmpSingle)
                    {
                        PushSingle();
                    }
                    return treepos != null ? treepos.RootOperator : cur;
                }
                else if (priorityLimit == 100) //()/[]
                {
                    return tmp.AttachChild(treepos != null ? treepos.RootOperator : cur, this)
                        ? tmp
                        : null;
                }
                else
                {
                    StringBuilder msg = new StringBuilder();
                    msg.Append("Unclosed: ");
                    tmp.ToString(_cs, this, msg);
                    OnFormulaError(msg);
                    return null;
                }
            }

            // A closed bracket node without a Right part takes the operand after it as Right, so a
            // prefix bracket and what follows form one operand.
            if (tmp.TokenId == 253)
            {
                FormulaTreeNodeBracket br = (FormulaTreeNodeBracket)tmp;
                if (br.Right == null)
                {
                    if (treepos != null)
                    {
                        br.Right = treepos.Operator.Left;
                        if (tmpSingle)
                        {
                            tmp = CreateSingleFunction(tmp);
                        }
                        if (!treepos.Operator.SetLeft(tmp, this))
                        {
                            return null;
                        }
                        if (_treeNodeStack.Count < 1)
                        {
                            return treepos.RootOperator;
                        }
                    }
                    else
                    {
                        br.Right = cur;
                        if (tmpSingle)
                        {
                            tmp = CreateSingleFunction(tmp);
                        }
                        if (_treeNodeStack.Count < 1)
                        {
                            return tmp;
                        }
                        cur = tmp;
                    }
                    tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                    tmpSingle = SingleOnPopNode();
                    continue;
                }
            }
            else if (tmp == FormulaNodeError.RefInstance)
            {
                // A #REF! error node directly before an operand is joined to it by an ExtRef
                // operator, with the error on the left.
                FormulaTreeNodeOperatorTwo oper = FormulaTreeNodeOperatorTwo.CreateInstanceExtRef();
                if (tmpSingle)
                {
                    tmp = CreateSingleFunction(tmp);
                }
                if (!oper.SetLeft(tmp, this))
                {
                    return null;
                }
                if (treepos != null)
                {
                    if (!oper.SetRight(treepos.Operator.Left, this))
                    {
                        return null;
                    }
                    if (!treepos.Operator.SetLeft(oper, this))
                    {
                        return null;
                    }
                    if (_treeNodeStack.Count < 1)
                    {
                        return treepos.RootOperator;
                    }
                }
                else
                {
                    if (!oper.SetRight(cur, this))
                    {
                        return null;
                    }
                    if (_treeNodeStack.Count < 1)
                    {
                        return oper;
                    }
                    cur = oper;
                }
                tmp = (IFormulaTreeNode)_treeNodeStack.Pop();
                tmpSingle = SingleOnPopNode();
                continue;
            }
            // Any other closed node before an operand means two operands with no operator between
            // them.
            StringBuilder msg2 = new StringBuilder();
            msg2.Append("Unrecognized: ");
            cur.ToString(_cs, this, msg2);
            OnFormulaError(msg2);
            return null;
        }
    }

    /// <summary>
    /// A negative sign on a TokenId 31 or 30 node, which is a FormulaTreeNodeDouble, is folded into
    /// the number when ToNegative allows, so '-5' becomes a single negative constant. Otherwise,
    /// and always for '+', a unary node wraps prevNode.
    /// </summary>
    IFormulaTreeNode CombineSignNode(IFormulaTreeNode prevNode, bool negative)
    {
        if (negative)
        {
            if (prevNode.TokenId == 31 || prevNode.TokenId == 30)
            {
                IFormulaTreeNode d = ((FormulaTreeNodeDouble)prevNode).ToNegative();
                if (d != null)
                {
                    return d;
                }
            }

            FormulaTreeNodeOperatorUnary MINUS = FormulaTreeNodeOperatorUnary.CreateInstanceUminus();
            MINUS.Child = prevNode;
            return MINUS;
        }

        FormulaTreeNodeOperatorUnary PLUS = FormulaTreeNodeOperatorUnary.CreateInstanceUplus();
        PLUS.Child = prevNode;
        return PLUS;
    }


    /// <summary>
    /// Upward chain of binary operators under construction. Operator is the node whose Left slot
    /// holds the leftmost operand so far, and Parent is the operator that holds it as its left
    /// side.
    /// </summary>
    class OperatorTree
    {
        internal OperatorTree Parent;
        internal FormulaTreeNodeOperatorTwo Operator;

        internal OperatorTree(OperatorTree p, FormulaTreeNodeOperatorTwo o)
        {
            Parent = p;
            Operator = o;
        }
        /// <summary>
        /// Follows Parent links to the top; that operator is the root of the subtree built so far.
        /// </summary>
        internal FormulaTreeNodeOperatorTwo RootOperator
        {
            get
            {
                if (Parent == null)
                {
                    return Operator;
                }
                else
                {
                    OperatorTree t = Parent;
                    while (true)
                    {
                        if (t.Parent == null)
                        {
                            return t.Operator;
                        }
                        t = t.Parent;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places opr, whose left operand is already set, into the chain so that smaller Priority
    /// values bind tighter. If opr's Priority is smaller than the current operator's, opr takes
    /// that operator's left operand as its right side and becomes its left. For a*b+c with '*' at a
    /// smaller Priority than '+', '+' is built first, then '*' takes b, giving (a*b)+c.
    /// </summary>
    OperatorTree AttachOperator(FormulaTreeNodeOperatorTwo opr, OperatorTree parent)
    {
        while (true)
        {
            if (opr.Priority < parent.Operator.Priority)
            {
                if (!opr.SetRight(parent.Operator.Left, this))
                {
                    return null;
                }

                if (!parent.Operator.SetLeft(opr, this))
                {
                    return null;
                }

                return new OperatorTree(parent, opr);
            }

            // Equal Priority is handled like the smaller case, grouping left to right, so a-b-c
            // becomes (a-b)-c. The exception is two TokenId 16 operators: opr then takes the
            // current operator as its right side and replaces it in the chain, grouping to the
            // right.
            if (opr.Priority == parent.Operator.Priority)
            {
                if (opr.TokenId != parent.Operator.TokenId || opr.TokenId != 16)
                {
                    if (!opr.SetRight(parent.Operator.Left, this))
                    {
                        return null;
                    }

                    if (!parent.Operator.SetLeft(opr, this))
                    {
                        return null;
                    }
                    return new OperatorTree(parent, opr);
                }

                if (!opr.SetRight(parent.Operator, this))
                {
                    return null;
                }
                OperatorTree neo = new OperatorTree(parent.Parent, opr);
                if (parent.Parent != null)
                {
                    if (!parent.Parent.Operator.SetLeft(opr, this))
                    {
                        return null;
                    }
                }

                parent.Parent = neo;
                return neo;
            }
            // If opr's Priority is larger, the walk climbs to the parent and tries again. Past the
            // top, opr becomes the new root with the whole chain as its right side.
            if (parent.Parent == null)
            {
                if (!opr.SetRight(parent.Operator, this))
                {
                    return null;
                }

                OperatorTree p = new OperatorTree(null, opr);
                parent.Parent = p;
                return p;
            }

            parent = parent.Parent;
        }
    }

    /// <summary>
    /// Turns the pending token into a node: a number from the accumulators, builder text, or the
    /// raw span _start.._pos as a literal. Returns true when a node was pushed, which tells the
    /// caller the whitespace was attached. _start always moves past _pos, so the delimiter is never
    /// part of the next token.
    /// </summary>
    bool FinishNode(int attrSpaceValue)
    {
        if (_isNumeric)
        {
            IFormulaTreeNode v;
            // Rebuilds the value from its parts: _iPart has up to 15 integer digits and _iCount
            // more were dropped, _dPart is taken over 10^_dCount, and _ePart is the exponent.
            // 1.5E3 has _iPart 1, _dPart 5, _dCount 1 and _ePart 3, giving (1*10^1 + 5)*10^(3-1) =
            // 1500.
            if (_dPart > 0)
            {
                if (_ePart > 0)
                {
                    if (_negativeE)
                    {
                        // With a negative exponent, the fraction is divided by 10^(_ePart +
                        // _dCount) in one step, unless that sum passes 308; a single power of ten
                        // that large would overflow a double, so it divides twice. 2.5E-3 gives
                        // 2/10^3 + 5/10^4 = 0.0025.
                        if (_ePart + _dCount > 308)
                        {
                            v = FormulaTreeNodeDouble.CreateInstance(_iPart / Math.Pow(10, _ePart - _iCount) + _dPart / Math.Pow(10, _dCount) / Math.Pow(10, _ePart));
                        }
                        else
                            v = FormulaTreeNodeDouble.CreateInstance(_iPart / Math.Pow(10, _ePart - _iCount) + _dPart / Math.Pow(10, _ePart + _dCount));
                    }
                    else
                    {
                        if (_ePart > _dCount)
                        {
                            if (_iPart > 0)
                            {
                                v = FormulaTreeNodeDouble.CreateInstance((_iPart * Math.Pow(10, _dCount + _iCount) + _dPart) * Math.Pow(10, _ePart - _dCount));
                            }
                            else
                            {
                                // With integer part 0, as in 0.5E3, only the fraction is scaled:
                                // 5*10^(3-1) = 500.
                                v = FormulaTreeNodeDouble.CreateInstance(_dPart * Math.Pow(10, _ePart - _dCount));
                            }
                        }
                        else if (_ePart < _dCount)
                        {
                            // An exponent shorter than the fraction moves only part of the
                            // fraction into the integer: 1.25E1 gives 1*10^1 + 25/10^(2-1) = 12.5.
                            v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _ePart + _iCount) + _dPart / Math.Pow(10, _dCount - _ePart));
                        }
                        else
                        {
                            v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _ePart + _iCount) + _dPart);
                        }
                    }
                }
                else if (_iCount > 0)
                {
                    // When integer digits past the 15th were dropped, the integer part is scaled
                    // back by 10^_iCount.
                    v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _iCount) + _dPart / Math.Pow(10, _dCount));
                }
                else
                {
                    // 12.5 gives 12 + 5/10^1 = 12.5.
                    v = FormulaTreeNodeDouble.CreateInstance(_iPart + _dPart / Math.Pow(10, _dCount));
                }
            }
            else if (_ePart > 0)
            {
                // An integer with an exponent and no fraction: 3E-2 gives 3/10^2 = 0.03, and 4E2
                // gives 4*10^2 = 400.
                if (_negativeE)
                {
                    if (_iCount < _ePart)
                    {
                        v = FormulaTreeNodeDouble.CreateInstance(_iPart / Math.Pow(10, _ePart - _iCount));
                    }
                    else if (_iCount > _ePart)
                    {
                        v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _iCount - _ePart));
                    }
                    else
                    {
                        v = FormulaTreeNodeDouble.CreateInstance(_iPart);
                    }
                }
                else
                {
                    v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _ePart + _iCount));
                }
            }
            else
            {
                // A plain integer. A 17-digit number keeps 15 digits and is multiplied by 10^2.
                if (_iCount > 0)
                {
                    v = FormulaTreeNodeDouble.CreateInstance(_iPart * Math.Pow(10, _iCount));
                }
                else
                {
                    v = FormulaTreeNodeDouble.CreateInstance(_iPart);
                }
            }

            if (attrSpaceValue != 0)
            {
                v = v.CombineAttrSpace(attrSpaceValue);
            }

            _treeNodeStack.Push(v);

            ClearNumber();
            _start = _pos + 1;
            return true;
        }
        // Builder text keeps its source position _start along with the collected text.
        if (_useSB)
        {
            _treeNodeStack.Push(FormulaTreeNodeLiteral.CreateInstance(_start, _sbSV.ToString()).CombineAttrSpace(attrSpaceValue));
            _useSB = false;
            _start = _pos + 1;
            return true;
        }
        // Raw text becomes a literal over the span; for A1+, reaching '+' makes the span A1.
        if (_start < _pos)
        {
            _treeNodeStack.Push(FormulaTreeNodeLiteral.CreateInstance(_start, _pos - _start).CombineAttrSpace(attrSpaceValue));
            _start = _pos + 1;
            return true;
        }

        // With nothing pending it returns false, and the caller places the whitespace elsewhere.
        _start = _pos + 1;
        return false;
    }

    /// <summary>
    /// Recognises a standard error name starting at the '#' at _pos, pushes the shared error node
    /// and moves _pos past it. The caller has checked that at least four characters remain; the
    /// longer names check their own length. Punctuation and digits must match exactly, while
    /// letters are OR-ed with 32, which turns ASCII capitals into lower case, so '#value!' matches.
    /// </summary>
    bool MatchStandardError()
    {
        switch (_cs[_pos + 1])
        {
            case 'D':
            case 'd':
                if (_pos + 6 < _end
                    && (_cs[_pos + 2] | 32) == 'i'
                    && (_cs[_pos + 3] | 32) == 'v'
                    && _cs[_pos + 4] == '/'
                    && _cs[_pos + 5] == '0'
                    && _cs[_pos + 6] == '!')
                {
                    _pos += 7;
                    _treeNodeStack.Push(FormulaNodeError.DivInstance);
                    return true;
                }
                break;
            case 'N':
            case 'n':
                switch (_cs[_pos + 2])
                {
                    case 'A':
                    case 'a':
                        if (_pos + 5 < _end
                            && (_cs[_pos + 3] | 32) == 'm'
                            && (_cs[_pos + 4] | 32) == 'e'
                            && _cs[_pos + 5] == '?')
                        {
                            _pos += 6;
                            _treeNodeStack.Push(FormulaNodeError.NameInstance);
                            return true;
                        } break;
                    case 'U':
                    case 'u':
                        if (_pos + 5 < _end
                            && (_cs[_pos + 3] | 32) == 'l'
                            && (_cs[_pos + 4] | 32) == 'l'
                            && _cs[_pos + 5] == '!')
                        {
                            _pos += 6;
                            _treeNodeStack.Push(FormulaNodeError.NullInstance);
                            return true;
                        }
                        if (_pos + 4 < _end
                             && (_cs[_pos + 3] | 32) == 'm'
                             && _cs[_pos + 4] == '!')
                        {
                            _pos += 5;
                            _treeNodeStack.Push(FormulaNodeError.NumInstance);
                            return true;
                        } break;
                    // #N/A is four characters long and relies on the caller's bound check.
                    case '/':
                        if ((_cs[_pos + 3] | 32) == 'a')
                        {
                            _pos += 4;
                            _treeNodeStack.Push(FormulaNodeError.NAInstance);
                            return true;
                        }
                        break;
                }
                break;
            case 'R':
            case 'r':
                if (_pos + 4 < _end
                    && (_cs[_pos + 2] | 32) == 'e'
                    && (_cs[_pos + 3] | 32) == 'f'
                    && _cs[_pos + 4] == '!')
                {
                    _pos += 5;
                    _treeNodeStack.Push(FormulaNodeError.RefInstance);
                    return true;
                } break;
            case 'V':
            case 'v':
                if (_pos + 6 < _end
                    && (_cs[_pos + 2] | 32) == 'a'
                    && (_cs[_pos + 3] | 32) == 'l'
                    && (_cs[_pos + 4] | 32) == 'u'
                    && (_cs[_pos + 5] | 32) == 'e'
                    && _cs[_pos + 6] == '!')
                {
                    _pos += 7;
                    _treeNodeStack.Push(FormulaNodeError.ValueInstance);
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Tries the translated names in the fixed LocaleErrors order and pushes the matching shared
    /// error node; the first match wins.
    /// </summary>
    bool MatchLocalError()
    {
        if (MatchLocalError(LocaleErrors[0]))
        {
            _treeNodeStack.Push(FormulaNodeError.DivInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[1]))
        {
            _treeNodeStack.Push(FormulaNodeError.NAInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[2]))
        {
            _treeNodeStack.Push(FormulaNodeError.NameInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[3]))
        {
            _treeNodeStack.Push(FormulaNodeError.NullInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[4]))
        {
            _treeNodeStack.Push(FormulaNodeError.NumInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[5]))
        {
            _treeNodeStack.Push(FormulaNodeError.RefInstance);
            return true;
        }
        if (MatchLocalError(LocaleErrors[6]))
        {
            _treeNodeStack.Push(FormulaNodeError.ValueInstance);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares ec with the input from _pos, upper-casing each input character. Index 0 is not
    /// compared, because _pos holds the '#' that led here. On success _pos moves past the whole
    /// name.
    /// </summary>
    bool MatchLocalError(char[] ec)
    {
        if (_end - _pos < ec.Length)
        {
            return false;
        }
        for (int i = 1; i < ec.Length; i++)
        {
            if (ec[i] != char.ToUpper(_cs[_pos + i]))
            {
                return false;
            }
        }
        _pos += ec.Length;
        return true;
    }
    /// <summary>
    /// _cs is the buffer being parsed, _end its exclusive end, _pos the current character and
    /// _start the first character of the pending token; InitParser sets all four.
    /// </summary>
    private char[] _cs;
    private int _end;
    private int _pos;
    private int _start;

    // for value
    private StringBuilder _sbSV;
    /// <summary>
    /// True while the pending token's text is collected in _sbSV rather than read from _cs. Builder
    /// mode is needed once escapes, dropped characters or path rewrites make the text differ from
    /// the source.
    /// </summary>
    private bool _useSB;

    // for numeric value
    private bool _isNumeric;
    /// <summary>
    /// Accumulators for the number being read. _significant caps the kept digits at 15, about the
    /// precision of a double; _iPart, _dPart and _ePart start at -1, meaning that part has not
    /// begun.
    /// </summary>
    private int _significant = 0;
    private long _iPart = -1;
    private int _iCount = 0;
    private long _dPart = -1;
    private int _dCount = 0;
    private int _ePart = -1;
    private bool _negativeE = false;
    /// <summary>
    /// Static, so shared by every instance; InitParser stores the latest parser and its buffer
    /// here.
    /// </summary>
    internal static FormulaParseRelInfo DEBUG_RELINFO;
    internal static char[] DEBUG_CHARSEQUENCE;
    #endregion
}
}
