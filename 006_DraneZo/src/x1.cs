using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

internal sealed partial class ObfuscatedFormatterBase : DynamicMemberBase
{
    /// <summary>
    /// Four shared tables filled once by the static constructor, with seven strings in each
    /// DayNames table and twelve in each MonthNames table, each string fetched from StringDecoder2
    /// by numeric id.
    /// </summary>
    public static DynamicArray<string> DayNamesA;
    public static DynamicArray<string> DayNamesB;
    public static DynamicArray<string> MonthNamesA;
    public static DynamicArray<string> MonthNamesB;
    /// <summary>
    /// Runs once before any static member of this class is first used, so the tables are populated
    /// before anything here reads them.
    /// </summary>
    static ObfuscatedFormatterBase()
    {
        DayNamesA = new DynamicArray<string>(new string[] { StringDecoder2.GetString(1579483605), StringDecoder2.GetString(1579483631), StringDecoder2.GetString(1579483617), StringDecoder2.GetString(1579483643), StringDecoder2.GetString(1579483533), StringDecoder2.GetString(1579483527), StringDecoder2.GetString(1579483545) });
        DayNamesB = new DynamicArray<string>(new string[] { StringDecoder2.GetString(1579335222), StringDecoder2.GetString(1579335365), StringDecoder2.GetString(1579335384), StringDecoder2.GetString(1579335406), StringDecoder2.GetString(1579335422), StringDecoder2.GetString(1579335311), StringDecoder2.GetString(1579335298) });
        MonthNamesA = new DynamicArray<string>(new string[] { StringDecoder2.GetString(1581204211), StringDecoder2.GetString(1581204101), StringDecoder2.GetString(1581204127), StringDecoder2.GetString(1581204113), StringDecoder2.GetString(1581204139), StringDecoder2.GetString(1581204157), StringDecoder2.GetString(1581204151), StringDecoder2.GetString(1581206857), StringDecoder2.GetString(1581206851), StringDecoder2.GetString(1581206869), StringDecoder2.GetString(1581206895), StringDecoder2.GetString(1581206881) });
        MonthNamesB = new DynamicArray<string>(new string[] { StringDecoder2.GetString(1581206936), StringDecoder2.GetString(1581206958), StringDecoder2.GetString(1581206975), StringDecoder2.GetString(1581206963), StringDecoder2.GetString(1581204139), StringDecoder2.GetString(1581206599), StringDecoder2.GetString(1581206616), StringDecoder2.GetString(1581206637), StringDecoder2.GetString(1581206624), StringDecoder2.GetString(1581206640), StringDecoder2.GetString(1581206534), StringDecoder2.GetString(1581206551) });
    }

    public ObfuscatedFormatterBase()
    {
        // Hands the new instance to the per-class hook, whose body is empty in this class.
        InitializeInstance(this);
    }
    protected static void InitializeInstance(ObfuscatedFormatterBase a)
    {
    }
    /// <summary>
    /// Copies b to the output, replacing every occurrence of the marker string and the single
    /// character after it with the text form of LookupValue(a, thatCharacter). For example, with
    /// the marker at index 2 of a six-character template, indices 0 and 1 are copied, index 3 is
    /// the key, and scanning resumes at index 4.
    /// </summary>
    public static string FormatTemplate(DualTimeValue a, string b)
    {
        StringBuilder sb = new StringBuilder();
        int startIndex = 0; int i;
        // Each search starts at startIndex, so a key character that equals the marker is consumed
        // as a key and is not matched again as a marker.
        while ((i = StringFunctions.IndexOfTextFrom(b, StringDecoder2.GetString(1580711229), new OptionalValue<int>(startIndex, true))) >= 0)
        {
            // HasValue is true here, so the explicit length i - startIndex is always used, which
            // appends only the literal text between the previous key and this marker.
            OptionalValue<int> length = new OptionalValue<int>(i - startIndex, true);
            sb.Append(b, startIndex, !length.HasValue ? b.Length - startIndex : length.Value);
            // The key is exactly one character at i + 1, which assumes the marker takes a single
            // position; DescribeValue turns whatever LookupValue returns into text.
            sb.Append(TextEscaper.DescribeValue(LookupValue(a, StringFunctions.SubstringOptional(b, i + 1, new OptionalValue<int>(1, true)))));
            // Clamping to b.Length keeps startIndex valid when the marker is the last character,
            // so the trailing append then copies nothing.
            startIndex = Math.Min(i + 2, b.Length);
        }
        // Appends the literal text after the last key; with no marker at all this is the whole
        // template.
        OptionalValue<int> restLength = new OptionalValue<int>(b.Length - startIndex, true);
        sb.Append(b, startIndex, !restLength.HasValue ? b.Length - startIndex : restLength.Value);
        return sb.ToString();
    }
    public static string FormatMessage(DualTimeValue a, string b)
    {
        return FormatTemplate(a, b);
    }
}
/// <summary>
/// Wraps one object in CurrentValue and exposes it, together with the two text builders, through
/// the integer member ids handled by the overrides below.
/// </summary>
internal sealed class ValueHolder7 : DynamicMemberBase
{
    public object CurrentValue;
    public ValueHolder7()
    {
        InitializeInstance(this);
    }
    protected static void InitializeInstance(ValueHolder7 a)
    {
    }
    /// <summary>
    /// Places a between fixed fragments and SlideShowHost.lookupSuffix; a is inserted verbatim,
    /// without escaping.
    /// </summary>
    public string BuildQuery(string a)
    {
        return StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579362676), StringDecoder2.GetString(1579362981)), StringDecoder2.GetString(1579365632)), a), StringDecoder2.GetString(1579365865)), StringDecoder2.GetString(1579365770)), StringDecoder2.GetString(1579365799)), StringDecoder2.GetString(1579365464)), StringDecoder2.GetString(1579365493)), StringDecoder2.GetString(1579365414)), SlideShowHost.lookupSuffix), StringDecoder2.GetString(1579365427)), StringDecoder2.GetString(1579365599));
    }
    /// <summary>
    /// Picks the body by p0.Identity: identities 1 and 2 share one fixed body containing
    /// SlideShowHost.lookupLabel, and identity 5 embeds six integer members of CurrentValue. Both
    /// results pass through BuildQuery.
    /// </summary>
    public string BuildDescriptor(Strategy p0)
    {
        switch (p0.Identity)
        {
            case 1:
            case 2:
                return BuildQuery(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579365611), SlideShowHost.lookupLabel), StringDecoder2.GetString(1579365623)), StringDecoder2.GetString(1579365506)), StringDecoder2.GetString(1579365545)), StringDecoder2.GetString(1579366239)), StringDecoder2.GetString(1579366172)), StringDecoder2.GetString(1579366348)), StringDecoder2.GetString(1579366361)), StringDecoder2.GetString(1579366375)), StringDecoder2.GetString(1579366285)), StringDecoder2.GetString(1579365982)));
            case 5:
                // Each member read from CurrentValue must be a boxed int or the cast throws, so
                // CurrentValue has to be set, for example through SetValue, before identity 5 is
                // requested.
                return BuildQuery(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579365991), StringDecoder2.GetString(1579365916)), StringDecoder2.GetString(1579365949)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1580669776), 1028467524, true))), StringDecoder2.GetString(1579365939)), StringDecoder2.GetString(1579366080)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1580300899), 1315213161, true))), StringDecoder2.GetString(1579366102)), StringDecoder2.GetString(1579366119)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1580697409), 1963056639, true))), StringDecoder2.GetString(1579366133)), StringDecoder2.GetString(1579366026)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1579366039), 1527341381, true))), StringDecoder2.GetString(1579366054)), StringDecoder2.GetString(1579366066)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1579364689), 112158941, true))), StringDecoder2.GetString(1579364730)), StringDecoder2.GetString(1579364632)), StringDecoder2.GetString(1579364642)), StringOps.ToText((int)StringOps.GetMember(CurrentValue, StringDecoder2.GetString(1579364815), 1439586474, true))), StringDecoder2.GetString(1579364830)), StringDecoder2.GetString(1579365611)), SlideShowHost.lookupLabel), StringDecoder2.GetString(1579365623)), StringDecoder2.GetString(1579365506)), StringDecoder2.GetString(1579365545)), StringDecoder2.GetString(1579364842)), StringDecoder2.GetString(1579364799)), StringDecoder2.GetString(1579366361)), StringDecoder2.GetString(1579364463)));
        }
        // Any other identity, including 3 and 4, ends here with an exception whose message starts
        // with the described strategy.
        throw (Exception)WrappedException.Unwrap(StringOps.Concat(TextEscaper.DescribeValue(p0), StringDecoder2.GetString(1581230329)));
    }
    public object GetValue()
    {
        return CurrentValue;
    }
    public object SetValue(object a)
    {
        CurrentValue = a;
        return a;
    }
    /// <summary>
    /// Id 1276296589 writes the field directly and 1986548141 goes through SetValue. Both leave the
    /// boxed double in CurrentValue and return it, and unknown ids fall through to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        switch (b)
        {
            case 1276296589:
                CurrentValue = c;
                return c;
            case 1986548141:
                SetValue(c);
                return c;
        }
        return base.GetDoubleWithFlag(a, b, c, d);
    }
    /// <summary>
    /// Handles the same two ids as the double setter, but for any object.
    /// </summary>
    public override object SetObjectWithFlag(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 1276296589:
                CurrentValue = c;
                return c;
            case 1986548141:
                SetValue(c);
                return c;
        }
        return base.SetObjectWithFlag(a, b, c, d);
    }
    /// <summary>
    /// Ids 1276296589 and 1986548141 read the stored value. The four method ids return a
    /// TargetMethodBinding carrying the same id, which is later passed back to Invoke.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 1276296589:
                return CurrentValue;
            case 1857119466:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579364569), 1857119466);
            case 2026787564:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579362941), 2026787564);
            case 302133878:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579364576), 302133878);
            case 1986548141:
                return GetValue();
            case 589990625:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
        }
        return base.GetFlags(a, b, c, d, e);
    }
    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        switch (b)
        {
            case 1276296589:
                return (double)StringOps.ToNumber(CurrentValue);
            case 1986548141:
                return (double)StringOps.ToNumber(GetValue());
        }
        return base.GetNumberWithFlags(a, b, c, d);
    }
    /// <summary>
    /// Dispatches the ids bound in GetFlags: 1857119466 to SetValue, 2026787564 to BuildQuery,
    /// 302133878 to GetValue and 589990625 to BuildDescriptor. Cases that take an argument read
    /// c[0], so c needs at least one element.
    /// </summary>
    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
            case 1857119466:
                return SetValue(c[0]);
            case 2026787564:
                return BuildQuery((string)StringOps.ToText(c[0]));
            case 302133878:
                return GetValue();
            case 589990625:
                // The cast throws InvalidCastException when the argument is not a Strategy.
                return BuildDescriptor((Strategy)c[0]);
        }
        return base.Invoke(a, b, c);
    }
    /// <summary>
    /// Adds this class's two member names to the list before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.GetString(1579364491));
        a.Add(StringDecoder2.GetString(1579364502));
        base.SetHandler(a);
    }
}
/// <summary>
/// Orders two objects by three members: the first two ascending and the third, read as int,
/// descending.
/// </summary>
internal sealed class ValueComparer : ArgumentDispatcher
{
    public static ValueComparer Instance;
    /// <summary>
    /// Each object argument is used unless it equals StringOps.Missing, in which case the paired
    /// double is boxed instead. vb comes from the first pair and va from the second, so -1 places
    /// the first argument first; with equal first and second members and third members 5 against 3,
    /// the result is -1.
    /// </summary>
    public override double CallTwoDouble(double a, object b, double c, object d)
    {
        object va = d == StringOps.Missing ? (object)c : d;
        object vb = b == StringOps.Missing ? (object)a : b;
        if (StringOps.GetMember(vb, StringDecoder2.GetString(1581166661), 847852583, true) < StringOps.GetMember(va, StringDecoder2.GetString(1581166661), 847852583, true))
            return -1;
        if (StringOps.GetMember(vb, StringDecoder2.GetString(1581166661), 847852583, true) > StringOps.GetMember(va, StringDecoder2.GetString(1581166661), 847852583, true))
            return 1;
        if (StringOps.GetMember(vb, StringDecoder2.GetString(1581218582), 4202101, true) < StringOps.GetMember(va, StringDecoder2.GetString(1581218582), 4202101, true))
            return -1;
        if (StringOps.GetMember(vb, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetMember(va, StringDecoder2.GetString(1581218582), 4202101, true))
            return 1;
        // The comparisons are reversed here, so the larger third member sorts earlier.
        if ((int)StringOps.GetMember(vb, StringDecoder2.GetString(1580710985), 1041537810, true) > (int)StringOps.GetMember(va, StringDecoder2.GetString(1580710985), 1041537810, true))
            return -1;
        if ((int)StringOps.GetMember(vb, StringDecoder2.GetString(1580710985), 1041537810, true) < (int)StringOps.GetMember(va, StringDecoder2.GetString(1580710985), 1041537810, true))
            return 1;
        return 0;
    }
}
/// <summary>
/// Pairs a message with an exception; Empty is one shared instance whose fields start as null.
/// </summary>
internal sealed class ErrorInfo { public string Message; public Exception Error; public static readonly ErrorInfo Empty = new ErrorInfo(); }
/// <summary>
/// Wraps a Dictionary so that every read and write below holds a lock on the inner dictionary
/// object.
/// </summary>
internal class LockedDictionary<TKey, TValue> : IDisposable
{
    private Dictionary<TKey, TValue> entries;
    public LockedDictionary()
    {
        entries = new Dictionary<TKey, TValue>();
    }
    /// <summary>
    /// Reading a missing key returns default(TValue) instead of throwing, and assigning adds or
    /// overwrites the entry.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    internal TValue this[TKey a] { get { return GetEntry(a); } set { SetEntry(a, value); } }
    private void SetEntry(TKey a, TValue b)
    {
        Dictionary<TKey, TValue> lockObject = entries;
        // lockTaken records whether Monitor.Enter succeeded, so Exit in the finally block runs
        // only when the lock is held; this is the same pattern the lock statement expands to in
        // the other methods.
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(lockObject, ref lockTaken);
            entries[a] = b;
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    public bool HasKey(TKey a)
    {
        lock (entries)
        {
            return entries.ContainsKey(a);
        }
    }
    private TValue GetEntry(TKey a)
    {
        // The existence check and the read happen under one lock, so no locked write can land
        // between them.
        lock (entries)
        {
            if (entries.ContainsKey(a))
                return entries[a];
            return default(TValue);
        }
    }
    /// <summary>
    /// Empties the map; the object can still be used afterwards.
    /// </summary>
    public void Dispose()
    {
        entries.Clear();
    }
}
/// <summary>
/// Holds an integer version that stays 1 until an argument is parsed and becomes enabled only
/// through ParseArgument.
/// </summary>
internal sealed class VersionedProperty : NumberFormatterBase
{
    internal int version = 1;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197229);
    }
    public int GetVersion()
    {
        return version;
    }
    public void SetVersion(int a)
    {
        version = a;
    }
    public override int ParseArgument(string a)
    {
        // Arguments of two characters or fewer leave the state unchanged. Longer ones parse
        // everything after the first two characters, so a three-character argument ending in 3
        // sets version 3. int.Parse throws FormatException when that rest is not an integer, and
        // IsEnabled is then left as it was.
        if (a.Length > 2)
        {
            version = int.Parse(a.Substring(2));
            IsEnabled = true;
        }
        // Returns 0 in every case.
        return 0;
    }
    public override void Accept(IGraphicsContext3 a)
    {
        // Pushes the version as the active index of the series reached through the context's
        // state.
        a.GetState().GetSeries().SetActiveIndex(version);
    }
    public override string ToString()
    {
        // The enabled form starts with the same string GetKey returns, followed by the version
        // number and a fixed suffix.
        if (IsEnabled)
            return StringDecoder2.GetString(1581197229) + version + StringDecoder2.GetString(1580697006);
        else
            return StringDecoder2.GetString(1581197220);
    }
}
/// <summary>
/// Holds five parallel 16-entry tables that ComputeTable fills from the gains. The setters store
/// the given array itself, so callers holding that array see later writes.
/// </summary>
internal sealed class AdpcmState
{
    private short[] gains;
    private short[] steps;
    private int[] offsets;
    private int[] limits;
    private short[] outputs;
    /// <summary>
    /// Every table starts with 16 zero entries, so gains 0 and 1 must be set to nonzero values
    /// before ComputeTable, which divides by them.
    /// </summary>
    public AdpcmState()
    {
        short[] bqd;
        int[] intTable;
        short[] bqd1;
        bqd = new short[16];
        SetGains(bqd);
        bqd = new short[16];
        SetSteps(bqd);
        intTable = new int[16];
        SetOffsets(intTable);
        intTable = new int[16];
        SetLimits(intTable);

        bqd1 = new short[16];
        SetOutputs(bqd1);

    }
    internal short[] GetGains()
    {
        return gains;
    }
    internal void SetGains(short[] a)
    {
        gains = a;
    }
    internal short[] GetSteps()
    {
        return steps;
    }
    internal void SetSteps(short[] a)
    {
        steps = a;
    }
    internal int[] GetOffsets()
    {
        return offsets;
    }
    internal void SetOffsets(int[] v)
    {
        offsets = v;
    }
    internal int[] GetLimits()
    {
        return limits;
    }
    internal void SetLimits(int[] a)
    {
        limits = a;
    }
    internal short[] GetOutputs()
    {
        return outputs;
    }
    internal void SetOutputs(short[] a)
    {
        outputs = a;
    }
    /// <summary>
    /// Derives step, offset and limit for entries 0 and 1 from the gains and row a of
    /// CodeTables2.CodeTablePairs. It then copies entry 1 to entries 2 to 15, fills outputs and
    /// returns the rounded mean gain.
    /// </summary>
    public int ComputeTable(int a)
    {
        for (int b = 0; b < 2; b++)
        {

            // Gives 0 on the first pass and 1 on the second, selecting the column within the row.
            int vi = Convert.ToInt32(b > 0);

            int code = CodeTables2.CodeTablePairs[a][vi];
            // 131072 divided by the gain is cast to short. A gain of 64 gives 2048, while gains
            // from 1 to 4 give quotients outside short range that wrap; a gain of 1 or 2 yields 0,
            // and the next line then divides by zero.
            GetSteps()[b] = (short)(131072 / GetGains()[b]);
            GetOffsets()[b] = ByteConversions.ShiftLeft9(code);
            // The limit is how many whole steps fit between the offset and 131071; with offset 0
            // and step 2048 it is 63.
            GetLimits()[b] = (131071 - GetOffsets()[b]) / GetSteps()[b];
        }
        for (int i = 2; i < 16; i++)
        {
            // Entries 2 to 15 copy entry 1, gain included, so any gains written there before the
            // call are overwritten.
            GetGains()[i] = GetGains()[1];
            GetSteps()[i] = GetSteps()[1];
            GetOffsets()[i] = GetOffsets()[1];
            GetLimits()[i] = GetLimits()[1];
        }
        int sum = 0;
        for (int i = 0; i < 16; i++)
        {
            // Only a equal to 0 fills outputs, scaling each CodeTable63 entry by its gain and
            // shifting right by 11; any other a zeroes all 16.
            if (a == 0)
                GetOutputs()[i] = (short)(CodeTables2.CodeTable63[i] * GetGains()[i] >> 11);
            else
                GetOutputs()[i] = 0;
            sum += GetGains()[i];
        }

        // Addition binds tighter than the shift, so this is (sum + 8) / 16 rounded down; 16 gains
        // of 64 sum to 1024 and give 64.
        return sum + 8 >> 4;
    }
}
internal sealed class NameResolver : ModelBase
{
    private string[,] forwardMap;
    private string[,] reverseMap;
    private string[,] extraMap;
    /// <summary>
    /// Scans rows in order and, on each row, tests the reverse table (column 1 to column 0) before
    /// the forward table (column 0 to column 1). The first match sets ResolvedName, and with no
    /// match ResolvedName keeps its earlier value. The row count comes from forwardMap, so
    /// reverseMap needs at least as many rows, and because Equals is called on the table entry, a
    /// null entry throws.
    /// </summary>
    public override void Resolve()
    {
        for (var i = 0; i <= forwardMap.GetUpperBound(0); i++)
        {
            if (reverseMap[i, 1].Equals(SourceName))
            {
                ResolvedName = reverseMap[i, 0];
                break;
            }
            if (forwardMap[i, 0].Equals(SourceName))
            {
                ResolvedName = forwardMap[i, 1];
                break;
            }
        }
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }
}
internal sealed class TextFormatter2 : Builder2
{
    /// <summary>
    /// The number format and pattern are fixed once from a specific culture, so FormatDouble gives
    /// the same text whatever the current thread culture is.
    /// </summary>
    static readonly private NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
    static readonly private string numberPattern = StringDecoder2.GetString(1580209100);
    /// <summary>
    /// Puts a backslash before each opening or closing parenthesis and each backslash, as PDF
    /// literal strings require; a(b) becomes a\(b\).
    /// </summary>
    static public string EscapeParens(string a)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < a.Length; i++)
        {
            char c = a[i];
            switch (c)
            {
                case '(':
                case ')':
                case '\\':
                    sb.Append('\\');
                    sb.Append(c);
                    break;
                default:
                    sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Does the same escaping byte by byte, writing straight to the content writer.
    /// </summary>
    static public void WriteEscapedByte(byte a, PdfContentWriter b)
    {
        switch (a)
        {
            case (byte)'(':
            case (byte)')':
            case (byte)'\\':
                b.WriteByte2((byte)'\\');
                b.WriteByte2(a);
                break;
            default:
                b.WriteByte2(a);
                break;
        }
    }
    /// <summary>
    /// Joins a fixed prefix, the date formatted with a fixed pattern and
    /// FormatDefaults.DateFormatInfo, a time-zone part and a fixed suffix.
    /// </summary>
    static public string FormatDate(DateTime a)
    {
        // Gets the offset of the process's local time zone at the moment a, in milliseconds; an
        // offset of zero selects a single fixed zone marker.
        int d = (int)TimeZone.CurrentTimeZone.GetUtcOffset(a).TotalMilliseconds;
        string e;
        if (d == 0)
        {
            e = StringDecoder2.GetString(1580565946);
        }
        else
        {
            NumberFormatInfo formatInfo = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
            string format = StringDecoder2.GetString(1580725459);

            // Both parts are made positive and the sign chooses the prefix below; an offset of
            // -12600000 ms gives hours 3 and minutes 30.
            int hours = System.Math.Abs(d / 3600000);
            int minutes = System.Math.Abs(d % 3600000) / 60000;

            if (d > 0)
                e = StringDecoder2.GetString(1580665414) + hours.ToString(format, formatInfo) + StringDecoder2.GetString(1580704890) + minutes.ToString(format, formatInfo) + StringDecoder2.GetString(1580704890);
            else

                e = StringDecoder2.GetString(1580698598) + hours.ToString(format, formatInfo) + StringDecoder2.GetString(1580704890) + minutes.ToString(format, formatInfo) + StringDecoder2.GetString(1580704890);
        }
        return StringDecoder2.GetString(1580231236) + a.ToString(StringDecoder2.GetString(1580231262), FormatDefaults.DateFormatInfo) + e + StringDecoder2.GetString(1580704161);
    }
    static public string FormatDouble(double a)
    {
        return a.ToString(numberPattern, numberFormat);
    }
}
/// <summary>
/// Caches one CacheEntry per key built from the font's variant or family name plus bold and italic
/// markers, so each style of a family gets its own entry and generated name.
/// </summary>
internal abstract class FontCacheBase
{
    protected Dictionary<string, FontCacheBase.CacheEntry> Entries;

    public FontCacheBase()
    {
        Entries = new Dictionary<string, FontCacheBase.CacheEntry>();
    }
    /// <summary>
    /// Returns the generated name of the cached entry for font a, creating and initializing the
    /// entry on first use.
    /// </summary>
    public virtual string ResolveEntry(FontWrapper a, IStringFormatter2 b, bool c, string d)
    {
        a = NormalizeFont(a);
        string key = BuildCacheKey(a);
        var font = Entries.ContainsKey(key) ? Entries[key] : null;

        if (font == null)
        {
            font = new FontCacheBase.CacheEntry(this, a, b);
            try
            {
                // An IOException during initialization is caught and the entry is still stored, so
                // later calls for the same key return it without initializing it again.
                InitializeEntry(font, c, d);
            }
            catch (IOException)
            {
            }
            Entries[key] = font;
        }
        else
        {
            // On a hit, the entry's provider and font are replaced only when the font's subfamily
            // name equals its family name; the cached Name is kept either way.
            var subfamilyName = a.GetSubfamilyName();
            if (subfamilyName != null && subfamilyName.Equals(a.FamilyName()))
            {
                font.Provider = b;
                font.Font = a;
            }
        }

        return font.Name;
    }
    public abstract IStringFormatter2 GetDefaultFont();
    protected internal abstract void InitializeEntry(FontCacheBase.CacheEntry entry, bool flag, string text);
    protected internal abstract string GenerateId(FontReference a);
    protected internal abstract string GenerateId(FontBase3 a);
    protected internal abstract FontWrapper NormalizeFont(FontWrapper a);

    /// <summary>
    /// Uses the variant when it is non-null and otherwise the native font family name, then appends
    /// the bold marker before the italic marker, so a bold italic font gets both markers in that
    /// order.
    /// </summary>
    protected virtual string BuildCacheKey(FontWrapper a)
    {
        return a.GetVariant() != null ? a.GetVariant() + (a.GetGlyphMetrics().IsBold() ? StringDecoder2.GetString(1580211435) : string.Empty) + (a.GetGlyphMetrics().IsItalic() ? StringDecoder2.GetString(1580211454) : string.Empty) : a.NativeFont().FontFamily.Name + (a.GetGlyphMetrics().IsBold() ? StringDecoder2.GetString(1580211435) : string.Empty) + (a.GetGlyphMetrics().IsItalic() ? StringDecoder2.GetString(1580211454) : string.Empty);
    }
    public virtual void ClearCache()
    {
        if (Entries != null)
            Entries.Clear();
    }

    public virtual ICollection<FontCacheBase.CacheEntry> GetEntries()
    {
        // Returns the dictionary's live Values view, so later additions and ClearCache show up in
        // it.
        ICollection<FontCacheBase.CacheEntry> fonts = Entries.Values;
        return fonts;
    }
    /// <summary>
    /// Lower-cases the font spec name and checks two substrings in order with ordinal search. The
    /// first one found picks a registered formatter, and if neither occurs GetDefaultFont is used.
    /// </summary>
    private IStringFormatter2 SelectFormatter(FontReference a)
    {
        string nm = a.GetFontSpec().GetName().ToLower();
        if (nm.IndexOf(StringDecoder2.GetString(1580665779), StringComparison.Ordinal) >= 0)
        {
            return FontRegistry.GetInstance().FindFormatter(StringDecoder2.GetString(1580719029));
        }
        else if (nm.IndexOf(StringDecoder2.GetString(1580665749), StringComparison.Ordinal) >= 0)
        {
            return FontRegistry.GetInstance().FindFormatter(StringDecoder2.GetString(1580208931));
        }
        else
        {
            return GetDefaultFont();
        }
    }
    /// <summary>
    /// Holds one cached font: its wrapper, its generated name, its formatter and a dirty flag that
    /// starts false.
    /// </summary>
    protected internal sealed class CacheEntry
    {
        private readonly FontCacheBase owner;
        internal FontWrapper Font;
        internal string Name;
        internal IStringFormatter2 Provider;
        internal bool Dirty;

        internal CacheEntry(FontCacheBase a, FontWrapper b, IStringFormatter2 c)
        {
            owner = a;
            Font = b;
            // The cast selects the FontBase3 overload of GenerateId and throws
            // InvalidCastException if b is not a FontBase3.
            Name = a.GenerateId((FontBase3)b);
            Provider = c;
            Dirty = false;
        }
        public FontWrapper GetFont()
        {
            return Font;
        }
        public string GetName()
        {
            return Name;
        }
        public void SetName(string a)
        {
            Name = a;
        }
        public IStringFormatter2 GetFontProvider()
        {
            return Provider;
        }
        public void SetDirty(bool a)
        {
            Dirty = a;
        }
        public bool IsDirty()
        {
            return Dirty;
        }
        public override string ToString()
        {
            return Name + StringDecoder2.GetString(1580636868) + Font;
        }
        public FontWrapper GetSourceFont()
        {
            return Font;
        }
    }
}
