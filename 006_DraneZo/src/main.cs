/// <summary>
/// Defines a set of small, mostly independent internal types: value holders, a lookup table from
/// string keys to width/height pairs, a cloneable option wrapper and an abstract character-guessing
/// base. The lookup table is built once in a static constructor from keys returned by
/// StringDecoder2.GetString. It answers queries either by exact key or by the first size accepted
/// within a fixed tolerance. The guessing base keeps a private counter and a lazily created list of
/// at most eight distinct characters, and reports each accepted character to an optional listener.
/// None of the shown types call one another.
/// </summary>
internal sealed class Measure : Pair6
{
    /// <summary>
    /// The only state this class adds; the constructor sets it, and this class offers no setter, so
    /// it is read-only through GetAmount.
    /// </summary>
    private double amount;

    public Measure(double value)
        : base(5, 7)
    {
        amount = value;
    }

    public double GetAmount()
    {
        return amount;
    }
}

internal sealed class ContentBinding2 : PixelBuffer
{
    /// <summary>
    /// A second bound, kept alongside the one handed to the base constructor; SetTarget can replace
    /// it later without creating a new object.
    /// </summary>
    private Bounds4 target;

    public ContentBinding2(Bounds4 source, Bounds4 boundTarget)
        : base(source)
    {
        // The constructor goes through the setter, so construction and later rebinding assign the
        // field the same way; a null target is stored as given.
        SetTarget(boundTarget);
    }

    internal Bounds4 GetTarget()
    {
        return target;
    }

    internal void SetTarget(Bounds4 value)
    {
        target = value;
    }
}

internal sealed class NamedSink2 : ModelBase
{
    public NamedSink2(string sinkName, ReportElement element)
    {
        // name and target are inherited from ModelBase; this class declares no fields of its own.
        name = sinkName;
        target = element;
    }

    /// <summary>
    /// Empty override: an element passed here is neither stored nor inspected, so only the
    /// constructor's element stays in target.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Also empty, so finishing the sink has no effect and leaves name and target unchanged.
    /// </summary>
    public override void Finish()
    {
    }
}

internal sealed class PaperSizes3
{
    /// <summary>
    /// Shared by every query and filled by InitializeSizes. Values are width/height pairs, and in
    /// most of them the width is not larger than the height.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Drawing.SizeF> sizes;

    /// <summary>
    /// The largest difference FindPaperName allows when matching a size. It is computed once from
    /// UnitConversion.MillimetersToPoints(2.0), so it is in whatever unit that method returns.
    /// </summary>
    private static readonly double tolerance;

    static PaperSizes3()
    {
        sizes = null;
        // Because the field is readonly, it must be assigned here; InitializeSizes never touches
        // it.
        tolerance = UnitConversion.MillimetersToPoints(2.0);
        InitializeSizes();
    }

    private static void InitializeSizes()
    {
        // Each call creates a fresh dictionary, so a rebuild discards any previous contents
        // instead of adding to them.
        sizes = new System.Collections.Generic.Dictionary<string, System.Drawing.SizeF>();
        // Dictionary.Add throws ArgumentException on a repeated key. Every GetString result in
        // this list must therefore be distinct, or the static constructor fails and the type
        // cannot be used.
        sizes.Add(StringDecoder2.GetString(1580237035), new System.Drawing.SizeF(841.85f, 1190.55f));
        sizes.Add(StringDecoder2.GetString(1580237051), new System.Drawing.SizeF(595.25f, 841.85f));
        sizes.Add(StringDecoder2.GetString(1580236939), new System.Drawing.SizeF(419.5f, 595.25f));
        sizes.Add(StringDecoder2.GetString(1580236955), new System.Drawing.SizeF(708.65f, 1000.6f));
        sizes.Add(StringDecoder2.GetString(1580236971), new System.Drawing.SizeF(498.85f, 708.65f));
        sizes.Add(StringDecoder2.GetString(1580236979), new System.Drawing.SizeF(311.8f, 623.6f));
        sizes.Add(StringDecoder2.GetString(1580237656), new System.Drawing.SizeF(522f, 756f));
        sizes.Add(StringDecoder2.GetString(1580237688), new System.Drawing.SizeF(576f, 936f));
        sizes.Add(StringDecoder2.GetString(1580237597), new System.Drawing.SizeF(792f, 1224f));
        sizes.Add(StringDecoder2.GetString(1580237601), new System.Drawing.SizeF(612f, 1008f));
        sizes.Add(StringDecoder2.GetString(1580237765), new System.Drawing.SizeF(612f, 792f));
        sizes.Add(StringDecoder2.GetString(1580237800), new System.Drawing.SizeF(720f, 1008f));
        sizes.Add(StringDecoder2.GetString(1580237708), new System.Drawing.SizeF(576f, 720f));
        sizes.Add(StringDecoder2.GetString(1580237713), new System.Drawing.SizeF(396f, 612f));
        sizes.Add(StringDecoder2.GetString(1580237745), new System.Drawing.SizeF(311.81f, 623.62f));
        sizes.Add(StringDecoder2.GetString(1580237401), new System.Drawing.SizeF(493.23f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580237412), new System.Drawing.SizeF(87.87f, 124.72f));
        sizes.Add(StringDecoder2.GetString(1580237431), new System.Drawing.SizeF(124.72f, 175.75f));
        sizes.Add(StringDecoder2.GetString(1580237319), new System.Drawing.SizeF(175.75f, 249.45f));
        sizes.Add(StringDecoder2.GetString(1580237335), new System.Drawing.SizeF(73.7f, 104.88f));
        sizes.Add(StringDecoder2.GetString(1580237350), new System.Drawing.SizeF(104.88f, 147.4f));
        sizes.Add(StringDecoder2.GetString(1580237366), new System.Drawing.SizeF(249.45f, 354.33f));
        sizes.Add(StringDecoder2.GetString(1580237510), new System.Drawing.SizeF(2004.09f, 2834.65f));
        sizes.Add(StringDecoder2.GetString(1580237526), new System.Drawing.SizeF(2834.65f, 4008.19f));
        sizes.Add(StringDecoder2.GetString(1580237542), new System.Drawing.SizeF(1000.63f, 1417.32f));
        sizes.Add(StringDecoder2.GetString(1580237558), new System.Drawing.SizeF(1417.32f, 2004.09f));
        sizes.Add(StringDecoder2.GetString(1580237446), new System.Drawing.SizeF(297.64f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580237462), new System.Drawing.SizeF(1683.78f, 2383.94f));
        sizes.Add(StringDecoder2.GetString(1580237478), new System.Drawing.SizeF(2383.94f, 3370.39f));
        sizes.Add(StringDecoder2.GetString(1580237494), new System.Drawing.SizeF(1190.55f, 1683.78f));
        sizes.Add(StringDecoder2.GetString(1580240198), new System.Drawing.SizeF(667.56f, 913.61f));
        sizes.Add(StringDecoder2.GetString(1580240237), new System.Drawing.SizeF(229.61f, 323.15f));
        sizes.Add(StringDecoder2.GetString(1580240253), new System.Drawing.SizeF(323.15f, 459.21f));
        sizes.Add(StringDecoder2.GetString(1580240141), new System.Drawing.SizeF(147.4f, 209.76f));
        sizes.Add(StringDecoder2.GetString(1580240157), new System.Drawing.SizeF(209.76f, 297.64f));
        sizes.Add(StringDecoder2.GetString(1580240173), new System.Drawing.SizeF(569.76f, 782.36f));
        sizes.Add(StringDecoder2.GetString(1580240184), new System.Drawing.SizeF(708.66f, 1000.63f));
        sizes.Add(StringDecoder2.GetString(1580240320), new System.Drawing.SizeF(912.76f, 1261.42f));
        sizes.Add(StringDecoder2.GetString(1580240367), new System.Drawing.SizeF(323.15f, 649.13f));
        sizes.Add(StringDecoder2.GetString(1580240369), new System.Drawing.SizeF(907.09f, 1275.59f));
        sizes.Add(StringDecoder2.GetString(1580240259), new System.Drawing.SizeF(79.37f, 113.39f));
        sizes.Add(StringDecoder2.GetString(1580240274), new System.Drawing.SizeF(113.39f, 161.57f));
        sizes.Add(StringDecoder2.GetString(1580240290), new System.Drawing.SizeF(161.57f, 229.61f));
        sizes.Add(StringDecoder2.GetString(1580240306), new System.Drawing.SizeF(459.21f, 649.13f));
        sizes.Add(StringDecoder2.GetString(1580239938), new System.Drawing.SizeF(649.13f, 918.43f));
        sizes.Add(StringDecoder2.GetString(1580239954), new System.Drawing.SizeF(1836.85f, 2599.37f));
        sizes.Add(StringDecoder2.GetString(1580239970), new System.Drawing.SizeF(2599.37f, 3676.54f));
        sizes.Add(StringDecoder2.GetString(1580239986), new System.Drawing.SizeF(918.43f, 1298.27f));
        sizes.Add(StringDecoder2.GetString(1580239874), new System.Drawing.SizeF(1298.27f, 1836.85f));
        sizes.Add(StringDecoder2.GetString(1580239890), new System.Drawing.SizeF(360.0f, 828.0f));
        sizes.Add(StringDecoder2.GetString(1580240075), new System.Drawing.SizeF(864.57f, 1380.47f));
        sizes.Add(StringDecoder2.GetString(1580240110), new System.Drawing.SizeF(684.0f, 864.0f));
        sizes.Add(StringDecoder2.GetString(1580240008), new System.Drawing.SizeF(1584.0f, 2448.0f));
        sizes.Add(StringDecoder2.GetString(1580240047), new System.Drawing.SizeF(342.0f, 792.0f));
        sizes.Add(StringDecoder2.GetString(1580240708), new System.Drawing.SizeF(288.0f, 432.0f));
        sizes.Add(StringDecoder2.GetString(1580240750), new System.Drawing.SizeF(288.0f, 576.0f));
        sizes.Add(StringDecoder2.GetString(1580240752), new System.Drawing.SizeF(279.0f, 504.0f));
        sizes.Add(StringDecoder2.GetString(1580240686), new System.Drawing.SizeF(720.0f, 792.0f));
        sizes.Add(StringDecoder2.GetString(1580240690), new System.Drawing.SizeF(261.0f, 468.0f));
        sizes.Add(StringDecoder2.GetString(1580240875), new System.Drawing.SizeF(609.45f, 779.53f));
        sizes.Add(StringDecoder2.GetString(1580240782), new System.Drawing.SizeF(297.0f, 684.0f));
        sizes.Add(StringDecoder2.GetString(1580240807), new System.Drawing.SizeF(324.0f, 747.0f));
        sizes.Add(StringDecoder2.GetString(1580240476), new System.Drawing.SizeF(1224.0f, 1584.0f));
        sizes.Add(StringDecoder2.GetString(1580240483), new System.Drawing.SizeF(648.0f, 792.0f));
        sizes.Add(StringDecoder2.GetString(1580240388), new System.Drawing.SizeF(720.0f, 864.0f));
        sizes.Add(StringDecoder2.GetString(1580240424), new System.Drawing.SizeF(612.0f, 864.0f));
        sizes.Add(StringDecoder2.GetString(1580240604), new System.Drawing.SizeF(1728.0f, 2592.0f));
        sizes.Add(StringDecoder2.GetString(1580240631), new System.Drawing.SizeF(643.46f, 1009.13f));
        sizes.Add(StringDecoder2.GetString(1580240538), new System.Drawing.SizeF(648.0f, 864.0f));
        sizes.Add(StringDecoder2.GetString(1580239181), new System.Drawing.SizeF(279.0f, 639.0f));
        sizes.Add(StringDecoder2.GetString(1580239211), new System.Drawing.SizeF(841.68f, 1296.0f));
        sizes.Add(StringDecoder2.GetString(1580239108), new System.Drawing.SizeF(612.0f, 913.68f));
        sizes.Add(StringDecoder2.GetString(1580239143), new System.Drawing.SizeF(1008.0f, 1224.0f));
        sizes.Add(StringDecoder2.GetString(1580239307), new System.Drawing.SizeF(360.0f, 504.0f));
        sizes.Add(StringDecoder2.GetString(1580239341), new System.Drawing.SizeF(864.0f, 1296.0f));
        sizes.Add(StringDecoder2.GetString(1580239236), new System.Drawing.SizeF(1296.0f, 1728.0f));
        sizes.Add(StringDecoder2.GetString(1580239295), new System.Drawing.SizeF(612.0f, 936.0f));
        sizes.Add(StringDecoder2.GetString(1580238934), new System.Drawing.SizeF(2592.0f, 3456.0f));
        sizes.Add(StringDecoder2.GetString(1580238857), new System.Drawing.SizeF(2448.0f, 3168.0f));
        sizes.Add(StringDecoder2.GetString(1580238892), new System.Drawing.SizeF(289.13f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580238901), new System.Drawing.SizeF(453.54f, 651.97f));
        sizes.Add(StringDecoder2.GetString(1580239042), new System.Drawing.SizeF(340.16f, 875.91f));
        sizes.Add(StringDecoder2.GetString(1580239083), new System.Drawing.SizeF(340.16f, 651.97f));
        sizes.Add(StringDecoder2.GetString(1580239088), new System.Drawing.SizeF(311.81f, 589.61f));
        sizes.Add(StringDecoder2.GetString(1580239001), new System.Drawing.SizeF(289.13f, 467.72f));
        sizes.Add(StringDecoder2.GetString(1580239014), new System.Drawing.SizeF(413.86f, 609.45f));
        // This entry and the next have identical sizes under different keys, so a size lookup can
        // return at most one of the two keys; the other can only be reached by name through
        // GetPaperSize.
        sizes.Add(StringDecoder2.GetString(1580239025), new System.Drawing.SizeF(274.96f, 428.03f));
        sizes.Add(StringDecoder2.GetString(1580239709), new System.Drawing.SizeF(274.96f, 428.03f));
        sizes.Add(StringDecoder2.GetString(1580239724), new System.Drawing.SizeF(354.33f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580239733), new System.Drawing.SizeF(252.28f, 360.0f));
        sizes.Add(StringDecoder2.GetString(1580239619), new System.Drawing.SizeF(277.8f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580239655), new System.Drawing.SizeF(283.46f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580239813), new System.Drawing.SizeF(566.93f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580239841), new System.Drawing.SizeF(340.16f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580239749), new System.Drawing.SizeF(566.93f, 839.06f));
        sizes.Add(StringDecoder2.GetString(1580239778), new System.Drawing.SizeF(360.0f, 504.57f));
        sizes.Add(StringDecoder2.GetString(1580239435), new System.Drawing.SizeF(297.64f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580239471), new System.Drawing.SizeF(680.31f, 941.1f));
        sizes.Add(StringDecoder2.GetString(1580239474), new System.Drawing.SizeF(255.12f, 581.1f));
        sizes.Add(StringDecoder2.GetString(1580239377), new System.Drawing.SizeF(612.28f, 785.2f));
        sizes.Add(StringDecoder2.GetString(1580239412), new System.Drawing.SizeF(340.16f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580239579), new System.Drawing.SizeF(277.8f, 538.58f));
        sizes.Add(StringDecoder2.GetString(1580239615), new System.Drawing.SizeF(90.71f, 127.56f));
        sizes.Add(StringDecoder2.GetString(1580239502), new System.Drawing.SizeF(181.42f, 257.95f));
        sizes.Add(StringDecoder2.GetString(1580239518), new System.Drawing.SizeF(127.56f, 181.42f));
        sizes.Add(StringDecoder2.GetString(1580239534), new System.Drawing.SizeF(1459.84f, 2063.62f));
        sizes.Add(StringDecoder2.GetString(1580239550), new System.Drawing.SizeF(1031.81f, 1459.84f));
        sizes.Add(StringDecoder2.GetString(1580242254), new System.Drawing.SizeF(2919.69f, 4127.24f));
        sizes.Add(StringDecoder2.GetString(1580242270), new System.Drawing.SizeF(2063.62f, 2919.69f));
        sizes.Add(StringDecoder2.GetString(1580242286), new System.Drawing.SizeF(362.83f, 515.91f));
        sizes.Add(StringDecoder2.GetString(1580242302), new System.Drawing.SizeF(257.95f, 362.83f));
        sizes.Add(StringDecoder2.GetString(1580242190), new System.Drawing.SizeF(728.5f, 1031.81f));
        sizes.Add(StringDecoder2.GetString(1580242206), new System.Drawing.SizeF(515.91f, 728.5f));
        sizes.Add(StringDecoder2.GetString(1580242222), new System.Drawing.SizeF(155.91f, 257.95f));
        sizes.Add(StringDecoder2.GetString(1580242231), new System.Drawing.SizeF(595.28f, 935.43f));
        sizes.Add(StringDecoder2.GetString(1580242395), new System.Drawing.SizeF(153.07f, 243.78f));
        sizes.Add(StringDecoder2.GetString(1580242406), new System.Drawing.SizeF(623.62f, 623.62f));
        sizes.Add(StringDecoder2.GetString(1580242306), new System.Drawing.SizeF(932.6f, 1369.13f));
        sizes.Add(StringDecoder2.GetString(1580242342), new System.Drawing.SizeF(311.81f, 651.97f));
    }

    public static string FindPaperName(System.Drawing.SizeF size)
    {
        // Rebuilds the table whenever sizes is null before it is read.
        if (sizes == null)
        {
            InitializeSizes();
        }
        // Linear scan in which the first entry accepted by UtilityHelpers.SizesApproximatelyEqual
        // within tolerance wins. When several entries are close to the query, the result depends
        // on the dictionary's enumeration order, not on which entry is nearest.
        foreach (System.Collections.Generic.KeyValuePair<string, System.Drawing.SizeF> current in sizes)
        {
            if (UtilityHelpers.SizesApproximatelyEqual(current.Value, size, tolerance))
            {
                return current.Key;
            }
        }
        // Fallback returned when no entry is accepted; callers receive this fixed string instead
        // of a matching key.
        return StringDecoder2.GetString(1580242013);
    }

    public static System.Drawing.SizeF GetPaperSize(string paperName)
    {
        if (sizes == null)
        {
            InitializeSizes();
        }
        // Exact key match with the dictionary's default string comparer, which is ordinal and
        // case-sensitive, so any difference in case or spacing misses; a null name makes
        // ContainsKey throw ArgumentNullException.
        if (sizes.ContainsKey(paperName))
        {
            return sizes[paperName];
        }
        // Unknown names yield SizeF.Empty, a 0 by 0 size, which callers can test with IsEmpty
        // instead of catching an exception.
        return System.Drawing.SizeF.Empty;
    }
}

internal sealed class OptionEntry : System.ICloneable
{
    /// <summary>
    /// Clone gives each copy the result of ContentStream.Clone here, rather than the original
    /// reference.
    /// </summary>
    private ContentStream option;
    /// <summary>
    /// Set only at construction through a private setter, so it never changes afterwards;
    /// MemberwiseClone copies it as is.
    /// </summary>
    private bool enabled;

    public OptionEntry(ContentStream stream, bool isEnabled)
    {
        SetOption(stream);
        SetEnabled(isEnabled);
    }

    public ContentStream GetOption()
    {
        return option;
    }

    private void SetOption(ContentStream value)
    {
        option = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    public object Clone()
    {
        // Shallow copy first: enabled is copied by value, and option still points at this entry's
        // stream until the next line replaces it.
        OptionEntry obj = (OptionEntry)this.MemberwiseClone();
        // Replaces the copied reference with the stream's own clone. A null option makes this line
        // throw NullReferenceException, so an entry can only be cloned if it was built with a
        // non-null stream.
        obj.SetOption(this.GetOption().Clone());
        return obj;
    }
}

internal sealed class ElementVisitor3 : MarkedItem
{
    /// <summary>
    /// Always writes the same string from StringDecoder2, because the class declares no fields that
    /// could vary the output.
    /// </summary>
    internal override void WriteTo(OutputWriter writer)
    {
        writer.Write(StringDecoder2.GetString(1579582332));
    }

    internal override ResourceBase2 Clone()
    {
        // A new instance is returned and nothing is copied into it, since this class declares no
        // fields; any state held by MarkedItem starts fresh in the result.
        ResourceBase2 result = new ElementVisitor3();
        return result;
    }
}

internal abstract class GuessGame : ITextProvider
{
    /// <summary>
    /// Counts Increment calls and is read only by HasProgress, which treats any positive value as
    /// progress; nothing here resets it.
    /// </summary>
    private long counter;

    /// <summary>
    /// Optional. AddGuess notifies it only when it is not null, and SetListener can replace or
    /// clear it at any time.
    /// </summary>
    protected IErrorLogger listener;

    /// <summary>
    /// Created on the first AddGuess and never exposed; holds at most eight distinct characters, in
    /// the order they were accepted.
    /// </summary>
    private System.Collections.Generic.List<char> guesses;

    public abstract string GetHiddenWord();

    public abstract char NormalizeChar(char p0);

    public abstract bool IsAllowed(char p0);

    public abstract string GetStatus();

    public abstract string GetValue();

    public abstract System.Collections.Generic.List<string> GetWords();

    public abstract string GetTitle();

    public abstract TypeKind GetSource();

    public abstract int GetIndex(int p0);

    public abstract int GetCount(int p0);

    public abstract int GetRank(int p0);

    public abstract int GetCode(int p0);

    public abstract int GetDepth(int p0);

    public abstract int GetLevel(int p0);

    public abstract int GetEntry(int p0, int p1);

    public abstract int[] GetCodes();

    public abstract bool IsReady();

    public abstract System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetTable();

    /// <summary>
    /// Public, static and not readonly, so it is shared across all subclasses and any code can
    /// change it for all of them.
    /// </summary>
    public static char Separator = '#';

    protected void Increment()
    {
        counter += 1L;
    }

    public bool HasProgress()
    {
        return counter > 0L;
    }

    public bool IsStopped()
    {
        // Always false, and subclasses cannot change that because the method is not virtual.
        return false;
    }

    public int GetOffset(int index)
    {
        // Passes the same argument straight to the subclass's GetIndex and returns its result
        // unchanged.
        return this.GetIndex(index);
    }

    public void SetListener(IErrorLogger value)
    {
        listener = value;
    }

    protected void AddGuess(char guess)
    {
        // Created lazily, so instances that never guess allocate no list.
        if (this.guesses == null)
        {
            this.guesses = new System.Collections.Generic.List<char>();
        }
        // Together, the cap and the duplicate check mean that after eight accepted characters, or
        // for a character already present, the call returns silently without notifying anyone.
        // Contains compares characters exactly, and NormalizeChar is not applied. For example,
        // with guesses a and b, AddGuess('a') changes nothing, while AddGuess('c') adds c and
        // notifies the listener.
        if (this.guesses.Count < 8 && !this.guesses.Contains(guess))
        {
            this.guesses.Add(guess);
            if (this.listener != null)
            {
                // Runs only after a successful add and passes this game, the accepted character
                // and the current GetStatus text from the subclass.
                this.listener.LogChar(this, guess, this.GetStatus());
            }
        }
    }

    public override string ToString()
    {
        // Wraps the subclass's GetValue in braces. A value of abc gives {abc}, and an empty or
        // null value gives {}, because appending a null string adds nothing.
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append('{');
        stringBuilder.Append(GetValue());
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}

internal sealed class ItemRecord2
{
    private Kind4 kind;

    private int count;

    private string name;

    private string label;

    /// <summary>
    /// All four fields are plain mutable state with matching getters and setters; nothing is
    /// validated, so null strings and negative counts are kept as given.
    /// </summary>
    public ItemRecord2(string itemName, string itemLabel, int itemCount, Kind4 itemKind)
    {
        name = itemName;
        label = itemLabel;
        count = itemCount;
        kind = itemKind;
    }

    public string GetName()
    {
        string result = name;
        return result;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetLabel()
    {
        string result = label;
        return result;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public int GetCount()
    {
        int result = count;
        return result;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public Kind4 GetKind()
    {
        Kind4 result = kind;
        return result;
    }

    public void SetKind(Kind4 value)
    {
        kind = value;
    }

    internal ListEntry ToModel()
    {
        // Converts kind to Account by member name, not by numeric value: GetName yields the Kind4
        // name, and Enum.Parse looks that exact, case-sensitive name up in Account. A kind with no
        // named member makes GetName return null, so Parse throws ArgumentNullException. A name
        // that Account lacks makes Parse throw ArgumentException.
        ListEntry result = new ListEntry(name, label, count, (Account)System.Enum.Parse(typeof(Account), System.Enum.GetName(typeof(Kind4), kind)));
        return result;
    }
}
