/// <summary>
/// Formats a DateValue as text by scanning a pattern for a marker, reading the one-character token
/// after it and replacing the pair with one part of the date. ExpandTokens does the scanning and
/// calls FormatPattern for each token. FormatPattern maps the token through a shared lookup table
/// to a field, and for some tokens it calls ExpandTokens again on a fixed sub-pattern. The static
/// constructor fills the day and month name lists before any formatting runs. An unknown token
/// aborts the whole call with a ScriptException.
/// </summary>
internal sealed class DateFormatter : RuntimeBase {
    /// <summary>
    /// These four lists are public static fields, so every formatter shares them and replacing one
    /// changes the names for all callers. Day lists are indexed by the DayOfWeek number (0 to 6),
    /// month lists by month minus one (0 to 11).
    /// </summary>
    public static TypedList<string> FullDayNames;
    public static TypedList<string> ShortDayNames;
    public static TypedList<string> FullMonthNames;
    public static TypedList<string> ShortMonthNames;
    /// <summary>
    /// The runtime runs this once, before the first use of the type, so the name lists are filled
    /// before FormatPattern indexes them.
    /// </summary>
    static DateFormatter() {
        string[] fullDays = new string[7];
        fullDays[0] = StringTable2.GetString(935726413);
        fullDays[1] = StringTable2.GetString(935726427);
        fullDays[2] = StringTable2.GetString(935726417);
        fullDays[3] = StringTable2.GetString(935726447);
        fullDays[4] = StringTable2.GetString(935726437);
        fullDays[5] = StringTable2.GetString(935726451);
        fullDays[6] = StringTable2.GetString(935726345);
        FullDayNames = new TypedList<string>(fullDays);
        string[] shortDays = new string[7];
        shortDays[0] = StringTable2.GetString(935363673);
        shortDays[1] = StringTable2.GetString(935363668);
        shortDays[2] = StringTable2.GetString(935363687);
        shortDays[3] = StringTable2.GetString(935363697);
        shortDays[4] = StringTable2.GetString(935363585);
        shortDays[5] = StringTable2.GetString(935363602);
        shortDays[6] = StringTable2.GetString(935363629);
        ShortDayNames = new TypedList<string>(shortDays);
        string[] fullMonths = new string[12];
        fullMonths[0] = StringTable2.GetString(937210172);
        fullMonths[1] = StringTable2.GetString(937210570);
        fullMonths[2] = StringTable2.GetString(937210560);
        fullMonths[3] = StringTable2.GetString(937210590);
        fullMonths[4] = StringTable2.GetString(937210580);
        fullMonths[5] = StringTable2.GetString(937210594);
        fullMonths[6] = StringTable2.GetString(937210616);
        fullMonths[7] = StringTable2.GetString(937210614);
        fullMonths[8] = StringTable2.GetString(937210508);
        fullMonths[9] = StringTable2.GetString(937210522);
        fullMonths[10] = StringTable2.GetString(937210512);
        fullMonths[11] = StringTable2.GetString(937210542);
        FullMonthNames = new TypedList<string>(fullMonths);
        string[] shortMonths = new string[12];
        shortMonths[0] = StringTable2.GetString(937210821);
        shortMonths[1] = StringTable2.GetString(937210839);
        shortMonths[2] = StringTable2.GetString(937210848);
        shortMonths[3] = StringTable2.GetString(937210876);
        // This slot reads the same table entry as fullMonths[4], so the full and short lists hold
        // the same text at index 4.
        shortMonths[4] = StringTable2.GetString(937210580);
        shortMonths[5] = StringTable2.GetString(937210760);
        shortMonths[6] = StringTable2.GetString(937210757);
        shortMonths[7] = StringTable2.GetString(937210770);
        shortMonths[8] = StringTable2.GetString(937210797);
        shortMonths[9] = StringTable2.GetString(937210813);
        shortMonths[10] = StringTable2.GetString(937210703);
        shortMonths[11] = StringTable2.GetString(937210712);
        ShortMonthNames = new TypedList<string>(shortMonths);
    }
    public DateFormatter() {
        // InitializeFormatter has an empty body, so constructing an instance changes no state.
        InitializeFormatter(this);
    }
    protected static void InitializeFormatter(DateFormatter formatter) {
    }
    /// <summary>
    /// Returns the text for one token, or throws ScriptException when the token is null or not in
    /// the lookup table.
    /// </summary>
    public static string FormatPattern(DateValue date, string token) {
        if (token != null) {
            // The token-to-case table lives in CodeTablesA.CodeIndexD. It is built on the first
            // call with a non-null token and reused by every later call.
            if (CodeTablesA.CodeIndexD == null) {
                // The capacity of 29 matches the number of entries. Dictionary.Add throws on a
                // duplicate key, so all 29 table strings must differ.
                System.Collections.Generic.Dictionary<string, int> index = new System.Collections.Generic.Dictionary<string, int>(29);
                index.Add(StringTable2.GetString(936667323), 0);
                index.Add(StringTable2.GetString(936650765), 1);
                index.Add(StringTable2.GetString(936650950), 2);
                index.Add(StringTable2.GetString(936799058), 3);
                index.Add(StringTable2.GetString(936640881), 4);
                index.Add(StringTable2.GetString(936799074), 5);
                index.Add(StringTable2.GetString(936798994), 6);
                index.Add(StringTable2.GetString(936696568), 7);
                index.Add(StringTable2.GetString(936799026), 8);
                index.Add(StringTable2.GetString(936799434), 9);
                index.Add(StringTable2.GetString(936799458), 10);
                index.Add(StringTable2.GetString(936799323), 11);
                index.Add(StringTable2.GetString(936799315), 12);
                index.Add(StringTable2.GetString(936799339), 13);
                index.Add(StringTable2.GetString(936667950), 14);
                index.Add(StringTable2.GetString(936643540), 15);
                index.Add(StringTable2.GetString(936799090), 16);
                index.Add(StringTable2.GetString(936667161), 17);
                index.Add(StringTable2.GetString(936650519), 18);
                index.Add(StringTable2.GetString(936697372), 19);
                index.Add(StringTable2.GetString(936667942), 20);
                index.Add(StringTable2.GetString(936667957), 21);
                index.Add(StringTable2.GetString(936641611), 22);
                index.Add(StringTable2.GetString(936641036), 23);
                index.Add(StringTable2.GetString(936799243), 24);
                index.Add(StringTable2.GetString(936644174), 25);
                index.Add(StringTable2.GetString(936704014), 26);
                index.Add(StringTable2.GetString(936643015), 27);
                index.Add(StringTable2.GetString(936643510), 28);
                CodeTablesA.CodeIndexD = index;
            }
            int code;
            int hour;
            int dayOfWeek;
            // A token that is not in the table skips the switch and reaches the throw below.
            if (CodeTablesA.CodeIndexD.TryGetValue(token, out code)) {
                switch (code) {
                // Returns its own key, which is the same entry ExpandTokens scans for. A marker
                // followed by a marker therefore yields one literal marker.
                case 0:
                    return StringTable2.GetString(936667323);
                case 1:
                    return ShortDayNames[ValueConverter2.ToInt32(date.Value.DayOfWeek)];
                case 2:
                    // Month runs from 1 to 12, so subtracting 1 gives list indexes 0 to 11.
                    return ShortMonthNames[date.Value.Month - 1];
                case 3:
                    // Century part of the year, e.g. 2024 / 100 = 20, padded to two characters.
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Year / 100), StringTable2.GetString(936671024), 2);
                case 4:
                    // This case and cases 5, 7, 9 and 23 expand a fixed sub-pattern through
                    // ExpandTokens. Each token in that sub-pattern comes back through
                    // FormatPattern.
                    return ExpandTokens(date, StringTable2.GetString(935363646));
                case 5:
                    return ExpandTokens(date, StringTable2.GetString(935364047));
                case 6:
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Minute), StringTable2.GetString(936671024), 2);
                case 7:
                    return ExpandTokens(date, StringTable2.GetString(935364056));
                case 8:
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Second), StringTable2.GetString(936671024), 2);
                case 9:
                    return ExpandTokens(date, StringTable2.GetString(935364052));
                case 10:
                    return ScriptConvert.ToText(date.Value.Year);
                case 11:
                    return FullDayNames[ValueConverter2.ToInt32(date.Value.DayOfWeek)];
                case 12:
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Day), StringTable2.GetString(936671024), 2);
                case 13:
                    return ScriptConvert.ToText(date.Value.Day);
                case 14:
                case 15:
                    return FullMonthNames[date.Value.Month - 1];
                case 16:
                case 17:
                    // Both tokens print the 24-hour hour. Only the pad string differs, and the
                    // choice depends on which of the two tokens was passed.
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Hour), token == StringTable2.GetString(936799090) ? StringTable2.GetString(936671024) : StringTable2.GetString(936672945), 2);
                case 18:
                case 19:
                    // Converts to a 12-hour clock. Hour 0 gives 0 and prints as 12, hour 13 prints
                    // as 1, and hour 12 gives 0 and prints as 12.
                    hour = date.Value.Hour % 12;
                    return TextPadding.PadStart(ScriptConvert.ToText(hour == 0 ? 12 : hour), token == StringTable2.GetString(936650519) ? StringTable2.GetString(936671024) : StringTable2.GetString(936672945), 2);
                case 20:
                    // Month - 1 + 1 is just the month number, e.g. March gives 3, padded to two
                    // characters.
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Month - 1 + 1), StringTable2.GetString(936671024), 2);
                case 21:
                    return StringTable2.GetString(936673062);
                case 22:
                    // Hours 12 to 23 return the first string, hours 0 to 11 return the second.
                    if (date.Value.Hour > 11) {
                        return StringTable2.GetString(937167946);
                    }
                    return StringTable2.GetString(935364069);
                case 23:
                    return ExpandTokens(date, StringTable2.GetString(935364092));
                case 24:
                    // Converts local time to UTC and subtracts DateValue.EpochTicks. Ticks are 100
                    // ns, so dividing by 10,000 gives milliseconds and by 1,000 more gives
                    // seconds. For example, 10,000,000 ticks past the epoch gives 1, and the int
                    // cast truncates the fraction.
                    return ScriptConvert.ToText((int)((System.TimeZone.CurrentTimeZone.ToUniversalTime(date.Value).Ticks - DateValue.EpochTicks) / 10000d / 1000d));
                case 25:
                    return StringTable2.GetString(936665306);
                case 26:
                    dayOfWeek = ValueConverter2.ToInt32(date.Value.DayOfWeek);
                    // Sunday is day 0 in DayOfWeek. This case returns a fixed string for it and
                    // prints days 1 to 6 as numbers.
                    if (dayOfWeek == 0) {
                        return StringTable2.GetString(937297435);
                    }
                    return ScriptConvert.ToText(dayOfWeek);
                case 27:
                    return ScriptConvert.ToText(ValueConverter2.ToInt32(date.Value.DayOfWeek));
                case 28:
                    // Two-digit year, e.g. 2024 gives 24 and 2005 gives 5, which is padded to two
                    // characters.
                    return TextPadding.PadStart(ScriptConvert.ToText(date.Value.Year % 100), StringTable2.GetString(936671024), 2);
                }
            }
        }
        // A null token or a table miss ends here, and the token is embedded in the message.
        string message = ValueConverter2.Concat(ValueConverter2.Concat(StringTable2.GetString(935363970), token), StringTable2.GetString(935363990));
        int[] codes = new int[] { 302979532, 1547539107, 1648581351 };
        object[] parts = new object[] { StringTable2.GetString(935364017), StringTable2.GetString(935363910), StringTable2.GetString(935363926) };
        int[] flags = new int[] { 1981972957 };
        double[] numbers = new double[] { 101d };
        throw new ScriptException(message, (ErrorSource)null, new ErrorDetails(codes, parts, flags, numbers));
    }
    /// <summary>
    /// Copies literal text and replaces each marker-plus-token pair with FormatPattern's output. A
    /// pattern with no marker comes back unchanged.
    /// </summary>
    public static string ExpandTokens(DateValue date, string pattern) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        int start = 0;
        int index;
        while (true) {
            // The search resumes at start, so text already copied or consumed as a token is not
            // scanned again.
            index = StringHelper.IndexOf(pattern, StringTable2.GetString(936667323), new Optional<int>(start, true));
            if (index < 0) {
                break;
            }
            // Copies the literal run between the previous token and this marker.
            builder.Append(pattern, start, index - start);
            // The token is the single character right after the marker. A failing token propagates
            // FormatPattern's exception and discards the partial output.
            builder.Append(ScriptConvert.ToText(FormatPattern(date, StringHelper.Substring(pattern, index + 1, new Optional<int>(1, true)))));
            // Skips the one-character marker and its one-character token.
            start = index + 2;
        }
        // Appends whatever follows the last token, or the whole pattern if no marker was found.
        builder.Append(pattern, start, pattern.Length - start);
        return builder.ToString();
    }
    public static string FormatDate(DateValue date, string pattern) {
        // Same result as ExpandTokens with the same arguments.
        return ExpandTokens(date, pattern);
    }
}
