/*
 * Describes a pivot cache whose source is a worksheet range. The reference is held both as text
 * parts (PathPrefix, WorkbookPath, SheetName, Address) and as compiled bytes in Formula, and
 * CurrentRange caches the range those bytes evaluate to. ParseReference, SetReferenceParts and
 * LoadFromTable fill the text parts. CompileAddress turns them back into a reference string via
 * ComposeReference and parses it into bytes. Refresh evaluates the bytes, and cell insert, delete
 * and move rewrite them while dropping the cache. FormatFormula and BuildReference go the other
 * way and produce text.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells
{
    internal sealed class PivotCacheSheetSource : PivotSource
    {
        /// <summary>
        /// Owning cache; its cgic.cgjn worksheet collection is the workbook context for parsing,
        /// evaluating and formatting the reference.
        /// </summary>
        [FieldFlag]
        internal Aspose.Cells.Pivot.PivotCache PivotCache;

        /// <summary>
        /// Cell-area part of the reference, without sheet or workbook qualifiers; ParseReference
        /// strips surrounding quotes from it.
        /// </summary>
        internal string Address;

        internal string SheetName;

        internal string ExternalKind;

        internal string WorkbookPath;

        /// <summary>
        /// Directory part produced by SplitPath; WorkbookPath holds the file name that follows the
        /// last separator.
        /// </summary>
        internal string PathPrefix;

        /// <summary>
        /// Compiled reference bytes. When null, the source is known only through its text parts,
        /// and Refresh, FormatFormula and the cell-edit methods skip all byte work.
        /// </summary>
        internal byte[] Formula;

        /// <summary>
        /// Cached result of evaluating Formula. It is set to null whenever the bytes or parts
        /// change so that GetCurrentRange recomputes it, and the value it held moves to
        /// PreviousRange.
        /// </summary>
        internal Aspose.Cells.Range CurrentRange;

        internal Aspose.Cells.Range PreviousRange;

        internal PivotCacheSheetSource(Aspose.Cells.Pivot.PivotCache pivotCache)
        {
            PivotCache = pivotCache;
        }

        /// <summary>
        /// Evaluates the bytes against the first worksheet of the cache's collection. With no
        /// bytes, the cached range is left as it was.
        /// </summary>
        internal override void Refresh()
        {
            if (Formula != null)
            {
                PreviousRange = CurrentRange;
                Aspose.Cells.Worksheet sheet = PivotCache.cgic.cgjn[0];
                CurrentRange = evx.aujc(sheet, ActionKind.PivotCacheSource, this, GetFormulaBytes(), 0, -1, 0, 0, true);
            }
        }

        /// <summary>
        /// source must be a PivotCacheSheetSource or the cast throws. When source has no bytes,
        /// this object keeps its own Formula. The ranges are mapped through options.cdac, and the
        /// text parts are copied as they are.
        /// </summary>
        internal override void CopyFrom(PivotSource source, Aspose.Cells.CopyOptions options)
        {
            PivotCacheSheetSource other = (PivotCacheSheetSource)source;
            if (other.Formula != null)
            {
                SetFormulaBytes(FormulaRecordCopier.CopyFormulas(other.GetFormulaBytes(), -1, options));
            }
            PreviousRange = options.cdac(other.PreviousRange);
            CurrentRange = options.cdac(other.CurrentRange);
            SheetName = other.SheetName;
            ExternalKind = other.ExternalKind;
            WorkbookPath = other.WorkbookPath;
            PathPrefix = other.PathPrefix;
            Address = other.Address;
        }

        /// <summary>
        /// Insert and delete use one shifting routine and differ only in the sign of count.
        /// </summary>
        internal override void InsertCells(int index, int count, Aspose.Cells.Worksheet sheet)
        {
            PreviousRange = CurrentRange;
            CurrentRange = null;
            if (Formula != null)
            {
                SetFormulaBytes(RefFlags.bcpu(sheet, false, index, 0, true, count, true, 16383, -1, -1, GetFormulaBytes(), 1048575, 16383, 0));
            }
        }

        internal override void DeleteCells(int index, int count, Aspose.Cells.Worksheet sheet)
        {
            // The cached range is dropped and the formula bytes are shifted back by the deleted count.
            PreviousRange = CurrentRange;
            CurrentRange = null;
            if (Formula != null)
            {
                SetFormulaBytes(RefFlags.bcpu(sheet, false, index, 0, true, -count, true, 16383, -1, -1, GetFormulaBytes(), 1048575, 16383, 0));
            }
        }

        /// <summary>
        /// The result of bcpv is not used, so the same array it was given is stored back as the
        /// formula.
        /// </summary>
        internal override void MoveCells(int index, int count, Aspose.Cells.Worksheet sheet)
        {
            PreviousRange = CurrentRange;
            CurrentRange = null;
            if (Formula != null)
            {
                byte[] bytes = GetFormulaBytes();
                RefFlags.bcpv(sheet, false, index, count, 0, 0, -1, -1, bytes);
                SetFormulaBytes(bytes);
            }
        }

        /// <summary>
        /// The visitor's source is pointed at this object only in read-only mode. Formula is
        /// replaced only when lrt over the whole byte array reports true, and the new bytes come
        /// from the parameterless lrt.
        /// </summary>
        internal void BindFormula(FormulaVisitor visitor)
        {
            if (Formula != null)
            {
                if (visitor.IsReadOnly())
                {
                    visitor.Source().adro = this;
                }
                if (visitor.lrt(Formula, 0, -1))
                {
                    Formula = visitor.lrt();
                }
            }
        }

        internal override Aspose.Cells.Pivot.PivotTableSourceType GetSourceType()
        {
            return Aspose.Cells.Pivot.PivotTableSourceType.Sheet;
        }

        /// <summary>
        /// Creates a parser from the cache's workbook when none is passed, with adrt turned off
        /// while loading, and returns it so the caller can reuse it. Refresh runs even when Address
        /// is null.
        /// </summary>
        internal override FormulaParser3 ResolveSource(FormulaParser3 parser, CellFlags2 flags)
        {
            if (Address != null)
            {
                if (parser == null)
                {
                    parser = new FormulaParser3(PivotCache.cgic.cgjn.cjet(), flags, false);
                    if (flags == CellFlags2.Loading)
                    {
                        parser.adrt = false;
                    }
                    parser.SetHeadersOffMode();
                }
                CompileAddress(parser);
            }
            Refresh();
            return parser;
        }

        internal byte[] GetFormulaBytes()
        {
            return Formula;
        }

        internal void SetFormulaBytes(byte[] bytes)
        {
            Formula = bytes;
        }

        /// <summary>
        /// Evaluates lazily. The result can still be null if there are no bytes or the evaluation
        /// yields null.
        /// </summary>
        internal Aspose.Cells.Range GetCurrentRange()
        {
            if (CurrentRange == null)
            {
                Refresh();
            }
            return CurrentRange;
        }

        /// <summary>
        /// Prefers the row count of the evaluated range. For a local reference whose Address
        /// contains a particular string-table value, the count comes from the parsed area instead,
        /// so StartRow 2 and EndRow 9 give 8. Otherwise the result is 0.
        /// </summary>
        internal override int GetSourceOffset()
        {
            if (GetCurrentRange() != null)
            {
                return CurrentRange.RowCount;
            }
            if (WorkbookPath == null && Address != null && Address.Contains(StringTable.xjd(-301351153)))
            {
                Aspose.Cells.CellArea area = Aspose.Cells.CellArea.cbll(Address);
                return area.EndRow - area.StartRow + 1;
            }
            return 0;
        }

        internal override string[] GetFieldNames(FormatOptions options, bool expandPath)
        {
            return new string[1] { FormatFormula(options, expandPath) };
        }

        /// <summary>
        /// Only the first name is used; it is parsed as a full reference.
        /// </summary>
        internal override void SetFieldNames(string[] names, FormulaParser3 parser)
        {
            ParseReference(names[0], parser);
        }

        /// <summary>
        /// Renders the bytes as text through options.pfn, with this object set as the options'
        /// adro. It falls back to BuildReference when there are no bytes or the output is shorter
        /// than two characters.
        /// </summary>
        internal string FormatFormula(FormatOptions options, bool expandPath)
        {
            if (Formula == null)
            {
                return BuildReference(expandPath);
            }
            options.adro = this;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            options.pfn(Formula, 0, -1, builder);
            if (builder.Length < 2)
            {
                return BuildReference(expandPath);
            }
            // The first output character is dropped, and a trailing two-character string-table
            // suffix is trimmed when present.
            string text = builder.ToString(1, builder.Length - 1);
            if (text.EndsWith(StringTable.xjd(-301358181)))
            {
                text = text.Substring(0, text.Length - 2);
            }
            return text;
        }

        /// <summary>
        /// Without a workbook path, the result is the bare Address when there is no sheet name;
        /// otherwise it is qualified with the current workbook's file name, or a string-table
        /// fallback when that name is null. Composition here is lenient, so nothing is validated
        /// against the workbook.
        /// </summary>
        internal string BuildReference(bool expandPath)
        {
            string basePath;
            string prefix;
            string fileName;
            Aspose.Cells.WorksheetCollection sheets = PivotCache.cgic.cgjn;
            if (string.IsNullOrEmpty(WorkbookPath))
            {
                if (string.IsNullOrEmpty(SheetName))
                {
                    return Address;
                }
                fileName = sheets.cjet().FileName;
                fileName = ((fileName == null) ? StringTable.xjd(-301180098) : ExtensionParser.amca(fileName));
                return ComposeReference(sheets, null, lenient: true, null, fileName, SheetName, Address);
            }
            prefix = PathPrefix;
            Aspose.Cells.Workbook workbook = sheets.cjet();
            basePath = workbook.AbsolutePath;
            if (string.IsNullOrEmpty(basePath))
            {
                basePath = ExtensionParser.amcc(workbook.FileName);
            }
            // When expanding, a prefix that starts with either of two string-table values gets
            // only the root of basePath. A prefix lacking a third value gets the whole basePath.
            if (expandPath && basePath != null)
            {
                if (prefix.StartsWith(StringTable.xjd(-301357307)) || prefix.StartsWith(StringTable.xjd(-301423976)))
                {
                    if (FormulaParser5.ltm(basePath))
                    {
                        // Keeps everything before the first '/' found at index 8 or later; the
                        // whole basePath stays when there is none.
                        int slash = basePath.IndexOf('/', 8);
                        if (slash != -1)
                        {
                            basePath = basePath.Substring(0, slash);
                        }
                    }
                    else
                    {
                        // Keeps text up to and including the first ':', so a base path of C:\dir\
                        // becomes C:. A path without ':' yields an empty string.
                        basePath = basePath.Substring(0, basePath.IndexOf(':') + 1);
                    }
                    prefix = basePath + prefix;
                }
                else if (prefix.IndexOf(StringTable.xjd(-301351153)) == -1)
                {
                    prefix = basePath + prefix;
                }
            }
            return ComposeReference(sheets, null, lenient: true, prefix, WorkbookPath, SheetName, Address);
        }

        /// <summary>
        /// Splits a path into a directory and a file name at the last separator, normalising '/' to
        /// '\', dropping brackets, decoding %XX escapes and optionally collapsing doubled quotes.
        /// For C:/a/[b.xlsx], the builder ends as C:\a\b.xlsx with the split after the last
        /// backslash, giving C:\a\ and b.xlsx.
        /// </summary>
        private static string[] SplitPath(string path, bool unescapeQuotes)
        {
            if (path.StartsWith(StringTable.xjd(-301439085)))
            {
                path = path.Substring(8);
            }
            int position;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            char[] chars = path.ToCharArray();
            int split = 0;
            for (position = 0; position < chars.Length; position++)
            {
                switch (chars[position])
                {
                    case '[':
                    case ']':
                        continue;
                    case ':':
                        builder.Append(chars[position]);
                        // A ':' at position 1 moves the split after it, so a bare drive such as
                        // C:book.xlsx splits into C: and book.xlsx.
                        if (position == 1)
                        {
                            split = builder.Length;
                        }
                        continue;
                    case '%':
                        if (position + 2 < chars.Length)
                        {
                            // The two characters after '%' go through stv and are joined as high
                            // and low four bits. A code above 127 keeps the '%' literally, and the
                            // next two characters are then appended as ordinary text.
                            int code = (DoubleFormatter.stv(chars[position + 1]) << 4) + DoubleFormatter.stv(chars[position + 2]);
                            if (code > 127)
                            {
                                builder.Append(chars[position]);
                                continue;
                            }
                            builder.Append((char)code);
                            position += 2;
                        }
                        else
                        {
                            builder.Append(chars[position]);
                        }
                        continue;
                    case '/':
                    case '\\':
                        builder.Append('\\');
                        split = builder.Length;
                        continue;
                    case '\'':
                        builder.Append(chars[position]);
                        if (!unescapeQuotes || position + 1 >= path.Length || chars[position + 1] != '\'')
                        {
                            continue;
                        }
                        position++;
                        continue;
                }
                builder.Append(chars[position]);
            }
            // With no separator, split stays 0, so the first part is empty and the whole text is
            // the file name.
            return new string[2]
            {
                builder.ToString(0, split),
                builder.ToString(split, builder.Length - split)
            };
        }

        /// <summary>
        /// All parts are cleared first, so nothing from an earlier reference survives. reference
        /// must be non-empty, because its first character is read without a check. A leading '=' is
        /// skipped.
        /// </summary>
        internal void ParseReference(string reference, FormulaParser3 parser)
        {
            PreviousRange = CurrentRange;
            CurrentRange = null;
            WorkbookPath = (PathPrefix = (SheetName = null));
            Address = null;
            parser.adro = this;
            string text = reference;
            if (reference[0] == '=')
            {
                text = reference.Substring(1);
            }
            // Splits at the last occurrence of a string-table separator, so the sheet part may
            // itself contain that text.
            int separator = text.LastIndexOf(StringTable.xjd(-301352893));
            string sheetPart = null;
            if (separator != -1)
            {
                sheetPart = text.Substring(0, separator);
                // A quoted sheet part loses its first and last characters, which are taken to be
                // the quotes.
                if (sheetPart.Length > 2 && sheetPart[0] == '\'')
                {
                    sheetPart = sheetPart.Substring(1, sheetPart.Length - 2);
                }
                SheetName = sheetPart;
                int bracket = sheetPart.LastIndexOf(']');
                if (bracket != -1)
                {
                    SheetName = sheetPart.Substring(bracket + 1);
                    string[] parts = SplitPath(sheetPart.Substring(0, bracket + 1), unescapeQuotes: true);
                    PathPrefix = parts[0];
                    WorkbookPath = parts[1];
                }
                else
                {
                    Aspose.Cells.WorksheetCollection sheets = PivotCache.cgic.cgjn;
                    // A name that matches no worksheet but contains '.' is treated as a workbook
                    // file. If it equals the current workbook's file name, the reference is local
                    // with no sheet. Otherwise it is split into PathPrefix and WorkbookPath.
                    if (sheets[SheetName] == null && SheetName.IndexOf('.') != -1)
                    {
                        if (!(SheetName == sheets.cjet().FileName))
                        {
                            string[] fileParts = SplitPath(SheetName, unescapeQuotes: true);
                            PathPrefix = fileParts[0];
                            WorkbookPath = fileParts[1];
                            SheetName = null;
                        }
                        else
                        {
                            SheetName = null;
                        }
                    }
                }
                Address = text.Substring(separator + 1);
            }
            else
            {
                Address = text;
            }
            if (Address.Length > 2 && Address[0] == '\'')
            {
                Address = Address.Substring(1, Address.Length - 2);
            }
            CompileAddress(parser);
        }

        /// <summary>
        /// Unlike ParseReference, this clears nothing. Without a bracket or a detected path,
        /// PathPrefix and WorkbookPath keep their earlier values, and ExternalKind is only ever
        /// set, never cleared.
        /// </summary>
        internal void SetReferenceParts(string sheet, string address, bool detectPath)
        {
            SheetName = sheet;
            if (sheet != null)
            {
                int bracket = sheet.LastIndexOf(']');
                if (bracket != -1)
                {
                    SheetName = sheet.Substring(bracket + 1);
                    string[] parts = SplitPath(sheet.Substring(0, bracket + 1), unescapeQuotes: false);
                    PathPrefix = parts[0];
                    WorkbookPath = parts[1];
                }
                else if (detectPath && (sheet.IndexOf(StringTable.xjd(-301423976)) != -1 || sheet.IndexOf(StringTable.xjd(-301357307)) != -1))
                {
                    SheetName = null;
                    string[] pathParts = SplitPath(sheet, unescapeQuotes: false);
                    PathPrefix = pathParts[0];
                    WorkbookPath = pathParts[1];
                }
                // A workbook path with no directory prefix, from a sheet text that has no slash,
                // sets ExternalKind to a string-table value.
                if (string.IsNullOrEmpty(PathPrefix) && !string.IsNullOrEmpty(WorkbookPath) && sheet.IndexOf('/') == -1 && sheet.IndexOf('\\') == -1)
                {
                    ExternalKind = StringTable.xjd(-301439791);
                }
            }
            Address = address;
        }

        /// <summary>
        /// The path parts and ExternalKind change only when the table holds a FilePathInfo under
        /// key; the sheet name and address are always overwritten.
        /// </summary>
        internal void LoadFromTable(System.Collections.Hashtable links, string key, string sheetName, string address)
        {
            if (links != null && key != null && links[key] is FilePathInfo info)
            {
                string[] array = SplitPath(info.resolvedPath, unescapeQuotes: false);
                PathPrefix = array[0];
                WorkbookPath = array[1];
                ExternalKind = info.asvo;
            }
            SheetName = sheetName;
            Address = address;
        }

        /// <summary>
        /// Returns 1 when the sheet can be used, -1 when it cannot, and 2 when the path resolves to
        /// external index 0. Without a path, a missing sheet name counts as valid, and a named
        /// sheet must exist locally. With a path, the index must lie inside the external-link list,
        /// and that link's sheet names must include sheetName by bfha comparison.
        /// </summary>
        private static int CheckExternalSheet(FormulaParser3 parser, Aspose.Cells.WorksheetCollection sheets, string prefix, string path, string sheetName)
        {
            if (path == null)
            {
                if (sheetName == null)
                {
                    return 1;
                }
                return (sheets[sheetName] != null) ? 1 : (-1);
            }
            string text = path;
            if (prefix != null)
            {
                text = prefix + text;
            }
            int num = parser.ResolveExternalReferenceIndex(text, false, sheetName);
            if (num < 0 || num >= sheets.cjez().Count)
            {
                return -1;
            }
            if (num == 0)
            {
                return 2;
            }
            ExternalLink link = sheets.cjez()[num];
            if (link.GetSheetNames() == null)
            {
                return -1;
            }
            string[] names = link.GetSheetNames();
            foreach (string text2 in names)
            {
                if (StringHelper.bfha(text2, sheetName))
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds a quoted form holding the prefix, the bracketed path and the sheet name, then the
        /// closing text and the address. In strict mode a failed check returns null, and a result
        /// of 2 drops the prefix and path. With no qualifier at all, the bare address is returned,
        /// which may be null.
        /// </summary>
        private static string ComposeReference(Aspose.Cells.WorksheetCollection sheets, FormulaParser3 parser, bool lenient, string prefix, string path, string sheetName, string address)
        {
            bool flag = true;
            if (!lenient)
            {
                int check = CheckExternalSheet(parser, sheets, prefix, path, sheetName);
                switch (check)
                {
                    case -1:
                        return null;
                    case 2:
                        flag = false;
                        break;
                }
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append('\'');
            bool canOmitQuotes = true;
            bool hasQualifier = false;
            if (flag && !string.IsNullOrEmpty(prefix))
            {
                hasQualifier = true;
                builder.Append(prefix);
                // Quotes can be omitted only in lenient mode, and only while no part so far makes
                // LooksLikeReference true; once one does, later parts are not checked.
                if (canOmitQuotes & lenient)
                {
                    canOmitQuotes = !SheetHelpers.LooksLikeReference(prefix);
                }
            }
            if (flag && !string.IsNullOrEmpty(path))
            {
                hasQualifier = true;
                builder.Append('[');
                builder.Append(path.Replace(StringTable.xjd(-301356183), StringTable.xjd(-301360243)));
                builder.Append(']');
                if (canOmitQuotes & lenient)
                {
                    canOmitQuotes = !SheetHelpers.LooksLikeReference(path, false);
                }
            }
            if (!string.IsNullOrEmpty(sheetName))
            {
                hasQualifier = true;
                builder.Append(sheetName.Replace(StringTable.xjd(-301356183), StringTable.xjd(-301360243)));
                if (canOmitQuotes & lenient)
                {
                    canOmitQuotes = !SheetHelpers.LooksLikeReference(sheetName);
                }
            }
            // In unquoted form the opening quote is removed and '!' separates the address. Strict
            // mode always keeps the quotes and appends a string-table closing text.
            if (hasQualifier)
            {
                if (canOmitQuotes & lenient)
                {
                    builder.Remove(0, 1);
                    builder.Append('!');
                }
                else
                {
                    builder.Append(StringTable.xjd(-301352303));
                }
            }
            else
            {
                if (address == null)
                {
                    return null;
                }
                return address;
            }
            builder.Append(address);
            return builder.ToString();
        }

        /// <summary>
        /// Composes the parts in strict mode and parses them into new bytes. On every early return,
        /// the previous Formula stays in place. The parser's adrt flag is turned off for the parse
        /// and restored on each exit path.
        /// </summary>
        private void CompileAddress(FormulaParser3 parser)
        {
            string reference = ComposeReference(PivotCache.cgic.cgjn, parser, lenient: false, PathPrefix, WorkbookPath, SheetName, Address);
            if (reference == null)
            {
                return;
            }
            bool oldFlag = parser.adrt;
            parser.adrt = false;
            PreviousRange = CurrentRange;
            CurrentRange = null;
            parser.adro = this;
            char[] array = reference.ToCharArray();
            // Parsing starts after a leading '=' when there is one.
            Token2 token = parser.ParseCharsToToken(array, (array[0] == '=') ? 1 : 0, array.Length);
            if (token == null)
            {
                parser.adrt = oldFlag;
                return;
            }
            token = token.ResolveSelf(array, parser);
            if (token == null)
            {
                parser.adrt = oldFlag;
                return;
            }
            // When the sheet reference's bqfs on the parser returns 0, ExternalKind gets a default
            // if it is empty. If the EvalContext2 overload then returns null, the method stops
            // without storing any bytes.
            RefFactory factory = CellRefFactory.GetSheetRefOf(token);
            if (factory != null && factory.bqfs(parser) == 0)
            {
                if (string.IsNullOrEmpty(ExternalKind))
                {
                    ExternalKind = StringTable.xjd(-301077776);
                }
                if (factory.bqfs((EvalContext2)parser) == null)
                {
                    parser.adrt = oldFlag;
                    return;
                }
            }
            Formula = parser.ParseTokensToBytes(token, array, false);
            parser.adrt = oldFlag;
        }
    }
}
