/*
 * Groups several unrelated helpers. A number object holds a double, recognises number-like input
 * bytes, and writes itself in integer form when it has no fraction. Other types resolve registry
 * keywords, build query contexts, enforce a text length limit, and count named resource entries
 * recursively. A path builder derives relative paths from URL segment lists, and a pixel rectangle
 * falls back to 96 DPI when a resolution is zero and converts its size into other units.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

#pragma warning disable CS1591

sealed class NumericValue4 : NodeBase3, ISignatureVerifier2, INumericValue, IStreamObject
{
    /// <summary>
    /// Held as a double; every integer accessor and conversion below truncates toward zero, so 2.9
    /// gives 2 and -2.9 gives -2.
    /// </summary>
    double value;

    internal NumericValue4(double a) => value = a;

    [SpecialName]
    public double Precision() => value;

    [SpecialName]
    public void SetPrecision(double a)
    {
        value = a;
        // Runs after the assignment so the base class is told of the change only once the new
        // value is in place.
        NotifyChanged(true);
    }

    [SpecialName]
    public override PdfObjectKind GetItemKind() => PdfObjectKind.Number;

    /// <summary>
    /// Yields a fresh instance holding 0 rather than this value, whereas CreateEmptyCopy below
    /// carries the current value over through the factory.
    /// </summary>
    protected override IStreamObject CreateWrappedCopy() => new NumericValue4(0d);

    [SpecialName]
    public override bool HasSm() => true;

    public override INumericValue GetSm() => this;

    protected override IStreamObject CreateEmptyCopy() => PdfObjectFactory.CreateRealNumber(value);

    public override string ToString() =>
        value.ToString(StringDecoder2.GetString(1581154653), CultureInfo.InvariantCulture);

    /// <summary>
    /// Only the next byte is inspected, so a lone sign or dot already counts as a match.
    /// </summary>
    bool ISignatureVerifier2.Verify(IStreamReader2 a) => IsNumberStart(a.PeekByte());

    bool ISignatureVerifier2.Verify(byte[] a)
    {
        // An empty array throws IndexOutOfRangeException here before the NaN comparison is
        // reached.
        if (IsNumberStart(a[0])) return true;

        return IsNaN(a);
    }

    /// <summary>
    /// ORing each byte with 0x20 lower-cases ASCII letters, so 'N' (0x4E) becomes 'n' (0x6E); the
    /// match is case-insensitive only if the decoded text is lowercase, and a shorter array throws.
    /// </summary>
    static bool IsNaN(byte[] a)
    {
        string v = StringDecoder2.GetString(1581152221);
        for (int i = 0; i < v.Length; i++)
        {
            if ((a[i] | 0x20) != v[i]) return false;
        }

        return true;
    }

    /// <summary>
    /// Accepts digits, '.', '-' and '+'; any other byte, such as 'e' or a space, returns false.
    /// </summary>
    bool IsNumberStart(byte a)
    {
        var b = (char) a;
        if (b < '0' || b > '9')
            if (b != '.' && b != '-')
                return b == '+';

        return true;
    }

    bool ISignatureVerifier2.CanWrite(IByteWriter a) => true;

    PdfObjectKind ISignatureVerifier2.GetTimestampToken() => PdfObjectKind.Number;

    public static implicit operator double(NumericValue4 a) => a.value;

    public static implicit operator int(NumericValue4 a) => (int) a.value;

    public static implicit operator long(NumericValue4 a) => (long) a.value;

    public static implicit operator NumericValue4(int a) => new NumericValue4(a);

    public static implicit operator NumericValue4(double a) => new NumericValue4(a);

    public static implicit operator NumericValue4(long a) => new NumericValue4(a);

    public int IntValue() => (int) value;

    /// <summary>
    /// Goes through long so negatives wrap instead of clamping: -1.0 becomes -1L and then
    /// 4294967295.
    /// </summary>
    public uint UIntValue() => (uint) (long) value;

    public double DoubleValue() => value;

    public long LongValue() => (long) value;

    public float FloatValue() => (float) value;

    /// <summary>
    /// Each call builds a new converter bound to the shared serializer instance.
    /// </summary>
    public override IAsyncWriter GetSignerInfo() => new NumberConverter(PdfObjectSerializer.Instance);

    sealed class NumberConverter : IAsyncWriter
    {
        readonly ConverterBase converter;
        public NumberConverter(ConverterBase a) => converter = a;

        /// <summary>
        /// Reads the number through GetSm of the object passed in, not this instance; an integral
        /// value such as 3.0 is written through the long overload, and 3.5 through the double one.
        /// </summary>
        public async Task<long> WriteAsync(IByteWriter a, IStreamObject b) =>
            b.GetSm() is var number &&
            number.DoubleValue() is var d &&
            !CommonHelpers.IsNonInteger(d)
                ? await converter.WriteNumberAsync(a, number.LongValue()).ConfigureAwait(false)
                : await converter.WriteNumberAsync(a, d).ConfigureAwait(false);

        public long Write(IByteWriter a, IStreamObject b)
        {
            INumericValue c = b.GetSm();
            double d = c.DoubleValue();
            if (!CommonHelpers.IsNonInteger(d))
                return converter.WriteNumber(a, c.LongValue());

            return converter.WriteNumber(a, d);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other object type; when ReadNumber yields
        /// null the old value stays, and the field is set directly, so NotifyChanged is not raised
        /// as it is in SetPrecision.
        /// </summary>
        public void Transfer(IStreamReader2 a, ref IStreamObject b)
        {
            var resource = (NumericValue4) b;
            double? number = converter.ReadNumber(a);
            if (number.HasValue) resource.value = number.Value;
        }
    }
}

internal abstract class ResolverBase3 : KeywordParser2
{
    public abstract Registry2<CssValue3> GetRegistry();

    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        // Only a measurement whose Int16 is 35 is resolved from the subclass registry; an unknown
        // label throws the exception built by CreateIdent instead of falling back, and every other
        // measurement goes to the base parser.
        if (a.GetInt16() == 35)
            return GetRegistry().Lookup(a.GetLabel()) ??
                   throw PropertyHandlerBase.CreateIdent(a.GetLabel());

        return base.ComputeValue(a, b);
    }
}

sealed class NodeFactory9 : IFilterFactory
{
    public DisposableBase3 CreateFilter(NameTable5 a)
    {
        // Both creation overloads pass a null document and an empty message; this one also
        // supplies the default log sink.
        Document4 document = null;
        string message = string.Empty;
        return CreateNodeFromParts(document, message, a, LogSinkBase.Default);
    }

    public DisposableBase3 CreateNodeWithKind(NameTable5 a, LogSinkBase b)
    {
        Document4 document = null;
        string message = string.Empty;
        return CreateNodeFromParts(document, message, a, b);
    }

    public DisposableBase3 CreateNodeFromParts(Document4 a, string b, NameTable5 c, LogSinkBase d) =>
        new XmlQueryContext(a, b, c, d);
}

sealed class ResolverTable : NamedValueParser
{
    static Registry2<CssValue3> registry;

    static ResolverTable()
    {
        // Three keywords are registered once per process; the first maps to the same Initial value
        // that GetInitialValue returns.
        registry = new Registry2<CssValue3>();
        registry.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Initial);
        registry.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Secondary);
        registry.Register(StringDecoder2.GetString(1580410503), ValueCatalog.Palette.Tertiary);
    }

    [SpecialName]
    public override string GetKeyName() => StringDecoder2.GetString(1580657132);

    [SpecialName]
    public override ValueKind2 GetValueType() => ValueKind2.Keyword;

    [SpecialName]
    public override bool IsInherited() => true;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Initial;

    public override Registry2<CssValue3> GetRegistry() => registry;
}

sealed class LengthRule : FilterRule
{
    /// <summary>
    /// The limit is inclusive: with a maximum of 10, a text of length 10 passes and 11 fails.
    /// </summary>
    public override bool IsWithinLimit(ValueContext a) =>
        a.GetText().GetLength() <= GetMaxLength();
}

class ItemDescriptor4
{
    string key;
    IResources owner;
    string value;

    /// <summary>
    /// Field initialisers run before any constructor body, so the constructors below override these
    /// defaults only when given explicit values.
    /// </summary>
    string scope = DocumentNamespaces.GetInstance().GetNamespaceUri();
    string label = StringDecoder2.GetString(1580719115);

    internal ItemDescriptor4(string a, IResources b)
    {
        key = a;
        owner = b;
    }

    /// <summary>
    /// The chained constructor sets key and owner first, then the label is replaced.
    /// </summary>
    internal ItemDescriptor4(string a, string b, IResources c) : this(b, c) => label = a;

    internal ItemDescriptor4(string a, string b, IResources c, string d) : this(b, c)
    {
        label = a;
        scope = d;
    }

    internal ItemDescriptor4(string a, string b)
    {
        key = a;
        value = b;
    }

    internal ItemDescriptor4(string a, bool b)
    {
        key = a;
        // True stores an empty string and false leaves null; CountNamedEntries treats both as
        // having no value.
        if (b)
            value = string.Empty;
    }

    public string GetScope() => scope;

    public void SetScope(string a) => scope = a;

    public string GetValue() => value;

    public void SetValue(string a) => value = a;

    public virtual string ReadScope() => scope;

    public virtual void WriteScope(string a) => scope = a;

    public string GetKey() => key;

    public void SetKey(string a) => key = a;

    public virtual string ReadLabel() => label;

    public virtual void WriteLabel(string a) => label = a;

    public IResources GetOwner() => owner;

    public void SetOwner(IResources a) => owner = a;

    /// <summary>
    /// Adds one for each entry with a non-empty description, one for each link with a non-empty
    /// value, and recurses into a link's owner only when that link has no value. Example: two
    /// described entries plus one valued link plus one link whose owner holds three named entries
    /// gives 2 + 1 + 3 = 6.
    /// </summary>
    static internal int CountNamedEntries(IResources a)
    {
        int count = 0;
        foreach (ItemDescriptor2 line in a.BuildEntries())
        {
            if (line.Description() != null && line.Description().Length > 0)
            {
                count++;
            }
        }

        foreach (ItemDescriptor4 item in a.BuildLinkEntries())
        {
            if (item.value != null && item.value.Length > 0)
            {
                count++;
            }
            else if (item.owner != null)
            {
                count += CountNamedEntries(item.owner);
            }
        }

        return count;
    }
}

sealed class OutputPathBuilder : IStringTransform2
{
    readonly Url baseUrl;
    public OutputPathBuilder(Url a) => baseUrl = a;

    public override string BuildOutputPath(string a, TaggedElementBase b)
    {
        // When the base URL matches the element's tag, a folder named after the role's file name
        // without extension, plus a decoded suffix and a trailing separator, is appended to the
        // base path; otherwise the path is returned unchanged.
        return baseUrl.IsSameUrl(b.GetTag())
            ? Path.Combine(a,
                string.Concat(Path.GetFileNameWithoutExtension(b.GetRole().Href), StringDecoder2.GetString(1580722250),
                    Path.DirectorySeparatorChar.ToString()))
            : a;
    }

    public override string BuildRelativePath(Url a, Url b, bool c)
    {
        System.Collections.Generic.List<StringBuilder> left = a.Components.Segments;
        System.Collections.Generic.List<StringBuilder> right = b.Components.Segments;

        StringBuilder result = StringBuilderPool.Rent();

        // The loop leaves i at the length of the shared leading segments.
        int min = System.Math.Min(left.Count, right.Count);
        int i;
        for (i = 0; i < min; i++)
        {
            if (left[i].ToString() != right[i].ToString())
                break;
        }

        // Identical segment lists give an empty string when c is set or the list is empty, and
        // otherwise only the last segment.
        if (i == min && left.Count == right.Count)
        {
            if (c || right.Count == 0)
                return string.Empty;

            return right[right.Count - 1].ToString();
        }

        // One decoded step string is added per remaining left segment except the last. Example:
        // left [a, b, c] and right [a, d] give i = 1, one step string, then "d" plus separator.
        for (int j = i; j < left.Count - 1; j++)
            result.Append(StringDecoder2.GetString(1580465728));

        for (int j = i; j < right.Count; j++)
            result.Append(right[j]?.ToString() + StringDecoder2.GetString(1580711127));

        // Each appended segment ends with one separator, so the last character is always that
        // separator and is cut off here; with no segments appended the builder is empty and so is
        // the result.
        string path = result.Length > 0 ? result.ToString(0, result.Length - 1) : string.Empty;
        StringBuilderPool.Return(result);

        return path;
    }
}

struct NoOpSink2 : IServiceModule
{
    /// <summary>
    /// Telemetry is registered during service configuration; option application does nothing.
    /// </summary>
    public void ConfigureServices(ServiceCollection a) => TelemetryExtensions.AddTelemetry(a);

    public void ApplyOptions(ServiceContainer3 a)
    {
    }
}

static class HandlerFactory2
{
    public static FieldHandler CreateHandler(SignatureSlot a, string b)
    {
        // Returns null unless the field's metrics report a subset; otherwise the resolved
        // container kind, as text, picks the handler.
        if (!a.Field.GetMetrics().IsSubset())
            return null;

        string kind = a.Field.GetMetrics().GetContainer().Resolve().ToString();
        if (kind == StringDecoder2.GetString(1580228608))
            return CreateFontHandler(a, b);

        if (kind == StringDecoder2.GetString(1580665695))
        {
            // Within the second kind, a script-session context gets its own adjuster and any other
            // context gets the generic processor.
            if (a.Field.GetContext() is ScriptSession)
                return new SeriesAdjuster(a, b);

            return new EntryProcessor(a, b);
        }

        if (kind == StringDecoder2.GetString(1580665631))
            return new FontEncodingFixer(a, b);

        return null;
    }

    static FieldHandler CreateFontHandler(SignatureSlot a, string b)
    {
        // Only a font wrapper with a wrapped target is handled; the target's own container kind
        // then chooses between two handlers.
        if (!(a.Field.GetMetrics() is PdfFontWrapper font) || font.GetWrappedTarget() == null)
            return null;

        string kind = font.GetWrappedTarget().GetContainer().Resolve().ToString();
        if (kind == StringDecoder2.GetString(1581146151))
            return new ObjectProcessor(a, b);

        if (kind == StringDecoder2.GetString(1580229009))
            return new DistanceApplier(a, b);

        return null;
    }

    /// <summary>
    /// Arms are tried in order; a null node or any other type falls through to the discard and gets
    /// a ConstantKindProvider.
    /// </summary>
    public static IShapeMeasurer CreateRenderer(IDocumentNode3 a, SignatureSlot b, string c) =>
        a switch
        {
            OpenTypeFont font => new ChannelLimiter(b, font, c),
            ScriptSession session => new FixedResultRule(b, session, c),
            _ => new ConstantKindProvider()
        };

    public static IStyleApplier CreateContainer(IDocumentCursor a) => new ResourceWriter(a);
}

sealed class PixelRect
{
    readonly int left, top, width, height;

    double dpiX, dpiY;

    bool isDefaultDpi;

    PixelRect(int a, int b, int c, int d, double e, double f)
    {
        left = a;
        top = b;
        width = c;
        height = d;
        dpiX = e;
        dpiY = f;

        // If either resolution is zero, both become 96 and the flag is set, so e = 300 with f = 0
        // still yields 96 by 96.
        if (e == 0 || f == 0)
        {
            isDefaultDpi = true;
            dpiX = 96.0;
            dpiY = 96.0;
        }
    }

    public static PixelRect Empty() => new PixelRect(0, 0, 0, 0, 0.0, 0.0);

    public static PixelRect Create(int a, int b, double c, double d) => new PixelRect(0, 0, a, b, c, d);

    /// <summary>
    /// Takes right and bottom edges and derives the size; no check stops a right edge below the
    /// left one from giving a negative width.
    /// </summary>
    public static PixelRect FromBounds(int a, int b, int c, int d, double e, double f)
    {
        int width = c - a;
        int height = d - b;
        return new PixelRect(a, b, width, height, e, f);
    }

    public static PixelRect FromBoundsWithDpi(int a, int b, int c, int d, int e, int f)
    {
        int width = c - a;
        int height = d - b;
        // Resolution is pixels per inch of the given extent: a width of 600 over an extent that
        // EmuToInches turns into 2 gives 300. A zero extent passes 0, which the constructor turns
        // into 96.
        double hres = e == 0 ? 0.0 : width / UnitConverter6.EmuToInches(e);
        double vres = f == 0 ? 0.0 : height / UnitConverter6.EmuToInches(f);
        return new PixelRect(a, b, width, height, hres, vres);
    }

    internal int GetLeft() => left;

    internal int GetTop() => top;

    internal int GetRight() => GetLeft() + GetWidth();

    internal int GetBottom() => GetTop() + GetHeight();

    internal int GetWidth() => width;

    internal int GetHeight() => height;

    internal double GetDpiX() => dpiX;

    internal double GetDpiY() => dpiY;

    internal bool IsDefaultDpi() => isDefaultDpi;

    /// <summary>
    /// Converts pixel size to points using the stored resolution; the two methods after it turn
    /// that point size into the EMU unit.
    /// </summary>
    internal double GetScaledWidth() => UnitConverter6.PixelsToPointsAtDpi(GetWidth(), GetDpiX());

    internal double GetScaledHeight() => UnitConverter6.PixelsToPointsAtDpi(GetHeight(), GetDpiY());

    internal int GetRoundedWidth() => UnitConverter6.PointsToEmu(GetScaledWidth());

    internal int GetRoundedHeight() => UnitConverter6.PointsToEmu(GetScaledHeight());

    /// <summary>
    /// Despite its name, this returns the width in twips, computed from pixels and resolution.
    /// </summary>
    internal int GetPixelWidth() => UnitConverter6.PixelsToTwips(GetWidth(), GetDpiX());

    internal int GetPixelHeight() => UnitConverter6.PixelsToTwips(GetHeight(), GetDpiY());

    /// <summary>
    /// Uses raw pixel dimensions, ignoring resolution.
    /// </summary>
    internal System.Drawing.Size ToSize() => new System.Drawing.Size(GetWidth(), GetHeight());
}
