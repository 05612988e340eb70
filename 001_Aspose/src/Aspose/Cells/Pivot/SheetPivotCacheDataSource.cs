/*
 * Holds a pivot cache's worksheet-reference source both as text (KeptSource) and as a compiled
 * binary formula. SetSource parses the text into _BinaryFormula, or keeps just the text when an
 * external reference's sheet cannot be resolved. Refresh resolves the binary formula into the
 * Range returned by the lazy Range getter, so without a binary formula Range stays null. Row and
 * column inserts save the current Range in InputRange and clear it, rewriting the binary formula
 * where they shift references. ToView and ToRefto build quoted external-reference text that
 * carries a file path.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CellsSs;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Helper;

namespace Aspose.Cells.Pivot
{
    internal class SheetPivotCacheDataSource : PivotCacheDataSource
    {
        /// <summary>
        /// Gets the data source type.
        /// </summary>
        internal override PivotTableSourceType Type
        {
            get { return PivotTableSourceType.Sheet; }
        }

        /// <summary>
        /// Owning cache; the workbook and worksheets used for parsing, viewing and resolving are
        /// reached through it.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal PivotCache _u_pivotCache;

        /// <summary>
        /// Resolved source range, cleared whenever the source text or cell layout changes so that
        /// it is resolved again on the next read.
        /// </summary>
        internal Range _Range = null;
        /// <summary>
        /// Gets the range.
        /// </summary>
        internal Range Range
        {
            // Resolves on the first read and again on any read while it is still null.
            get
            {
                if (this._Range == null)
                {
                    Refresh();
                }
                return this._Range;
            }
        }

        internal SheetPivotCacheDataSource(PivotCache pivotCache):base()
        {
            this._u_pivotCache = pivotCache;
        }

        /// <summary>
        /// Source text as last set; it is the only form kept when no binary formula exists.
        /// </summary>
        internal string KeptSource;
        internal byte[] _BinaryFormula;
        /// <summary>
        /// Range held before the most recent invalidation or refresh.
        /// </summary>
        internal Range InputRange;

        /// <summary>
        /// Single-element array, matching the first-element convention of SetSourceData.
        /// </summary>
        internal override string[] GetSourceData(FormulaBuildRelInfo relInfo, bool forView)
        {
            return new string[]{this.GetSource(relInfo, forView)};
        }

        /// <summary>
        /// Only the first element is used, and the relationship type is reset to null.
        /// </summary>
        internal override void SetSourceData(string[] sourceData, FormulaParseRelInfo relInfo)
        {
            this.SetSource(sourceData[0], null, relInfo);
        }

        /// <summary>
        /// Rewrites a quoted external reference such as 'dir[Book.xlsx]Sheet'!A1 so that its path
        /// is tied to workbook.AbsolutePath; text without a leading quote and a ']' comes back
        /// unchanged. Example: with AbsolutePath D:\x\ and a relationship type other than
        /// xlPathMissing, '[B.xlsx]S'!A1 becomes 'D:\x\[B.xlsx]S'!A1.
        /// </summary>
        internal static string ToView(string str, string relType, Workbook workbook)
        {
            if (string.IsNullOrEmpty(str) || str.LastIndexOf(']') == -1)
                return str;
            if (!str.StartsWith("'") || str.IndexOf(']') == -1)
            {
                return str;
            }
            // The last '!' splits the quoted book-and-sheet part from the range or name after it.
            int pos = str.LastIndexOf('!');
            if (pos == -1)
                return str;
            string nameStr = str.Substring(pos + 1);
            string nf = str.Substring(0, pos);
            // Drops the opening quote and the closing quote that precedes the '!'.
            if (nf.StartsWith("'"))
            {
                nf = nf.Substring(1, nf.Length - 2);
            }
            pos = nf.LastIndexOf(']');
            if (pos == -1)
            {
                return str;
            }
            // The bracketed file name lies between the last '[' and ']'; the folder part comes
            // before it and the remaining text after it.
            int start = nf.LastIndexOf('[');
            string path = nf.Substring(0, start);
            string sheetName = nf.Substring(start + 1, pos - start - 1);
            string end = nf.Substring(pos + 1);
            // Paths are only rewritten when the relationship type is not xlPathMissing and the
            // workbook has an absolute path.
            if (relType != "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing"
                && !string.IsNullOrEmpty(workbook.AbsolutePath))
            {
                // A root-relative path gets the root of the workbook path: scheme and host for a
                // URL (searching for '/' from index 8 skips the scheme's slashes), otherwise
                // everything up to and including the drive colon.
                if (nf.StartsWith("/") || nf.StartsWith("\\"))
                {
                    string absPath = workbook.AbsolutePath;
                    if (UrlHelper.IsHRef(workbook.AbsolutePath))
                    {
                        int it = workbook.AbsolutePath.IndexOf('/', 8);
                        if (it != -1)
                        {
                            absPath = absPath.Substring(0, it);
                        }
                    }
                    else
                    {
                        absPath = absPath.Substring(0, absPath.IndexOf(':') + 1);
                    }
                    nf = absPath + nf;
                }
                else if (nf.IndexOf(":") != -1)
                {//绝对路径
                    // A drive path that is not a URL has its folder replaced by the workbook path,
                    // keeping the bracketed name and the trailing text.
                    if (!UrlHelper.IsHRef0(path))
                    {
                        path = workbook.AbsolutePath + "[" + sheetName + "]";
                        nf = path + end;
                    }
                }
                else
                {
                    // Any other relative path is prefixed with the workbook path as is.
                    nf = workbook.AbsolutePath + nf;
                }
            }
            return "'" + nf + "'!" + nameStr;
        }

        /// <summary>
        /// Without a binary formula, or when the rebuilt text is shorter than two characters,
        /// KeptSource is returned (through ToView when forView). Otherwise relInfo rebuilds the
        /// formula text with this object as owner, and the first character is dropped; forView has
        /// no effect on that branch.
        /// </summary>
        internal string GetSource(FormulaBuildRelInfo relInfo, bool forView)
        {
            if(this._BinaryFormula == null)
                return forView ? ToView(KeptSource, this._relType, this._u_pivotCache._u_pivotCaches._worksheets.Workbook): KeptSource;
            relInfo.Owner = this;
            StringBuilder sb = new StringBuilder();
            relInfo.ConvertToBuffer(this._BinaryFormula, 0, -1, sb);
            if (sb.Length < 2)
            {
                return forView ? ToView(KeptSource, this._relType, this._u_pivotCache._u_pivotCaches._worksheets.Workbook): KeptSource;
            }
            return sb.ToString(1, sb.Length - 1);
        }
        /// <summary>
        /// 转为Refto
        /// </summary>
        /// <param name="name">名</param>
        internal static string[] ToRefto(Workbook workbook, Hashtable relMap, String relId, String sheetName, String name)
        {
            string[] result=new string[3];
            StringBuilder sb = new StringBuilder();
            // With neither a relationship id nor a sheet name, only name is returned, unquoted.
            if (relId != null || sheetName != null)
            {
                sb.Append('\'');
                String filePath = null;
                string reltype = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
                if (relId != null)
                {
                    if (relMap != null)
                    {
                        DataRelationship dr = (DataRelationship)relMap[relId];
                        filePath = dr.Target;
                        reltype = dr.Type;
                        result[1]=reltype;
                    }
                    else
                    {
                        // Without a relationship map, a fixed file name is used.
                        filePath = "Book1.xlsx";
                    }
                }
                else
                {//relid==null&&sheetName!=null
                    // A sheet name found in this workbook needs no file path, which gives just
                    // 'Sheet'!name.
                    if (workbook.Worksheets[sheetName] == null)
                    {
                        filePath = workbook.FileName;
                        if (string.IsNullOrEmpty(filePath))
                        {
                            filePath = "book1.xlsx";
                        }
                        result[2]=filePath;
                    }
                }
                if (filePath != null)
                {
                    if (filePath.StartsWith("file:///"))
                    {
                        filePath = filePath.Substring(8);
                    }
                    char[] cs = filePath.ToCharArray();
                    // insertPos tracks where '[' goes: after the last path separator, or after a
                    // drive colon at index 1, so the bracket wraps only the file name.
                    int insertPos = sb.Length;//补[前置符
                    for (int i = 0; i < cs.Length; i++)
                    {
                        char ch = cs[i];
                        switch (ch)
                        {
                            case ':':
                                sb.Append(ch);
                                if (i == 1)
                                {
                                    insertPos = sb.Length;
                                }
                                break;
                            case '%':
                                if (i + 2 < cs.Length)
                                {
                                    // A %XX escape with a value up to 127 is decoded to one
                                    // character and its two hex digits are skipped; higher values
                                    // keep the '%' literally.
                                    int v2 = (NumberHelper.HexToNumber(cs[i + 1]) << 4) + NumberHelper.HexToNumber(cs[i + 2]);
                                    if (v2 > 127)
                                    {
                                        sb.Append(ch);
                                    }
                                    else
                                    {
                                        sb.Append((char)v2);
                                        i += 2;
                                    }
                                }
                                else
                                {
                                    sb.Append(ch);
                                }
                                break;
                            // Both slash kinds become backslashes.
                            case '/':
                            case '\\':
                                sb.Append('\\');
                                insertPos = sb.Length;
                                break;
                            // Quotes are doubled so they survive inside the quoted reference; the
                            // sheet name below gets the same treatment.
                            case '\'':
                                sb.Append(ch);
                                sb.Append(ch);
                                break;
                            default:
                                sb.Append(ch);
                                break;
                        }
                    }
                    sb.Insert(insertPos, '[');
                    sb.Append(']');
                }
                if (sheetName != null)
                {
                    sb.Append(sheetName.Replace("'", "''"));
                }
                sb.Append('\'');
                sb.Append('!');
            }
            sb.Append(name);
            result[0]=sb.ToString();
            return result;
        }

        internal string _relType;
        /// <summary>
        /// Stores the text and relationship type, saves the current Range in InputRange and clears
        /// it, then parses the text, skipping a leading '='. If either parse step yields null, only
        /// the text and relationship type change.
        /// </summary>
        internal void SetSource(string source, string relType, FormulaParseRelInfo relInfo)
        {
            this.KeptSource = source;
            this._relType = relType;
            this.InputRange = this._Range;
            this._Range = null;
            relInfo.Owner = this;
            char[] chs = source.ToCharArray();
            IFormulaTreeNode part = relInfo.ParseNode(chs, chs[0]=='='?1:0, chs.Length);
            if (part == null)
                return;
            part = part.Parse(chs, relInfo);
            if (part == null)
            {
                return;
            }
            ExternRefPart extPart = ReferenceParser.GetExternPart(part);
            // For an external reference, a missing relationship type defaults to externalLinkPath.
            // If its sheet cannot be resolved, the text is kept with file-URL prefixes removed and
            // the binary formula is cleared, so GetSource and Refresh fall back to the text.
            if (extPart != null && extPart.GetRefType(relInfo) == SupbookType.External)
            {
                if(string.IsNullOrEmpty(this._relType))
                    this._relType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
                if (extPart.GetExternalSheet(relInfo) == null)
                {
                    this.KeptSource = source.Replace("file:///", "").Replace("file:\\\\\\", "");
                    this._BinaryFormula = null;
                    return;
                }
            }
            // Otherwise the parsed tree is compiled to the binary form used by Refresh, GetSource
            // and the insert methods.
            this._BinaryFormula = relInfo.NodeToBin(part, chs, false);
        }

        /// <summary>
        /// Does nothing without a binary formula, which leaves Range null; otherwise the reference
        /// is resolved against the first worksheet with the PivotSource owner type.
        /// </summary>
        internal override void Refresh()
        {
            if(this._BinaryFormula == null)
                return;
            this.InputRange = this._Range;
            Worksheet sheet = _u_pivotCache._u_pivotCaches._worksheets[0];
            this._Range = (Range)FormulaRangeHelper.ToRange(sheet, FormulaOwnerType.PivotSource, this, this.BinaryFormula, 0, -1, 0, 0, true);
        }

        /// <summary>
        /// The binary formula is copied only when the source has one; both ranges pass through
        /// options.CopyPivotSourceRange, and KeptSource is copied only when options.IsTotal is set.
        /// </summary>
        internal override void Copy(PivotCacheDataSource source, CopyOptions options)
        {
            SheetPivotCacheDataSource s = (SheetPivotCacheDataSource)source;
            if (s._BinaryFormula != null)
            {
                this.BinaryFormula = FormulaCopy.Copy(s.BinaryFormula, -1, options);
            }
            this.InputRange = options.CopyPivotSourceRange(s.InputRange);
            this._Range = options.CopyPivotSourceRange(s._Range);
            if (options.IsTotal)
            {
                this.KeptSource = s.KeptSource;
            }
        }

        internal byte[] BinaryFormula
        {
            get
            {
                return this._BinaryFormula;
            }
            set
            {
                this._BinaryFormula = value;
            }
        }

        /// <summary>
        /// Invalidates the range and rewrites the binary formula with FormulaHelper1.ReplaceSmart
        /// for the rows inserted at rowIndex.
        /// </summary>
        internal override void InsertRowsInSmart(int rowIndex, int totalRows, Worksheet sheet)
        {
            this.InputRange = this._Range;
            this._Range = null;
            if (_BinaryFormula != null)
            {
                this.BinaryFormula = FormulaHelper1.ReplaceSmart(sheet, false, rowIndex, 0, true, totalRows, true, 16383, -1, -1, BinaryFormula);
            }
        }

        /// <summary>
        /// Only invalidates the resolved range; the binary formula is left as is.
        /// </summary>
        internal override void InsertRows(int rowIndex, int totalRows, Worksheet sheet)
        {
            this.InputRange = this._Range;
            this._Range = null;
        }

        internal override void InsertColumns(int colIndex, int totalColumns, Worksheet sheet)
        {
            this.InputRange = this._Range;
            this._Range = null;
            if (_BinaryFormula != null)
            {
                // FormulaHelper1.InsertColumns edits the byte array in place, and the array is
                // then assigned back through the property.
                byte[] bin = this.BinaryFormula;
                FormulaHelper1.InsertColumns(sheet, false, colIndex, totalColumns, 0, 0, -1, -1, bin);
                this.BinaryFormula = bin;
            }
        }

        /// <summary>
        /// Sets this object as owner when the handler needs base information; the handler's Result
        /// replaces the binary formula only when Process returns true.
        /// </summary>
        internal void ProcessFormulas(AbstractFormulaHandler handler)
        {
            if (this._BinaryFormula != null)
            {
                if (handler.NeedBaseInfo)
                {
                    handler.ProcessRelInfo.Owner = this;
                }
                if (handler.Process(this._BinaryFormula, 0, -1))
                {
                    this._BinaryFormula = handler.Result;
                }
            }
        }

        /// <summary>
        /// Rebuilds the binary formula from KeptSource and then resolves the range. A relInfo
        /// created here, lenient on invalid input while loading, is returned so the caller can
        /// reuse it.
        /// </summary>
        internal override FormulaParseRelInfo DoAfterRead(FormulaParseRelInfo relInfo, CellsProcessType processType)
        {
            if (this.KeptSource != null)
            {
                if(relInfo == null)
                {
                    relInfo = new FormulaParseRelInfo(this._u_pivotCache._u_pivotCaches._worksheets.Workbook, processType, false);
                    if(processType == CellsProcessType.Loading)
                    {
                        relInfo.ExceptionForInvalid = false;
                    }
                    relInfo.ResetForPivotSource();
                }
                // Outside 2007 processing, a source with no relationship type and no '/' or '\' is
                // marked xlPathMissing, so ToView leaves its path unchanged.
                if (string.IsNullOrEmpty(this._relType) && !this._u_pivotCache._u_pivotCaches._worksheets.Workbook.Is2007Process)
                {
                    if(this.KeptSource.IndexOf('/') == -1 && this.KeptSource.IndexOf('\\') == -1)
                        this._relType = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
                }
                this.SetSource(this.KeptSource, this._relType, relInfo);
            }
            // Runs whether or not KeptSource was set.
            this.Refresh();
            return relInfo;
        }
    }
}
