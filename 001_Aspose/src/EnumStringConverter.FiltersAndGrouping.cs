/*
 * Converts between Aspose.Cells enum values and the string tokens returned by StringTable.xjd, for
 * text alignment, dynamic filters, date-time grouping, chart display units, filter operators,
 * picture fill, mirroring and rectangle alignment, plus a small code-to-index table. Each writer
 * switches on the enum value and returns one table entry. Each reader narrows the candidates by
 * length and sometimes by one character, then confirms with exact string equality, and returns a
 * fixed default when nothing matches. The methods keep no state and can be called in any order;
 * they depend only on StringTable.xjd and on the writer and reader of a pair using the same keys.
 */
using System;
internal sealed partial class EnumStringConverter {
    /// <summary>
    /// Maps each named horizontal or vertical alignment to its table entry; any other value,
    /// including General, falls to the default and yields null, so callers must treat null as
    /// "nothing to write".
    /// </summary>
    internal static string AlignmentToString(Aspose.Cells.TextAlignmentType c) {
        switch (c) {
            case Aspose.Cells.TextAlignmentType.Left: return StringTable.xjd(-301214877);
            case Aspose.Cells.TextAlignmentType.Center: return StringTable.xjd(-301214888);
            case Aspose.Cells.TextAlignmentType.Right: return StringTable.xjd(-301214901);
            case Aspose.Cells.TextAlignmentType.Justify: return StringTable.xjd(-301189972);
            case Aspose.Cells.TextAlignmentType.Distributed: return StringTable.xjd(-301159398);
            case Aspose.Cells.TextAlignmentType.Top: return StringTable.xjd(-301258370);
            case Aspose.Cells.TextAlignmentType.Bottom: return StringTable.xjd(-301360273);
            default: return null;
        }
    }
    /// <summary>
    /// Reads an alignment token without regard to case, comparing against its own set of table keys
    /// rather than the ones AlignmentToString writes, and returns General when the token is not
    /// recognised.
    /// </summary>
    internal static Aspose.Cells.TextAlignmentType ParseTextAlignment2(string c) {
        // The input must be non-null because it is lowercased before anything else runs;
        // lowercasing first is what makes the match case-insensitive.
        string d = c.ToLowerInvariant();
        if (d!=null) {
            // Length and, for six characters, the first letter only pick which single comparison
            // runs; the equality test with the table entry decides the result, so a token of the
            // right length but different text still falls through to General.
            switch (d.Length) {
                case 6: switch (d[0]){
                    case 'b': if (d==StringTable.xjd(-301364608))return Aspose.Cells.TextAlignmentType.Bottom;break;
                    case 'c': if (d==StringTable.xjd(-301417452))return Aspose.Cells.TextAlignmentType.Center;break; 
                }break;
                case 4: if (d==StringTable.xjd(-301364575))return Aspose.Cells.TextAlignmentType.Left;break;
                case 5: if (d==StringTable.xjd(-301364588))return Aspose.Cells.TextAlignmentType.Right;break;
                case 7: if (d==StringTable.xjd(-301253104))return Aspose.Cells.TextAlignmentType.Justify;break;
                case 11: if (d==StringTable.xjd(-301253086))return Aspose.Cells.TextAlignmentType.Distributed;break;
                case 3: if (d==StringTable.xjd(-301364578))return Aspose.Cells.TextAlignmentType.Top;break;
            }
        }
        // Reached for any unmatched token, for example a seven-character string that differs from
        // the Justify entry.
        return Aspose.Cells.TextAlignmentType.General;
    }
    /// <summary>
    /// Turns a code string into a small integer index. Null input or any unrecognised string yields
    /// 11, and matching is case-sensitive.
    /// </summary>
    internal static int ParseCodeToIndex(string c) {
        if (c!=null) {
            switch (c.Length) {
                // Each of indexes 0 to 3 accepts two different three-character codes, grouped here
                // by first letter; IndexToCode writes back only one of each pair, so parsing is
                // many-to-one for these indexes.
                case 3: switch (c[0]){
                    case 'b': if (c==StringTable.xjd(-301194340))return 0;if (c==StringTable.xjd(-301194358))return 2;break;
                    case 'd': if (c==StringTable.xjd(-301075144))return 1;if (c==StringTable.xjd(-301075181))return 3;break;
                    case 'l': if (c==StringTable.xjd(-301367593))return 0;if (c==StringTable.xjd(-301075163))return 2;break;
                    case 't': if (c==StringTable.xjd(-301194328))return 1;if (c==StringTable.xjd(-301194330))return 3;break; 
                }break;
                // Seven-character codes are told apart by their last character, a digit from 1 to
                // 6, which picks the single entry to compare for indexes 4 to 9.
                case 7: switch (c[6]){
                    case '1': if (c==StringTable.xjd(-301075191))return 4;break;
                    case '2': if (c==StringTable.xjd(-301075077))return 5;break;
                    case '3': if (c==StringTable.xjd(-301075083))return 6;break;
                    case '4': if (c==StringTable.xjd(-301075097))return 7;break;
                    case '5': if (c==StringTable.xjd(-301075119))return 8;break;
                    case '6': if (c==StringTable.xjd(-301075133))return 9;break; 
                }break;
                case 5: switch (c[0]){
                    case 'h': if (c==StringTable.xjd(-301086019))return 10;break;
                    case 'p': if (c==StringTable.xjd(-301189986))return 12;break; 
                }break;
                // The code accepted here for index 11 is also what IndexToCode writes for 11, so
                // 11 round-trips the same way as the fallback value.
                case 8: if (c==StringTable.xjd(-301086039))return 11;break;
            }
        }
        // Fallback for null and for anything unmatched, so an unknown code reads as index 11
        // rather than raising an error.
        return 11;
    }
    /// <summary>
    /// Writes the code for an index. Indexes 0 to 11 come back unchanged through ParseCodeToIndex;
    /// for example 5 writes entry -301075077, and parsing that entry returns 5.
    /// </summary>
    internal static string IndexToCode(int c){
        switch(c){
            case 0: return StringTable.xjd(-301367593);
            case 1: return StringTable.xjd(-301075144);
            case 2: return StringTable.xjd(-301075163);
            case 3: return StringTable.xjd(-301075181);
            case 4: return StringTable.xjd(-301075191);
            case 5: return StringTable.xjd(-301075077);
            case 6: return StringTable.xjd(-301075083);
            case 7: return StringTable.xjd(-301075097);
            case 8: return StringTable.xjd(-301075119);
            case 9: return StringTable.xjd(-301075133);
            case 10: return StringTable.xjd(-301086019);
            case 11: return StringTable.xjd(-301086039);
            // Index 15 has its own code, and indexes 12 to 14 are not listed and fall to the
            // default.
            case 15: return StringTable.xjd(-301189986);
            // Any unlisted index, including negatives, writes the same code as index 0.
            default: return StringTable.xjd(-301367593);
        }
    }
    /// <summary>
    /// Reports whether a string starts or ends with a space, tab, carriage return or line feed;
    /// other Unicode whitespace is not checked. For example " a" and "a\n" give true, while "a b"
    /// gives false because only the two ends are tested.
    /// </summary>
    internal static bool HasSurroundingWhitespace(string c){
        if(c==null)return false;
        // An empty string has no first or last character to test, so it returns false before any
        // indexing can go out of range.
        if(c.Length==0)return false;
        if(c[0]==' '||c[0]=='\t'||c[0]=='\r'||c[0]=='\n')return true;
        // For a one-character string, both checks look at the same character.
        if(c[c.Length-1]==' '||c[c.Length-1]=='\t'||c[c.Length-1]=='\r'||c[c.Length-1]=='\n')return true;
        return false;
    }
    /// <summary>
    /// Writes the token for every dynamic filter listed, covering averages, relative periods,
    /// months, quarters, today, tomorrow, yesterday and year to date.
    /// </summary>
    internal static string DynamicFilterToString(Aspose.Cells.DynamicFilterType c) {
        switch (c) {
            case Aspose.Cells.DynamicFilterType.AboveAverage: return StringTable.xjd(-301144319);
            case Aspose.Cells.DynamicFilterType.BelowAverage: return StringTable.xjd(-301190006);
            case Aspose.Cells.DynamicFilterType.LastMonth: return StringTable.xjd(-301301773);
            case Aspose.Cells.DynamicFilterType.LastQuarter: return StringTable.xjd(-301189889);
            case Aspose.Cells.DynamicFilterType.LastWeek: return StringTable.xjd(-301301789);
            case Aspose.Cells.DynamicFilterType.LastYear: return StringTable.xjd(-301301986);
            case Aspose.Cells.DynamicFilterType.January: return StringTable.xjd(-301189907);
            case Aspose.Cells.DynamicFilterType.February: return StringTable.xjd(-301189916);
            case Aspose.Cells.DynamicFilterType.March: return StringTable.xjd(-301189933);
            case Aspose.Cells.DynamicFilterType.April: return StringTable.xjd(-301189942);
            case Aspose.Cells.DynamicFilterType.May: return StringTable.xjd(-301189951);
            case Aspose.Cells.DynamicFilterType.June: return StringTable.xjd(-301190088);
            case Aspose.Cells.DynamicFilterType.July: return StringTable.xjd(-301190089);
            case Aspose.Cells.DynamicFilterType.August: return StringTable.xjd(-301190098);
            case Aspose.Cells.DynamicFilterType.September: return StringTable.xjd(-301190107);
            case Aspose.Cells.DynamicFilterType.October: return StringTable.xjd(-301190116);
            case Aspose.Cells.DynamicFilterType.November: return StringTable.xjd(-301190134);
            case Aspose.Cells.DynamicFilterType.December: return StringTable.xjd(-301190144);
            case Aspose.Cells.DynamicFilterType.NextMonth: return StringTable.xjd(-301301796);
            case Aspose.Cells.DynamicFilterType.NextQuarter: return StringTable.xjd(-301190018);
            case Aspose.Cells.DynamicFilterType.NextWeek: return StringTable.xjd(-301301812);
            case Aspose.Cells.DynamicFilterType.NextYear: return StringTable.xjd(-301301896);
            case Aspose.Cells.DynamicFilterType.None: return StringTable.xjd(-301362347);
            case Aspose.Cells.DynamicFilterType.Quarter1: return StringTable.xjd(-301190036);
            case Aspose.Cells.DynamicFilterType.Quarter2: return StringTable.xjd(-301190053);
            case Aspose.Cells.DynamicFilterType.Quarter3: return StringTable.xjd(-301190062);
            case Aspose.Cells.DynamicFilterType.Quarter4: return StringTable.xjd(-301190071);
            case Aspose.Cells.DynamicFilterType.ThisMonth: return StringTable.xjd(-301301955);
            case Aspose.Cells.DynamicFilterType.ThisQuarter: return StringTable.xjd(-301190080);
            case Aspose.Cells.DynamicFilterType.ThisWeek: return StringTable.xjd(-301301971);
            case Aspose.Cells.DynamicFilterType.ThisYear: return StringTable.xjd(-301302001);
            case Aspose.Cells.DynamicFilterType.Today: return StringTable.xjd(-301340454);
            case Aspose.Cells.DynamicFilterType.Tomorrow: return StringTable.xjd(-301340458);
            case Aspose.Cells.DynamicFilterType.YearToDate: return StringTable.xjd(-301189706);
            case Aspose.Cells.DynamicFilterType.Yesterday: return StringTable.xjd(-301340502);
            // Unlisted values write the same entry as None, so ParseDynamicFilter reads them back
            // as None.
            default: return StringTable.xjd(-301362347);
        }
    }
    /// <summary>
    /// Reads a dynamic filter token case-sensitively. The length switch, then one character, select
    /// at most two comparisons, and null or unmatched input returns None.
    /// </summary>
    internal static Aspose.Cells.DynamicFilterType ParseDynamicFilter(string c) {
        if(c!=null)switch(c.Length){
            case 12: switch(c[0]){
                case 'a': if(c==StringTable.xjd(-301144319))return Aspose.Cells.DynamicFilterType.AboveAverage;break;
                case 'b': if(c==StringTable.xjd(-301190006))return Aspose.Cells.DynamicFilterType.BelowAverage;break;
            }break;
            case 9: switch(c[0]){
                case 'l': if(c==StringTable.xjd(-301301773))return Aspose.Cells.DynamicFilterType.LastMonth;break;
                case 'n': if(c==StringTable.xjd(-301301796))return Aspose.Cells.DynamicFilterType.NextMonth;break;
                case 't': if(c==StringTable.xjd(-301301955))return Aspose.Cells.DynamicFilterType.ThisMonth;break;
                case 'y': if(c==StringTable.xjd(-301340502))return Aspose.Cells.DynamicFilterType.Yesterday;break;
            }break;
            case 11: switch(c[0]){
                case 'l': if(c==StringTable.xjd(-301189889))return Aspose.Cells.DynamicFilterType.LastQuarter;break;
                case 'n': if(c==StringTable.xjd(-301190018))return Aspose.Cells.DynamicFilterType.NextQuarter;break;
                case 't': if(c==StringTable.xjd(-301190080))return Aspose.Cells.DynamicFilterType.ThisQuarter;break;
            }break;
            // Eight-character tokens are split on their second character; two entries share that
            // character in three of the branches, so both are compared in turn.
            case 8: switch(c[1]){
                case 'a': if(c==StringTable.xjd(-301301789))return Aspose.Cells.DynamicFilterType.LastWeek;if(c==StringTable.xjd(-301301986))return Aspose.Cells.DynamicFilterType.LastYear;break;
                case 'e': if(c==StringTable.xjd(-301301812))return Aspose.Cells.DynamicFilterType.NextWeek;if(c==StringTable.xjd(-301301896))return Aspose.Cells.DynamicFilterType.NextYear;break;
                case 'h': if(c==StringTable.xjd(-301301971))return Aspose.Cells.DynamicFilterType.ThisWeek;if(c==StringTable.xjd(-301302001))return Aspose.Cells.DynamicFilterType.ThisYear;break;
                case 'o': if(c==StringTable.xjd(-301340458))return Aspose.Cells.DynamicFilterType.Tomorrow;break;
            }break;
            // Two-character tokens are split on the second character, a digit; for 1 to 4 a month
            // entry and a quarter entry share that digit and are both tried, month first.
            case 2: switch(c[1]){
                case '1': if(c==StringTable.xjd(-301189907))return Aspose.Cells.DynamicFilterType.January;if(c==StringTable.xjd(-301190036))return Aspose.Cells.DynamicFilterType.Quarter1;break;
                case '2': if(c==StringTable.xjd(-301189916))return Aspose.Cells.DynamicFilterType.February;if(c==StringTable.xjd(-301190053))return Aspose.Cells.DynamicFilterType.Quarter2;break;
                case '3': if(c==StringTable.xjd(-301189933))return Aspose.Cells.DynamicFilterType.March;if(c==StringTable.xjd(-301190062))return Aspose.Cells.DynamicFilterType.Quarter3;break;
                case '4': if(c==StringTable.xjd(-301189942))return Aspose.Cells.DynamicFilterType.April;if(c==StringTable.xjd(-301190071))return Aspose.Cells.DynamicFilterType.Quarter4;break;
                case '5': if(c==StringTable.xjd(-301189951))return Aspose.Cells.DynamicFilterType.May;break;
                case '6': if(c==StringTable.xjd(-301190088))return Aspose.Cells.DynamicFilterType.June;break;
                case '7': if(c==StringTable.xjd(-301190089))return Aspose.Cells.DynamicFilterType.July;break;
                case '8': if(c==StringTable.xjd(-301190098))return Aspose.Cells.DynamicFilterType.August;break;
                case '9': if(c==StringTable.xjd(-301190107))return Aspose.Cells.DynamicFilterType.September;break;
            }break;
            // Three-character tokens are split on their third character, 0, 1 or 2, giving the
            // last three months.
            case 3: switch(c[2]){
                case '0': if(c==StringTable.xjd(-301190116))return Aspose.Cells.DynamicFilterType.October;break;
                case '1': if(c==StringTable.xjd(-301190134))return Aspose.Cells.DynamicFilterType.November;break;
                case '2': if(c==StringTable.xjd(-301190144))return Aspose.Cells.DynamicFilterType.December;break;
            }break;
            // Five and ten characters each have only one candidate, so no character switch is
            // needed.
            case 5: if(c==StringTable.xjd(-301340454))return Aspose.Cells.DynamicFilterType.Today;break;
            case 10: if(c==StringTable.xjd(-301189706))return Aspose.Cells.DynamicFilterType.YearToDate;break;
        }
        // Also returned for a token whose length matches a branch but whose text differs from
        // every entry in it.
        return Aspose.Cells.DynamicFilterType.None;
    }
    /// <summary>
    /// Writes a date-time grouping unit; any unlisted value writes the same entry as Day.
    /// </summary>
    internal static string DateTimeGroupingToString(Aspose.Cells.DateTimeGroupingType c) {
        switch (c) {
            case Aspose.Cells.DateTimeGroupingType.Day: return StringTable.xjd(-301452498);
            case Aspose.Cells.DateTimeGroupingType.Hour: return StringTable.xjd(-301320087);
            case Aspose.Cells.DateTimeGroupingType.Minute: return StringTable.xjd(-301320090);
            case Aspose.Cells.DateTimeGroupingType.Month: return StringTable.xjd(-301305225);
            case Aspose.Cells.DateTimeGroupingType.Second: return StringTable.xjd(-301320111);
            case Aspose.Cells.DateTimeGroupingType.Year: return StringTable.xjd(-301304929);
            default: return StringTable.xjd(-301452498);
        }
    }
    /// <summary>
    /// Compares the token against each unit's entry in turn, case-sensitively. String equality is
    /// used, so null input falls through without throwing and, like any unknown token, gives Day.
    /// </summary>
    internal static Aspose.Cells.DateTimeGroupingType ParseDateTimeGrouping(string c) {
        if(c==StringTable.xjd(-301452498))return Aspose.Cells.DateTimeGroupingType.Day;
        if(c==StringTable.xjd(-301320087))return Aspose.Cells.DateTimeGroupingType.Hour;
        if(c==StringTable.xjd(-301320090))return Aspose.Cells.DateTimeGroupingType.Minute;
        if(c==StringTable.xjd(-301305225))return Aspose.Cells.DateTimeGroupingType.Month;
        if(c==StringTable.xjd(-301320111))return Aspose.Cells.DateTimeGroupingType.Second;
        if(c==StringTable.xjd(-301304929))return Aspose.Cells.DateTimeGroupingType.Year;
        return Aspose.Cells.DateTimeGroupingType.Day;
    }
    /// <summary>
    /// Reads a chart display unit token case-sensitively; null, an empty string and any unmatched
    /// token all give None.
    /// </summary>
    internal static Aspose.Cells.Charts.DisplayUnitType ParseDisplayUnit(string c) {
        if (c==null) return Aspose.Cells.Charts.DisplayUnitType.None;
        if (c!= null) switch(c.Length) {
    // Eight-character tokens are told apart by the first letter, choosing between the hundreds,
    // millions and billions entries.
    case 8: switch (c[0]) {
        case 'h': if (c==StringTable.xjd(-301189723))return Aspose.Cells.Charts.DisplayUnitType.Hundreds;break;
        case 'm': if (c==StringTable.xjd(-301189738))return Aspose.Cells.Charts.DisplayUnitType.Millions;break;
        case 'b': if (c==StringTable.xjd(-301189753))return Aspose.Cells.Charts.DisplayUnitType.Billions;break;
    }break;
    // Nine-character tokens are split on the second character, because thousands and trillions may
    // share a first letter.
    case 9: switch (c[1]) {
        case 'h': if (c==StringTable.xjd(-301125580))return Aspose.Cells.Charts.DisplayUnitType.Thousands;break;
        case 'r': if (c==StringTable.xjd(-301189648))return Aspose.Cells.Charts.DisplayUnitType.Trillions;break;
    }break;
    case 12: if (c==StringTable.xjd(-301189664))return Aspose.Cells.Charts.DisplayUnitType.TenThousands;break;
    case 16: if (c==StringTable.xjd(-301189675))return Aspose.Cells.Charts.DisplayUnitType.HundredThousands;break;
    case 11: if (c==StringTable.xjd(-301189826))return Aspose.Cells.Charts.DisplayUnitType.TenMillions;break;
    case 15: if (c==StringTable.xjd(-301189844))return Aspose.Cells.Charts.DisplayUnitType.HundredMillions;break;
    case 10: if (c==StringTable.xjd(-301334420))return Aspose.Cells.Charts.DisplayUnitType.Percentage;break;
}
        return Aspose.Cells.Charts.DisplayUnitType.None;
    }
    /// <summary>
    /// Writes a display unit token. None and any unlisted value write an empty string, which
    /// ParseDisplayUnit reads back as None.
    /// </summary>
    internal static string DisplayUnitToString(Aspose.Cells.Charts.DisplayUnitType c) {
        switch (c) {
            case Aspose.Cells.Charts.DisplayUnitType.Hundreds: return StringTable.xjd(-301189723);
            case Aspose.Cells.Charts.DisplayUnitType.Thousands: return StringTable.xjd(-301125580);
            case Aspose.Cells.Charts.DisplayUnitType.TenThousands: return StringTable.xjd(-301189664);
            case Aspose.Cells.Charts.DisplayUnitType.HundredThousands: return StringTable.xjd(-301189675);
            case Aspose.Cells.Charts.DisplayUnitType.Millions: return StringTable.xjd(-301189738);
            case Aspose.Cells.Charts.DisplayUnitType.TenMillions: return StringTable.xjd(-301189826);
            case Aspose.Cells.Charts.DisplayUnitType.HundredMillions: return StringTable.xjd(-301189844);
            case Aspose.Cells.Charts.DisplayUnitType.Billions: return StringTable.xjd(-301189753);
            case Aspose.Cells.Charts.DisplayUnitType.Trillions: return StringTable.xjd(-301189648);
            case Aspose.Cells.Charts.DisplayUnitType.Percentage: return StringTable.xjd(-301334420);
            default: return string.Empty;
        }
    }
    /// <summary>
    /// Writes the token for an off, auto or on state; any other value writes the auto entry,
    /// matching ParseTriState's fallback.
    /// </summary>
    internal static string TriStateToString(GradientKind2 c) {
        switch (c) {
            case GradientKind2.Off: return StringTable.xjd(-301354248);
            case GradientKind2.Auto: return StringTable.xjd(-301286114);
            case GradientKind2.On: return StringTable.xjd(-301264466);
            default: return StringTable.xjd(-301286114);
        }
    }
    /// <summary>
    /// Writes a filter comparison token for the five inequality operators only. Equal, None and any
    /// other value return null, so callers must handle a missing token.
    /// </summary>
    internal static string FilterOperatorToString(Aspose.Cells.FilterOperatorType c) {
        switch (c) {
            case Aspose.Cells.FilterOperatorType.GreaterThan: return StringTable.xjd(-301194889);
            case Aspose.Cells.FilterOperatorType.GreaterOrEqual: return StringTable.xjd(-301195000);
            case Aspose.Cells.FilterOperatorType.LessThan: return StringTable.xjd(-301194929);
            case Aspose.Cells.FilterOperatorType.LessOrEqual: return StringTable.xjd(-301194907);
            case Aspose.Cells.FilterOperatorType.NotEqual: return StringTable.xjd(-301194814);
            default: return null;
        }
    }
    /// <summary>
    /// Reads a filter operator token case-sensitively, grouped by length. Unlike the writer, it
    /// also recognises Equal and None, and it returns Equal for null or unknown text.
    /// </summary>
    internal static Aspose.Cells.FilterOperatorType ParseFilterOperator(string c) {
        if(c!=null)switch(c.Length){
            // Eight-character tokens are told apart by the first letter, choosing between
            // less-than and not-equal.
            case 8: switch(c[0]){
                case 'l': if(c==StringTable.xjd(-301194929))return Aspose.Cells.FilterOperatorType.LessThan;break;
                case 'n': if(c==StringTable.xjd(-301194814))return Aspose.Cells.FilterOperatorType.NotEqual;break;
            }break;
            case 11: if(c==StringTable.xjd(-301194889))return Aspose.Cells.FilterOperatorType.GreaterThan;break;
            case 18: if(c==StringTable.xjd(-301195000))return Aspose.Cells.FilterOperatorType.GreaterOrEqual;break;
            case 15: if(c==StringTable.xjd(-301194907))return Aspose.Cells.FilterOperatorType.LessOrEqual;break;
            case 5: if(c==StringTable.xjd(-301194980))return Aspose.Cells.FilterOperatorType.Equal;break;
            // This None token uses the same table key as MirrorType.None, so both enums read and
            // write the same string for None.
            case 4: if(c==StringTable.xjd(-301365065))return Aspose.Cells.FilterOperatorType.None;break;
        }
        // The fallback is Equal, not None, so a missing or unrecognised operator is read as an
        // equality test.
        return Aspose.Cells.FilterOperatorType.Equal;
    }
    /// <summary>
    /// Tests the off entry, then on, then auto; anything else, including null, gives Auto, so the
    /// auto test only documents the token.
    /// </summary>
    internal static GradientKind2 ParseTriState(string c){
        if(c==StringTable.xjd(-301354248))return GradientKind2.Off;
        if(c==StringTable.xjd(-301264466))return GradientKind2.On;
        if(c==StringTable.xjd(-301286114))return GradientKind2.Auto;
        return GradientKind2.Auto;
    }
    /// <summary>
    /// Writes a picture fill mode; unlisted values write the stretch entry, which ParseFillPicture
    /// reads back as Stretch.
    /// </summary>
    internal static string FillPictureToString(Aspose.Cells.Drawing.FillPictureType c) {
        switch(c){
            case Aspose.Cells.Drawing.FillPictureType.Stack: return StringTable.xjd(-301189866);
            case Aspose.Cells.Drawing.FillPictureType.Stretch: return StringTable.xjd(-301321023);
            case Aspose.Cells.Drawing.FillPictureType.StackAndScale: return StringTable.xjd(-301189886);
            default: return StringTable.xjd(-301321023);
        }
    }
    /// <summary>
    /// Null or unknown input gives Stretch, the same default the writer uses.
    /// </summary>
    internal static Aspose.Cells.Drawing.FillPictureType ParseFillPicture(string c) {
        if(c==StringTable.xjd(-301189866))return Aspose.Cells.Drawing.FillPictureType.Stack;
        if(c==StringTable.xjd(-301321023))return Aspose.Cells.Drawing.FillPictureType.Stretch;
        if(c==StringTable.xjd(-301189886))return Aspose.Cells.Drawing.FillPictureType.StackAndScale;
        return Aspose.Cells.Drawing.FillPictureType.Stretch;
    }
    /// <summary>
    /// Writes a mirror setting; None and any unlisted value write the same entry.
    /// </summary>
    internal static string MirrorToString(Aspose.Cells.Drawing.MirrorType c) {
        switch(c){
            case Aspose.Cells.Drawing.MirrorType.Horizonal: return StringTable.xjd(-301208323);
            case Aspose.Cells.Drawing.MirrorType.Vertical: return StringTable.xjd(-301255337);
            case Aspose.Cells.Drawing.MirrorType.Both: return StringTable.xjd(-301149071);
            case Aspose.Cells.Drawing.MirrorType.None: return StringTable.xjd(-301365065);
            default: return StringTable.xjd(-301365065);
        }
    }
    /// <summary>
    /// Unknown or null input gives None, so a round trip through MirrorToString always returns a
    /// listed value.
    /// </summary>
    internal static Aspose.Cells.Drawing.MirrorType ParseMirror(string c) {
        if(c==StringTable.xjd(-301208323))return Aspose.Cells.Drawing.MirrorType.Horizonal;
        if(c==StringTable.xjd(-301255337))return Aspose.Cells.Drawing.MirrorType.Vertical;
        if(c==StringTable.xjd(-301149071))return Aspose.Cells.Drawing.MirrorType.Both;
        if(c==StringTable.xjd(-301365065))return Aspose.Cells.Drawing.MirrorType.None;
        return Aspose.Cells.Drawing.MirrorType.None;
    }
    /// <summary>
    /// Writes a rectangle alignment token for the nine listed positions, covering the corners, the
    /// edges and the centre.
    /// </summary>
    internal static string RectangleAlignmentToString(Aspose.Cells.Drawing.RectangleAlignmentType c) {
        switch(c){
            case Aspose.Cells.Drawing.RectangleAlignmentType.Bottom: return StringTable.xjd(-301371544);
            case Aspose.Cells.Drawing.RectangleAlignmentType.BottomLeft: return StringTable.xjd(-301111574);
            case Aspose.Cells.Drawing.RectangleAlignmentType.BottomRight: return StringTable.xjd(-301455098);
            case Aspose.Cells.Drawing.RectangleAlignmentType.Center: return StringTable.xjd(-301432547);
            case Aspose.Cells.Drawing.RectangleAlignmentType.Left: return StringTable.xjd(-301432565);
            case Aspose.Cells.Drawing.RectangleAlignmentType.Right: return StringTable.xjd(-301432573);
            case Aspose.Cells.Drawing.RectangleAlignmentType.Top: return StringTable.xjd(-301371552);
            case Aspose.Cells.Drawing.RectangleAlignmentType.TopLeft: return StringTable.xjd(-301111658);
            case Aspose.Cells.Drawing.RectangleAlignmentType.TopRight: return StringTable.xjd(-301410845);
            // Unlisted values write the same entry as Top.
            default: return StringTable.xjd(-301371552);
        }
    }
}
