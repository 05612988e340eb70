/*
 * Imports delimited text from a file or a StreamReader into a worksheet's cells. Each field can
 * become a number, date, boolean, error, formula, quote-prefixed text or a value from a per-column
 * custom parser. The static Read overloads build one reader per call, and its constructor fixes
 * the parsers, the shared parse result and the conversion cache. The private Read splits lines
 * into fields by separator and text qualifier and hands each field to ReadCell, which picks the
 * value and style and writes through a row-caching CellsDataImportCsv. When rows or columns pass
 * the limits and extension to other sheets is on, ImporterCollection spreads the data over the
 * following sheets and repeats the header rows and columns there.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Format;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using System.Text;
using System.Globalization;

namespace Aspose.Cells.CSV
{
    /// <summary>
    /// Reads the text data from the csv file.
    /// </summary>    
    class WorkbookTextReader
    {
        [CXXRawPointerMember] private readonly Workbook _workbook;
        [CXXRawPointerMember] private readonly WorksheetCollection _wss;
        [CXXRawPointerMember] private readonly StringPool _stringPool;
        [CXXRawPointerMember] private readonly XfCollection _stylePool;
        [CXXRawPointerMember] private readonly TxtLoadOptions _opt;
        /// <summary>
        /// Holds the string pool's own list only when that pool was empty at construction, and is
        /// null otherwise. While set, ConvertStringToNumber returns text found in it unparsed
        /// unless a custom parser produced that text.
        /// </summary>
        private readonly Hashtable _stringList;
        [CXXRawPointerMember] private readonly FormatRelInfo _fmtRelInfo;
        private readonly CellsNumberParser _parserNumber;
        private readonly CellsDateParser _parserDate;
        /// <summary>
        /// Custom parsers indexed by column; a cell whose column lies past the end of the array
        /// uses the last parser.
        /// </summary>
        private readonly ICustomParser[] _preferredParsers;
        /// <summary>
        /// One result object shared by the boolean and custom-parser paths; each use overwrites it,
        /// so a returned result is only valid until the next field is read. It is null only when
        /// there are no preferred parsers and both conversions are off, and ReadCell never reaches
        /// it in that case.
        /// </summary>
        private readonly ParsedCommonInfo _parsedInfo;
        /// <summary>
        /// Maps source text to the CellData it produced, so repeated text skips parsing. It exists
        /// only when a conversion and m_UseCacheForConversion are both on; ReadCell stores either a
        /// plain copy or a wrapper pair, depending on whether the sheet was empty.
        /// </summary>
        private readonly Hashtable _parsableToCell;
        /// <summary>
        /// Records strings returned by custom parsers, so the _stringList shortcut in
        /// ConvertStringToNumber does not block them; created only when custom parsers and at least
        /// one conversion are set.
        /// </summary>
        private readonly Hashtable _userParsedString;
        private readonly bool _date1904;
        private readonly bool _checkRestriction;
        private FormulaParseRelInfo _formulaParser;
        private bool _emptyCells0;

        /// <summary>
        /// Written at the end of the private Read and returned by the static overloads as the first
        /// and second array entries.
        /// </summary>
        private int _totalRows;
        private int _maxColCount;

        /// <summary>
        /// The private constructor.
        /// </summary>
        /// <param name="cells">The instance of the cells collection</param>
        private WorkbookTextReader(Cells cells, TxtLoadOptions opt)
        {
            _wss = cells.Sheets;
            _workbook = _wss.Workbook;
            WorkbookSettings settings = _workbook.Settings;
            _date1904 = settings.Date1904;
            _checkRestriction = settings.CheckExcelRestriction;
            _stringPool = (StringPool)_wss.StringTable;
            // A non-empty pool disables the shortcut, since its existing strings did not come from
            // this import.
            _stringList = _stringPool.StringList.Count > 0 ? null : _stringPool.StringList;
            _stylePool = (XfCollection)_wss.StylePool;

            _opt = opt;

            _preferredParsers = opt.PreferredParsers;
            ParsedCommonInfo pci = null;
            // The shared result object is needed as soon as custom parsers exist; the conversion
            // branches below create it if they come first.
            if (_preferredParsers != null)
            {
                pci = new ParsedCommonInfo();
                if (opt.m_ConvertNumericData || opt.m_ConvertDate)
                {
                    _userParsedString = new Hashtable();
                }
                else
                {
                    _userParsedString = null;
                }
            }
            else
            {
                _userParsedString = null;
            }

            Hashtable dic = null;
            FormatRelInfo fmtRelInfo = null;

            // Numeric conversion fetches the format context and number parser; the date branch
            // reuses that context or fetches its own, so the cache and shared result are made by
            // whichever conversion is enabled.
            if (opt.m_ConvertNumericData)
            {
                fmtRelInfo = GetFormatRelInfo(settings, opt);
                _parserNumber = fmtRelInfo.NumberParser;

                if (pci == null)
                {
                    pci = new ParsedCommonInfo();
                }

                if (opt.m_UseCacheForConversion)
                {
                    dic = new Hashtable();
                }
            }
            else
            {
                _parserNumber = null;
            }

            if (opt.m_ConvertDate)
            {
                if (!opt.ConvertNumericData)
                {
                    fmtRelInfo = GetFormatRelInfo(settings, opt);

                    if (pci == null)
                    {
                        pci = new ParsedCommonInfo();
                    }

                    if (opt.m_UseCacheForConversion)
                    {
                        dic = new Hashtable();
                    }
                }

                // The date parser always comes from the same format context as the number parser.
                _parserDate = fmtRelInfo == null ? null : fmtRelInfo.DateParser;
            }
            else
            {
                _parserDate = null;
            }

            _fmtRelInfo = fmtRelInfo;
            _parsedInfo = pci;
            _parsableToCell = dic;

            // When a whole file is loaded from a named workbook, the first sheet is named after
            // the file name up to its first dot, with square brackets turned into parentheses.
            // Example: "data[1].csv" gives "data(1)"; if the dot is at index 32 or later, the name
            // keeps only the first 31 characters.
            if (opt.IsWhole && !string.IsNullOrEmpty(_workbook.FileName))
            {
                string receiver = PalPathUtil.GetFileName(_workbook.FileName);
                int receiver1 = receiver.IndexOf('.');
                if (receiver1 != -1)
                {
                    receiver = receiver.Substring(0, receiver1 >= 32 ? 31 : receiver1);
                }
                receiver = receiver.Replace('[', '(').Replace(']', ')');
                _workbook.Worksheets[0].SetInternalName(receiver);
            }
        }

        /// <summary>
        /// Returns the workbook's own format context when the options neither change the culture
        /// (compared by LCID) nor give different default style settings; otherwise builds a new
        /// context that takes each missing option from the workbook settings.
        /// </summary>
        private static FormatRelInfo GetFormatRelInfo(WorkbookSettings settings, TxtLoadOptions opt)
        {
            if ((opt.InnerCultureInfo == null || opt.InnerCultureInfo.LCID == settings.CultureInfo.LCID)
                && (opt.InnerDefaultStyleSettings == null || opt.InnerDefaultStyleSettings.Equals(settings.FormatRelInfo.InnerStyleSettings)))
            {
                return settings.FormatRelInfo;
            }

            return new FormatRelInfo(
                opt.InnerCultureInfo == null ? settings.CultureInfo : opt.InnerCultureInfo,
                opt.InnerDefaultStyleSettings == null ? settings.FormatRelInfo.InnerStyleSettings : new DefaultStyleSettings(opt.InnerDefaultStyleSettings));
        }

        /// <summary>
        /// Imports the data from the csv file into the cells collection
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="cells">The instance of the cells to be filled with desired data</param>
        /// <param name="startRow">start row index</param>
        /// <param name="startColumn">start column index</param>
        internal static int[] Read(string fileName, Cells cells, int startRow, int startColumn, TxtLoadOptions opt)
        {
            // Runs one import and returns the record count and column count collected while
            // reading.
            WorkbookTextReader importer = new WorkbookTextReader(cells, opt);
            importer.Read(cells, startRow, startColumn, fileName);
            return new int[] { importer._totalRows, importer._maxColCount };
        }

        /// <summary>
        /// Imports the data from the csv file into the cells collection
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="cells">The instance of the cells to be filled with desired data</param>
        /// <param name="startRow">start row index</param>
        /// <param name="startColumn">start column index</param>
        internal static int[] Read(StreamReader reader, Cells cells, int startRow, int startColumn, TxtLoadOptions opt)
        {
            WorkbookTextReader importer = new WorkbookTextReader(cells, opt);
            importer.Read(cells, startRow, startColumn, reader);
            return new int[] { importer._totalRows, importer._maxColCount };
        }

        /// <returns>
        /// <para>null -- when no type is parsed fromthe string value.</para>
        /// <para>ParsedNumberInfo</para>
        /// <para>ParsedDateTimeInfo</para>
        /// <para>ParsedCommonInfo</para>
        /// </returns>
        private ParsedInfo ConvertStringToNumber(string stringValue)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                return null;
            }
            if (PalString.EqualsIgnoreCase(stringValue, "TRUE"))
            {
                _parsedInfo.SetValueType(CellValueType.IsBool);
                _parsedInfo.SetValue(Constants.True);
                _parsedInfo.SetFormat(null);
                return _parsedInfo;
            }
            if (PalString.EqualsIgnoreCase(stringValue, "FALSE"))
            {
                _parsedInfo.SetValueType(CellValueType.IsBool);
                _parsedInfo.SetValue(Constants.False);
                _parsedInfo.SetFormat(null);
                return _parsedInfo;
            }

            // Text already in the pool's list stays text unless a custom parser emitted that same
            // string earlier.
            if (_stringList != null && _stringList.ContainsKey(stringValue) && (_userParsedString == null || !_userParsedString.ContainsKey(stringValue)))
            {
                return null;
            }

            // Both parsers keep their last result internally, and GetParsedInfo reads it back only
            // after ParseObject has reported a match.
            if (_opt.ConvertNumericData)
            {
                if (_parserNumber.ParseObject(stringValue) != null)
                {
                    return _parserNumber.GetParsedInfo();
                }
            }

            if (_opt.ConvertDateTimeData)
            {
                if (_parserDate.ParseObject(stringValue) != null)
                {
                    return _parserDate.GetParsedInfo();
                }
            }

            return null;
        }

        /// <summary>
        /// Turns the field text in builder into the value and style of importer.celldata, then
        /// writes the cell through ProcessCell, ProcessStringCell or ProcessFormulaCell. The order
        /// is: empty field, quote prefix, formula, custom parser, string only, long-text guard,
        /// cache, built-in conversion. The first branch that applies returns.
        /// </summary>
        private void ReadCell(CellsDataImportCsv importer, StringBuilder builder)
        {
            Cells cells = importer.cells;
            CellData cd = importer.celldata;
            // celldata is reused from cell to cell, so a string or formula left from the previous
            // content is released from its pool before being overwritten.
            if (cd.RawType == RawCellValueType.String)
            {
                importer.cells.Sheets.StringTable.RemoveString((RefString)cd.Value);
            }
            else if (cd.RawType == RawCellValueType.Formula)
            {
                importer.cells.FormulaPool.RemoveAt(((FormulaCell)cd.Value).Index);
            }
            //Set the value of the tmp cd using the valid value in the source
            if (builder.Length == 0)
            {
                // An empty field becomes an explicit Null cell, so it still goes through
                // ProcessCell.
                cd.RawType = RawCellValueType.Null;
                cd.Value = null;
                importer.ProcessCell();
                return;
            }

            string result;

            //if quote-prefixed, the record should saved as string
            if (!_opt.m_QuotePrefixAsValue && builder[0] == '\'')
            {
                // The stored text excludes the apostrophe, so only the characters after it count
                // toward the 32767 limit when restriction checking is on.
                if (_checkRestriction && builder.Length - 1 > 32767)
                {
                    CellsDataHelper.ThrowInvalidStringValueException(CellsHelper.CellIndexToName(importer.rowPropsCurrent.RowIndex, cd.Column));
                }

                // On a sheet that already has styles, the cell, row or column style is copied
                // first, so the quote-prefix flag is added to it instead of replacing it.
                Style xs = new Style(_wss);
                if (!importer._emptyCells)
                {
                    int cxf = importer.CurrentCellXfForCombine;
                    if (cxf > -1)
                    {
                        xs.InnerCopy(_stylePool.GetRefStyle(cxf), null);
                    }
                }
                xs.QuotePrefix = true;
                importer.ProcessStringCell(_stylePool.FindXFIndex(xs), builder.ToString(1, builder.Length - 1));
                return;
            }

            result = builder.ToString();

            // Only text whose first character is the Equal constant is tried as a formula, and
            // only when the options allow formulas.
            if (_opt.HasFormula && result.StartsWith(CellsConstant.Equal))
            {
                // Created once per reader and reused for every formula cell; invalid formulas
                // return null instead of throwing.
                if (_formulaParser == null)
                {
                    //create language-independent parser as sheet locale.
                    _formulaParser = new FormulaParseRelInfo(cells.sheet, CellsProcessType.None, false);
                    _formulaParser.ResetForCell();
                    _formulaParser.ExceptionForInvalid = false;
                }

                // The base row and column are set per cell so that relative references resolve
                // against the cell being filled.
                _formulaParser.BaseRow = importer.rowPropsCurrent.RowIndex;
                _formulaParser.BaseColumn = cd.Column;
                byte[] binary = _formulaParser.Parse(result);

                if (binary != null)
                {
                    FormulaCell fc = new FormulaCell(_formulaParser.BaseRow, _formulaParser.BaseColumn);
                    fc.BinaryFormula = binary;
                    fc.IsVolatile = _formulaParser.Volatile;
                    importer.ProcessFormulaCell(fc);
                    return;
                }

                // A formula that fails to parse is kept as plain text, including its leading equal
                // sign.
                importer.ProcessStringCell(result);
                return;
            }

            //else do parsing 
            ParsedInfo parsedInfo = null;
            // The cache is written only for built-in conversions; a custom parser result clears
            // this flag so it is never cached.
            bool CountControl = _opt.m_UseCacheForConversion;

            //if preferred-parser is set, parse the string using the prefered parsers.
            if (_preferredParsers != null)
            {
                // Example: with 3 parsers, column 1 uses parsers[1] and column 5 uses parsers[2].
                // A null slot means that column falls through to the built-in conversion.
                ICustomParser customParser = _preferredParsers[cd.Column < _preferredParsers.Length ? (int)cd.Column : _preferredParsers.Length - 1];

                if (customParser != null)
                {
                    object obj = customParser.ParseObject(result);
                    if (obj != null)
                    {
                        // A custom result is marked IsUnknown, so the switch below sends it
                        // through cd.ParseValue with the parser's own format.
                        _parsedInfo.SetValueType(CellValueType.IsUnknown);
                        _parsedInfo.SetValue(obj);
                        _parsedInfo.SetFormat(customParser.GetFormat());

                        parsedInfo = _parsedInfo;
                        CountControl = false;

                        if (_userParsedString != null && !_userParsedString.ContainsKey(obj))
                        {
                            if (obj is string)
                            {
                                _userParsedString.Add(obj, "");
                            }
                        }
                    }
                }
            }

            if (parsedInfo == null)
            {
                // With both conversions off, the text is stored as is, apart from error literals,
                // which SetStringValue turns into error cells.
                if (!_opt.m_ConvertNumericData && !_opt.m_ConvertDate)
                {
                    SetStringValue(importer, result);
                    return;
                }

                // Text longer than 30 characters is parsed only if it has a decimal separator
                // within its first 31 characters followed by nothing but the digit characters. The
                // period is tried first and then the locale separator when that differs. Example:
                // 35 digits with no separator stay text; "1234567890.1234567890123456789012" is
                // parsed.
                if (result.Length > 30)
                {
                    int p = result.IndexOf(CellsConstant.Period);
                    if (p < 0 && !(CellsConstant.Period == _fmtRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator))
                    {
                        p = result.IndexOf(_fmtRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator);
                    }

                    if (p > 30)
                    {
                        p = -1;
                    }
                    else if (p > -1)
                    {
                        //works for '.' and all digitalization separator
                        p++;
                        // Scans from the character after the separator; any character outside the
                        // Zero to Nine range marks the text as not numeric.
                        for (; p < result.Length; p++)
                        {
                            var c = result[p];
                            if (c < CellsConstant.Zero || c > CellsConstant.Nine)
                            {
                                p = -1;
                                break;
                            }
                        }
                    }

                    if (p < 0)
                    {
                        SetStringValue(importer, result);
                        return;
                    }
                }

                // A cache hit copies the earlier result and returns, so the Add calls further down
                // see each text at most once.
                CellData cell0 = !_opt.m_UseCacheForConversion ? null : (CellData)_parsableToCell[result];
                if (cell0 != null)
                {
                    // Plain entries are copied whole. A wrapper entry, which has a Null raw type,
                    // keeps the converted cell in pair[0] and the format in pair[1], and its style
                    // is recombined with this cell's existing style.
                    if (importer._emptyCells || cell0.RawType != RawCellValueType.Null)
                    {
                        cd.Copy(cell0, CellSettingType.Content);
                    }
                    else
                    {
                        int cxf = importer.CurrentCellXfForCombine;
                        object[] pair = (object[])cell0.Value;
                        cd.Copy((CellData)pair[0], CellSettingType.Content);
                        if (cxf > -1)
                        {
                            cd.XfIndex = _stylePool.CombineStyle(cell0.XfIndex, (string)pair[1], cxf);
                        }
                        else if (cd.XfIndex < 0)
                        {
                            cd.XfIndex = _stylePool.CombineStyle(cell0.XfIndex, (string)pair[1], -1);
                            ((CellData)pair[0]).XfIndex = cd.XfIndex;
                        }
                    }

                    if (cd.RawType == RawCellValueType.String)
                    {
                        importer.ProcessStringCell((string)cd.Value);
                    }
                    else
                    {
                        importer.ProcessCell();
                    }
                    return;
                }

                // A null result means no conversion matched, so the text stays a string or becomes
                // an error cell.
                parsedInfo = ConvertStringToNumber(result);
                if (parsedInfo == null)
                {
                    SetStringValue(importer, result);
                    return;
                }
            }

            // format and xfIndex collect the style that conversion asks for; the block after the
            // switch applies them.
            string format = parsedInfo.Format;
            int xfIndex = -1;

            switch (parsedInfo.ValueType)
            {
                case CellValueType.IsDateTime:
                    DateTime dtt = (DateTime)parsedInfo.Value;

                    // A date outside the range allowed by the 1900 or 1904 date system keeps the
                    // original text as a string and drops the format.
                    if (!((ParsedDateTimeInfo)parsedInfo).IsValidExcelDate(_date1904))
                    {
                        cd.RawType = RawCellValueType.String;
                        cd.Value = result;
                        format = null;
                    }
                    else
                    {
                        // With BuiltIn, the parser's rough number is used as the style index; with
                        // None, no number format is applied; any other strategy keeps the parsed
                        // format string. The date itself is stored as a serial number in the
                        // workbook's date system.
                        if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.BuiltIn)
                        {
                            xfIndex = parsedInfo.GetRoughNumber();
                        }
                        else if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.None)
                        {
                            format = null;
                        }
                        RKHelper.ToCellData(TransformHelper.GetDoubleFromDateTime(dtt, _date1904), cd);
                    }
                    break;
                case CellValueType.IsNumeric:
                    if (parsedInfo is ParsedNumberInfo)
                    {
                        //parsedInfo.Value may be out of range, then return Double.NaN, 
                        //here use PlainValueStirng, then it can throw CellsException if the number is out of range.
                        RKHelper.ToCellData(((ParsedNumberInfo)parsedInfo).PlainValueString, cd);
                    }
                    else
                    {
                        RKHelper.ToCellData((Double)parsedInfo.Value, cd);
                    }

                    // Plain numbers with no format leave the cell's style alone; the style
                    // strategy only matters when the parser found a format.
                    if (format != null)
                    {
                        if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.BuiltIn)
                        {
                            xfIndex = parsedInfo.GetRoughNumber();
                        }
                        else if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.None)
                        {
                            format = null;
                        }
                    }
                    break;
                case CellValueType.IsBool:
                    cd.RawType = RawCellValueType.Bool;
                    cd.Value = parsedInfo.Value;
                    break;
                default:
                    // Custom parser values are interpreted by ParseValue. When it reports false
                    // and the raw type is Double, the value is taken as a DateTime and converted
                    // to a serial; a negative serial falls back to the original text.
                    if (!cd.ParseValue(parsedInfo.Value, true))
                    {
                        if (cd.RawType == RawCellValueType.Double)
                        {
                            DateTime datetime1 = (DateTime)cd.Value;
                            Double value = TransformHelper.GetDoubleFromDateTime(datetime1, _date1904);

                            if (value < 0)
                            {
                                cd.RawType = RawCellValueType.String;
                                cd.Value = result;
                                format = null;
                            }
                            else
                            {
                                if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.BuiltIn)
                                {
                                    xfIndex = parsedInfo.GetRoughNumber();
                                }
                                else if (_opt.m_LoadStyleStrategy == TxtLoadStyleStrategy.None)
                                {
                                    format = null;
                                }
                                RKHelper.ToCellData(value, cd);
                            }
                        }
                        else
                        {
                            // Any other value is stored through its ToString text, which is
                            // checked against the 32767-character limit as well.
                            cd.RawType = RawCellValueType.String;
                            string resultToString = cd.Value.ToString();
                            if (_checkRestriction && resultToString.Length > 32767)
                            {
                                CellsDataHelper.ThrowInvalidStringValueException(CellsHelper.CellIndexToName(importer.rowPropsCurrent.RowIndex, cd.Column));
                            }
                            cd.Value = resultToString;
                        }
                    }
                    break;
            }

            // Style is touched only when conversion produced a format or a built-in index;
            // otherwise the cell keeps whatever style it already had.
            if (xfIndex > -1 || format != null)
            {
                // On an empty sheet the new style stands alone, and the cache holds a full copy
                // including that style index.
                if (importer._emptyCells)
                {
                    cd.XfIndex = _stylePool.CombineStyle(xfIndex, format, -1);
                    if (CountControl)
                    {
                        _parsableToCell.Add(result, new CellData(cd));
                    }
                }
                else
                {
                    // On a styled sheet the parsed format is merged with the cell, row or column
                    // style. Only when there was none is the combined index also written into the
                    // cached copy; otherwise the copy keeps -1 and the index is recombined on each
                    // hit.
                    int cxf = importer.CurrentCellXfForCombine;
                    if (cxf < 0)
                    {
                        cxf = _stylePool.CombineStyle(xfIndex, format, -1);
                        cd.XfIndex = cxf;
                    }
                    else
                    {
                        cd.XfIndex = _stylePool.CombineStyle(xfIndex, format, cxf);
                        cxf = -1;
                    }

                    if (CountControl)
                    {
                        // The wrapper keeps the built-in index in its own XfIndex and marks itself
                        // with a Null raw type, which is how the cache-hit path tells it from a
                        // plain entry.
                        CellData pair0 = new CellData();
                        pair0.XfIndex = xfIndex;
                        pair0.RawType = RawCellValueType.Null;
                        CellData pair1 = new CellData(cd);
                        pair1.XfIndex = cxf;
                        pair0.Value = new object[] { pair1, format };
                        _parsableToCell.Add(result, pair0);
                    }
                }
            }
            else if (CountControl)
            {
                // No style change means a plain copy of the converted cell is enough for reuse.
                _parsableToCell.Add(result, new CellData(cd));
            }

            if (cd.RawType == RawCellValueType.String)
            {
                importer.ProcessStringCell((string)cd.Value);
            }
            else
            {
                importer.ProcessCell();
            }
        }

        /// <summary>
        /// Writes text as a cell. Text that FormulaNodeError recognises as an error literal becomes
        /// an error cell holding its byte code; all other text becomes a string cell. The length
        /// limit is checked first when restriction checking is on.
        /// </summary>
        private void SetStringValue(CellsDataImportCsv importer, string result)
        {
            if (_checkRestriction && result.Length > 32767)
            {
                CellsDataHelper.ThrowInvalidStringValueException(CellsHelper.CellIndexToName(importer.rowPropsCurrent.RowIndex, importer.celldata.Column));
            }
            FormulaNodeError fe = FormulaNodeError.GetInstance(result);
            if (fe != null)
            {
                importer.celldata.RawType = RawCellValueType.Error;
                importer.celldata.Value = PalConvertUtil.ToByte(fe.ErrorValue);
                importer.ProcessCell();
                return;
            }
            importer.ProcessStringCell(result);
            return;
        }

        /// <summary>
        /// Reports whether the sheet has no styling at or after startRow and startColumn, looking
        /// at column styles, row styles and cell style indexes. Any column with a custom style
        /// other than 15, any row with a row style, or any cell index other than -1 or 15 makes it
        /// false. A sheet with no rows is empty once its columns pass.
        /// </summary>
        private static bool CheckEmptyCells(Cells cells, int startRow, int startColumn)
        {
            foreach (Column col in cells.Columns)
            {
                if (col.Index < startColumn)
                {
                    continue;
                }
                if (col.HasCustomStyle && col.XFIndex != 15)
                {
                    return false;
                }
            }

            AbstractRowCollection ts = cells.RowsData;
            if (ts.Count < 1)
            {
                return true;
            }
            // Enumerates stored rows from startRow to the end; a null enumerator means there are
            // none to check.
            IPositionEnumerator e = ts.GetPositionEnumeratorBetweenId(startRow, -1, false);
            if (e != null)
            {
                AbstractRow c;
                while (true)
                {
                    int p = e.MoveNext();
                    if (p < 0)
                    {
                        break;
                    }
                    c = ts.GetRowByPosition(p, true);
                    if (Row.GetRowXfIndex(c) > -1)
                    {
                        return false;
                    }
                    IPositionEnumerator ec = c.GetPositionEnumeratorBetweenId(startColumn, -1, false);
                    if (ec != null)
                    {
                        while (true)
                        {
                            p = ec.MoveNext();
                            if (p < 0)
                            {
                                break;
                            }
                            int xf = c.GetXfIndexByPosition(p);
                            if (xf != -1 && xf != 15)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the data from the file using the stream reader
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="cells"></param>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        private void Read(Cells cells, int startRow, int startColumn, string fileName)
        {
            // The file is opened read-only with ReadWrite sharing, so it can still be read while
            // another process has it open for writing. Closing the reader also closes the stream.
            using (FileStream fstream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // With the default encoding, StreamReader detects the encoding itself; otherwise
                // the configured encoding is used.
                StreamReader reader = _opt.IsDefaultEncoding ? new StreamReader(fstream) : new StreamReader(fstream, _opt.Encoding);
                this.Read(cells, startRow, startColumn, reader);
                reader.Close();
            }
        }

        /// <summary>
        /// Reads one line. When the options expect multiple encodings and use the default encoding,
        /// it also repairs lines where UTF-16 text was read with a single-byte decoding, which
        /// shows up as NUL characters between the real ones.
        /// </summary>
        private string ReadLine(StreamReader reader)
        {
            string str = reader.ReadLine();
            // Null and empty lines are returned as they are, so the caller still sees end of
            // stream and blank records.
            if (_opt.IsMultiEncoded && _opt.IsDefaultEncoding)
            {
                // 解析 Unicode/BigEndianUnicode 编码内容时，忽略前面误判为 UTF8 编码时读进来的内容
                // 如果 Unicode/BigEndianUnicode 编码首行内容为空字符('\0')回车符('\r')[11 bytes]，就会把误判那部分内容也读进来
                // 但 Unicode/BigEndianUnicode 编码的判断会延迟到有内容时才生效，所以需要判断的时机也需要放在这环节来

                if (str == null || str.Length <= 0) return str;
                else if (str.Length == 1 && str[0] == '\0')
                {
                    // 不仅要跳过此行，还要处理 "\r\n" => "\0" 的情形，否则在后续逻辑里会被判断为多出1列的问题（排除流结尾的情况而额外判定另行处理，也可以避免2次判定耗时1次判定同时跳过)
                    return ReadLine(reader);
                }
                else
                {
                    var datas = str.ToCharArray();
                    // The check starts at index 0 when the line begins with NUL, otherwise at
                    // index 1, and tests every second character. Example: "a\0b\0" has NUL at
                    // indexes 1 and 3, so it is treated as misread and returned as "ab"; "ab"
                    // returns unchanged.
                    for (int i = datas[0] == '\0' ? 0 : 1; i < datas.Length; i += 2)
                    {
                        if (datas[i] != '\0') return str;
                    }
                    // Consumes a following NUL, newline and NUL, so the rest of the line break is
                    // not read as an extra one-character line.
                    if (reader.Peek() == '\0')
                    {
                        reader.Read();
                        if (reader.Peek() == '\n')
                        {
                            reader.Read();
                            if (reader.Peek() == '\0')
                            {
                                reader.Read();
                            }
                        }
                    }
                    return str.Replace("\0", "");
                }
            }
            return str;
        }

        /// <summary>
        /// Reads the data from the file using the stream reader
        /// </summary>
        /// <param name="cells"></param>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        /// <param name="reader"></param>
        private void Read(Cells cells, int startRow, int startColumn, StreamReader reader)
        {
            if (startRow < 0 || startColumn < 0)
            {
                throw new CellsException(ExceptionType.Limitation
                    , "User specified range for importing data exceeds limit.");
            }

            // Example: startRow 5 and m_MaxRowCount 10 give endRow 14, unless the workbook's
            // maximum row index is smaller. Columns are limited the same way.
            int endRow = cells.sheet.Workbook.MaxRowIndex;
            if (_opt.m_MaxRowCount > 0)
            {
                endRow = Math.Min(startRow + _opt.m_MaxRowCount - 1, endRow);
            }

            int endColumn = cells.sheet.Workbook.MaxColumnIndex;
            if (_opt.m_MaxColumnCount > 0)
            {
                endColumn = Math.Min(startColumn + _opt.m_MaxColumnCount - 1, endColumn);
            }

            // Header rows and columns are repeated on every extension sheet, so they must fit
            // within the importable range.
            if (_opt.m_HeaderRowsCount > endRow - startRow + 1)
            {
                throw new CellsException(ExceptionType.Limitation
                    , "User specified header row count exceeds limit.");
            }

            if (_opt.m_HeaderColumnsCount > endColumn - startColumn + 1)
            {
                throw new CellsException(ExceptionType.Limitation
                    , "User specified header column count exceeds limit.");
            }

            // The first importer writes to the target sheet; it is replaced when data spills to
            // other sheets.
            CellsDataImportCsv importer = new CellsDataImportCsv(cells, _opt);
            importer.CheckStartSheet(cells.sheet);

            // Reading always starts from the beginning of the underlying stream.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            EvaHandler.InCreaseOpenCounter(cells.Sheets.Workbook);

            ImporterCollection importers = null;
            char sep = _opt.Separator;
            bool seps_flag;
            char[] seps;
            // For a single-character separator, only sep is compared. For a separator string, sep
            // is compared first and the rest of seps from index 1 is then checked in place.
            if (_opt.IsChar)
            {
                seps_flag = false;
                seps = null;
            }
            else
            {
                seps_flag = true;
                seps = _opt.SeparatorString.ToCharArray();
            }
            // These variables carry state across lines. inQualifier keeps a quoted field open over
            // line breaks, presence marks that the current field has started, and colIndex is the
            // last column written, one before firstCol at the start of a record.
            int totalRows = 0;
            int maxColCount = 0;
            int thisTotalCols = 0;
            int nextRowIndex = startRow - 1;
            StringBuilder builder = new StringBuilder();
            bool inQualifier = false;
            bool presence = false;
            int firstCol = startColumn;
            int colIndex = firstCol - 1;

            while (reader.Peek() != -1)
            {
                // A null line is skipped; the loop ends only when Peek reports end of stream.
                string line = ReadLine(reader);
                if (line == null)
                {
                    continue;
                }

                // A line read while a quoted field is open continues the same record, with the
                // line break kept as '\n' in the field.
                if (inQualifier)
                {
                    if (!importer.skipRow)
                    {
                        builder.Append('\n');
                    }
                }
                else
                {
                    totalRows++;
                    nextRowIndex++;

                    // The previous record's width is added when a new record starts, so the first
                    // pass adds zero because colIndex is still firstCol - 1.
                    thisTotalCols += colIndex - firstCol + 1;
                    if (thisTotalCols > maxColCount)
                    {
                        maxColCount = thisTotalCols;
                    }
                    thisTotalCols = 0;

                    // Past the last allowed row, the import stops unless extension is on; then the
                    // collection moves to a new sheet band, starting after the header rows at
                    // column 0.
                    if (nextRowIndex > endRow)
                    {
                        if (!_opt.m_ExtendToNextSheet)
                        {
                            break;
                        }

                        if (importers == null)
                        {
                            importers = new ImporterCollection(importer, startRow, startColumn, _opt, endColumn);
                        }

                        // Only before the first row overflow, the limits switch from the first
                        // sheet's offsets to extension sheets, which start at row and column 0.
                        // Example: startRow 3 with m_MaxRowCount 100 gives endRow 102 on the first
                        // sheet and 99 afterwards.
                        if (!importers.HeaderRowFinished)
                        {
                            if (startRow > 0 && _opt.m_MaxRowCount > 0)
                            {
                                endRow = Math.Min(_opt.MaxRowCount - 1, cells.sheet.Workbook.MaxRowIndex);
                            }

                            if (startColumn > 0 && _opt.MaxColumnCount > 0)
                            {
                                endColumn = importers._colCountOfExtSheet - 1;
                            }
                        }

                        importer = importers.OnExceedingRow();
                        nextRowIndex = _opt.m_HeaderRowsCount;
                        firstCol = 0;
                    }
                    else if (importers != null)
                    {
                        // Until the first row overflow, a new record goes back to the first
                        // sheet's column range, which a column spill may have changed.
                        if (startColumn > 0 && !importers.HeaderRowFinished)
                        {
                            endColumn = startColumn + importers._colCountOfFirstSheet - 1;
                        }
                        importer = importers.OnNewRow();
                    }
                    else
                    {
                        // Without extension, the single importer moves its cached row to the new
                        // row index.
                        importer.FindRow(nextRowIndex);
                    }

                    colIndex = firstCol - 1;
                }

                for (int i = 0; i < line.Length; i++)
                {
                    // A qualifier character opens a quoted field only as the first character of a
                    // field. Inside a field it ends the field, except that a doubled double quote
                    // stands for one literal quote. Example: a,"b,""c""",d gives the fields a,
                    // b,"c" and d.
                    if (_opt.m_HasQualifier && line[i] == _opt.m_TextQualifier) // Quote string
                    {
                        if (inQualifier) // inside the qualifier
                        {
                            i++;
                            // A qualifier at the very end of the line closes the field, and the
                            // field is written after the loop.
                            if (i == line.Length)
                            {
                                inQualifier = false;
                                break; // no more to import.
                            }

                            if (_opt.m_TextQualifier == CellsConstant.DoubleQuote
                                && line[i] == _opt.m_TextQualifier)//pair quote
                            {
                                if (!importer.skipRow)
                                {
                                    builder.Append(_opt.m_TextQualifier);
                                }
                            }
                            else//no pair quote, end the qualifier.
                            {
                                // Steps back so the character after the closing qualifier, usually
                                // a separator, is handled as ordinary text on the next pass.
                                i--;
                                inQualifier = false;
                            }
                        }
                        else if (presence)//not first, append it.
                        {
                            if (!importer.skipRow)
                            {
                                builder.Append(line[i]);
                            }
                        }
                        else // first occurance of quote in cell
                        {
                            inQualifier = true;
                            presence = true;
                        }
                    }
                    else if (inQualifier)//inside the qualifier, append it.
                    {
                        if (!importer.skipRow)
                        {
                            builder.Append(line[i]);
                        }
                    }
                    else
                    {
                        // Characters are appended only when the importer keeps this row, but
                        // presence is still set, so columns keep their count for skipped rows.
                        if (line[i] != sep)
                        {
                            presence = true;
                            if (!importer.skipRow)
                            {
                                builder.Append(line[i]);
                            }
                        }
                        else// matches the separator
                        {
                            // A separator at the start of a line marks the first field as present,
                            // so the leading empty cell is kept even when consecutive delimiters
                            // count as one.
                            if (!presence)//the first char is separator, means a empty cell.
                            {
                                if (i == 0)
                                {
                                    presence = true;
                                }
                            }
                            if (seps_flag)
                            {
                                // Too few characters remain for the whole separator string, so the
                                // rest of the line is taken as field text. Example: with "||" as
                                // separator, a trailing "|" is added to the last field.
                                if (i + seps.Length > line.Length)
                                {
                                    presence = true;
                                    if (!importer.skipRow)
                                    {
                                        builder.Append(line, i, line.Length - i);
                                    }
                                    i = line.Length - 1;
                                }
                                else
                                {
                                    //this time the char has matched the first char of seps.
                                    //now we should match the rest chars.
                                    bool sep_matched = true;
                                    for (int j = 1; j < seps.Length; j++)
                                    {
                                        if (line[i + j] != seps[j])
                                        {
                                            sep_matched = false;//not matched.
                                            break;
                                        }
                                    }
                                    if (sep_matched == false)
                                    {
                                        presence = true;//ok, there is some chars actually.
                                        if (!importer.skipRow)
                                        {
                                            builder.Append(line[i]);
                                        }
                                        continue;
                                    }
                                    else//skip the rest chars
                                    {
                                        // Moves past the rest of the matched separator; the loop
                                        // increment steps past its last character.
                                        i += seps.Length - 1;
                                    }
                                }
                            }
                            // With m_TreatConsecutiveDelimitersAsOne, a separator that follows an
                            // empty field does not make a new column. Example: ",,a" gives an
                            // empty first cell and "a" in the next column.
                            if (presence || !_opt.m_TreatConsecutiveDelimitersAsOne)
                            {
                                colIndex++;
                                // Past the last allowed column, the rest of the line is dropped
                                // unless extension is on. With extension, the next sheet importer
                                // takes over after the header columns, and the columns written so
                                // far are added to the record width.
                                if (colIndex > endColumn)
                                {
                                    if (!_opt.m_ExtendToNextSheet)
                                    {
                                        // don't import anymore
                                        builder.Length = 0;
                                        presence = false;
                                        break;
                                    }

                                    if (importers == null)
                                    {
                                        importers = new ImporterCollection(importer, startRow, startColumn, _opt, endColumn);
                                    }

                                    endColumn = importers._colCountOfExtSheet - 1;
                                    importer = importers.NextImporter();
                                    thisTotalCols += colIndex - firstCol;
                                    colIndex = _opt.m_HeaderColumnsCount;
                                }

                                // An empty builder here still writes an explicit empty cell,
                                // through ReadCell.
                                if (!importer.skipRow)
                                {
                                    if (importer.FindCell(colIndex))
                                    {
                                        ReadCell(importer, builder);
                                    }
                                }

                                // The field is reset after every separator, whether or not a cell
                                // was written.
                                builder.Length = 0;
                                presence = false;

                            }
                        }
                    }
                }

                // An open quoted field carries on to the next line, so the record is not finished
                // yet.
                if (inQualifier)
                {
                    continue;
                }

                // Writes the last field of the line. A line ending in a separator leaves presence
                // false, so "a,b," writes only two cells.
                if (presence)
                {
                    colIndex++;
                    if (colIndex > endColumn)
                    {
                        if (!_opt.m_ExtendToNextSheet)
                        {
                            // don't import anymore
                            builder.Length = 0;
                            presence = false;
                            continue;
                        }

                        if (importers == null)
                        {
                            importers = new ImporterCollection(importer, startRow, startColumn, _opt, endColumn);
                        }

                        endColumn = importers._colCountOfExtSheet - 1;
                        importer = importers.NextImporter();
                        thisTotalCols += colIndex - firstCol;
                        colIndex = _opt.m_HeaderColumnsCount;
                    }

                    if (!importer.skipRow)
                    {
                        if (importer.FindCell(colIndex))
                        {
                            ReadCell(importer, builder);
                        }
                    }

                    builder.Length = 0;
                    presence = false;
                }
            }

            // presence can only still be set here when the stream ended inside an open quoted
            // field; that text is written as the final cell.
            if (presence)
            {
                colIndex++;
                if (colIndex > endColumn)
                {
                    if (_opt.m_ExtendToNextSheet)
                    {
                        if (importers == null)
                        {
                            importers = new ImporterCollection(importer, startRow, startColumn, _opt, endColumn);
                        }

                        endColumn = importers._colCountOfExtSheet - 1;
                        importer = importers.NextImporter();
                        thisTotalCols += colIndex - firstCol;
                        colIndex = _opt.m_HeaderColumnsCount;
                    }
                    else
                    {
                        presence = false;
                    }
                }

                if (presence && !importer.skipRow && importer.FindCell(colIndex))
                {
                    ReadCell(importer, builder);
                }
            }

            // Finishing must run row, then cells, then workbook; the collection does this for
            // every sheet importer it holds.
            if (importers != null)
            {
                importers.FinishAll();
            }
            else
            {
                importer.FinishRow();
                importer.FinishCells();
                importer.FinishWorkbook();
            }

            _totalRows = totalRows;
            _maxColCount = maxColCount;
        }

        /// <summary>
        /// Keeps one importer per sheet used by the current band of rows. Slot 0 holds the sheet
        /// where a record starts, and later slots hold the sheets that receive its overflowing
        /// columns. After a row overflow, a fresh band starts on the next sheet, with header rows
        /// and columns copied in.
        /// </summary>
        private class ImporterCollection // 用于导入策略：扩展源数据列到其它工作表
        {
            /// <summary>
            /// _colCountOfFirstSheet is the number of columns the first sheet took from
            /// startColumn; _colCountOfExtSheet is the number an extension sheet takes from column
            /// 0.
            /// </summary>
            internal readonly int _colCountOfFirstSheet;
            internal readonly int _colCountOfExtSheet;
            private readonly int _firstRow;
            private readonly int _firstCol;
            private readonly int _firstHeaderSheet;
            private readonly TxtLoadOptions _loadOptions;

            private CellsDataImportCsv[] _buffer;
            private int _count;

            private int _currSeq;
            /// <summary>
            /// Stays -1 until the first row overflow and then holds the number of sheets the first
            /// band used; HeaderRowFinished tests it.
            /// </summary>
            private int _sheetCountOfHeaderRow = -1;

            internal ImporterCollection(CellsDataImportCsv first, int firstRow, int firstCol, TxtLoadOptions opt, int lastCol)
            {
                _firstRow = firstRow;
                _firstCol = firstCol;
                _firstHeaderSheet = first.cells.sheet.Index;
                _loadOptions = opt;

                _buffer = new CellsDataImportCsv[4];
                _buffer[0] = first;
                _count = 1;

                _currSeq = 0;
                // Example: firstCol 2 and lastCol 9 give 8 columns on the first sheet.
                _colCountOfFirstSheet = lastCol - firstCol + 1;
                if (opt.m_MaxColumnCount > 0)
                {
                    _colCountOfExtSheet = Math.Min(opt.m_MaxColumnCount, first.cells.sheet.InnerWorkbook.MaxColumnIndex + 1);
                }
                else
                {
                    _colCountOfExtSheet = first.cells.sheet.InnerWorkbook.MaxColumnIndex + 1;
                }
            }

            internal bool HeaderRowFinished
            {
                get { return _sheetCountOfHeaderRow > -1; }
            }

            internal int RensaViotendingSequence
            {
                get { return _currSeq; }
            }

            /// <summary>
            /// Finishes the current sheet's row and moves to the next slot, creating its importer
            /// and sheet the first time. It then places the row there and copies the header columns
            /// to the left edge of that row.
            /// </summary>
            internal CellsDataImportCsv NextImporter()
            {
                CellsDataImportCsv importer0 = _buffer[_currSeq];
                importer0.FinishRow();

                CellsDataImportCsv importer;

                // 每次达到工作表结尾后需要补充表头行，而这些数据是只读的，
                // 另外，源工作表不应该存储最大列取值的列，所以其它引用是必须新建。
                _currSeq++;
                if (_currSeq == _count)
                {
                    _count++;

                    // The buffer doubles when the new count reaches its length. Example: with
                    // length 4, the fourth importer makes it 8, and the used entries are copied
                    // across.
                    if (_count == _buffer.Length)
                    {
                        CellsDataImportCsv[] buffer = new CellsDataImportCsv[_count << 1];
                        Array.Copy(_buffer, 0, buffer, 0, _count);
                        _buffer = buffer;
                    }

                    Worksheet sheet = importer0.cells.sheet;
                    WorksheetCollection sheets = sheet.Sheets;
                    // The sheet after the current one is used, and a new sheet is added when the
                    // current sheet is the last.
                    if (sheet.Index == sheets.Count - 1)
                    {
                        sheet = sheets[sheets.Add()];
                    }
                    else
                    {
                        sheet = sheets[sheet.Index + 1];
                    }

                    importer = new CellsDataImportCsv(sheet.Cells, _loadOptions);
                    _buffer[_currSeq] = importer;

                    // Header rows are added to a newly started sheet only in bands after the first
                    // row overflow.
                    if (importer.CheckStartSheet(sheet))
                    {
                        if (_sheetCountOfHeaderRow > -1 && _loadOptions.m_HeaderRowsCount > 0)
                        {
                            AppendHeaderRows();
                        }
                    }
                }
                else
                {
                    importer = _buffer[_currSeq];
                }

                // Slot 0 rows of the first band carry the startRow offset, so slot 1 subtracts
                // _firstRow to start at row 0. Later slots and later bands reuse the previous
                // slot's row index as it is.
                if (importer.FindRow(
                    !(_sheetCountOfHeaderRow >= 0 || _currSeq != 1) ? importer0.cachedRowData.RowIndex - _firstRow : importer0.cachedRowData.RowIndex
                    )
                    && _loadOptions.m_HeaderColumnsCount > 0)
                {
                    // Header columns come from slot 0's current row; in the first band they start
                    // at _firstCol and are shifted to start at column 0.
                    int fc = _sheetCountOfHeaderRow < 0 ? _firstCol : 0;
                    CopyHeaderColumns(_buffer[0].cachedRowData, fc, fc + _loadOptions.m_HeaderColumnsCount - 1, importer.cachedRowData, -fc);
                }

                return importer;
            }

            /// <summary>
            /// Makes copied header data independent: rich text is cloned, plain strings share the
            /// RefString and raise its Count, and formulas are cloned and registered in the active
            /// sheet's formula pool.
            /// </summary>
            private void ToCopiedData(CellData cd)
            {
                if (cd.RawType == RawCellValueType.String)
                {
                    RefString rs = (RefString)cd.Value;
                    if (rs.IsRichText)
                    {
                        rs = rs.GetCopy();
                        cd.Value = rs;
                    }
                    else
                    {
                        rs.Count++;
                    }
                }
                else if (cd.RawType == RawCellValueType.Formula)
                {
                    FormulaCell fc = ((FormulaCell)cd.Value).GetCopy();
                    cd.Value = fc;
                    _buffer[_currSeq].cells.FormulaPool.Add(fc);
                }
            }

            /// <summary>
            /// Copies the cells of source in the columns firstCol to lastCol into dest, with each
            /// column moved by colDist. A cell already at the target column is updated; otherwise
            /// the cell is inserted at the position that a negative GetPosition result encodes as
            /// -(index)-1. Example: -3 means insert at index 2.
            /// </summary>
            private void CopyHeaderColumns(AbstractRow source, int firstCol, int lastCol, AbstractRow dest, int colDist)
            {
                IPositionEnumerator pe = source.GetPositionEnumeratorBetweenId(firstCol, lastCol, false);

                if (pe == null)
                {
                    return;
                }

                CellData cdBuffer = new CellData();

                while (true)
                {
                    int p = pe.MoveNext();
                    if (p < 0)
                    {
                        return;
                    }

                    CellData cd = source.ToCellData(p, cdBuffer, CellSettingType.CellData);

                    // ToCellData returned a stored object instead of the buffer, so a copy is made
                    // before its column is changed.
                    if (!object.ReferenceEquals(cd, cdBuffer))
                    {
                        // 单元格数据是共用的，源工作表在主动导入后需要释放相关的强引用
                        cd = new CellData(cd);
                    }

                    cd.Column = (short)(cd.Column + colDist);

                    ToCopiedData(cd);

                    p = dest.GetPosition(cd.Column);
                    if (p < 0)
                    {
                        dest.InsertCell(-p - 1, cd);
                    }
                    else
                    {
                        dest.UpdateCellData(p, cd, CellSettingType.Content);
                    }
                }
            }

            /// <summary>
            /// Copies the header rows into the row cache of the current, newly started sheet,
            /// taking them from the matching sheet of the first band. Rows are rebased to start at
            /// 0, and columns are rearranged so the header lines up with how extension sheets lay
            /// out columns.
            /// </summary>
            private void AppendHeaderRows()
            {
                CellsDataImportCsv importer = _buffer[_currSeq];

                int endCol = importer.cells.sheet.InnerWorkbook.MaxColumnIndex;
                int offset;
                int columnCount;

                // Slot 0 takes the first sheet's header rows from _firstRow and its columns from
                // _firstCol. Example: firstCol 2 and 5 first-sheet columns map columns 2 to 6 onto
                // 0 to 4.
                if (_currSeq == 0)
                {
                    offset = _firstRow;
                    columnCount = _firstCol;
                    endCol = columnCount + _colCountOfFirstSheet - 1;
                }
                else
                {
                    offset = 0;
                    // In later slots, header columns stay at the left, and the columns that
                    // shifted across sheets because of the first band's offset are realigned.
                    columnCount = _loadOptions.m_HeaderColumnsCount + _colCountOfExtSheet - _colCountOfFirstSheet;
                    endCol = _colCountOfExtSheet - 1;
                }

                AbstractRowCollection srcRows = importer.cells.Sheets[_firstHeaderSheet + _currSeq].Cells.RowsData;
                IPositionEnumerator headerRows = srcRows.GetPositionEnumeratorBetweenId(offset, offset + _loadOptions.m_HeaderRowsCount - 1, false);
                if (headerRows == null)
                {
                    return;
                }

                // When columns were offset, the remaining header cells come from the sheet that
                // followed the source sheet in the first band.
                AbstractRowCollection destRows = columnCount > 0 ? importer.cells.Sheets[_firstHeaderSheet + _currSeq + 1].Cells.RowsData : null;

                while (true)
                {
                    int row0 = headerRows.MoveNext();
                    if (row0 < 0)
                    {
                        return;
                    }

                    AbstractRow rowData = srcRows.GetRowByPosition(row0, true);

                    // Rows that the importer does not accept are skipped.
                    if (!importer.FindRow(rowData.RowIndex - offset))
                    {
                        continue;
                    }

                    if (columnCount > 0)
                    {
                        if (_loadOptions.m_HeaderColumnsCount > 0 && _currSeq > 0)
                        {
                            CopyHeaderColumns(rowData, 0, _loadOptions.m_HeaderColumnsCount - 1, importer.cachedRowData, 0);
                            CopyHeaderColumns(rowData, columnCount, endCol, importer.cachedRowData, _loadOptions.m_HeaderColumnsCount - columnCount);
                        }
                        else
                        {
                            CopyHeaderColumns(rowData, columnCount, endCol, importer.cachedRowData, -columnCount);
                        }

                        // Fills the columns past the source sheet's part with the matching header
                        // row of the following sheet, when that row exists.
                        row0 = destRows.GetPosition(importer.cachedRowData.RowIndex);
                        if (row0 > -1)
                        {
                            CopyHeaderColumns(destRows.GetRowByPosition(row0, true), _loadOptions.m_HeaderColumnsCount, _loadOptions.m_HeaderColumnsCount + _colCountOfExtSheet - _colCountOfFirstSheet - 1, importer.cachedRowData, _colCountOfExtSheet - _colCountOfFirstSheet - _loadOptions.m_HeaderColumnsCount);
                        }
                    }
                    else
                    {
                        CopyHeaderColumns(rowData, columnCount, endCol, importer.cachedRowData, -columnCount);
                    }
                }
            }

            /// <summary>
            /// Called at each new record within a band: finishes the active sheet's row, returns to
            /// slot 0 and moves its cached row down by one.
            /// </summary>
            internal CellsDataImportCsv OnNewRow()
            {
                _buffer[_currSeq].FinishRow();
                _currSeq = 0;
                CellsDataImportCsv importer = _buffer[0];
                if (importer.CheckStartSheet(importer.cells.sheet))
                {
                    importer.FindRow(importer.cachedRowData.RowIndex + 1);
                }
                return importer;
            }

            /// <summary>
            /// Called when a record passes the last allowed row. It finishes the row and all cells
            /// of the current band, newest first, and opens the sheet after the band's last sheet,
            /// adding one if needed. It then restarts with a single importer whose first data row
            /// follows the repeated header rows.
            /// </summary>
            internal CellsDataImportCsv OnExceedingRow()
            {
                if (_sheetCountOfHeaderRow < 0)
                {
                    _sheetCountOfHeaderRow = _count;
                }

                _buffer[_currSeq].FinishRow();

                // All band importers are finished here because the band is being replaced.
                for (int idx = _count - 1; idx > -1; idx--)
                {
                    _buffer[idx].FinishCells();
                }

                Worksheet sheet = _buffer[_count - 1].cells.sheet;
                WorksheetCollection sheets = sheet.Sheets;
                if (sheet.Index == sheets.Count - 1)
                {
                    sheet = sheets[sheets.Add()];
                }
                else
                {
                    sheet = sheets[sheet.Index + 1];
                }

                CellsDataImportCsv importer = new CellsDataImportCsv(sheet.Cells, _loadOptions);
                _buffer[0] = importer;
                _count = 1;
                _currSeq = 0;

                if (importer.CheckStartSheet(sheet))
                {
                    if (_loadOptions.m_HeaderRowsCount > 0)
                    {
                        AppendHeaderRows();
                        importer.FindRow(_loadOptions.m_HeaderRowsCount);
                    }
                    else
                    {
                        importer.FindRow(0);
                    }
                }

                return importer;
            }

            /// <summary>
            /// Finishes the active row, then the cells of every sheet in the band from the last
            /// slot back, and finally the workbook once through slot 0.
            /// </summary>
            internal void FinishAll()
            {
                _buffer[_currSeq].FinishRow();

                for (int idx = _count - 1; idx > -1; idx--)
                {
                    _buffer[idx].FinishCells();
                }

                _buffer[0].FinishWorkbook();
            }
        }

        /// <summary>
        /// Row-caching importer for one sheet. It remembers whether that sheet had no styling,
        /// which decides whether parsed styles stand alone or are merged with existing cell, row or
        /// column styles.
        /// </summary>
        private class CellsDataImportCsv : CellsDataImport
        {
            internal readonly bool _emptyCells;

            internal CellsDataImportCsv(Cells cells, TxtLoadOptions opts)
                : base(cells.Sheets, opts, true, true)
            {
                opts.LoadFilter.StartSheet(cells.sheet);

                // Checked over the whole sheet, from row 0 and column 0, whatever the import
                // start.
                _emptyCells = CheckEmptyCells(cells, 0, 0);

                Reset(cells, opts.LoadFilter.LoadDataFilterOptions);
            }

            internal override void Reset(Cells cells, LoadDataFilterOptions loadFilterOptions)
            {
                base.Reset(cells, loadFilterOptions);
                // When the load filter excludes cell data, the whole sheet is skipped.
                if ((loadFilterOptions & LoadDataFilterOptions.CellData) == 0)
                {
                    skipSheet = true;
                }
            }

            /// <summary>
            /// Gives the style index that parsed formats merge with: the cell's own index, then an
            /// explicit row's index, then the column's. On an empty sheet it is just the cell's
            /// index, which may be -1.
            /// </summary>
            internal int CurrentCellXfForCombine
            {
                get
                {
                    if (_emptyCells || celldata.XfIndex > -1)
                    {
                        return celldata.XfIndex;
                    }
                    else if (rowPropsCurrent.IsRowExplicit && rowPropsCurrent.XfIndex > -1)
                    {
                        return rowPropsCurrent.XfIndex;
                    }
                    else
                        return cells.GetColumnXF(celldata.Column);
                }
            }

            protected override void UpdateRangeFormulaBody(byte[] binary, int row, int col)
            {
                // Range formulas cannot come from text import, so this path throws.
                throw new CellsException(ExceptionType.UnsupportedFeature, "RangeFormula");
            }

            /// <summary>
            /// Merges a cached row into the stored row. On an empty sheet, or when the stored row
            /// has no cells, everything is copied. Otherwise the stored cells inside the cached
            /// column span are replaced by the cached block, and cells outside that span are kept.
            /// </summary>
            protected override void TransferCachedRowData(AbstractRow cachedRowData, AbstractRow rowData)
            {
                if (_emptyCells || rowData.Count < 1)
                {
                    rowData.CopyCells(cachedRowData, CopyType.Content);
                }
                else
                {
                    // A single cached cell replaces the stored cell in its column, or is inserted
                    // where that column belongs.
                    if (cachedRowData.Count == 1)
                    {
                        CellData cell = cachedRowData.ToCellData(cachedRowData.GetAdjacentPosition(-1, false), celldataBuffer, CellSettingType.CellData);
                        int pos = rowData.GetPosition(cell.Column);
                        if (pos < 0)
                        {
                            pos = -pos - 1;
                        }
                        else
                        {
                            rowData.Remove(pos, 1);
                        }
                        rowData.InsertCell(pos, cell);
                        return;
                    }

                    int p = cachedRowData.GetAdjacentPosition(-1, false);          // start position
                    int r = cachedRowData.GetAdjacentPosition(-1, true);           // end position

                    int c = rowData.GetPosition(cachedRowData.GetIdByPosition(p));
                    if (c < 0)
                    {
                        c = -c - 1;
                    }
                    // Finds the last stored cell at or before the cached span's last column; a
                    // negative result -q-1 becomes q-1 there. Example: stored columns 1, 3, 8 and
                    // cached columns 2 to 5 give c 1 and q 1, so column 3 is removed and the block
                    // goes between columns 1 and 8.
                    int q = rowData.GetPosition(cachedRowData.GetIdByPosition(r), c);
                    if (q < 0)
                    {
                        q = -q - 2;
                    }
                    if (q >= c)
                    {
                        rowData.RemoveBetweenPosition(c, q);
                    }
                    rowData.InsertCells(c, cachedRowData, p, cachedRowData.Count, CopyType.Content);
                }
            }
        }
    }

}
