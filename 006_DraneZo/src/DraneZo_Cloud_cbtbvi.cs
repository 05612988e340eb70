/*
 * Provides a cubic Bézier value type with evaluation, splitting and length estimation, a
 * byte-quantized vector cache keyed by packed component bytes, and small nodes that read their
 * fields from XML by comparing child and attribute names against decoded strings.
 * CubicBezier2.TotalLength cuts a curve with repeated Split calls into pieces whose
 * third-difference vector is small enough, then sums the arc lengths of each piece's quadratic
 * approximation. VectorCache keeps its data in 1024-slot byte blocks and consults a
 * FloatBufferCache before its own dictionaries. ParsedElement and DocumentMetadata2 build
 * themselves from an XmlNode through static Parse methods that call their setters.
 */
using System; using System.Collections.Generic; using System.Linq;
/// <summary>
/// Four-point cubic curve whose fields are readonly and set only by the constructor, so Split and
/// Transform return new curves rather than changing this one.
/// </summary>
internal struct CubicBezier2
{
    public readonly Vector2 Start;
    public readonly Vector2 FirstControl;
    public readonly Vector2 SecondControl;
    public readonly Vector2 End;
    public CubicBezier2(Vector2 start, Vector2 firstControl, Vector2 secondControl, Vector2 end)
    {
        Start = start;
        FirstControl = firstControl;
        SecondControl = secondControl;
        End = end;
    }
    private static double SqrtThree = Math.Sqrt(3.0);
    private static double ToleranceScale = 18.0 / SqrtThree;
    private static double OneThird = 1.0 / 3.0;
    /// <summary>
    /// Places each control point 0.5522848 of the way from its endpoint toward the shared corner,
    /// so the curve leaves the start heading toward the corner and reaches the end coming from it.
    /// </summary>
    public static CubicBezier2 FromCorners(float startX, float startY, float cornerX, float cornerY, float endX, float endY)
    {
        return new CubicBezier2(new Vector2(startX, startY), new Vector2(startX + (cornerX - startX) * 0.5522848f, startY + (cornerY - startY) * 0.5522848f), new Vector2(endX + (cornerX - endX) * 0.5522848f, endY + (cornerY - endY) * 0.5522848f), new Vector2(endX, endY));
    }
    public static CubicBezier2 FromSize(Vector2 size)
    {
        // Same as FromCorners(0, size.Y, size.X, size.Y, size.X, 0); for example, size (10, 4)
        // gives controls (5.522848, 4) and (10, 2.2091392).
        float controlX = 0.5522848f * size.X; float controlY = 0.5522848f * size.Y; return new CubicBezier2(new Vector2(0.0f, size.Y), new Vector2(controlX, size.Y), new Vector2(size.X, controlY), new Vector2(size.X, 0.0f));
    }
    public static CubicBezier2 Transform(CubicBezier2 curve, IPathBuilder4 transform)
    {
        return new CubicBezier2(Vector2.Transform(curve.Start, transform), Vector2.Transform(curve.FirstControl, transform), Vector2.Transform(curve.SecondControl, transform), Vector2.Transform(curve.End, transform));
    }
    /// <summary>
    /// Power-basis form of the curve: t = 0 yields Start, t = 1 makes the coefficients cancel to
    /// End, and t outside 0..1 extrapolates along the same polynomial.
    /// </summary>
    public Vector2 PointAt(float t)
    {
        return Start + 3.0f * t * (FirstControl - Start) + 3.0f * t * t * (SecondControl - 2.0f * FirstControl + Start) + t * t * t * (End - 3.0f * SecondControl + 3.0f * FirstControl - Start);
    }
    /// <summary>
    /// Averages the two quadratic control points implied by each end, (3·C1 − Start)/2 and (3·C2 −
    /// End)/2, giving the single middle control that ToQuadratic uses.
    /// </summary>
    internal Vector2 SplitControlPoint()
    {
        return (3.0f * SecondControl - End + 3.0f * FirstControl - Start) / 4.0f;
    }
    internal QuadraticBezier ToQuadratic()
    {
        return new QuadraticBezier(Start, SplitControlPoint(), End);
    }
    /// <summary>
    /// De Casteljau subdivision: three first-level lerps and two second-level lerps supply the
    /// inner controls, and the join point comes from PointAt(t), which equals the lerp of left and
    /// right. parts[0] covers 0..t and parts[1] covers t..1, each reparameterized to 0..1.
    /// </summary>
    public CubicBezier2[] Split(float t)
    {
        Vector2 first = Vector2.Lerp(Start, FirstControl, t); Vector2 middle = Vector2.Lerp(FirstControl, SecondControl, t); Vector2 last = Vector2.Lerp(SecondControl, End, t); Vector2 point; Vector2 left = Vector2.Lerp(first, middle, t); Vector2 right = Vector2.Lerp(middle, last, t); point = PointAt(t); return new CubicBezier2[] { new CubicBezier2(Start, first, left, point), new CubicBezier2(point, right, last, End) };
    }
    /// <summary>
    /// Half the length of the third-difference vector End − 3·C2 + 3·C1 − Start; it is zero when
    /// the cubic term of PointAt vanishes.
    /// </summary>
    private float ThirdDifferenceLength()
    {
        return (End - 3.0f * SecondControl + 3.0f * FirstControl - Start).Length() / 2.0f;
    }
    private float SplitStep()
    {
        // With v the third-difference vector, this gives t³ = 36·0.001/(√3·|v|), so (√3/36)·|v|·t³
        // equals 0.001. If |v| is zero the division yields infinity, the step is never below 1,
        // and TotalLength keeps the curve whole.
        double tolerance = ToleranceScale * 1E-3f;
        return (float)Math.Pow(tolerance / ThirdDifferenceLength(), OneThird);
    }
    internal double MeasureLength()
    {
        // Each parameter step covers about 0.05 units of chord length; a chord of 10 gives step
        // 0.005 and roughly 200 segments. When End equals Start the step is infinite, t − step
        // becomes NaN, neither the loop nor the tail runs, and the result is 0.
        float step = 0.05f / (End - Start).Length();
        float length = 0.0f;
        float t = step;
        // Because of the strict bound, the loop stops before t = 1; the last segment up to t = 1
        // is added after it.
        while (t < 1.0)
        {
            // Sums the chords of a polyline through the curve, so the total cannot exceed the true
            // arc length.
            length += (PointAt(t - step) - PointAt(t)).Length();
            t += step;
        }
        if (t - step < 1.0f)
        {
            length += (PointAt(t - step) - End).Length();
        }
        return length;
    }
    /// <summary>
    /// Returns whatever ComputeArcLength reports for this curve's quadratic approximation;
    /// TotalLength sums it once per piece.
    /// </summary>
    internal double ApproximateArea()
    {
        return ToQuadratic().ComputeArcLength();
    }
    internal double TotalLength()
    {
        // Each pass splits the remainder at its own SplitStep; a remainder spanning a fraction s
        // of the curve has its third difference scaled by s³, so its step grows until it reaches
        // 1. With an initial step of 0.4, the first cut leaves 0.6 whose step is about 0.667, and
        // the second leaves 0.2 whose step is 2, giving pieces of 0.4, 0.4 and 0.2 in the original
        // parameter.
        float step = 0.0f; CubicBezier2 remaining = this; List<CubicBezier2> pieces = new List<CubicBezier2>(); while ((step = remaining.SplitStep()) < 1.0f)
        {
            CubicBezier2[] parts = remaining.Split(step); pieces.Add(parts[0]); remaining = parts[1];
        }
        pieces.Add(remaining); return pieces.Sum((CubicBezier2 piece) => { return piece.ApproximateArea(); });
    }
    public override int GetHashCode()
    {
        // Folds the four point hashes in order with multiply-by-397 and XOR, so the same points in
        // another order generally hash differently.
        int hash = Start.GetHashCode() * 397;
        hash = (hash ^ FirstControl.GetHashCode()) * 397;
        hash = (hash ^ SecondControl.GetHashCode()) * 397;
        return hash ^ End.GetHashCode();
    }
    public override string ToString()
    {
        return Format(System.Globalization.CultureInfo.CurrentCulture);
    }
    private string Format(IFormatProvider provider)
    {
        // The pooled builder is handed back only after ToString has copied its text. Points are
        // wrapped in angle brackets and separated by the provider's NumberGroupSeparator plus a
        // space, so the output depends on culture.
        System.Text.StringBuilder builder = StringBuilderPool.Rent();
        string separator = System.Globalization.NumberFormatInfo.GetInstance(provider).NumberGroupSeparator;
        builder.Append('<');
        builder.Append(Start.Format(provider));
        builder.Append(separator);
        builder.Append(' ');
        builder.Append(FirstControl.Format(provider));
        builder.Append(separator);
        builder.Append(' ');
        builder.Append(SecondControl.Format(provider));
        builder.Append(separator);
        builder.Append(' ');
        builder.Append(End.Format(provider));
        builder.Append('>');
        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }
}
/// <summary>
/// Keyed formatter item holding an Index that starts at -1 and an IsEnabled flag set only by the
/// parse override.
/// </summary>
internal sealed class IndexedItem10 : NumberFormatterBase
{
    internal int Index = -1;
    public IndexedItem10()
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196921);
    }
    public int GetIndex()
    {
        return Index;
    }
    public void SetIndex(int index)
    {
        Index = index;
    }
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Reads the third character of text as a single decimal digit, and int.Parse throws
        // FormatException for any other character. Text of two characters or fewer leaves Index
        // and IsEnabled unchanged, and the return value is always 0.
        if (text.Length > 2)
        {
            Index = int.Parse(text[2].ToString());
            IsEnabled = true;
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        // Index 0 and 1 pass false and true to the same call chain, while any other Index,
        // including the default -1, skips it; the final call after the branches always runs.
        if (Index == 0)
        {
            context.__na319ac8a7cbbde6d27a2be11().__n6de1f39f9ae31b128a00197a().__nc44e3c6f75baf85510392c1c(false);
        }
        else if (Index == 1)
        {
            context.__na319ac8a7cbbde6d27a2be11().__n6de1f39f9ae31b128a00197a().__nc44e3c6f75baf85510392c1c(true);
        }
        context.__na319ac8a7cbbde6d27a2be11().__n280a817dcca179c94cc10c17(0.0f, -1, true);
    }
    public override string ToString()
    {
        // When enabled, joins the same decoded string that GetKey returns, the Index digits and a
        // second decoded string; otherwise a fixed decoded string is returned.
        if (IsEnabled)
        {
            return StringDecoder2.GetString(1581196921) + Index.ToString() + StringDecoder2.GetString(1580697006);
        }
        return StringDecoder2.GetString(1581196912);
    }
}
/// <summary>
/// Maps a quantized float key to a quantized float vector, storing values as bytes in blocks of
/// 1024 slots of itemSize bytes each, with a FloatBufferCache consulted first and filled after
/// every dictionary hit or store.
/// </summary>
internal sealed class VectorCache
{
    private int blockSize;
    private int itemSize;
    private Dictionary<uint, int> shortKeys = new Dictionary<uint, int>();
    private Dictionary<ulong, int> longKeys = new Dictionary<ulong, int>();
    private int lastIndex = -1;
    private List<byte[]> blocks = new List<byte[]>();
    private FloatBufferCache cache = null;
    /// <summary>
    /// Highest slot index kept before a store resets; lastIndex starts at -1, so 300001 entries fit
    /// and the next store clears everything.
    /// </summary>
    private int maxEntries = 300000;
    private bool useLongKeys = false;
    internal VectorCache(int componentCount, int itemSize)
    {
        this.itemSize = itemSize;
        if (cache == null)
        {
            cache = new FloatBufferCache(this.itemSize);
        }
        blockSize = 1024 * this.itemSize;
        // Eight bits per component fit at most four components into a uint key, so more than four
        // switch to ulong keys, which hold up to eight.
        if (componentCount > 4)
        {
            useLongKeys = true;
        }
        Reset();
    }
    private void Reset()
    {
        // Drops all blocks and both key dictionaries; the FloatBufferCache object is left as it
        // is.
        lastIndex = -1; blocks = new List<byte[]>(); shortKeys.Clear(); longKeys.Clear();
    }
    internal bool TryGet(float[] key, float[] values)
    {
        if (!useLongKeys)
        {
            return TryGetShort(key, values);
        }
        return TryGetLong(key, values);
    }
    internal void Store(float[] key, float[] values)
    {
        if (!useLongKeys)
        {
            StoreShort(key, values);
        }
        else
        {
            StoreLong(key, values);
        }
    }
    private bool TryGetShort(float[] key, float[] values)
    {
        uint hash = ComputeKey32(key);
        // A cache hit returns before the dictionary is used, and a dictionary miss returns false
        // without writing into values.
        if (cache.TryGetCached(hash, values))
        {
            return true;
        }
        int index;
        if (!shortKeys.TryGetValue(hash, out index))
        {
            return false;
        }
        byte[] block; int offset; GetSlot(index, out block, out offset);
        // Dequantizes each byte back to 0..1 with a resolution of 1/255, so a stored 0.5 reads
        // back as 127/255, about 0.498.
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = block[offset + i] / 255.0f;
        }
        cache.Store(hash, values);
        return true;
    }
    /// <summary>
    /// Same lookup as TryGetShort, but with a 64-bit key and the longKeys dictionary.
    /// </summary>
    private bool TryGetLong(float[] key, float[] values)
    {
        ulong hash = ComputeKey64(key);
        if (cache.TryGetCached(hash, values))
        {
            return true;
        }
        int index;
        if (!longKeys.TryGetValue(hash, out index))
        {
            return false;
        }
        byte[] block; int offset; GetSlot(index, out block, out offset);
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = block[offset + i] / 255.0f;
        }
        cache.Store(hash, values);
        return true;
    }
    private void StoreShort(float[] key, float[] values)
    {
        uint hash = ComputeKey32(key);
        // The reset happens before the increment, so the new entry lands in slot 0 of fresh
        // blocks.
        if (lastIndex >= maxEntries)
        {
            Reset();
        }
        lastIndex++;
        // Each slot is itemSize bytes, so values.Length must not exceed itemSize for the writes to
        // stay inside this slot.
        byte[] block; int offset; GetSlot(lastIndex, out block, out offset);
        for (int i = 0; i < values.Length; i++)
        {
            // The cast truncates, so only values in 0..1 map onto 0..255; 0.999 becomes 254.
            block[offset + i] = (byte)(values[i] * 255.0f);
        }
        // Dictionary.Add throws ArgumentException when this key was already stored since the last
        // reset, and by then lastIndex has advanced and the bytes are written.
        shortKeys.Add(hash, lastIndex); cache.Store(hash, values);
    }
    private void StoreLong(float[] key, float[] values)
    {
        ulong hash = ComputeKey64(key);
        if (lastIndex >= maxEntries)
        {
            Reset();
        }
        lastIndex++;
        byte[] block; int offset; GetSlot(lastIndex, out block, out offset);
        for (int i = 0; i < values.Length; i++)
        {
            block[offset + i] = (byte)(values[i] * 255.0f);
        }
        longKeys.Add(hash, lastIndex); cache.Store(hash, values);
    }
    private void GetSlot(int index, out byte[] block, out int offset)
    {
        // Since blockSize is 1024·itemSize, blockIndex is index / 1024 and offset is (index mod
        // 1024)·itemSize; with itemSize 4 and index 1500, blockIndex is 1 and offset 1904. Blocks
        // are appended until the index fits.
        int blockIndex = index * itemSize / blockSize;
        while (blockIndex >= blocks.Count)
        {
            blocks.Add(new byte[blockSize]);
        }
        offset = index * itemSize - blockSize * blockIndex; block = blocks[blockIndex];
    }
    internal static uint ComputeKey32(float[] components)
    {
        // Packs each component, scaled by 255 and truncated, into its own byte, with the first
        // component lowest; {1.0, 0.5} gives 255 + (127 << 8) = 32767. The constructor uses
        // ComputeKey64 instead when there are more than four components.
        uint key = 0u;
        for (int i = 0; i < components.Length; i++)
        {
            key += (uint)(components[i] * 255.0f) << (i * 8);
        }
        return key;
    }
    internal static ulong ComputeKey64(float[] components)
    {
        // Same packing into a ulong, which has room for eight components.
        ulong key = 0ul;
        for (int i = 0; i < components.Length; i++)
        {
            key += (ulong)(components[i] * 255.0f) << (i * 8);
        }
        return key;
    }
}
internal abstract partial class UnitBase : GroupNode3
{
    public sealed partial class UnitKind : EnumBase
    {
        /// <summary>
        /// Four fixed instances, each named by a decoded string.
        /// </summary>
        public static readonly UnitKind KindOne = new UnitKind(StringDecoder2.GetString(1581238557));
        public static readonly UnitKind KindTwo = new UnitKind(StringDecoder2.GetString(1581238572));
        public static readonly UnitKind KindThree = new UnitKind(StringDecoder2.GetString(1581238578));
        public static readonly UnitKind KindFour = new UnitKind(StringDecoder2.GetString(1581226900));
    }
}
internal sealed class ResetCommand2 : GuardedOperation
{
    protected override void Execute()
    {
        GetState().bcpi();
    }
}
/// <summary>
/// XML-built composite node whose kind, sequence and numeric value come from attributes and whose
/// items come from recognized child elements.
/// </summary>
internal class ParsedElement : CompositeXmlNode
{
    private zxw kind;
    private uint? sequence;
    internal zxw GetKind()
    {
        return kind;
    }
    internal void SetKind(zxw value)
    {
        kind = value;
    }
    internal uint? GetSequence()
    {
        return sequence;
    }
    internal void SetSequence(uint? value)
    {
        sequence = value;
    }
    internal static ParsedElement Parse(System.Xml.XmlNode node)
    {
        // Children are read before attributes, each in its own static pass over the node.
        ParsedElement element = new ParsedElement(); ParseChildren(node, element); ParseAttributes(node, element); return element;
    }
    private static void ParseChildren(System.Xml.XmlNode node, ParsedElement element)
    {
        // Each child is compared case-insensitively by local name against five decoded names and
        // handed to the matching loader; children matching none are skipped, and items keep
        // document order.
        List<object> items = new List<object>(); foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949875), System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(ShapeXmlModel.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949762), System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlElementModel.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949805), System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlElementLoader.Load(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949823), System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlSettingsParser.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949957), System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(CompositeXmlNode.FromXml3(child));
            }
        }
        // The collected array replaces the items through SetItems, even when it is empty.
        element.SetItems(items.ToArray());
    }
    private static void ParseKind(ParsedElement element, System.Xml.XmlAttribute attribute)
    {
        // Sets one of four zxw values from the attribute text, compared case-insensitively; text
        // matching none leaves the kind unchanged.
        if (attribute.Value.Equals(StringDecoder2.GetString(1580727622), System.StringComparison.OrdinalIgnoreCase))
        {
            element.SetKind(zxw.Primary); return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580723001), System.StringComparison.OrdinalIgnoreCase))
        {
            element.SetKind(zxw.Default); return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580953524), System.StringComparison.OrdinalIgnoreCase))
        {
            element.SetKind(zxw.Secondary); return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580245519), System.StringComparison.OrdinalIgnoreCase))
        {
            element.SetKind(zxw.Tertiary);
        }
    }
    private static void ParseAttributes(System.Xml.XmlNode node, ParsedElement element)
    {
        // node.Attributes is null for non-element nodes, so node must be an element. The kind
        // attribute ends its iteration with continue, and the sequence and numeric attributes are
        // set only when uint.TryParse succeeds, so negative, fractional or oversized text keeps
        // the previous value (null for sequence).
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), System.StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(element, attribute);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), System.StringComparison.OrdinalIgnoreCase))
            {
                uint sequenceValue;
                if (uint.TryParse(attribute.Value, out sequenceValue))
                {
                    element.SetSequence(sequenceValue);
                }
            }
            else
            {
                uint numericValue;
                if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), System.StringComparison.OrdinalIgnoreCase) && uint.TryParse(attribute.Value, out numericValue))
                {
                    element.SetNumericValue(numericValue);
                }
            }
        }
    }
}
/// <summary>
/// Plain holder of document properties, filled by Parse from the child elements of one node.
/// </summary>
internal sealed class DocumentMetadata2
{
    private string title;
    private string subject;
    private string creator;
    private string producer;
    private string application;
    private DateTime? createdDate;
    private DateTime? modifiedDate;
    private string author;
    private string category;
    private string[] keywords;
    private string version;
    private string language;
    private ActivationInfo[] entries;
    internal string GetTitle()
    {
        return title;
    }
    internal void SetTitle(string value)
    {
        title = value;
    }
    internal string GetSubject()
    {
        return subject;
    }
    internal void SetSubject(string value)
    {
        subject = value;
    }
    internal string GetCreator()
    {
        return creator;
    }
    internal void SetCreator(string value)
    {
        creator = value;
    }
    internal string GetProducer()
    {
        return producer;
    }
    internal void SetProducer(string value)
    {
        producer = value;
    }
    internal string GetApplication()
    {
        return application;
    }
    internal void SetApplication(string value)
    {
        application = value;
    }
    internal DateTime? GetCreatedDate()
    {
        return createdDate;
    }
    internal void SetCreatedDate(DateTime? value)
    {
        createdDate = value;
    }
    internal DateTime? GetModifiedDate()
    {
        return modifiedDate;
    }
    internal void SetModifiedDate(DateTime? value)
    {
        modifiedDate = value;
    }
    internal string GetAuthor()
    {
        return author;
    }
    internal void SetAuthor(string value)
    {
        author = value;
    }
    internal string GetCategory()
    {
        return category;
    }
    internal void SetCategory(string value)
    {
        category = value;
    }
    internal string[] GetKeywords()
    {
        return keywords;
    }
    internal void SetKeywords(string[] value)
    {
        keywords = value;
    }
    internal string GetVersion()
    {
        return version;
    }
    internal void SetVersion(string value)
    {
        version = value;
    }
    internal string GetLanguage()
    {
        return language;
    }
    internal void SetLanguage(string value)
    {
        language = value;
    }
    internal ActivationInfo[] GetEntries()
    {
        return entries;
    }
    internal void SetEntries(ActivationInfo[] value)
    {
        entries = value;
    }
    internal static DocumentMetadata2 Parse(System.Xml.XmlNode node)
    {
        DocumentMetadata2 metadata = new DocumentMetadata2(); ParseChildren(node, metadata); return metadata;
    }
    private static void ParseChildren(System.Xml.XmlNode node, DocumentMetadata2 metadata)
    {
        // An else-if chain matches each child's local name case-insensitively against decoded
        // names; a repeated element overwrites the earlier value, and unknown children are
        // ignored.
        foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580953106), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetTitle(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580725593), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetSubject(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580205256), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetCreator(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580205279), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetProducer(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953126), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetApplication(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580230178), System.StringComparison.OrdinalIgnoreCase))
            {
                DateTime created;
                // DateTime.TryParse uses the current culture, and text that does not parse leaves
                // the date unset, which is null on a fresh object.
                if (DateTime.TryParse(child.InnerText, out created))
                {
                    metadata.SetCreatedDate(created);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580230351), System.StringComparison.OrdinalIgnoreCase))
            {
                DateTime modified;
                if (DateTime.TryParse(child.InnerText, out modified))
                {
                    metadata.SetModifiedDate(modified);
                }
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953143), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetAuthor(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581095769), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetCategory(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580205293), System.StringComparison.OrdinalIgnoreCase))
            {
                // Takes InnerText of every child node, so text or whitespace nodes between keyword
                // elements also become entries.
                string[] keywordList = new string[child.ChildNodes.Count];
                for (int i = 0; i < child.ChildNodes.Count; i++)
                {
                    keywordList[i] = child.ChildNodes[i].InnerText;
                }
                metadata.SetKeywords(keywordList);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580230188), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetVersion(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953284), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetLanguage(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953299), System.StringComparison.OrdinalIgnoreCase))
            {
                // Every child node, whatever its type, goes to ActivationInfo.ParseElement, one
                // entry per child in order.
                ActivationInfo[] entryList = new ActivationInfo[child.ChildNodes.Count];
                for (int i = 0; i < child.ChildNodes.Count; i++)
                {
                    System.Xml.XmlNode entryNode = child.ChildNodes[i];
                    entryList[i] = ActivationInfo.ParseElement(entryNode);
                }
                metadata.SetEntries(entryList);
            }
        }
    }
}
