/*
 * Holds the culture used to format and parse values, together with objects derived from it that
 * are built lazily: a LocaleFormat, a token matcher, number and date parsers, a table of 59
 * built-in format strings and a cache of parsed format binders. Changing the culture through
 * SetCulture or SetCalendarKind replaces the LocaleFormat and drops the other derived objects, so
 * the next getter rebuilds each one for the new culture. Evaluation turns a format string or a
 * built-in index into an IObjectBinder and binds the value against one shared
 * SectionMarkerSettings instance.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

internal sealed class FormatSettings
{
    /// <summary>
    /// Kept in step with culture and lcid by both setters.
    /// </summary>
    private ContextMode calendarKind;
    private bool useSystemCulture;
    private IColorPalette sourceOptions;
    private short lcid;
    private CultureInfo culture;
    private DefaultTokenMatcher numberFormatter;
    private LocaleFormat formatInfo;
    private NumberParser formatter;
    private PatternDateParser parser;
    /// <summary>
    /// Built-in format strings by index. The whole table is filled on the first GetFormatString
    /// call and cleared when the culture changes.
    /// </summary>
    private string[] formatStrings;
    /// <summary>
    /// Parsed binders keyed by format string, created on the first GetFunction call.
    /// </summary>
    private Hashtable namedCache;
    private ConditionalNode defaultTemplate;
    /// <summary>
    /// Created once per instance and left alone when the culture changes.
    /// </summary>
    private SectionMarkerSettings evaluationContext = new SectionMarkerSettings();

    /// <summary>
    /// The default constructor and a null culture both mean the current thread culture.
    /// </summary>
    internal FormatSettings()
    {
        this.SetCulture((CultureInfo)null);
    }

    internal FormatSettings(CultureInfo cultureInfo)
    {
        this.SetCulture(cultureInfo);
    }

    /// <summary>
    /// SetCalendarKind does nothing when the mode equals the field's current value. The Default
    /// case therefore goes through SetCulture(null), which sets culture, lcid and caches
    /// unconditionally.
    /// </summary>
    internal FormatSettings(ContextMode mode)
    {
        if (mode == ContextMode.Default)
        {
            this.SetCulture((CultureInfo)null);
        }
        else
        {
            this.SetCalendarKind(mode);
        }
    }

    /// <summary>
    /// Copies only the culture fields and shares the other instance's LocaleFormat and token
    /// matcher objects. This instance's parsers, format table, binder cache, default template,
    /// source options and evaluation context stay as they were.
    /// </summary>
    internal void CopyFrom(FormatSettings other)
    {
        this.useSystemCulture = other.useSystemCulture;
        this.calendarKind = other.calendarKind;
        this.culture = other.culture;
        this.lcid = other.lcid;
        this.formatInfo = other.formatInfo;
        this.numberFormatter = other.numberFormatter;
    }

    /// <summary>
    /// LocaleFormat is rebuilt at once because GetFormatInfo and GetFormatString read the field
    /// directly. The other members are set to null so that each lazy getter recreates its object
    /// for the new culture.
    /// </summary>
    private void ResetCaches()
    {
        this.formatInfo = new LocaleFormat(this.culture);
        this.numberFormatter = null;
        this.parser = null;
        this.formatter = null;
        this.formatStrings = null;
        this.namedCache = null;
        this.defaultTemplate = null;
    }

    internal CultureInfo GetCulture()
    {
        return this.culture;
    }

    /// <summary>
    /// A null argument always resets to the current culture and rebuilds the caches, even when that
    /// culture is already set. A non-null culture equal to the current one changes nothing. For a
    /// given culture, the calendar kind is derived from its lcid.
    /// </summary>
    internal void SetCulture(CultureInfo cultureInfo)
    {
        if (cultureInfo == null || !cultureInfo.Equals(this.culture))
        {
            if (cultureInfo == null)
            {
                this.culture = CultureInfo.CurrentCulture;
                this.calendarKind = ContextMode.Default;
                this.lcid = LcidConverter.GetLcid(CultureInfo.CurrentCulture);
            }
            else
            {
                this.culture = cultureInfo;
                this.lcid = LcidConverter.GetLcid(cultureInfo);
                this.calendarKind = LcidConverter.ToLanguageId(this.lcid);
            }
            this.ResetCaches();
        }
    }

    internal ContextMode GetCalendarKind()
    {
        return this.calendarKind;
    }

    /// <summary>
    /// A call with the current mode returns without doing anything. Default maps back to the
    /// current culture, and any other mode supplies both the lcid and the culture.
    /// </summary>
    internal void SetCalendarKind(ContextMode mode)
    {
        if (this.calendarKind != mode)
        {
            this.calendarKind = mode;
            if (mode == ContextMode.Default)
            {
                this.culture = CultureInfo.CurrentCulture;
                this.lcid = LcidConverter.GetLcid(this.culture);
            }
            else
            {
                this.lcid = LcidConverter.ToLcid(mode);
                this.culture = CultureHelper.GetCulture(mode);
            }
            this.ResetCaches();
        }
    }

    internal bool GetUseSystemCulture()
    {
        return this.useSystemCulture;
    }

    /// <summary>
    /// Only stored here; within this class nothing reads it except the getter and CopyFrom.
    /// </summary>
    internal void SetUseSystemCulture(bool value)
    {
        this.useSystemCulture = value;
    }

    internal IColorPalette GetSourceOptions()
    {
        return this.sourceOptions;
    }

    internal void SetSourceOptions(IColorPalette value)
    {
        this.sourceOptions = value;
    }

    internal short GetLcid()
    {
        return this.lcid;
    }

    internal LocaleFormat GetFormatInfo()
    {
        return this.formatInfo;
    }

    /// <summary>
    /// Built on first use from the culture and the current LocaleFormat. GetFormatter and GetParser
    /// both call this, so either one also creates it.
    /// </summary>
    internal DefaultTokenMatcher GetNumberFormatter()
    {
        if (this.numberFormatter == null)
        {
            this.numberFormatter = new DefaultTokenMatcher(this.culture, this.GetFormatInfo());
        }
        return this.numberFormatter;
    }

    /// <summary>
    /// This method and GetParser each build their own LoadOptions2 carrying the token matcher and
    /// the culture. They then pass the options' culture back into the constructor.
    /// </summary>
    internal NumberParser GetFormatter()
    {
        if (this.formatter == null)
        {
            LoadOptions2 options = new LoadOptions2();
            options.SetProvider(this.GetNumberFormatter());
            options.SetCulture(this.culture);
            this.formatter = new NumberParser(options.GetCulture(), this.GetFormatInfo(), options);
        }
        return this.formatter;
    }

    internal PatternDateParser GetParser()
    {
        if (this.parser == null)
        {
            LoadOptions2 options = new LoadOptions2();
            options.SetProvider(this.GetNumberFormatter());
            options.SetCulture(this.culture);
            this.parser = new PatternDateParser(options.GetCulture(), this.GetFormatInfo(), options);
        }
        return this.parser;
    }

    /// <summary>
    /// The first call builds the whole table for the current culture, and ResetCaches discards it
    /// so that a culture change rebuilds it. Out-of-range indexes return null, which
    /// GetFunctionByIndex turns into the entry-0 string.
    /// </summary>
    internal string GetFormatString(int index)
    {
        if (this.formatStrings == null)
        {
            // The currency symbol is wrapped on both sides in the same table string before it is
            // spliced into the currency entries.
            string currency = StringTable2.GetString(1901546784) + this.culture.NumberFormat.CurrencySymbol + StringTable2.GetString(1901546784);
            StringBuilder builder = new StringBuilder(20);
            this.formatStrings = new string[59];
            this.formatStrings[0] = StringTable2.GetString(1901460669);
            this.formatStrings[1] = StringTable2.GetString(1901582280);
            this.formatStrings[2] = StringTable2.GetString(1901545718);
            this.formatStrings[3] = StringTable2.GetString(1901545699);
            this.formatStrings[4] = StringTable2.GetString(1901545711);
            // East Asian lcids get a different set of patterns for entries 5 to 8 and 37 to 44. No
            // other entry depends on this branch.
            if (LcidConverter.IsEastAsianLanguage(this.lcid))
            {
                builder.Length = 0;
                this.formatStrings[5] = builder.Append(currency).Append(StringTable2.GetString(1901460651)).Append(currency).Append(StringTable2.GetString(1901460566)).ToString();
                builder.Length = 0;
                this.formatStrings[6] = builder.Append(currency).Append(StringTable2.GetString(1901460549)).Append(currency).Append(StringTable2.GetString(1901460566)).ToString();
                builder.Length = 0;
                this.formatStrings[7] = builder.Append(currency).Append(StringTable2.GetString(1901460599)).Append(currency).Append(StringTable2.GetString(1901460583)).ToString();
                builder.Length = 0;
                this.formatStrings[8] = builder.Append(currency).Append(StringTable2.GetString(1901460503)).Append(currency).Append(StringTable2.GetString(1901460583)).ToString();
                this.formatStrings[37] = StringTable2.GetString(1901460490);
                this.formatStrings[38] = StringTable2.GetString(1901460543);
                this.formatStrings[39] = StringTable2.GetString(1901460439);
                this.formatStrings[40] = StringTable2.GetString(1901460430);
                this.formatStrings[41] = StringTable2.GetString(1901460460);
                builder.Length = 0;
                this.formatStrings[42] = builder.Append(StringTable2.GetString(1901460413)).Append(currency).Append(StringTable2.GetString(1901460388)).Append(currency).Append(StringTable2.GetString(1901460313)).Append(currency).Append(StringTable2.GetString(1901460301)).ToString();
                this.formatStrings[43] = StringTable2.GetString(1901460321);
                builder.Length = 0;
                this.formatStrings[44] = builder.Append(StringTable2.GetString(1901460413)).Append(currency).Append(StringTable2.GetString(1901460278)).Append(currency).Append(StringTable2.GetString(1901460268)).Append(currency).Append(StringTable2.GetString(1901460165)).ToString();
            }
            else
            {
                builder.Length = 0;
                this.formatStrings[5] = builder.Append(currency).Append(StringTable2.GetString(1901460219)).Append(currency).Append(StringTable2.GetString(1901460203)).ToString();
                builder.Length = 0;
                this.formatStrings[6] = builder.Append(currency).Append(StringTable2.GetString(1901460118)).Append(currency).Append(StringTable2.GetString(1901460203)).ToString();
                builder.Length = 0;
                this.formatStrings[7] = builder.Append(currency).Append(StringTable2.GetString(1901460109)).Append(currency).Append(StringTable2.GetString(1901460158)).ToString();
                builder.Length = 0;
                this.formatStrings[8] = builder.Append(currency).Append(StringTable2.GetString(1901460142)).Append(currency).Append(StringTable2.GetString(1901460158)).ToString();
                this.formatStrings[37] = StringTable2.GetString(1901460038);
                this.formatStrings[38] = StringTable2.GetString(1901460092);
                this.formatStrings[39] = StringTable2.GetString(1901459993);
                this.formatStrings[40] = StringTable2.GetString(1901460021);
                this.formatStrings[41] = StringTable2.GetString(1901459924);
                builder.Length = 0;
                this.formatStrings[42] = builder.Append(StringTable2.GetString(1901459938)).Append(currency).Append(StringTable2.GetString(1901459949)).Append(currency).Append(StringTable2.GetString(1901459870)).Append(currency).Append(StringTable2.GetString(1901459891)).ToString();
                this.formatStrings[43] = StringTable2.GetString(1901459879);
                builder.Length = 0;
                this.formatStrings[44] = builder.Append(StringTable2.GetString(1901459938)).Append(currency).Append(StringTable2.GetString(1901459837)).Append(currency).Append(StringTable2.GetString(1901459731)).Append(currency).Append(StringTable2.GetString(1901459721)).ToString();
            }
            this.formatStrings[9] = StringTable2.GetString(1901545628);
            this.formatStrings[10] = StringTable2.GetString(1901545607);
            this.formatStrings[11] = StringTable2.GetString(1901545651);
            this.formatStrings[12] = StringTable2.GetString(1901545646);
            this.formatStrings[13] = StringTable2.GetString(1901545562);
            builder.Length = 0;
            // Entry 14 arranges a table-string year part, DatePart2 and DatePart3 in the locale's
            // date order. Entry 22 is built from it later, so this line must run first.
            this.formatStrings[14] = this.AppendOrderedParts(StringTable2.GetString(1901460784), this.formatInfo.GetDatePart2(), this.formatInfo.GetDatePart3(), builder).ToString();
            // Entries 15 and 16 differ only in the suffix appended after DatePart3, which is
            // chosen by whether lcid shares primary language 7.
            if (LcidConverter.IsSamePrimaryLanguage((short)7, this.lcid))
            {
                builder.Length = 0;
                this.formatStrings[15] = builder.Append(this.formatInfo.GetDatePart3()).Append(StringTable2.GetString(1901459775)).ToString();
                builder.Length = 0;
                this.formatStrings[16] = builder.Append(this.formatInfo.GetDatePart3()).Append(StringTable2.GetString(1901459757)).ToString();
            }
            else
            {
                builder.Length = 0;
                this.formatStrings[15] = builder.Append(this.formatInfo.GetDatePart3()).Append(StringTable2.GetString(1901459670)).ToString();
                builder.Length = 0;
                this.formatStrings[16] = builder.Append(this.formatInfo.GetDatePart3()).Append(StringTable2.GetString(1901459652)).ToString();
            }
            this.formatStrings[17] = StringTable2.GetString(1901545502);
            this.formatStrings[18] = StringTable2.GetString(1901459697);
            this.formatStrings[19] = StringTable2.GetString(1901459680);
            this.formatStrings[20] = StringTable2.GetString(1901459604);
            builder.Length = 0;
            // Entry 21 is the hour, minute and second parts joined by colons.
            this.formatStrings[21] = builder.Append(this.formatInfo.GetHourPart()).Append(':').Append(this.formatInfo.GetMinutePart()).Append(':').Append(this.formatInfo.GetSecondPart()).ToString();
            builder.Length = 0;
            this.formatStrings[22] = builder.Append(this.formatStrings[14]).Append(StringTable2.GetString(1901459585)).ToString();
            this.formatStrings[23] = StringTable2.GetString(1901459597);
            // Several entries are aliases of earlier ones: 24 of 23, 26 of 25, 29 of 28, and later
            // 36, 50, 52 and 57 of 27; 51, 53, 54 and 58 of 28; 55 of 34 and 56 of 35. Each source
            // entry must be filled before its alias.
            this.formatStrings[24] = this.formatStrings[23];
            this.formatStrings[25] = StringTable2.GetString(1901459623);
            this.formatStrings[26] = this.formatStrings[25];
            builder.Length = 0;
            // Entry 27 combines a table string, the characters 年 and 月 and double quotes with
            // DatePart2. Entry 28 does the same with DatePart2, 月, DatePart3 and 日.
            this.formatStrings[27] = builder.Append(StringTable2.GetString(1901459527)).Append('年').Append('"').Append(this.formatInfo.GetDatePart2()).Append('"').Append('月').Append('"').ToString();
            builder.Length = 0;
            this.formatStrings[28] = builder.Append(this.formatInfo.GetDatePart2()).Append('"').Append('月').Append('"').Append(this.formatInfo.GetDatePart3()).Append('"').Append('日').Append('"').ToString();
            this.formatStrings[29] = this.formatStrings[28];
            builder.Length = 0;
            this.formatStrings[30] = builder.Append(this.formatInfo.GetDatePart2()).Append(this.formatInfo.GetDateSeparator()).Append(this.formatInfo.GetDatePart3()).Append(this.formatInfo.GetDateSeparator()).Append(StringTable2.GetString(1901557366)).ToString();
            builder.Length = 0;
            // Entry 31 follows the locale's date order, with each part followed by its own
            // character suffix (年, 月, 日). Each suffix is wrapped in the same table string used
            // around the currency symbol.
            this.formatStrings[31] = this.AppendOrderedPartsWithTime(StringTable2.GetString(1901460784), StringTable2.GetString(1901546784) + '年' + StringTable2.GetString(1901546784), this.formatInfo.GetDatePart2(), StringTable2.GetString(1901546784) + '月' + StringTable2.GetString(1901546784), this.formatInfo.GetDatePart3(), StringTable2.GetString(1901546784) + '日' + StringTable2.GetString(1901546784), builder).ToString();
            builder.Length = 0;
            this.formatStrings[32] = builder.Append(this.formatInfo.GetHourPart()).Append('"').Append('时').Append(StringTable2.GetString(1901459571)).Append('分').Append('"').ToString();
            builder.Length = 0;
            // Entries 33, 34 and 35 extend entry 32. Entry 33 adds a seconds part, 34 puts the AM
            // and PM markers, joined by a slash, in front, and 35 adds the seconds part to 34.
            this.formatStrings[33] = builder.Append(this.formatStrings[32]).Append(StringTable2.GetString(1901459580)).Append('秒').Append('"').ToString();
            builder.Length = 0;
            this.formatStrings[34] = builder.Append(OfficeConstants.AmMarker).Append('/').Append(OfficeConstants.PmMarker).Append(this.formatStrings[32]).ToString();
            builder.Length = 0;
            this.formatStrings[35] = builder.Append(this.formatStrings[34]).Append(StringTable2.GetString(1901459580)).Append('秒').Append('"').ToString();
            this.formatStrings[36] = this.formatStrings[27];
            this.formatStrings[45] = StringTable2.GetString(1901557619);
            this.formatStrings[46] = StringTable2.GetString(1901459558);
            this.formatStrings[47] = StringTable2.GetString(1901459478);
            this.formatStrings[48] = StringTable2.GetString(1901557451);
            this.formatStrings[49] = StringTable2.GetString(1901546792);
            this.formatStrings[50] = this.formatStrings[27];
            this.formatStrings[51] = this.formatStrings[28];
            this.formatStrings[52] = this.formatStrings[27];
            this.formatStrings[53] = this.formatStrings[28];
            this.formatStrings[54] = this.formatStrings[28];
            this.formatStrings[55] = this.formatStrings[34];
            this.formatStrings[56] = this.formatStrings[35];
            this.formatStrings[57] = this.formatStrings[27];
            this.formatStrings[58] = this.formatStrings[28];
        }
        // The index check runs after the build, so even an invalid index causes the table to be
        // built.
        if (index < 0 || index >= this.formatStrings.Length)
        {
            return null;
        }
        return this.formatStrings[index];
    }

    internal SectionMarkerSettings GetEvaluationContext()
    {
        return this.evaluationContext;
    }

    /// <summary>
    /// The four Evaluate methods differ only in how the binder is found (by index or by format
    /// string) and in whether a TypeCode is passed. All of them bind against evaluationContext.
    /// </summary>
    internal FormatResult Evaluate(int index, object value)
    {
        return this.GetFunctionByIndex(index).Bind(this.evaluationContext, value);
    }

    internal FormatResult EvaluateByName(string format, object value)
    {
        return this.GetFunction(format).Bind(this.evaluationContext, value);
    }

    internal FormatResult EvaluateAs(int index, TypeCode typeCode, object value)
    {
        return this.GetFunctionByIndex(index).BindTyped(this.evaluationContext, typeCode, value);
    }

    internal FormatResult EvaluateNamedAs(string format, TypeCode typeCode, object value)
    {
        return this.GetFunction(format).BindTyped(this.evaluationContext, typeCode, value);
    }

    /// <summary>
    /// A null result from GetFormatString falls back to the string stored in entry 0, which
    /// GetFunction maps to the default template.
    /// </summary>
    internal IObjectBinder GetFunctionByIndex(int index)
    {
        string text = this.GetFormatString(index);
        if (text == null)
        {
            text = StringTable2.GetString(1901460669);
        }
        return this.GetFunction(text);
    }

    /// <summary>
    /// A null, empty or entry-0 string returns the shared default template without touching the
    /// cache. Other strings are looked up in namedCache, and a miss is parsed by LoadFunction. This
    /// method only reads the table, which other code reaches through GetNamedCache.
    /// </summary>
    internal IObjectBinder GetFunction(string format)
    {
        if (this.namedCache == null)
        {
            this.namedCache = new Hashtable(100);
        }
        if (format == null || format.Equals(string.Empty) || format.Equals(StringTable2.GetString(1901460669)))
        {
            return this.GetDefaultTemplate();
        }
        object obj = this.namedCache[format];
        if (obj != null)
        {
            return (IObjectBinder)obj;
        }
        return this.LoadFunction(format, true);
    }

    /// <summary>
    /// Repeats the default-string check so that direct callers also get the shared template. Any
    /// other format is parsed by a new FormatParser on every call, with no cache lookup.
    /// </summary>
    internal IObjectBinder LoadFunction(string format, bool flag)
    {
        IObjectBinder result;
        if (format == null || format.Equals(string.Empty) || format.Equals(StringTable2.GetString(1901460669)))
        {
            result = this.GetDefaultTemplate();
        }
        else
        {
            result = new FormatParser(this).Parse(format, flag);
        }
        return result;
    }

    /// <summary>
    /// Created once and reused until ResetCaches; its ColorParser has this settings object as its
    /// host.
    /// </summary>
    internal ConditionalNode GetDefaultTemplate()
    {
        if (this.defaultTemplate == null)
        {
            ColorParser colorParser = new ColorParser();
            colorParser.SetHost(this);
            this.defaultTemplate = new ConditionalNode(colorParser, null, null);
        }
        return this.defaultTemplate;
    }

    internal Hashtable GetNamedCache()
    {
        return this.namedCache;
    }

    /// <summary>
    /// Uses DatePart1, DatePart2 and DatePart3 as year, month and day, arranged in the locale's
    /// date order.
    /// </summary>
    internal StringBuilder AppendDatePart(StringBuilder builder)
    {
        return this.AppendOrderedParts(this.formatInfo.GetDatePart1(), this.formatInfo.GetDatePart2(), this.formatInfo.GetDatePart3(), builder);
    }

    /// <summary>
    /// Writes the three parts in the locale's date order with the date separator between them. It
    /// appends to the given builder, or to a new one when builder is null. For example,
    /// DayMonthYear with separator / and parts y, m, d gives d/m/y. A date order outside the six
    /// cases appends nothing.
    /// </summary>
    internal StringBuilder AppendOrderedParts(string year, string month, string day, StringBuilder builder)
    {
        if (builder == null)
        {
            builder = new StringBuilder();
        }
        switch (this.formatInfo.GetDateOrder())
        {
            case DateOrder.YearMonthDay:
            {
                builder.Append(year);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(month);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(day);
                break;
            }
            case DateOrder.YearDayMonth:
            {
                builder.Append(year);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(day);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(month);
                break;
            }
            case DateOrder.DayMonthYear:
            {
                builder.Append(day);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(month);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(year);
                break;
            }
            case DateOrder.DayYearMonth:
            {
                builder.Append(day);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(year);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(month);
                break;
            }
            case DateOrder.MonthDayYear:
            {
                builder.Append(month);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(day);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(year);
                break;
            }
            case DateOrder.MonthYearDay:
            {
                builder.Append(month);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(year);
                builder.Append(this.formatInfo.GetDateSeparator());
                builder.Append(day);
                break;
            }
        }
        return builder;
    }

    /// <summary>
    /// Works like AppendOrderedParts, except that each part is followed by its own suffix and no
    /// separator is inserted. For example, YearMonthDay gives year, yearSuffix, month, monthSuffix,
    /// day, daySuffix.
    /// </summary>
    internal StringBuilder AppendOrderedPartsWithTime(string year, string yearSuffix, string month, string monthSuffix, string day, string daySuffix, StringBuilder builder)
    {
        if (builder == null)
        {
            builder = new StringBuilder();
        }
        switch (this.formatInfo.GetDateOrder())
        {
            case DateOrder.YearMonthDay:
            {
                builder.Append(year);
                builder.Append(yearSuffix);
                builder.Append(month);
                builder.Append(monthSuffix);
                builder.Append(day);
                builder.Append(daySuffix);
                break;
            }
            case DateOrder.YearDayMonth:
            {
                builder.Append(year);
                builder.Append(yearSuffix);
                builder.Append(day);
                builder.Append(daySuffix);
                builder.Append(month);
                builder.Append(monthSuffix);
                break;
            }
            case DateOrder.DayMonthYear:
            {
                builder.Append(day);
                builder.Append(daySuffix);
                builder.Append(month);
                builder.Append(monthSuffix);
                builder.Append(year);
                builder.Append(yearSuffix);
                break;
            }
            case DateOrder.DayYearMonth:
            {
                builder.Append(day);
                builder.Append(daySuffix);
                builder.Append(year);
                builder.Append(yearSuffix);
                builder.Append(month);
                builder.Append(monthSuffix);
                break;
            }
            case DateOrder.MonthDayYear:
            {
                builder.Append(month);
                builder.Append(monthSuffix);
                builder.Append(day);
                builder.Append(daySuffix);
                builder.Append(year);
                builder.Append(yearSuffix);
                break;
            }
            case DateOrder.MonthYearDay:
            {
                builder.Append(month);
                builder.Append(monthSuffix);
                builder.Append(year);
                builder.Append(yearSuffix);
                builder.Append(day);
                builder.Append(daySuffix);
                break;
            }
        }
        return builder;
    }
}
