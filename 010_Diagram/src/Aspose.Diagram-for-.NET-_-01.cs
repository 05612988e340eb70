/*
 * Turns parsed sheet data into diagram objects. UserSectionReader fills an
 * Aspose.Diagram.UserCollection from User, value and prompt rows. ConnectionBuilder sets a
 * connection's ID and names from its binary sheet header and a style collection. MasterImporter
 * copies a master into a target diagram together with the style sheets that its page sheet and
 * shapes reference, moving clashing IDs. ValueFormatter is a static helper that formats and parses
 * numbers, dates and booleans with either the invariant or the current culture; its tolerant
 * parsers return NaN, 0, int.MinValue or DateTime.MinValue instead of throwing. UserSectionReader
 * keeps the user it read most recently in a field, so value and prompt rows only work after a User
 * row.
 */
using System;
/// <summary>
/// Reads one section of rows into the target user collection. Each User row creates and adds a new
/// user, and the value and prompt rows after it update that user until the next User row replaces
/// it.
/// </summary>
internal sealed class UserSectionReader : TextSheetWriter
{
    /// <summary>
    /// The user most recently created by ReadUserRow. It is null until the first User row, so
    /// ReadValueRow and ReadPromptRow must not run before one.
    /// </summary>
    private Aspose.Diagram.User currentUser;
    /// <summary>
    /// The collection passed to the constructor. Every User row is added to it, and the number that
    /// Add returns sets that user's ID.
    /// </summary>
    private Aspose.Diagram.UserCollection users;
    public UserSectionReader(ParentContext loads, Aspose.Diagram.UserCollection target, DisposableBase loaddat) : base(loads, loaddat)
    {
        this.users = target;
    }
    /// <summary>
    /// Runs its own token loop over a fresh TokenReader. It keeps reading while ReaderHelper.dst
    /// accepts the reader for the section key, and hands each matching token to one of the three
    /// row readers.
    /// </summary>
    protected override void OnEnd()
    {
        // The reader is seeded with an empty string through ooh before the first dst call.
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        while (ReaderHelper.dst(reader, StringTable.GetString2(-231419257)))
        {
            // reader.ooh() is called again for each comparison, not stored, so the three keys are
            // tested in this order against the current token; a token that matches none of them
            // does nothing.
            if (reader.ooh() == StringTable.GetString2(-231419251))
            {
                this.ReadUserRow();
            }
            else if (reader.ooh() == StringTable.GetString2(-231412614))
            {
                this.ReadValueRow();
            }
            else if (reader.ooh() == StringTable.GetString2(-231412635))
            {
                this.ReadPromptRow();
            }
        }
    }
    /// <summary>
    /// Registers a MethodInvoker on this reader with the table from qgd(), once for each of the
    /// three row keys that OnEnd also tests.
    /// </summary>
    protected void RegisterRowHandlers()
    {
        this.qgd().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301245)) });
        this.qgd().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)) });
        this.qgd().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)) });
    }
    /// <summary>
    /// Empty override: this reader does its work in OnEnd and the row methods.
    /// </summary>
    protected override void OnProcess()
    {
    }
    /// <summary>
    /// Creates a user from qge() and reads Name, Del and NameU through qgf().dsr. For each field it
    /// passes the user's current value as the fallback, so a missing field keeps the constructor's
    /// default.
    /// </summary>
    public void ReadUserRow()
    {
        this.currentUser = new Aspose.Diagram.User(this.qge());
        this.currentUser.Name = this.qgf().dsr(StringTable.GetString2(-231375560), this.currentUser.Name);
        this.currentUser.Del = this.qgf().dsr(StringTable.GetString2(-231419205), this.currentUser.Del);
        this.currentUser.NameU = this.qgf().dsr(StringTable.GetString2(-231419542), this.currentUser.NameU);
        // The ID is one more than what users.Add returns, so a return of 0 gives ID 1. The user is
        // added before the name fallback below runs.
        this.currentUser.ID = this.users.Add(this.currentUser) + 1;
        // When NameU has text and Name is null or empty, Name takes NameU's value. NameU must be
        // non-null here because its Length is read directly.
        if (this.currentUser.NameU.Length > 0)
        {
            if (this.currentUser.Name == null || this.currentUser.Name.Length == 0)
            {
                this.currentUser.Name = this.currentUser.NameU;
            }
        }
    }
    /// <summary>
    /// Passes the current user's Value.Ufev to qgd and then reads Val, with the existing Val as the
    /// fallback. It needs an earlier User row, since currentUser is dereferenced without a check.
    /// </summary>
    public void ReadValueRow()
    {
        this.qgd(this.currentUser.Value.Ufev);
        this.currentUser.Value.Val = this.qgf().dsr(StringTable.GetString2(-231423295), this.currentUser.Value.Val);
    }
    /// <summary>
    /// Hands the current user's Prompt to qgd. Like ReadValueRow, it relies on a User row having
    /// already set currentUser.
    /// </summary>
    public void ReadPromptRow()
    {
        this.qgd(this.currentUser.Prompt);
    }
}
/// <summary>
/// Record type whose only specialization is the fixed name that RecordName returns; both
/// constructors pass their arguments straight to BaseRecord.
/// </summary>
internal sealed class NamedChunk2 : BaseRecord
{
    public NamedChunk2(byte[] content, int pClass, ShapeTextResolver parent) : base(content, pClass, parent)
    {
    }
    public NamedChunk2(int shapeId, int shapeClass, int shapeTypeId, ShapeTextResolver parent) : base(shapeId, shapeClass, shapeTypeId, parent)
    {
    }
    protected override string RecordName()
    {
        return StringTable.GetString2(-231373264);
    }
}
/// <summary>
/// Connection sheet builder that also keeps a style collection, used only to look up names for the
/// connection's ID.
/// </summary>
internal sealed class ConnectionBuilder : ConnectionSheet
{
    private StyleCollection2 styleCollection;
    public ConnectionBuilder(DocumentContext2 context, Aspose.Diagram.Connection connection, BlockSegment data, StyleCollection2 styles, LocalizedNameCollection localizedNames) : base(context, connection, data, localizedNames)
    {
        this.styleCollection = styles;
    }
    /// <summary>
    /// Copies the header's vba() value into the connection's ID, then looks up the same value in
    /// the style collection. If an entry exists, its GetName and GetValue go to Name and NameU;
    /// otherwise the names are left as they were.
    /// </summary>
    protected override void OnWriteHeader()
    {
        this.GetConnection().ID = this.GetSheet().GetHeader().vba();
        EntryData entry = styleCollection.FindById(this.GetSheet().GetHeader().vba());
        if (entry != null)
        {
            this.GetConnection().Name = entry.GetName();
            this.GetConnection().NameU = entry.GetValue();
        }
    }
    /// <summary>
    /// Looks the connection up through irj().Connections.adby using the ID set in OnWriteHeader. It
    /// returns null instead of throwing when irj() or its Connections is null.
    /// </summary>
    protected override Aspose.Diagram.Connection __nbce395bad264e447864552d4()
    {
        Aspose.Diagram.Connection connection = this.irj() == null || this.irj().Connections == null ? null : this.irj().Connections.adby(this.GetConnection().ID);
        return connection;
    }
}
/// <summary>
/// Static helpers that convert numbers, dates and booleans to and from text. ParseLong,
/// ParseDateExact, ParseBool and the Strict parsers throw on bad input, while the other parsers
/// signal failure with NaN, 0, false, int.MinValue or DateTime.MinValue. Methods that name
/// CurrentCulture, the flag and pattern double formatters, ParseCurrency and the culture getters
/// follow the thread's current culture; the rest use the invariant culture.
/// </summary>
[NameHint("Manual porting by design.")]
internal sealed class ValueFormatter
{
    /// <summary>
    /// Private constructor: every member is static, so the class is only used through them.
    /// </summary>
    private ValueFormatter()
    {
    }
    /// <summary>
    /// Each date and time formatter applies a custom pattern from the string table under the
    /// invariant culture, so the output does not change with regional settings.
    /// </summary>
    public static string FormatDate(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231306736), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatTime(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231306501), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatDateTime(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231398551), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatDateShort(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231398760), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatTimeOfDay(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231306531), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatDateCompact(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231306578), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatDateTimeCompact(System.DateTime value)
    {
        return value.ToString(StringTable.GetString2(-231306569), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static System.DateTime ParseDate(string value)
    {
        return ParseDate(value, System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Formats with a string-table pattern and then deletes only the last ':' of the result. If the
    /// text has no ':', LastIndexOf returns -1 and String.Remove throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string FormatTimeZoneOffset(System.DateTime value)
    {
        string v = value.ToString(StringTable.GetString2(-231306595), System.Globalization.DateTimeFormatInfo.InvariantInfo);
        v = v.Remove(v.LastIndexOf(':'), 1);
        return v;
    }
    /// <summary>
    /// Uses the same pattern key as FormatTimeZoneOffset, with no colon handling. ParseExact throws
    /// FormatException unless the text matches the pattern exactly.
    /// </summary>
    public static System.DateTime ParseDateExact(string value)
    {
        return System.DateTime.ParseExact(value, StringTable.GetString2(-231306595), System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }
    public static string FormatInt(int value)
    {
        return FormatIntInvariant(value);
    }
    /// <summary>
    /// Text that fails to parse reaches DataConversionHelper.TruncateToInt32 as 0 through
    /// ParseDoubleOrZero.
    /// </summary>
    public static int ParseIntRounded(string value)
    {
        return DataConversionHelper.TruncateToInt32(ParseDoubleOrZero(value));
    }
    /// <summary>
    /// Every failure becomes 0. Because NaN is the failure marker, the literal text "NaN", which
    /// parses successfully, also gives 0.
    /// </summary>
    public static double ParseDoubleOrZero(string value)
    {
        double v = ParseDoubleOrNaN(value);
        if (!System.Double.IsNaN(v))
        {
            return v;
        }
        return 0;
    }
    /// <summary>
    /// Int64.Parse with the default Integer style accepts surrounding whitespace and a leading
    /// sign. It throws FormatException on other text and OverflowException beyond the long range.
    /// </summary>
    public static long ParseLong(string value)
    {
        return System.Int64.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// NumberStyles.Float accepts whitespace, a leading sign, a '.' decimal point and an exponent,
    /// but no group separators. So "1e3" gives 1000, while "1,000" gives NaN.
    /// </summary>
    public static double ParseDoubleOrNaN(string value)
    {
        double parsed;
        if (!System.Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsed))
        {
            return System.Double.NaN;
        }
        return parsed;
    }
    /// <summary>
    /// Follows the same rules as ParseDoubleOrNaN but with the current culture's decimal separator,
    /// so "1,5" parses as 1.5 only where that culture uses ','.
    /// </summary>
    public static double ParseDoubleCurrentCulture(string value)
    {
        double parsed;
        if (!System.Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out parsed))
        {
            return System.Double.NaN;
        }
        return parsed;
    }
    /// <summary>
    /// NumberStyles.None allows digits only: "123" is true, while "-1", " 1" and "1.5" are false.
    /// </summary>
    public static bool IsPlainNumber(string value)
    {
        double i;
        return System.Double.TryParse(value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out i);
    }
    /// <summary>
    /// Parses with NumberStyles.Integer into a double, so digits beyond the int range still parse,
    /// then converts through DataConversionHelper.TruncateToInt32. Since int.MinValue marks
    /// failure, callers cannot tell a failure from text that converts to int.MinValue.
    /// </summary>
    public static int ParseIntOrMinValue(string value)
    {
        double parsed;
        if (!System.Double.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsed))
        {
            return int.MinValue;
        }
        return DataConversionHelper.TruncateToInt32(parsed);
    }
    /// <summary>
    /// Accepts hex digits, optionally after one of two string-table prefixes. A prefixed value must
    /// be at least 3 characters long and loses its first two characters before parsing. result is 0
    /// whenever false is returned, and a null value throws at StartsWith.
    /// </summary>
    public static bool TryParseHexInt(string value, out int result)
    {
        result = 0;
        if (value.StartsWith(StringTable.GetString2(-231306891)) || value.StartsWith(StringTable.GetString2(-231306930)))
        {
            if (value.Length < 3)
            {
                return false;
            }
            value = value.Substring(2);
        }
        int parsed;
        if (System.Int32.TryParse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out parsed))
        {
            result = parsed;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drops one trailing character at a time until ParseIntOrMinValue succeeds. For example,
    /// "42px" fails, "42p" fails, and then "42" gives 42. Empty text, or text with no parsable
    /// prefix, returns int.MinValue; each attempt reparses the whole remaining string.
    /// </summary>
    public static int ParseLeadingInt(string value)
    {
        int r = int.MinValue;
        while (value.Length > 0)
        {
            r = ParseIntOrMinValue(value);
            if (r != int.MinValue)
            {
                break;
            }
            value = value.Substring(0, value.Length - 1);
        }
        return r;
    }
    /// <summary>
    /// NumberStyles.Currency allows the current culture's currency symbol, group separators and
    /// parentheses for negatives; any failure gives NaN.
    /// </summary>
    public static double ParseCurrency(string value)
    {
        double parsed;
        if (!System.Double.TryParse(value, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture, out parsed))
        {
            return System.Double.NaN;
        }
        return parsed;
    }
    public static System.DateTime ParseDateCurrentCulture(string value)
    {
        return ParseDate(value, System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// Shared by ParseDate and ParseDateCurrentCulture. AdjustToUniversal converts a parsed value
    /// that carries an offset or zone to UTC, and any failure, null included, returns
    /// DateTime.MinValue.
    /// </summary>
    private static System.DateTime ParseDate(string value, System.Globalization.CultureInfo culture)
    {
        System.DateTime parsed;
        if (!System.DateTime.TryParse(value, culture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsed))
        {
            return System.DateTime.MinValue;
        }
        return parsed;
    }
    /// <summary>
    /// The three strict parsers throw FormatException or OverflowException instead of returning a
    /// marker. The hex one takes bare hex digits, with no prefix.
    /// </summary>
    public static int ParseIntStrict(string value)
    {
        return System.Int32.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
    }
    public static long ParseLongStrict(string value)
    {
        return System.Int64.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
    }
    public static int ParseHexIntStrict(string value)
    {
        return System.Int32.Parse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Returns int.MinValue on failure. Because HexNumber reads "80000000" as int.MinValue, that
    /// input looks the same as a failure.
    /// </summary>
    public static int TryParseHexIntOrMin(string value)
    {
        int parsed;
        if (!System.Int32.TryParse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out parsed))
        {
            return int.MinValue;
        }
        return parsed;
    }
    /// <summary>
    /// Boolean.Parse accepts True or False in any letter case, with surrounding whitespace, and
    /// throws on anything else.
    /// </summary>
    public static bool ParseBool(string value)
    {
        return System.Boolean.Parse(value);
    }
    public static string FormatBool(bool value)
    {
        if (!value)
        {
            return StringTable.GetString2(-231345144);
        }
        return StringTable.GetString2(-231429954);
    }
    public static string FormatIntInvariant(int value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatLongInvariant(long value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// These int formatters differ only in the custom string-table pattern they apply, each with
    /// the invariant culture.
    /// </summary>
    public static string FormatIntMinimal(int value)
    {
        return value.ToString(StringTable.GetString2(-231306937), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntWide(int value)
    {
        return value.ToString(StringTable.GetString2(-231306920), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntNarrow(int value)
    {
        return value.ToString(StringTable.GetString2(-231306927), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Appends value to pad and then inserts at most paddingSize minus its digit count filler
    /// characters in front of the digits. start is moved past a leading '-' so the filler goes
    /// between the sign and the digits. Example: 42 with size 3 leaves 3 - 2 = 1, so case 1 inserts
    /// '0' and gives "042".
    /// </summary>
    public static void AppendPaddedInt(int value, int paddingSize, System.Text.StringBuilder pad)
    {
        int start = pad.Length;
        pad.Append(value);
        // For -7 with size 3, the appended text is "-7", start moves onto the digit, and
        // paddingSize becomes 3 - 1 = 2.
        if (value < 0)
        {
            start++;
        }
        paddingSize -= pad.Length - start;
        switch (paddingSize)
        {
            case 1:
            {
                pad.Insert(start, '0');
                break;
            }

            case 2:
            {
                pad.Insert(start, StringTable.GetString2(-231306966));
                break;
            }

            case 3:
            {
                pad.Insert(start, StringTable.GetString2(-231306973));
                break;
            }

            case 4:
            {
                pad.Insert(start, StringTable.GetString2(-231306955));
                break;
            }

            case 5:
            {
                pad.Insert(start, StringTable.GetString2(-231344311));
                break;
            }

            case 6:
            {
                pad.Insert(start, StringTable.GetString2(-231307000));
                break;
            }

            case 7:
            {
                pad.Insert(start, StringTable.GetString2(-231306979));
                break;
            }

            case 8:
            {
                pad.Insert(start, StringTable.GetString2(-231306989));
                break;
            }

            case 9:
            {
                pad.Insert(start, StringTable.GetString2(-231306782));
                break;
            }

            case 10:
            {
                pad.Insert(start, StringTable.GetString2(-231306766));
                break;
            }

            case 0:
            {
                break;
            }

            // A negative count means the number is already wider than paddingSize, so it is left
            // unchanged. For counts above 10, the digits are cut off, that many '0' characters are
            // appended, and the digits are put back; size 13 for 5 gives twelve zeros before "5".
            default:
            {
                if (paddingSize < 0)
                {
                    return;
                }
                string str = pad.ToString(start, pad.Length - start);
                pad.Length = start;
                for (; paddingSize > 0; paddingSize--)
                {
                    pad.Append('0');
                }
                pad.Append(str);
                break;
            }
        }
    }
    public static string FormatIntSigned(int value)
    {
        return value.ToString(StringTable.GetString2(-231306813), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Zero formats as an empty string, and any other value as invariant digits.
    /// </summary>
    public static string FormatIntOrEmpty(int value)
    {
        if (value != 0)
        {
            return FormatIntInvariant(value);
        }
        return string.Empty;
    }
    /// <summary>
    /// Seven more int formats, each a fixed string-table pattern applied with the invariant
    /// culture.
    /// </summary>
    public static string FormatIntStyleOne(int value)
    {
        return value.ToString(StringTable.GetString2(-231420291), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleTwo(int value)
    {
        return value.ToString(StringTable.GetString2(-231430647), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleThree(int value)
    {
        return value.ToString(StringTable.GetString2(-231385079), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleFour(int value)
    {
        return value.ToString(StringTable.GetString2(-231458914), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleFive(int value)
    {
        return value.ToString(StringTable.GetString2(-231306795), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleSix(int value)
    {
        return value.ToString(StringTable.GetString2(-231306834), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatIntStyleSeven(int value)
    {
        return value.ToString(StringTable.GetString2(-231306841), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Default ToString format with the invariant culture, so the decimal point is always '.'.
    /// </summary>
    public static string FormatDoubleInvariant(double value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// A maxFraction from 0 to 10 picks a fixed pattern from the string table. Any other value
    /// builds one from the case-0 pattern followed by maxFraction '#' characters, so 12 appends
    /// twelve '#'. A negative maxFraction makes new string('#', n) throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string FormatDoubleDigits(double value, int maxFraction)
    {
        switch (maxFraction)
        {
            case 0:
                return value.ToString(StringTable.GetString2(-231351044), System.Globalization.CultureInfo.InvariantCulture);
            case 1:
                return value.ToString(StringTable.GetString2(-231351051), System.Globalization.CultureInfo.InvariantCulture);
            case 2:
                return value.ToString(StringTable.GetString2(-231351089), System.Globalization.CultureInfo.InvariantCulture);
            case 3:
                return value.ToString(StringTable.GetString2(-231351102), System.Globalization.CultureInfo.InvariantCulture);
            case 4:
                return value.ToString(StringTable.GetString2(-231351082), System.Globalization.CultureInfo.InvariantCulture);
            case 5:
                return value.ToString(StringTable.GetString2(-231351125), System.Globalization.CultureInfo.InvariantCulture);
            case 6:
                return value.ToString(StringTable.GetString2(-231351111), System.Globalization.CultureInfo.InvariantCulture);
            case 7:
                return value.ToString(StringTable.GetString2(-231351160), System.Globalization.CultureInfo.InvariantCulture);
            case 8:
                return value.ToString(StringTable.GetString2(-231351144), System.Globalization.CultureInfo.InvariantCulture);
            case 9:
                return value.ToString(StringTable.GetString2(-231460594), System.Globalization.CultureInfo.InvariantCulture);
            case 10:
                return value.ToString(StringTable.GetString2(-231351447), System.Globalization.CultureInfo.InvariantCulture);
            default:
                return value.ToString(StringTable.GetString2(-231351044) + new string('#', maxFraction), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// Appends the same text that FormatDoubleDigits returns.
    /// </summary>
    public static void AppendDoubleDigits(double value, int maxFraction, System.Text.StringBuilder buffer)
    {
        buffer.Append(FormatDoubleDigits(value, maxFraction));
    }
    public static string FormatDoubleRound(double value)
    {
        return value.ToString(StringTable.GetString2(-231306824), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Reuses FormatDoubleDigits patterns: this one matches maxFraction 2, FormatDoubleCompact and
    /// FormatFloatRound match 9, and FormatFloat matches 8.
    /// </summary>
    public static string FormatDoubleGeneral(double value)
    {
        return value.ToString(StringTable.GetString2(-231351089), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleCompact(double value)
    {
        return value.ToString(StringTable.GetString2(-231460594), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// The float is widened to double before formatting. Widening keeps the float's binary value,
    /// so 0.1f becomes 0.100000001490116..., and the pattern decides how many of those digits
    /// appear.
    /// </summary>
    public static string FormatFloat(float value)
    {
        return ((double)value).ToString(StringTable.GetString2(-231351144), System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string FormatFloatRound(float value)
    {
        return ((double)value).ToString(StringTable.GetString2(-231460594), System.Globalization.CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// grouping takes priority: when it is true, hideDecimalSeparatorIfNoFraction is ignored. The
    /// output uses the current culture's separators.
    /// </summary>
    public static string FormatDoubleWithFlags(double value, bool grouping, bool hideDecimalSeparatorIfNoFraction)
    {
        string customFormat;
        if (grouping)
        {
            customFormat = StringTable.GetString2(-231280867);
        }
        else if (hideDecimalSeparatorIfNoFraction)
        {
            customFormat = StringTable.GetString2(-231306876);
        }
        else
        {
            customFormat = StringTable.GetString2(-231351160);
        }
        return value.ToString(customFormat, System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// First normalizes the caller's culture-specific pattern with ToInvariantPattern, because .NET
    /// custom patterns treat '.' and ',' as placeholders that the current culture then renders with
    /// its own symbols. If the pattern contains the first string-table token but not the second,
    /// and hideDecimalSeparatorIfNoFraction is false, every occurrence of the first token is
    /// replaced by the second.
    /// </summary>
    public static string FormatDoubleWithPattern(double value, string format, bool hideDecimalSeparatorIfNoFraction)
    {
        string javaFormat = ToInvariantPattern(format);
        bool hasDecimalPattern = javaFormat.IndexOf(StringTable.GetString2(-231431463)) >= 0 && javaFormat.IndexOf(StringTable.GetString2(-231306864)) < 0;
        if (hasDecimalPattern && !hideDecimalSeparatorIfNoFraction)
        {
            javaFormat = javaFormat.Replace(StringTable.GetString2(-231431463), StringTable.GetString2(-231306864));
        }
        return value.ToString(javaFormat, System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// Walks the pattern once. It swaps the current culture's decimal separator, group separator,
    /// percent and per-mille symbols for '.', ',', '%' and '‰', and copies every other character.
    /// The decimal separator is tested first, so with ',' as decimal and '.' as group separator,
    /// "#.##0,00" becomes "#,##0.00".
    /// </summary>
    private static string ToInvariantPattern(string fmt)
    {
        System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.CurrentInfo;
        System.Text.StringBuilder newFmt = new System.Text.StringBuilder();
        for (int i = 0; i < fmt.Length; )
        {
            if (RegionMatches(fmt, i, nfi.NumberDecimalSeparator))
            {
                newFmt.Append('.');
                i += nfi.NumberDecimalSeparator.Length;
            }
            else if (RegionMatches(fmt, i, nfi.NumberGroupSeparator))
            {
                newFmt.Append(',');
                i += nfi.NumberGroupSeparator.Length;
            }
            else if (RegionMatches(fmt, i, nfi.PercentSymbol))
            {
                newFmt.Append('%');
                i += nfi.PercentSymbol.Length;
            }
            else if (RegionMatches(fmt, i, nfi.PerMilleSymbol))
            {
                newFmt.Append('‰');
                i += nfi.PerMilleSymbol.Length;
            }
            else
            {
                newFmt.Append(fmt[i]);
                i++;
            }
        }
        return newFmt.ToString();
    }
    /// <summary>
    /// Delegates to StringHelper.EqualsSegment to compare all of part with str, starting at index.
    /// </summary>
    private static bool RegionMatches(string str, int index, string part)
    {
        return StringHelper.EqualsSegment(str, index, part, 0, part.Length);
    }
    public static string GetShortDatePattern()
    {
        return System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
    }
    /// <summary>
    /// Takes the current culture's short time pattern and replaces every occurrence of one
    /// string-table token with another.
    /// </summary>
    public static string GetShortTimePattern()
    {
        string s = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
        return s.Replace(StringTable.GetString2(-231473081), StringTable.GetString2(-231307158));
    }
    /// <summary>
    /// Returns only the first character of the current culture's decimal separator, falling back to
    /// '.' when DataConversionHelper.HasContent rejects the separator. A separator longer than one
    /// character is cut to its first character.
    /// </summary>
    public static char GetDecimalSeparator()
    {
        string s = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        if (!DataConversionHelper.HasContent(s))
        {
            return '.';
        }
        return s[0];
    }
    /// <summary>
    /// Same rule for the group separator, with ',' as the fallback.
    /// </summary>
    public static char GetGroupSeparator()
    {
        string s = System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
        if (!DataConversionHelper.HasContent(s))
        {
            return ',';
        }
        return s[0];
    }
    public static string GetCurrencySymbol()
    {
        return System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
    }
}
/// <summary>
/// Copies a master and its style sheets into a diagram; all working members are static.
/// </summary>
internal sealed class MasterImporter
{
    public MasterImporter()
    {
    }
    /// <summary>
    /// Imports the page sheet's line, fill and text styles first and stores each returned ID on
    /// that style, with -1 turned into 0. Styles are imported before the master is added, so the
    /// IDs are already set in the target diagram.
    /// </summary>
    public static int ImportMaster(Aspose.Diagram.Diagram diag, Aspose.Diagram.Master m)
    {
        int lsID = ImportStyleSheet(diag, m.PageSheet.LineStyle);
        if (m.PageSheet.LineStyle != null)
        {
            m.PageSheet.LineStyle.ID = lsID == -1 ? 0 : lsID;
        }
        int fsID = ImportStyleSheet(diag, m.PageSheet.FillStyle);
        if (m.PageSheet.FillStyle != null)
        {
            m.PageSheet.FillStyle.ID = fsID == -1 ? 0 : fsID;
        }
        int tsID = ImportStyleSheet(diag, m.PageSheet.TextStyle);
        if (m.PageSheet.TextStyle != null)
        {
            m.PageSheet.TextStyle.ID = tsID == -1 ? 0 : tsID;
        }
        ImportShapeStyles(diag, m.Shapes);
        // The string-table prefix gets one more than the diagram's highest master rel ID, so 3
        // gives 4. This is computed before Masters.Add, so the new master is not counted. The
        // method returns whatever Add returns.
        m.aeim(StringTable.GetString2(-231451488) + (diag.Masters.GetMaxRelID() + 1));
        int id = diag.Masters.Add(m);
        return id;
    }
    /// <summary>
    /// Depth first: a group's child shapes are handled before the group's own styles. Each shape's
    /// LineStyle, FillStyle and TextStyle is dereferenced without a null check, and the imported ID
    /// goes to afwb, afwe and afvw respectively.
    /// </summary>
    private static void ImportShapeStyles(Aspose.Diagram.Diagram diag, Aspose.Diagram.ShapeCollection shapes)
    {
        foreach (Aspose.Diagram.Shape s in shapes)
        {
            if (s.Shapes != null && s.Shapes.Count > 0)
            {
                ImportShapeStyles(diag, s.Shapes);
            }
            s.LineStyle.afwb(ImportStyleSheet(diag, s.LineStyle));
            s.FillStyle.afwe(ImportStyleSheet(diag, s.FillStyle));
            s.TextStyle.afvw(ImportStyleSheet(diag, s.TextStyle));
        }
    }
    /// <summary>
    /// Returns -1 for a null sheet. A sheet is added only when afwv(ss), afww(NameU) and afwv(Name)
    /// are all false; if afwu(ss.ID) is then true, the ID first moves to Count + 1, so 5 existing
    /// sheets give 6. Otherwise the ID comes from afwu(ss). In both cases the sheet's own line,
    /// fill and text styles are then imported recursively.
    /// </summary>
    private static int ImportStyleSheet(Aspose.Diagram.Diagram diag, Aspose.Diagram.StyleSheet ss)
    {
        if (ss != null)
        {
            int id = -1;
            if (!diag.StyleSheets.afwv(ss) && !diag.StyleSheets.afww(ss.NameU) && !diag.StyleSheets.afwv(ss.Name))
            {
                if (diag.StyleSheets.afwu(ss.ID))
                {
                    ss.ID = diag.StyleSheets.Count + 1;
                }
                id = diag.StyleSheets.Add(ss);
            }
            else
            {
                id = diag.StyleSheets.afwu(ss);
            }
            ss.afwb(ImportStyleSheet(diag, ss.LineStyle));
            if (ss.LineStyle != null)
            {
                ss.LineStyle.afwb(ImportStyleSheet(diag, ss.LineStyle));
            }
            ss.afwe(ImportStyleSheet(diag, ss.FillStyle));
            if (ss.FillStyle != null)
            {
                ss.FillStyle.afwe(ImportStyleSheet(diag, ss.FillStyle));
            }
            ss.afvw(ImportStyleSheet(diag, ss.TextStyle));
            if (ss.TextStyle != null)
            {
                ss.TextStyle.afvw(ImportStyleSheet(diag, ss.TextStyle));
            }
            return id;
        }
        return -1;
    }
    /// <summary>
    /// Returns early when m.aeii().wol() is null. Otherwise it takes the diagram from adkg() on the
    /// DiagramHolder reached through wol().wol(). If that diagram is not target and has more style
    /// sheets, only indices from target's count upward are checked, so counts 4 and 7 check 4, 5
    /// and 6. Each sheet is added unless afwu(ID) or afww(NameU) finds it in target.
    /// </summary>
    internal static void CopyMasterStyleSheets(Aspose.Diagram.Diagram target, Aspose.Diagram.Master m)
    {
        if (m.aeii().wol() == null)
        {
            return;
        }
        DiagramHolder src = (DiagramHolder)m.aeii().wol().wol();
        Aspose.Diagram.Diagram dest = src.adkg();
        int i;
        if (target != dest)
        {
            if (dest.StyleSheets.Count > target.StyleSheets.Count)
            {
                for (i = target.StyleSheets.Count; i < dest.StyleSheets.Count; i++)
                {
                    Aspose.Diagram.StyleSheet ss = dest.StyleSheets[i];
                    if (!target.StyleSheets.afwu(ss.ID) && !target.StyleSheets.afww(ss.NameU))
                    {
                        target.StyleSheets.Add(ss);
                    }
                }
            }
        }
    }
}
