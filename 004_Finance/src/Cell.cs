/// <summary>
/// Cell stores one worksheet cell's content together with a link to its style entry, and turns that
/// content into typed values, display text and rich-text segments. Every setter clears the previous
/// content first, so any shared string the cell held is released. It then stores shared constants,
/// boxed numbers, a plain string, or a text routed through the shared string table or a segmented
/// record. Readers switch on the runtime type of the stored value and check the resolved style to
/// decide whether a number is really a date. The style is found through chainIndex in the sheet
/// collection's link registry, falling back to the row style, then the column style, then a
/// default. Registering a style that changes borders also writes the facing borders onto
/// neighbouring cells that already have a style of their own.
/// </summary>
internal sealed class Cell {
    private int row;
    private short column;
    private Worksheet worksheet;
    /// <summary>
    /// Holds the cell content: boxed bool, int, double or DateTime, a string, a Token2, or a
    /// SegmentedRecord for multi-segment text. Null means the cell is empty, and every reader
    /// checks that case first.
    /// </summary>
    internal object value;
    internal System.Collections.ArrayList extras;
    /// <summary>
    /// Position in the sheet collection's link registry. -1 means the cell has no style of its own,
    /// so ResolveSheetIndex falls back to the row style and then the column style. 15 is handled
    /// like "use the default style" by ResolveFormula and HasFormula.
    /// </summary>
    internal int chainIndex = -1;
    /// <summary>
    /// Each new cell raises the worksheet's fixed value to its column when that column is larger,
    /// so the sheet tracks the highest column any created cell uses. For example, a fixed value of
    /// 3 followed by a cell at column 7 sets it to 7, while a later cell at column 5 leaves it at
    /// 7.
    /// </summary>
    internal Cell(int row, short column, Worksheet worksheet) {
        this.row = row;
        this.column = column;
        this.worksheet = worksheet;
        if (column > worksheet.GetFixedValue()) {
            worksheet.SetFixedValue(column);
        }
    }
    internal Worksheet GetSheet() {
        return worksheet;
    }
    public Worksheet2 GetBook() {
        return worksheet.GetEnvironment();
    }
    /// <summary>
    /// Stores the shared true/false constants instead of boxing a fresh bool each time.
    /// </summary>
    public void SetBool(bool flag) {
        ClearValue();
        value = flag ? OfficeConstants.TrueValue : OfficeConstants.FalseValue;
    }
    /// <summary>
    /// Zero maps to the shared ZeroValue object, and every other number is boxed as an int.
    /// GetBasicKind and GetValueType therefore still see Int32 for stored integers.
    /// </summary>
    public void SetInt(int number) {
        ClearValue();
        value = number == 0 ? OfficeConstants.ZeroValue : (object)number;
    }
    /// <summary>
    /// NaN and infinity are never stored as numbers. The cell gets a string-table value instead,
    /// and the type checks classify that value as a string or an error through the key tests.
    /// </summary>
    public void SetNumber(double number) {
        ClearValue();
        if (double.IsNaN(number) || double.IsInfinity(number)) {
            value = StringTable2.GetString(1901546964);
            return;
        }
        value = number == 0d ? OfficeConstants.ZeroDouble : (object)number;
    }
    /// <summary>
    /// Same storage rule as the end of SetNumber, but this method does not clear the old value and
    /// does not reject NaN or infinity. Callers must already have released any shared string the
    /// cell held.
    /// </summary>
    internal void SetNumberRaw(double number) {
        value = number == 0d ? OfficeConstants.ZeroDouble : (object)number;
    }
    internal bool IsEmpty() {
        return value == null;
    }
    /// <summary>
    /// The release must happen before value is nulled, because ReleaseString is handed the old
    /// value together with this cell. Without it, the shared string table would keep a reference
    /// for a cell that no longer uses the string.
    /// </summary>
    internal void ClearValue() {
        if (!worksheet.GetSettings().GetWorkbook().lightweightMode) {
            if (value == null) {
                return;
            }
            // In normal mode the check uses GetValueType, which reports IsString for plain
            // non-error strings and for Token2 values. Numbers, bools, dates and error strings
            // hold nothing in the table.
            CellValueType type = GetValueType();
            if (type == CellValueType.IsString) {
                worksheet.GetSettings().settings.ReleaseString(value, this);
            }
            value = null;
            return;
        }
        // In lightweight mode the check is made through GetDisplayKind instead. It gives the same
        // string answer for the same value types, and an empty cell falls through to value = null.
        if (GetDisplayKind() == CellType.IsString) {
            worksheet.GetSettings().settings.ReleaseString(value, this);
        }
        value = null;
    }
    /// <summary>
    /// Null, empty or unparsed text is stored literally. Otherwise the render settings' cache tries
    /// to turn the text into a typed value plus a format, and a cache miss also falls back to
    /// literal storage.
    /// </summary>
    public void SetText(string text, bool parse, bool applyFormat) {
        ClearValue();
        if (text == null || text == string.Empty || !parse) {
            SetStringValue(text);
            return;
        }
        CacheEntry2 entry = CacheLookup.TryGetCached(text, worksheet.GetSettings().GetWorkbook().GetRenderSettings());
        if (entry == null) {
            SetStringValue(text);
            return;
        }
        // SetObject dispatches on the parsed value's type, so a parsed integer, double or date
        // takes the same storage path as a value passed in directly.
        this.SetObject(entry.GetValue());
        if (applyFormat) {
            // The parsed format goes on a fresh style, which is then registered for this cell.
            Cell2 style = NewFormula();
            style.SetFormula(entry.GetFormat());
            AttachFormula(style);
        }
    }
    public void SetTextOrFormula(string text, bool parse) {
        this.SetText(text, parse, false);
    }
    /// <summary>
    /// A null text leaves the cell empty, because ClearValue has already run and nothing else is
    /// stored.
    /// </summary>
    public void SetStringValue(string text) {
        ClearValue();
        if (text != null) {
            Cell2 style;
            // A leading apostrophe is removed from the stored text and recorded on a new style
            // through SetCentered(true), and that style is attached to this cell. For example,
            // "'123" is stored as the three characters "123", not as a number.
            if (text.Length > 0 && text[0] == '\'') {
                style = NewFormula();
                style.SetCentered(true);
                text = text.Substring(1);
                AttachFormula(style);
            }
            // Text that IsBasicKey accepts is stored directly as a string. It skips both the
            // length limit and the shared string table, so ClearValue later treats it according to
            // how the type checks classify it.
            bool isKey = ReferenceTypeParser.IsBasicKey(text);
            if (isKey) {
                value = text;
                return;
            }
            // The 32767-character limit is enforced only when the render settings' GetShowHeaders
            // returns true. The thrown Limitation message includes this cell's address.
            if (GetBook().CellCollection().GetRenderSettings().GetShowHeaders() && text.Length > 32767) {
                throw new ProcessingException(ErrorCode.Limitation, StringTable2.GetString(1901546945) + GetAddress() + StringTable2.GetString(1901546905));
            }
            // On this path the method itself never assigns value. The cell is passed to
            // WriteSharedString together with the text.
            worksheet.GetSettings().settings.WriteSharedString(text, this);
        }
    }
    public void SetDateTime(System.DateTime date) {
        ClearValue();
        // The serial depends on the workbook's caching setting, which is also passed whenever
        // serials are converted back. Keeping the same setting keeps SetDateTime and GetDateTime
        // symmetric.
        double serial = DateConverter.ToSerial(date, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
        // A negative serial is stored as text instead of a number. If the cell's style is a date
        // format, that style formats the text; otherwise DateTime.ToString produces it. Such a
        // cell then reads back as a string, and GetDateTime throws for it.
        if (serial < 0d) {
            Cell2 style = GetFormula();
            string text = null;
            if (style.IsDateTimeFormat()) {
                text = FormatWithStyle(style, date);
            } else {
                text = date.ToString();
            }
            SetStringValue(text);
            return;
        }
        // SetNumber clears again, but value is already null at this point, so nothing more is
        // released.
        this.SetNumber(serial);
    }
    /// <summary>
    /// Formats a value with the style's built-in code and custom format string, using the render
    /// settings of the style's own workbook (caching, locale, culture, strict mode). Callers treat
    /// a null result as "no formatted text" and fall back to ToString.
    /// </summary>
    private static string FormatWithStyle(Cell2 style, object data) {
        RenderSettings settings = style.Sheet().GetWorkbook().GetRenderSettings();
        bool strict = settings.strictMode;
        return FormatConverter.FormatObject(style.GetFormatCode(), style.GetFormula(), data, settings.GetCaching(), settings.GetLocale(), settings.GetCulture(), strict);
    }
    public System.DateTime GetDateTime() {
        // An empty cell throws InvalidData with its address instead of returning a default date.
        if (value == null) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546816) + GetAddress());
        }
        object data = value;
        // Int and double values are serials and are converted back to a DateTime with the
        // workbook's caching setting. A stored DateTime is returned unchanged. Strings, bools,
        // tokens and records all reach the default branch and throw.
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Double:
            return DateConverter.FromSerial((double)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
        case System.TypeCode.Int32:
            return DateConverter.FromSerial((double)(int)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
        case System.TypeCode.DateTime:
            return (System.DateTime)data;
        case System.TypeCode.Decimal:
        default:
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546855) + GetAddress());
        }
    }
    /// <summary>
    /// Null only empties the cell. Every other value is routed by type code to the matching typed
    /// setter, so all the normalisation rules of SetInt, SetNumber, SetDateTime and SetStringValue
    /// apply.
    /// </summary>
    public void SetObject(object data) {
        ClearValue();
        if (data == null) {
            return;
        }
        System.Type type = data.GetType();
        switch (System.Type.GetTypeCode(type)) {
        case System.TypeCode.Boolean:
            this.SetBool(ValueConverter2.ObjectToBool(data));
            return;
        // The narrow integer types always fit in an int, so they are widened directly without a
        // range check.
        case System.TypeCode.Byte:
            this.SetInt((int)(byte)data);
            return;
        case System.TypeCode.Int16:
            this.SetInt((int)(short)data);
            return;
        case System.TypeCode.Int32:
            this.SetInt(ValueConverter2.ObjectToInt(data));
            return;
        case System.TypeCode.SByte:
            this.SetInt((int)(sbyte)data);
            return;
        case System.TypeCode.UInt16:
            this.SetInt((int)(ushort)data);
            return;
        // Decimal values become doubles through the converter, so decimals are never stored and
        // the Decimal cases in the readers stay unreached for values set here.
        case System.TypeCode.Decimal:
            this.SetNumber(ValueConverter2.DecimalToDouble((decimal)data));
            return;
        case System.TypeCode.Double:
            this.SetNumber(ValueConverter2.ObjectToDouble(data));
            return;
        case System.TypeCode.Single:
            this.SetNumber((double)(float)data);
            return;
        case System.TypeCode.Char:
            SetStringValue(((char)data).ToString());
            return;
        case System.TypeCode.String:
            SetStringValue((string)data);
            return;
        // A UInt32 above 536870911 is stored as a double, and smaller ones as an int. For example,
        // 600000000 becomes 6.0E8 as a double, while 1000 stays int 1000.
        case System.TypeCode.UInt32:
            if ((long)(ulong)(uint)data > 536870911L) {
                this.SetNumber((double)(uint)data);
                return;
            }
            this.SetInt(ValueConverter2.UIntToInt((uint)data));
            return;
        case System.TypeCode.UInt64:
            // The UInt64 branch uses the same 2^29 - 1 cutoff as UInt32. The comparison is done
            // unsigned, so very large ulong values are also stored as double.
            if ((ulong)data > 536870911UL) {
                this.SetNumber((double)(ulong)data);
                return;
            }
            this.SetInt(ValueConverter2.ULongToInt((ulong)data));
            return;
        // Int64 values are kept as int only within -536870911 to 536870911. For example,
        // -536870912 is stored as a double even though it fits in an int.
        case System.TypeCode.Int64:
            long longValue = (long)data;
            if (longValue > 536870911L || longValue < -536870911L) {
                this.SetNumber((double)longValue);
                return;
            }
            this.SetInt((int)longValue);
            return;
        case System.TypeCode.Empty:
        // A DBNull value empties the cell, the same as passing null.
        case System.TypeCode.DBNull:
            ClearValue();
            return;
        case System.TypeCode.DateTime:
            // Dates may end up as a numeric serial or, for a negative serial, as text. SetDateTime
            // decides which.
            this.SetDateTime((System.DateTime)data);
            return;
        default:
            // Any other type, including enums and custom objects, is stored as the string from its
            // ToString.
            SetStringValue(data.ToString());
            return;
        }
    }
    public int GetRowIndex() {
        return row;
    }
    /// <summary>
    /// The parameter is a ushort, so this method can only set row indices from 0 to 65535.
    /// </summary>
    internal void SetRowIndex(ushort index) {
        row = index;
    }
    public int GetColumnIndex() {
        return column;
    }
    /// <summary>
    /// Classifies the stored value without looking at the style, so numbers are always IsNumeric
    /// here and never IsDateTime. Use GetDisplayKind when a date-formatted number should count as a
    /// date.
    /// </summary>
    internal CellType GetBasicKind() {
        if (value == null) {
            return CellType.IsNull;
        }
        object data = value;
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Boolean:
            return CellType.IsBool;
        case System.TypeCode.Int32:
        case System.TypeCode.Double:
            return CellType.IsNumeric;
        case System.TypeCode.DateTime:
            return CellType.IsDateTime;
        case System.TypeCode.String:
            // A string that IsExtendedKey accepts counts as an error value rather than as text.
            // GetDisplayKind and GetValueType use the same test.
            if (ReferenceTypeParser.IsExtendedKey((string)data)) {
                return CellType.IsError;
            }
            return CellType.IsString;
        default:
            // Token2 values are text held through the shared string table. Any other object type
            // is IsUnknown here.
            if (data is Token2) {
                return CellType.IsString;
            }
            return CellType.IsUnknown;
        }
    }
    /// <summary>
    /// Matches GetBasicKind except that int and double values count as IsDateTime when the resolved
    /// style is a date format. This method resolves the style for every numeric read, so it costs
    /// more than GetBasicKind.
    /// </summary>
    public CellType GetDisplayKind() {
        if (value == null) {
            return CellType.IsNull;
        }
        object data = value;
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Boolean:
            return CellType.IsBool;
        case System.TypeCode.Int32:
        case System.TypeCode.Double:
            if (GetFormula().IsDateTimeFormat()) {
                return CellType.IsDateTime;
            }
            return CellType.IsNumeric;
        case System.TypeCode.DateTime:
            return CellType.IsDateTime;
        case System.TypeCode.String:
            if (ReferenceTypeParser.IsExtendedKey((string)data)) {
                return CellType.IsError;
            }
            return CellType.IsString;
        default:
            if (data is Token2) {
                return CellType.IsString;
            }
            return CellType.IsUnknown;
        }
    }
    /// <summary>
    /// Separates Int32 (IsInt) from Double (IsNumeric), and each becomes IsDateTime under a
    /// date-format style. For example, int 45000 under a date style reports IsDateTime.
    /// Unrecognised object types report IsNull, which RefreshText relies on to skip them.
    /// </summary>
    internal CellValueType GetValueType() {
        if (value == null) {
            return CellValueType.IsNull;
        }
        switch (System.Type.GetTypeCode(value.GetType())) {
        case System.TypeCode.Boolean:
            return CellValueType.IsBool;
        case System.TypeCode.Double:
            if (GetFormula().IsDateTimeFormat()) {
                return CellValueType.IsDateTime;
            }
            return CellValueType.IsNumeric;
        case System.TypeCode.Int32:
            if (GetFormula().IsDateTimeFormat()) {
                return CellValueType.IsDateTime;
            }
            return CellValueType.IsInt;
        case System.TypeCode.DateTime:
            return CellValueType.IsDateTime;
        case System.TypeCode.String:
            if (ReferenceTypeParser.IsExtendedKey((string)value)) {
                return CellValueType.IsError;
            }
            return CellValueType.IsString;
        default:
            if (value is Token2) {
                return CellValueType.IsString;
            }
            return CellValueType.IsNull;
        }
    }
    public string GetAddress() {
        return DateConverter.GetCellName(row, column);
    }
    /// <summary>
    /// Strings and Token2 values are returned as stored. Numbers, bools and dates go through
    /// GetDisplayText, so the result follows the cell's format.
    /// </summary>
    public string GetText() {
        if (value == null) {
            return string.Empty;
        }
        object data = value;
        if (data is Token2) {
            return ((Token2)value).Text;
        }
        if (data is string) {
            return (string)data;
        }
        return GetDisplayText();
    }
    /// <summary>
    /// An empty custom format string selects a built-in formatter by format code. Otherwise the
    /// custom format string is parsed by the workbook's formatter.
    /// </summary>
    internal IObjectBinder GetNumberFormat() {
        Cell2 style = GetFormula();
        if (style.GetFormula() == null || style.GetFormula() == string.Empty) {
            return GetBook().CellCollection().GetRenderSettings().GetFormatter().GetBuiltIn(style.GetFormatCode());
        }
        return GetBook().CellCollection().GetRenderSettings().GetFormatter().GetCustom(style.GetFormula());
    }
    /// <summary>
    /// An empty cell yields a new, empty FormatResult instead of calling the formatter.
    /// </summary>
    internal FormatResult FormatWith(SectionMarkerSettings markers) {
        object raw = GetRawValue();
        if (raw == null) {
            return new FormatResult();
        }
        return GetNumberFormat().Bind(markers, raw);
    }
    /// <summary>
    /// Returns the number the cell's format actually displays, after any scaling. Strings, bools,
    /// decimals and other non-numeric values are returned raw, and a DateTime is first turned into
    /// its serial.
    /// </summary>
    internal object GetScaledValue() {
        object raw = GetRawValue();
        if (raw == null) {
            return null;
        }
        double number = 0d;
        switch (System.Type.GetTypeCode(raw.GetType())) {
        case System.TypeCode.Int32:
            number = (int)raw;
            break;
        case System.TypeCode.Double:
            number = (double)raw;
            break;
        case System.TypeCode.DateTime:
            number = DateConverter.ToSerial((System.DateTime)raw, GetBook().CellCollection().GetRenderSettings().GetCaching());
            break;
        case System.TypeCode.Decimal:
        default:
            return raw;
        }
        Cell2 style = GetFormula();
        if (style.GetFormula() == null || style.GetFormula() == string.Empty) {
            // Format code 0 with no custom string returns the number unchanged without asking the
            // formatter.
            if (style.GetFormatCode() == 0) {
                return number;
            }
            return this.ScaleValue(GetBook().CellCollection().GetRenderSettings().GetFormatter().GetBuiltIn(style.GetFormatCode()), number);
        }
        return this.ScaleValue(GetBook().CellCollection().GetRenderSettings().GetFormatter().GetCustom(style.GetFormula()), number);
    }
    /// <summary>
    /// Number, Fraction and Scientific formatters apply their scale factor. A Conditional formatter
    /// picks the number its matching section shows. Every other category leaves the value
    /// unchanged. The casts rely on formatters of those categories being these concrete types.
    /// </summary>
    private double ScaleValue(IObjectBinder formatter, double number) {
        switch (formatter.GetSourceName()) {
        case CellFormatCategory.Number:
        case CellFormatCategory.Fraction:
        case CellFormatCategory.Scientific:
            return ((ScaledFormatter)formatter).ApplyScale(number);
        case CellFormatCategory.Conditional:
            return ((ConditionalFunction)formatter).ChooseNumber(number);
        default:
            return number;
        }
    }
    /// <summary>
    /// The markers carry the column's width, so the general formatter can fit the number into the
    /// column. Ints and doubles are rendered with that general formatter whatever the cell's style
    /// is. Every other value goes through FormatText with mode 1.
    /// </summary>
    internal string GetFormattedText(int mode) {
        SectionMarkerSettings markers = new SectionMarkerSettings();
        markers.Settings(new LookupValue((int)worksheet.GetColumnWidthValue(column)));
        object raw = GetRawValue();
        if (raw is double) {
            return GetBook().CellCollection().GetRenderSettings().GetFormatter().GetGeneralFormatter().BindTyped(markers, System.TypeCode.Double, raw).Render(1, false);
        }
        if (raw is int) {
            return GetBook().CellCollection().GetRenderSettings().GetFormatter().GetGeneralFormatter().BindTyped(markers, System.TypeCode.Int32, raw).Render(1, false);
        }
        return this.FormatText(1, false);
    }
    /// <summary>
    /// Uses the formatter's default markers rather than the column width. A negative mode returns
    /// the result's full text; any other mode goes to Render with the flag.
    /// </summary>
    internal string FormatText(int mode, bool flag) {
        object raw = GetRawValue();
        if (raw == null) {
            return string.Empty;
        }
        GetFormula();
        FormatResult result = GetNumberFormat().Bind(GetBook().CellCollection().GetRenderSettings().GetFormatter().GetDefaultMarkers(), raw);
        if (mode < 0) {
            return result.GetFullText();
        }
        return result.Render(mode, flag);
    }
    /// <summary>
    /// Token2 is unwrapped to its text. Every other stored value, including a SegmentedRecord, is
    /// returned as is.
    /// </summary>
    internal object GetRawValue() {
        if (value is Token2) {
            return ((Token2)value).Text;
        }
        return value;
    }
    /// <summary>
    /// The style is resolved before the empty check, so even an empty cell resolves its style.
    /// </summary>
    internal string GetDisplayText() {
        object data;
        string text;
        Cell2 style = GetFormula();
        if (value == null) {
            return string.Empty;
        }
        data = value;
        if (data is Token2) {
            return ((Token2)value).Text;
        }
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Boolean:
            // Booleans display as fixed string-table words, not as bool.ToString.
            if ((bool)data) {
                return StringTable2.GetString(1901546763);
            }
            return StringTable2.GetString(1901546804);
        case System.TypeCode.Double:
            // For a date-formatted double, a negative serial returns a fixed string-table text
            // instead of a date. Any other value is converted to a DateTime and formatted by the
            // style, falling back to DateTime.ToString when the style gives no text.
            if (style.IsDateTimeFormat()) {
                if ((double)data < 0d) {
                    return StringTable2.GetString(1901582761);
                }
                data = DateConverter.FromSerial((double)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
                text = FormatWithStyle(style, data);
                if (text == null) {
                    System.DateTime doubleDate = (System.DateTime)data;
                    return doubleDate.ToString();
                }
                return text;
            }
            // Non-date doubles are formatted by the style. If that gives no text, the fallback is
            // double.ToString with a string-table format pattern.
            text = FormatWithStyle(style, data);
            if (text == null) {
                return ((double)data).ToString(StringTable2.GetString(1901582833));
            }
            return text;
        case System.TypeCode.Int32:
            // Ints follow the same rules as doubles. For example, int -1 under a date style
            // returns the fixed text, while int 45000 is converted from a serial to a date and
            // then formatted.
            if (style.IsDateTimeFormat()) {
                if ((int)data < 0) {
                    return StringTable2.GetString(1901582761);
                }
                data = DateConverter.FromSerial((double)(int)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
                text = FormatWithStyle(style, data);
                if (text == null) {
                    System.DateTime intDate = (System.DateTime)data;
                    return intDate.ToString();
                }
                return text;
            }
            text = FormatWithStyle(style, data);
            if (text == null) {
                return ((int)data).ToString();
            }
            return text;
        case System.TypeCode.DateTime:
            text = FormatWithStyle(style, data);
            if (text == null) {
                return ((System.DateTime)data).ToString();
            }
            return text;
        case System.TypeCode.String:
            string sectionText;
            string[] sections;
            RenderSettings settings;
            char[] separators;
            object[] tokens;
            // Only a custom format with at least four ';'-separated sections changes how text is
            // shown. The fourth section is the one that spreadsheet number formats apply to text.
            // For example, "0;-0;0;X" splits into four parts and sections[3] is "X".
            if (style.GetFormula() != null && style.GetFormula() != string.Empty) {
                string format = style.GetFormula();
                separators = new char[1];
                separators[0] = ';';
                sections = format.Split(separators);
                if (sections.Length >= 4) {
                    settings = style.Sheet().GetWorkbook().GetRenderSettings();
                    tokens = FormatConverter.ParseDateFormatTokens(sections[3], settings.GetLocale(), settings.strictMode);
                    sectionText = (string)tokens[0];
                    // Two marker strings are removed from the parsed section, and a third is
                    // replaced with the cell's text. If the parsed section is empty, the raw
                    // string is returned instead.
                    if (sectionText != null && sectionText != string.Empty) {
                        return sectionText.Replace(StringTable2.GetString(1901581105), string.Empty).Replace(StringTable2.GetString(1901546784), string.Empty).Replace(StringTable2.GetString(1901546792), (string)data);
                    }
                }
            }
            return (string)data;
        default:
            return string.Empty;
        }
    }
    /// <summary>
    /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2. NaN fails both comparisons
    /// and throws, as does any value beyond the int range.
    /// </summary>
    public int GetInt() {
        double number = GetDouble();
        if (number <= 2.147483647e+09 && number >= -2.147483648e+09) {
            return (int)number;
        }
        throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546704));
    }
    /// <summary>
    /// Only numbers and dates convert. A DateTime becomes its serial, and strings, bools and tokens
    /// throw InvalidData with the address.
    /// </summary>
    public double GetDouble() {
        if (value == null) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546816) + GetAddress());
        }
        object data = value;
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Double:
            return (double)data;
        case System.TypeCode.Int32:
            return (int)data;
        case System.TypeCode.DateTime:
            return DateConverter.ToSerial((System.DateTime)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
        case System.TypeCode.Decimal:
        default:
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546651) + GetAddress());
        }
    }
    public float GetFloat() {
        double number = GetDouble();
        // The bounds are strict, so exactly float.MaxValue or float.MinValue throws, and NaN fails
        // both comparisons and throws as well.
        if (number < 3.4028234663852886e+38 && number > -3.4028234663852886e+38) {
            return (float)number;
        }
        throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546684));
    }
    /// <summary>
    /// There is no conversion from numbers or text, so only a stored bool is returned and any other
    /// value throws.
    /// </summary>
    public bool GetBool() {
        if (value == null) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546594) + GetAddress());
        }
        object data = value;
        if (data != null && data is bool) {
            return (bool)data;
        }
        throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546504) + GetAddress());
    }
    /// <summary>
    /// Rewrites the cell's content as its own text. For example, a formatted number becomes the
    /// string GetDisplayText produces. Empty cells and values that GetValueType maps to IsNull are
    /// left untouched.
    /// </summary>
    internal void RefreshText() {
        if (GetValueType() != CellValueType.IsNull) {
            SetStringValue(GetText());
        }
    }
    /// <summary>
    /// The new style is tied to the sheet collection and to the index ResolveSheetIndex gives for
    /// this cell, but it is not registered. Changes to it reach the cell only after AttachFormula
    /// or SetFormula.
    /// </summary>
    internal Cell2 CreateFormula() {
        Cell2 style = new Cell2(worksheet.GetSettings());
        style.LinkToWorksheet(worksheet.GetSettings(), ResolveSheetIndex());
        return style;
    }
    /// <summary>
    /// Builds a style like CreateFormula, then pulls in borders from neighbours inside a range.
    /// Sides that lie on the range's own edge or on the sheet edge are left alone.
    /// </summary>
    internal Cell2 CreateRangeFormula(int firstRow, int firstColumn, int lastRow, int lastColumn) {
        Cell2 style = new Cell2(worksheet.GetSettings());
        style.LinkToWorksheet(worksheet.GetSettings(), ResolveSheetIndex());
        this.ApplyRangeBorders(style, firstRow, firstColumn, lastRow, lastColumn);
        return style;
    }
    /// <summary>
    /// For each side the style has no border on, this copies the line style and colour from the
    /// neighbour's facing side when that side is set. Neighbours in hidden rows are skipped for top
    /// and bottom, while columns are not checked for being hidden.
    /// </summary>
    private void ApplyRangeBorders(Cell2 style, int firstRow, int firstColumn, int lastRow, int lastColumn) {
        Cell2 aboveStyle, belowStyle, leftStyle, rightStyle;
        // For example, with a range from row 2 to 5, a cell at row 2 keeps its top side untouched,
        // while a cell at row 3 copies row 2's bottom border as its top border.
        if (row != firstRow && row != 0) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.TopBorder].LineStyle() == BorderLineStyle.None) {
                if (!worksheet.IsRowHidden(row - 1)) {
                    // GetOrCreateCell may add the neighbour cell to the sheet just to read its
                    // style.
                    Cell above = worksheet.GetOrCreateCell(row - 1, column);
                    if (above != null) {
                        aboveStyle = above.CreateFormula();
                        if (aboveStyle.RawValidation() != null && aboveStyle.Validation()[BorderIndex.BottomBorder].LineStyle() != BorderLineStyle.None) {
                            style.Validation()[BorderIndex.TopBorder].LineStyle(aboveStyle.Validation()[BorderIndex.BottomBorder].LineStyle());
                            style.Validation()[BorderIndex.TopBorder].colorSettings.Assign(aboveStyle.Validation()[BorderIndex.BottomBorder].colorSettings);
                        }
                    }
                }
            }
        }
        // 1048575 is the last row this code steps past, so row + 1 is never taken beyond it.
        if (row != lastRow && row != 1048575) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.BottomBorder].LineStyle() == BorderLineStyle.None) {
                if (!worksheet.IsRowHidden(row + 1)) {
                    Cell below = worksheet.GetOrCreateCell(row + 1, column);
                    if (below != null) {
                        belowStyle = below.CreateFormula();
                        if (belowStyle.RawValidation() != null && belowStyle.Validation()[BorderIndex.TopBorder].LineStyle() != BorderLineStyle.None) {
                            style.Validation()[BorderIndex.BottomBorder].LineStyle(belowStyle.Validation()[BorderIndex.TopBorder].LineStyle());
                            style.Validation()[BorderIndex.BottomBorder].colorSettings.Assign(belowStyle.Validation()[BorderIndex.TopBorder].colorSettings);
                        }
                    }
                }
            }
        }
        if (column != firstColumn && column != 0) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.LeftBorder].LineStyle() == BorderLineStyle.None) {
                Cell left = worksheet.GetOrCreateCell(row, column - 1);
                if (left != null) {
                    leftStyle = left.CreateFormula();
                    if (leftStyle.RawValidation() != null && leftStyle.Validation()[BorderIndex.RightBorder].LineStyle() != BorderLineStyle.None) {
                        style.Validation()[BorderIndex.LeftBorder].LineStyle(leftStyle.Validation()[BorderIndex.RightBorder].LineStyle());
                        style.Validation()[BorderIndex.LeftBorder].colorSettings.Assign(leftStyle.Validation()[BorderIndex.RightBorder].colorSettings);
                    }
                }
            }
        }
        // 16383 is the last column this code steps past, so column + 1 is never taken beyond it.
        if (column != lastColumn && column != 16383) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.RightBorder].LineStyle() == BorderLineStyle.None) {
                Cell right = worksheet.GetOrCreateCell(row, column + 1);
                if (right != null) {
                    rightStyle = right.CreateFormula();
                    if (rightStyle.RawValidation() != null && rightStyle.Validation()[BorderIndex.LeftBorder].LineStyle() != BorderLineStyle.None) {
                        style.Validation()[BorderIndex.RightBorder].LineStyle(rightStyle.Validation()[BorderIndex.LeftBorder].LineStyle());
                        style.Validation()[BorderIndex.RightBorder].colorSettings.Assign(rightStyle.Validation()[BorderIndex.LeftBorder].colorSettings);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Always inherits visible neighbour borders onto sides this style leaves empty.
    /// NewFormulaOptional makes that step optional.
    /// </summary>
    public Cell2 NewFormula() {
        Cell2 style = new Cell2(worksheet.GetSettings());
        style.LinkToWorksheet(worksheet.GetSettings(), ResolveSheetIndex());
        InheritNeighborBorders(style);
        return style;
    }
    public Cell2 NewFormulaOptional(bool inheritBorders) {
        Cell2 style = new Cell2(worksheet.GetSettings());
        style.LinkToWorksheet(worksheet.GetSettings(), ResolveSheetIndex());
        if (inheritBorders) {
            InheritNeighborBorders(style);
        }
        return style;
    }
    /// <summary>
    /// A null style resets chainIndex to -1, so the cell falls back to the row or column style. A
    /// non-null style is registered and its changed borders are pushed outward.
    /// </summary>
    public void SetFormula(Cell2 style) {
        if (style == null) {
            chainIndex = -1;
            return;
        }
        Cell neighbor;
        Cell2 neighborStyle;
        BorderFormat border;
        // The current style must be captured before Register changes chainIndex. Built afterwards,
        // it would equal the new style, no side would differ, and nothing would propagate to the
        // neighbours.
        Cell2 current = CreateFormula();
        SheetCollection owner = worksheet.GetSettings();
        // A style with no sheet is given this sheet collection before it is registered.
        if (style.Sheet() == null) {
            style.SetSheet(owner);
        }
        chainIndex = owner.GetLinks().Register(style);
        // Neighbour propagation runs only when the render settings show borders and the style has
        // border changes at all.
        if (!owner.GetWorkbook().GetRenderSettings().GetShowBorders()) {
            return;
        }
        if (!style.HasProperty(ChangeKind.Borders)) {
            return;
        }
        neighbor = null;
        neighborStyle = null;
        border = null;
        // Only sides whose border actually differs from the previous style are written to the
        // neighbour. For example, a new left border updates the right border of the cell at column
        // - 1.
        if (column > 0 && style.HasProperty(ChangeKind.LeftBorder) && !style.Validation()[BorderIndex.LeftBorder].MatchesStyle(current.Validation()[BorderIndex.LeftBorder])) {
            neighbor = worksheet.GetOrCreateCell(row, column - 1);
            // Only neighbours that already have their own style are updated. Neighbours using the
            // row, column or default style are left as they are.
            if (neighbor != null && neighbor.HasFormula()) {
                neighborStyle = neighbor.CreateFormula();
                border = style.Validation()[BorderIndex.LeftBorder];
                neighborStyle.Validation()[BorderIndex.RightBorder].LineStyle(border.LineStyle());
                // Colours are copied only for a real line. A None side copies just the None line
                // style, and the neighbour keeps its old colour settings.
                if (border.LineStyle() != BorderLineStyle.None) {
                    neighborStyle.Validation()[BorderIndex.RightBorder].colorSettings.Assign(border.colorSettings);
                }
                neighbor.AttachFormula(neighborStyle);
            }
        }
        if (row > 0 && style.HasProperty(ChangeKind.TopBorder) && !style.Validation()[BorderIndex.TopBorder].MatchesStyle(current.Validation()[BorderIndex.TopBorder])) {
            neighbor = worksheet.GetOrCreateCell(row - 1, column);
            if (neighbor != null && neighbor.HasFormula()) {
                neighborStyle = neighbor.CreateFormula();
                border = style.Validation()[BorderIndex.TopBorder];
                neighborStyle.Validation()[BorderIndex.BottomBorder].LineStyle(border.LineStyle());
                if (border.LineStyle() != BorderLineStyle.None) {
                    neighborStyle.Validation()[BorderIndex.BottomBorder].colorSettings.Assign(border.colorSettings);
                }
                neighbor.AttachFormula(neighborStyle);
            }
        }
        if (column < 16383 && style.HasProperty(ChangeKind.RightBorder) && !style.Validation()[BorderIndex.RightBorder].MatchesStyle(current.Validation()[BorderIndex.RightBorder])) {
            neighbor = worksheet.GetOrCreateCell(row, column + 1);
            if (neighbor != null && neighbor.HasFormula()) {
                neighborStyle = neighbor.CreateFormula();
                border = style.Validation()[BorderIndex.RightBorder];
                neighborStyle.Validation()[BorderIndex.LeftBorder].LineStyle(border.LineStyle());
                if (border.LineStyle() != BorderLineStyle.None) {
                    neighborStyle.Validation()[BorderIndex.LeftBorder].colorSettings.Assign(border.colorSettings);
                }
                neighbor.AttachFormula(neighborStyle);
            }
        }
        if (row < 1048575 && style.HasProperty(ChangeKind.BottomBorder) && !style.Validation()[BorderIndex.BottomBorder].MatchesStyle(current.Validation()[BorderIndex.BottomBorder])) {
            neighbor = worksheet.GetOrCreateCell(row + 1, column);
            if (neighbor != null && neighbor.HasFormula()) {
                neighborStyle = neighbor.CreateFormula();
                border = style.Validation()[BorderIndex.BottomBorder];
                neighborStyle.Validation()[BorderIndex.TopBorder].LineStyle(border.LineStyle());
                if (border.LineStyle() != BorderLineStyle.None) {
                    neighborStyle.Validation()[BorderIndex.TopBorder].colorSettings.Assign(border.colorSettings);
                }
                neighbor.AttachFormula(neighborStyle);
            }
        }
    }
    /// <summary>
    /// Registers the style without touching the neighbours, which makes it the path for internal
    /// updates. It is also what SetFormula calls on neighbours, so propagation never chains
    /// further.
    /// </summary>
    internal void AttachFormula(Cell2 style) {
        if (style == null) {
            chainIndex = -1;
            return;
        }
        if (style.Sheet() == null) {
            style.SetSheet(worksheet.GetSettings());
        }
        chainIndex = worksheet.GetSettings().GetLinks().Register(style);
    }
    /// <summary>
    /// Without merge this is SetFormula. With merge, a new style based on this cell's current style
    /// receives only the properties the source marks with HasProperty. Each group is copied only
    /// when the source's group flag is set, and the result is then registered.
    /// </summary>
    public void CopyFormulaFrom(Cell2 source, bool merge) {
        if (!merge) {
            SetFormula(source);
            return;
        }
        if (source == null) {
            return;
        }
        SheetCollection owner = worksheet.GetSettings();
        if (source.Sheet() == null) {
            source.SetSheet(owner);
        }
        Cell2 target = new Cell2(owner);
        target.LinkToWorksheet(owner, ResolveSheetIndex());
        if (source.IsModified()) {
            if (source.HasProperty(ChangeKind.PatternType)) {
                target.SetPatternType(source.GetPatternType());
            }
            if (source.HasProperty(ChangeKind.HorizontalAlignment)) {
                target.SetHorizontalAlign(source.GetHorizontalAlign());
            }
            if (source.HasProperty(ChangeKind.Level)) {
                target.SetLevel(source.GetLevel());
            }
            if (source.HasProperty(ChangeKind.ShrinkToFit)) {
                target.SetShrinkToFit(source.IsShrinkToFit());
            }
            if (source.HasProperty(ChangeKind.Italic)) {
                target.SetItalic(source.IsItalic());
            }
            if (source.HasProperty(ChangeKind.Rotation)) {
                target.SetRotation(source.GetRotation());
            }
            if (source.HasProperty(ChangeKind.IndentMode)) {
                target.SetIndentMode(source.GetIndentMode());
            }
        }
        // Font properties are copied one at a time into the target's annotations. Font colour also
        // marks the FontColor property on the target explicitly.
        if (source.IsHidden()) {
            if (source.HasProperty(ChangeKind.FontName)) {
                target.Annotations().SetName(source.Annotations().GetName());
            }
            if (source.HasProperty(ChangeKind.FontColor)) {
                target.MarkProperty(ChangeKind.FontColor);
                target.Annotations().colorSettings.Assign(source.Annotations().colorSettings);
            }
            if (source.HasProperty(ChangeKind.FontWeight)) {
                target.Annotations().SetAttribute(source.Annotations().GetWeight());
            }
            if (source.HasProperty(ChangeKind.FontSize)) {
                target.Annotations().Size(source.Annotations().GetPointSize());
            }
            if (source.HasProperty(ChangeKind.FontSlant)) {
                target.Annotations().SetAttribute(source.Annotations().GetSlant());
            }
            if (source.HasProperty(ChangeKind.FontScheme)) {
                target.Annotations().Charset(source.Annotations().Charset());
                target.Annotations().Family(source.Annotations().Family());
            }
            if (source.HasProperty(ChangeKind.FontStrike)) {
                target.Annotations().SetAttribute(source.Annotations().GetStrike());
            }
            if (source.HasProperty(ChangeKind.FontScaledSize)) {
                target.Annotations().Size(source.Annotations().Size());
            }
            if (source.HasProperty(ChangeKind.FontScript)) {
                target.Annotations().SetAttribute(source.Annotations().GetScript());
            }
            if (source.HasProperty(ChangeKind.FontUnderline)) {
                target.Annotations().SetAttribute(source.Annotations().GetUnderline());
            }
        }
        // A border side is copied only when it differs from the target's. Like SetFormula, each
        // copied side is also mirrored onto the neighbour that already has a style, when borders
        // are shown.
        if (source.IsEnabled()) {
            bool showBorders = owner.GetWorkbook().GetRenderSettings().GetShowBorders();
            if (source.HasProperty(ChangeKind.TopBorder) && !source.Validation()[BorderIndex.TopBorder].MatchesStyle(target.Validation()[BorderIndex.TopBorder])) {
                target.Validation()[BorderIndex.TopBorder].LineStyle(source.Validation()[BorderIndex.TopBorder].LineStyle());
                target.Validation()[BorderIndex.TopBorder].colorSettings.Assign(source.Validation()[BorderIndex.TopBorder].colorSettings);
                if (row > 0) {
                    if (showBorders) {
                        Cell above = worksheet.GetOrCreateCell(row - 1, column);
                        if (above != null && above.HasFormula()) {
                            Cell2 aboveStyle = above.CreateFormula();
                            BorderFormat topBorder = source.Validation()[BorderIndex.TopBorder];
                            aboveStyle.Validation()[BorderIndex.BottomBorder].LineStyle(topBorder.LineStyle());
                            if (topBorder.LineStyle() != BorderLineStyle.None) {
                                aboveStyle.Validation()[BorderIndex.BottomBorder].colorSettings.Assign(topBorder.colorSettings);
                            }
                            above.AttachFormula(aboveStyle);
                        }
                    }
                }
            }
            if (source.HasProperty(ChangeKind.BottomBorder) && !source.Validation()[BorderIndex.BottomBorder].MatchesStyle(target.Validation()[BorderIndex.BottomBorder])) {
                target.Validation()[BorderIndex.BottomBorder].LineStyle(source.Validation()[BorderIndex.BottomBorder].LineStyle());
                target.Validation()[BorderIndex.BottomBorder].colorSettings.Assign(source.Validation()[BorderIndex.BottomBorder].colorSettings);
                if (row < 1048575) {
                    if (showBorders) {
                        Cell below = worksheet.GetOrCreateCell(row + 1, column);
                        if (below != null && below.HasFormula()) {
                            Cell2 belowStyle = below.CreateFormula();
                            BorderFormat bottomBorder = source.Validation()[BorderIndex.BottomBorder];
                            belowStyle.Validation()[BorderIndex.TopBorder].LineStyle(bottomBorder.LineStyle());
                            if (bottomBorder.LineStyle() != BorderLineStyle.None) {
                                belowStyle.Validation()[BorderIndex.TopBorder].colorSettings.Assign(bottomBorder.colorSettings);
                            }
                            below.AttachFormula(belowStyle);
                        }
                    }
                }
            }
            if (source.HasProperty(ChangeKind.LeftBorder) && !source.Validation()[BorderIndex.LeftBorder].MatchesStyle(target.Validation()[BorderIndex.LeftBorder])) {
                target.Validation()[BorderIndex.LeftBorder].LineStyle(source.Validation()[BorderIndex.LeftBorder].LineStyle());
                target.Validation()[BorderIndex.LeftBorder].colorSettings.Assign(source.Validation()[BorderIndex.LeftBorder].colorSettings);
                if (column > 0) {
                    if (showBorders) {
                        Cell left = worksheet.GetOrCreateCell(row, column - 1);
                        if (left != null && left.HasFormula()) {
                            Cell2 leftStyle = left.CreateFormula();
                            BorderFormat leftBorder = source.Validation()[BorderIndex.LeftBorder];
                            leftStyle.Validation()[BorderIndex.RightBorder].LineStyle(leftBorder.LineStyle());
                            if (leftBorder.LineStyle() != BorderLineStyle.None) {
                                leftStyle.Validation()[BorderIndex.RightBorder].colorSettings.Assign(leftBorder.colorSettings);
                            }
                            left.AttachFormula(leftStyle);
                        }
                    }
                }
            }
            if (source.HasProperty(ChangeKind.RightBorder) && !source.Validation()[BorderIndex.RightBorder].MatchesStyle(target.Validation()[BorderIndex.RightBorder])) {
                target.Validation()[BorderIndex.RightBorder].LineStyle(source.Validation()[BorderIndex.RightBorder].LineStyle());
                target.Validation()[BorderIndex.RightBorder].colorSettings.Assign(source.Validation()[BorderIndex.RightBorder].colorSettings);
                if (column < 16383) {
                    if (showBorders) {
                        Cell right = worksheet.GetOrCreateCell(row, column + 1);
                        if (right != null && right.HasFormula()) {
                            Cell2 rightStyle = right.CreateFormula();
                            BorderFormat rightBorder = source.Validation()[BorderIndex.RightBorder];
                            rightStyle.Validation()[BorderIndex.LeftBorder].LineStyle(rightBorder.LineStyle());
                            if (rightBorder.LineStyle() != BorderLineStyle.None) {
                                rightStyle.Validation()[BorderIndex.LeftBorder].colorSettings.Assign(rightBorder.colorSettings);
                            }
                            right.AttachFormula(rightStyle);
                        }
                    }
                }
            }
            // Diagonal borders have no neighbour to mirror onto. They are copied whenever the
            // source marks them, without a difference check.
            if (source.HasProperty(ChangeKind.DiagonalUp)) {
                target.Validation()[BorderIndex.DiagonalUp].LineStyle(source.Validation()[BorderIndex.DiagonalUp].LineStyle());
                target.Validation()[BorderIndex.DiagonalUp].colorSettings.Assign(source.Validation()[BorderIndex.DiagonalUp].colorSettings);
            }
            if (source.HasProperty(ChangeKind.DiagonalDown)) {
                target.Validation()[BorderIndex.DiagonalDown].LineStyle(source.Validation()[BorderIndex.DiagonalDown].LineStyle());
                target.Validation()[BorderIndex.DiagonalDown].colorSettings.Assign(source.Validation()[BorderIndex.DiagonalDown].colorSettings);
            }
        }
        // The number format is copied as a raw code and string, and the custom-format mark is
        // recomputed from whether the resulting style is a date format.
        if (source.IsLocked() && source.HasProperty(ChangeKind.NumberFormat)) {
            target.SetFormatRaw(source.GetRawFormatCode(), source.GetFormulaRaw());
            target.MarkCustomFormat(target.IsDateTimeFormat());
        }
        // Whenever this group is copied, the target is made visible, even if the source marks none
        // of the three colour or kind properties.
        if (source.IsVisible()) {
            target.SetVisible(true);
            if (source.HasProperty(ChangeKind.Kind)) {
                target.Kind(source.Kind());
            }
            if (source.HasProperty(ChangeKind.SecondaryColor)) {
                target.SecondaryColor.Assign(source.SecondaryColor);
                target.MarkProperty(ChangeKind.SecondaryColor);
            }
            if (source.HasProperty(ChangeKind.PrimaryColor)) {
                target.PrimaryColor.Assign(source.PrimaryColor);
                target.MarkProperty(ChangeKind.PrimaryColor);
            }
        }
        if (source.IsInvalidated()) {
            if (source.HasProperty(ChangeKind.Wrapped)) {
                target.SetWrapped(source.IsWrapped());
            }
            if (source.HasProperty(ChangeKind.Underlined)) {
                target.SetUnderlined(source.IsUnderlined());
            }
        }
        // Registering replaces whatever style the cell had, even when no property was copied.
        chainIndex = worksheet.GetSettings().GetLinks().Register(target);
    }
    /// <summary>
    /// A null source resets the cell to the fallback style. Otherwise a neighbour-aware style is
    /// built, NumericText.CopyFormatting fills it according to the flags, and it is registered.
    /// </summary>
    public void ApplyFormulaStyle(Cell2 source, FlagSet2 flags) {
        if (source == null) {
            chainIndex = -1;
            return;
        }
        if (source.Sheet() == null) {
            source.SetSheet(worksheet.GetSettings());
        }
        Cell2 target = NewFormula();
        NumericText.CopyFormatting(source, target, flags);
        chainIndex = worksheet.GetSettings().GetLinks().Register(target);
    }
    /// <summary>
    /// Same side-by-side rule as ApplyRangeBorders, but only the sheet edges limit it, so every
    /// side may pull a border from its neighbour. Rows are checked for being hidden; columns are
    /// not.
    /// </summary>
    private void InheritNeighborBorders(Cell2 style) {
        Cell2 aboveStyle, belowStyle, leftStyle, rightStyle;
        if (row != 0) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.TopBorder].LineStyle() == BorderLineStyle.None) {
                if (!worksheet.IsRowHidden(row - 1)) {
                    Cell above = worksheet.GetOrCreateCell(row - 1, column);
                    if (above != null) {
                        aboveStyle = above.CreateFormula();
                        if (aboveStyle.RawValidation() != null && aboveStyle.Validation()[BorderIndex.BottomBorder].LineStyle() != BorderLineStyle.None) {
                            style.Validation()[BorderIndex.TopBorder].LineStyle(aboveStyle.Validation()[BorderIndex.BottomBorder].LineStyle());
                            style.Validation()[BorderIndex.TopBorder].colorSettings.Assign(aboveStyle.Validation()[BorderIndex.BottomBorder].colorSettings);
                        }
                    }
                }
            }
        }
        if (row != 1048575) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.BottomBorder].LineStyle() == BorderLineStyle.None) {
                if (!worksheet.IsRowHidden(row + 1)) {
                    Cell below = worksheet.GetOrCreateCell(row + 1, column);
                    if (below != null) {
                        belowStyle = below.CreateFormula();
                        if (belowStyle.RawValidation() != null && belowStyle.Validation()[BorderIndex.TopBorder].LineStyle() != BorderLineStyle.None) {
                            style.Validation()[BorderIndex.BottomBorder].LineStyle(belowStyle.Validation()[BorderIndex.TopBorder].LineStyle());
                            style.Validation()[BorderIndex.BottomBorder].colorSettings.Assign(belowStyle.Validation()[BorderIndex.TopBorder].colorSettings);
                        }
                    }
                }
            }
        }
        if (column != 0) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.LeftBorder].LineStyle() == BorderLineStyle.None) {
                Cell left = worksheet.GetOrCreateCell(row, column - 1);
                if (left != null) {
                    leftStyle = left.CreateFormula();
                    if (leftStyle.RawValidation() != null && leftStyle.Validation()[BorderIndex.RightBorder].LineStyle() != BorderLineStyle.None) {
                        style.Validation()[BorderIndex.LeftBorder].LineStyle(leftStyle.Validation()[BorderIndex.RightBorder].LineStyle());
                        style.Validation()[BorderIndex.LeftBorder].colorSettings.Assign(leftStyle.Validation()[BorderIndex.RightBorder].colorSettings);
                    }
                }
            }
        }
        if (column != 16383) {
            if (style.RawValidation() == null || style.Validation()[BorderIndex.RightBorder].LineStyle() == BorderLineStyle.None) {
                Cell right = worksheet.GetOrCreateCell(row, column + 1);
                if (right != null) {
                    rightStyle = right.CreateFormula();
                    if (rightStyle.RawValidation() != null && rightStyle.Validation()[BorderIndex.LeftBorder].LineStyle() != BorderLineStyle.None) {
                        style.Validation()[BorderIndex.RightBorder].LineStyle(rightStyle.Validation()[BorderIndex.LeftBorder].LineStyle());
                        style.Validation()[BorderIndex.RightBorder].colorSettings.Assign(rightStyle.Validation()[BorderIndex.LeftBorder].colorSettings);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The sheet collection's summary style is the fallback returned when the cell resolves to no
    /// registered style.
    /// </summary>
    internal Cell2 GetFormula() {
        return this.ResolveFormula(worksheet.GetSettings().GetSummary());
    }
    /// <summary>
    /// Either chainIndex equal to 15, or a resolved index of 15 or below zero, returns the given
    /// default instead of reading the registry.
    /// </summary>
    internal Cell2 ResolveFormula(Cell2 defaultStyle) {
        if (chainIndex == 15) {
            return defaultStyle;
        }
        int index = ResolveSheetIndex();
        if (index == 15 || index < 0) {
            return defaultStyle;
        }
        return worksheet.GetSettings().GetLinks()[index];
    }
    /// <summary>
    /// True only when the cell has its own style index, excluding -1 and 15. The border propagation
    /// code uses this to decide which neighbours to update.
    /// </summary>
    internal bool HasFormula() {
        return chainIndex != -1 && !(chainIndex == 15);
    }
    /// <summary>
    /// Lookup order is the cell's own index, then the row's style when the row has a custom style,
    /// then the column's style. A missing entry or a column index of -1 gives 15.
    /// </summary>
    internal int ResolveSheetIndex() {
        int index = GetChainIndex();
        if (index != -1) {
            return index;
        }
        // For example, with chainIndex -1, a row without a custom style and a column entry with
        // style index 7, the result is 7. With no column entry at all, it stays 15.
        int styleIndex = 15;
        int position = worksheet.GetCells().FindRowIndex(row);
        bool found = false;
        if (position != -1) {
            SheetRow sheetRow = worksheet.GetCells().GetRowAt(position);
            if (sheetRow.HasCustomStyle()) {
                found = true;
                // For rows, the index comes from GetOutlineLevel on the row.
                styleIndex = sheetRow.GetOutlineLevel();
            }
        }
        if (!found) {
            position = worksheet.GetLineFormats().FindColumnIndex(column);
            if (position != -1) {
                styleIndex = worksheet.GetLineFormats().GetColumnAt(position).GetStyleIndex();
            }
        }
        if (styleIndex == -1) {
            return 15;
        }
        return styleIndex;
    }
    internal int GetChainIndex() {
        return chainIndex;
    }
    internal void SetChainIndex(int index) {
        chainIndex = index;
    }
    /// <summary>
    /// The source value must be a SegmentedRecord, or the cast throws.
    /// </summary>
    internal void ShareFormula(Cell source, LookupState state) {
        SegmentedRecord record = (SegmentedRecord)source.value;
        // Within the same sheet collection, a record that has data is shared rather than copied.
        // Its Offset counts the cells using it, and GetFormulaToken copies the record before
        // editing when Offset is above 1.
        if ((object)worksheet.GetSettings() == (object)source.worksheet.GetSettings() && record.HasData()) {
            record.Offset++;
            value = record;
            return;
        }
        // Across sheet collections, or for a record without data, the segments are copied into a
        // new record, and that record is added to this worksheet's table.
        SegmentedRecord copy = new SegmentedRecord(record.Text, (byte[])null);
        copy.CopySegmentsFrom(source, record, this);
        worksheet.GetOwner().AddEntry(copy);
        value = copy;
    }
    internal object GetValueObject() {
        return value;
    }
    internal SegmentedRecord GetSharedFormula() {
        return (SegmentedRecord)value;
    }
    /// <summary>
    /// Both raw setters replace value without releasing a shared string the cell held, unlike the
    /// typed setters that call ClearValue first.
    /// </summary>
    internal void SetValueObject(object data) {
        value = data;
    }
    internal void SetRawValue(object data) {
        value = data;
    }
    /// <summary>
    /// Numbers under a date-format style are returned as DateTime. A negative double stays a
    /// number, while an int is converted whatever its sign. Token2 becomes its text, and everything
    /// else is returned as stored.
    /// </summary>
    public object GetNormalizedValue() {
        if (value == null) {
            return null;
        }
        if (value is Token2) {
            return ((Token2)value).Text;
        }
        object data = value;
        switch (System.Type.GetTypeCode(data.GetType())) {
        case System.TypeCode.Double:
            if (GetFormula().IsDateTimeFormat()) {
                double number = (double)data;
                if (number >= 0d) {
                    return DateConverter.FromSerial((double)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
                }
            }
            return data;
        case System.TypeCode.Int32:
            if (GetFormula().IsDateTimeFormat()) {
                return DateConverter.FromSerial((double)(int)data, worksheet.GetSettings().GetWorkbook().GetRenderSettings().GetCaching());
            }
            return data;
        case System.TypeCode.DateTime:
            return data;
        case System.TypeCode.Decimal:
        default:
            return data;
        }
    }
    public void SetObjectValue(object data) {
        this.SetObject(data);
    }
    public bool IsFormula() {
        return HasFormula();
    }
    /// <summary>
    /// Zero or one token stores plain text. A single token also carries its font onto a new style
    /// attached to the cell. Two or more tokens become a SegmentedRecord that is registered with
    /// the worksheet's table.
    /// </summary>
    internal void SetTextWithTokens(string text, System.Collections.ArrayList tokens) {
        if (tokens.Count == 0 || tokens.Count == 1) {
            SetStringValue(text);
            if (tokens.Count == 1) {
                CountedNode node = (CountedNode)tokens[0];
                Cell2 style = NewFormula();
                style.Annotations().CopyFrom(node.GetCachedNode());
                AttachFormula(style);
                return;
            }
        } else {
            ClearValue();
            SegmentedRecord record = new SegmentedRecord(text, (byte[])null);
            record.SetSegments(tokens);
            worksheet.GetOwner().AddEntry(record);
            value = record;
        }
    }
    /// <summary>
    /// Returns the rich-text segment with the given start and length values, creating it if absent.
    /// Only cells whose value type is a string qualify; any other value type throws InvalidData.
    /// </summary>
    public CountedNode GetFormulaToken(int start, int length) {
        if (GetValueType() != CellValueType.IsString) {
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.GetString(1901546452));
        }
        SegmentedRecord record = null;
        CountedNode node;
        int i;
        SegmentedRecord copy;
        if (value is SegmentedRecord) {
            record = (SegmentedRecord)value;
            if (record.HasData()) {
                // Copy on write: when other cells share the record (Offset above 1), this cell
                // takes a private copy with Offset 1 and drops its count on the shared record.
                // Editing the shared record would change every cell using it.
                if (record.Offset > 1) {
                    copy = new SegmentedRecord(record.Text, (byte[])null, 1);
                    copy.CopyFrom(record, this);
                    record.Offset--;
                    value = copy;
                    record = copy;
                    worksheet.GetOwner().AddEntry(record);
                } else {
                    record.Load(this);
                }
            }
        } else if (value is Token2) {
            // A Token2 is released from the shared table and replaced with a new record holding
            // the same text and an empty segment list.
            worksheet.GetOwner().ReleaseString(value, this);
            record = new SegmentedRecord(((Token2)value).Text, (byte[])null, 1);
            record.SetSegments(new System.Collections.ArrayList());
            value = record;
            worksheet.GetOwner().AddEntry(record);
        }
        System.Collections.ArrayList segments = record.Segments();
        for (i = 0; i < segments.Count; i++) {
            node = (CountedNode)segments[i];
            // A segment is reused only when both values match exactly, so overlapping or partial
            // ranges produce new segments.
            if (node.GetEndIndex() == length && node.GetStartIndex() == start) {
                return node;
            }
        }
        node = new CountedNode(start, length, worksheet.GetSettings(), false);
        // A new segment starts with the cell's current font. ClearChanges then resets its change
        // flags, so only later edits count as overrides.
        node.GetCachedNode().CopyFrom(GetFormula().Annotations());
        node.GetCachedNode().ClearChanges();
        segments.Add(node);
        return node;
    }
    /// <summary>
    /// A record without data is interned in the worksheet's table, keyed with the cell's font
    /// index. The cell's value then becomes the table entry at the returned index.
    /// </summary>
    internal void InternSharedFormula() {
        if (value != null && value is SegmentedRecord) {
            SegmentedRecord record = (SegmentedRecord)value;
            if (!record.HasData()) {
                SharedStringTable table = worksheet.GetOwner();
                int index = table.InternEntry(record, GetFormula().Annotations().GetIndex(), worksheet.GetSettings());
                value = table.entries[index];
            }
        }
    }
    public bool IsShared() {
        return value != null && value is SegmentedRecord;
    }
    /// <summary>
    /// Plain values produce one segment with GetText and the style's raw annotations. Shared
    /// records produce one part per segment, and a segment without its own node uses the cell's
    /// font.
    /// </summary>
    internal System.Collections.ArrayList GetExportParts() {
        int i;
        CountedNode node;
        System.Collections.ArrayList parts = new System.Collections.ArrayList();
        TextSegment single, part;
        Cell2 style = NewFormula();
        if (!IsShared()) {
            single = new TextSegment();
            single.Text = GetText();
            single.Style = style.RawAnnotations();
            parts.Add(single);
        } else {
            SegmentedRecord record = (SegmentedRecord)value;
            System.Collections.ArrayList nodes = record.BuildSegments(worksheet.GetSettings(), this);
            for (i = 0; i < nodes.Count; i++) {
                node = (CountedNode)nodes[i];
                part = new TextSegment();
                part.Text = record.Text.Substring(node.GetStartIndex(), node.GetEndIndex());
                part.Style = node.GetExistingNode() == null ? style.Annotations() : node.GetCachedNode();
                parts.Add(part);
            }
        }
        return parts;
    }
    /// <summary>
    /// Same split as GetExportParts, but plain values use GetDisplayText, so numbers and dates
    /// appear formatted.
    /// </summary>
    internal System.Collections.ArrayList GetDisplayParts() {
        int i;
        CountedNode node;
        System.Collections.ArrayList parts = new System.Collections.ArrayList();
        TextSegment single, part;
        Cell2 style = NewFormula();
        if (!IsShared()) {
            single = new TextSegment();
            single.Text = GetDisplayText();
            single.Style = style.RawAnnotations();
            parts.Add(single);
        } else {
            SegmentedRecord record = (SegmentedRecord)value;
            System.Collections.ArrayList nodes = record.BuildSegments(worksheet.GetSettings(), this);
            for (i = 0; i < nodes.Count; i++) {
                node = (CountedNode)nodes[i];
                part = new TextSegment();
                part.Text = record.Text.Substring(node.GetStartIndex(), node.GetEndIndex());
                part.Style = node.GetExistingNode() == null ? style.Annotations() : node.GetCachedNode();
                parts.Add(part);
            }
        }
        return parts;
    }
    /// <summary>
    /// Builds the address, the display-kind label and, for non-empty cells, the text, framed by
    /// string-table pieces.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable2.GetString(1901546476));
        builder.Append(GetAddress());
        builder.Append(StringTable2.GetString(1901546377));
        builder.Append(EnumLabels.GetLabel(GetDisplayKind()));
        if (GetDisplayKind() != CellType.IsNull) {
            builder.Append(StringTable2.GetString(1901546428) + GetText());
        }
        builder.Append(StringTable2.GetString(1901546415));
        return builder.ToString();
    }
}
