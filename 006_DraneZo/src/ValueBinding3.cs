/*
 * Holds a set of small, separate helpers. A hidden, locked variable binding returns an empty value
 * in place of null. A singleton clock pairs a stopwatch with the local wall clock. An index option
 * selects an item only when it is in range. A base member accessor rejects access except for one
 * member id. Call formatting and hashing helpers, an entry collector, numeric clamps, a
 * three-token property parser and a ten-kind step factory with parallel name and type tables
 * follow, along with plain option holders, a PDF size measurer and a shape record that resets its
 * outline and bounds when moved or transformed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;

[Serializable]
internal sealed partial class ValueBinding3 : NamedEntity
{
    /// <summary>
    /// Null until SetValue runs; GetValue substitutes EmptyValue.Instance for null, so readers
    /// never see null.
    /// </summary>
    private Operand boundValue;

    public ValueBinding3(VariableScope scope, string name) : base(scope, name)
    {
        // New bindings start read-only, locked and hidden; SetValue below accepts a value only
        // while the locked flag is set.
        SetReadOnly(true);
        SetLocked(true);
        SetHidden(true);
    }

    public override bool IsValid()
    {
        return false;
    }

    public override NamedEntity Clone()
    {
        // The copy shares the same Operand reference as this binding.
        ValueBinding3 copy = new ValueBinding3(GetOwner(), GetName(), boundValue);
        // Copies the flags as they are now, so the clone matches this binding's current read-only,
        // hidden and locked state.
        copy.SetReadOnly(IsReadOnly());
        copy.SetHidden(IsHidden());
        copy.SetLocked(IsLocked());
        return copy;
    }

    public override Operand GetValue(VariableScope scope)
    {
        Operand value = boundValue;
        if (value == null)
        {
            value = EmptyValue.Instance;
        }
        return value;
    }

    public override void SetValue(VariableScope scope, Operand value)
    {
        // The check is inverted compared with a typical lock: an unlocked binding throws
        // ScopeException, and a locked one stores the value.
        if (!IsLocked())
        {
            throw new ScopeException(StringDecoder2.GetString(1580837332));
        }
        boundValue = value;
    }

    internal override ChangeKind CreateResult()
    {
        return ChangeKind.None;
    }
}

internal sealed class ProcessClock : TimeSourceBase
{
    private readonly System.Diagnostics.Stopwatch stopwatch;

    private ProcessClock()
    {
        // Starts timing when the static Instance is constructed, so GetElapsed measures time since
        // then and not since any single call.
        stopwatch = System.Diagnostics.Stopwatch.StartNew();
    }

    public static readonly ProcessClock Instance = new ProcessClock();

    public override Duration GetElapsed()
    {
        return new Duration(stopwatch.Elapsed);
    }

    public override DateTime GetTimestamp()
    {
        // Local wall-clock time, independent of the stopwatch used by GetElapsed.
        return DateTime.Now;
    }
}

internal sealed class IndexValue2 : NumberFormatterBase
{
    /// <summary>
    /// -1 marks "no index"; Accept ignores any value outside 0 to item count minus 1.
    /// </summary>
    private int index = -1;

    public IndexValue2()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198473);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int ParseValue(string text)
    {
        // Drops the first two characters and the last one, then parses the rest: "xx42y" gives
        // Substring(2, 5-1-2) = "42", so index becomes 42. Text shorter than three characters
        // makes Substring throw, and a non-numeric middle makes int.Parse throw. The method
        // returns 0 whatever was parsed.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Both bounds are checked, so the default -1 and stale indexes past the end of the owner's
        // item array leave the selection unchanged.
        if (index > -1 && index < context.GetTransform().GetOwner().GetItems().Length)
        {
            context.GetTransform().SelectItem(index);
        }
    }

    public override string ToString()
    {
        string label = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581198467);
        string placeholder = StringDecoder2.GetString(1580711850);
        // The label is prefixed, and the index text is put wherever the placeholder occurs in the
        // template.
        return string.Concat(label, template.Replace(placeholder, index.ToString()));
    }
}

internal class DynamicMemberBase : IPropertyAccessor
{
    public DynamicMemberBase()
    {
        Bootstrap(this);
    }

    /// <summary>
    /// Empty hook called from the constructor with the new instance.
    /// </summary>
    protected static void Bootstrap(DynamicMemberBase member)
    {
    }

    public virtual bool HasMember(string name, int id)
    {
        return false;
    }

    public virtual object GetValueOrDefault(string name, int id, bool throwIfMissing, bool returnUndefined)
    {
        // returnUndefined wins over throwIfMissing: with both true, the undefined marker is
        // returned and nothing is thrown.
        if (returnUndefined)
        {
            return StringOps.Undefined;
        }
        if (throwIfMissing)
        {
            throw new MemberAccessException(StringDecoder2.GetString(1579381102));
        }
        return null;
    }

    public virtual double GetNumber(string name, int id, bool throwIfMissing)
    {
        if (throwIfMissing)
        {
            throw new MemberAccessException(StringDecoder2.GetString(1579381111));
        }
        return 0d;
    }

    public virtual object GetObject(string name, int id, object value)
    {
        // This base class never stores members, so both setters-by-name always throw; the flag
        // variants below delegate here and throw too.
        throw new MemberAccessException(StringDecoder2.GetString(1579381025));
    }

    public virtual double GetDouble(string name, int id, double value)
    {
        throw new MemberAccessException(StringDecoder2.GetString(1579381214));
    }

    public virtual double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        return GetDouble(name, id, value);
    }

    public virtual object GetObjectWithFlag(string name, int id, object value, bool flag)
    {
        return GetObject(name, id, value);
    }

    public virtual object GetFlags(string name, int id, bool throwIfMissing, bool returnUndefined, bool flag)
    {
        // This one id yields a method binding on this object; every other id falls through to the
        // missing-member path.
        if (id == 1937159360)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579331905), 1937159360);
        }
        return GetValueOrDefault(name, id, throwIfMissing, returnUndefined);
    }

    public virtual double GetNumberWithFlags(string name, int id, bool throwIfMissing, bool flag)
    {
        return GetNumber(name, id, throwIfMissing);
    }

    public virtual object Invoke(string name, int id, object[] arguments)
    {
        if (id == 1937159360)
        {
            // For the special id the call is answered directly by HasMember, using arguments[0] as
            // a name and arguments[1] as an id, so at least two arguments are required.
            return HasMember(StringOps.ToText(arguments[0]), StringOps.ToInt32(arguments[1]));
        }
        // Asks with throwIfMissing true, so in this base class any other id throws
        // MemberAccessException from GetValueOrDefault before the cast is reached.
        return ((ArgumentDispatcher)GetFlags(name, id, true, false, false)).Invoke(arguments);
    }

    public virtual void SetHandler(DynamicArray<string> handler)
    {
    }
}

internal partial class Signature2
{
    public readonly int Identity;

    protected Signature2(int identity)
    {
        Identity = identity;
    }

    /// <summary>
    /// Builds "name(a,b)" with commas and no spaces, each part passed through
    /// TextEscaper.DescribeValue; an empty array gives "name()", and a null array throws when
    /// enumerated.
    /// </summary>
    protected static string FormatCall(string name, object[] arguments)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(TextEscaper.DescribeValue(name));
        builder.Append('(');
        bool first = true;
        foreach (object argument in arguments)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                builder.Append(',');
            }
            builder.Append(TextEscaper.DescribeValue(argument));
        }
        builder.Append(')');
        return builder.ToString();
    }

    /// <summary>
    /// Order-sensitive hash: start at 19, and for each argument multiply by 31 and then add its
    /// hash code. For hash codes 5 and 7 with seed 3: 19*31+5 = 594, 594*31+7 = 18421, plus 3 =
    /// 18424. A null argument still triggers the multiply but adds nothing. A null array gives 19 +
    /// seed. Overflow wraps in the default unchecked context.
    /// </summary>
    protected static int ComputeHash(int seed, object[] arguments)
    {
        int hash = 19;
        if (arguments != null)
        {
            foreach (object argument in arguments)
            {
                hash *= 31;
                if (argument != null)
                {
                    hash += StringOps.ToInt32(argument.GetHashCode());
                }
            }
        }
        hash += seed;
        return hash;
    }

    public virtual DynamicArray<object> GetArguments()
    {
        // Base signatures report no arguments; the list is new on every call.
        return new DynamicArray<object>(new object[0]);
    }

    public virtual string GetDisplayName()
    {
        return Describe();
    }

    public override string ToString()
    {
        return GetDisplayName();
    }
}

internal sealed class EntryCollection7 : IEventBinder
{
    private readonly List<TwoOperandNode> entries = new List<TwoOperandNode>();

    public EntryCollection7()
    {
    }

    internal IList<TwoOperandNode> GetEntries()
    {
        return entries;
    }

    void IEventBinder.Bind(IStyleSource source, Type type, TypeFactory factory)
    {
        // Entries from any earlier Bind are dropped first.
        entries.Clear();
        int pending = 0;
        // Reads at least one entry, then keeps reading while the running priority total stays
        // positive. Priorities 2, -1, -1 give totals 2, 1, 0, so reading stops after three
        // entries. A first entry with priority 0 or less is read alone.
        do
        {
            if (!source.HasNext())
            {
                // Running out before the total drops to zero or below throws, leaving a partial
                // list in entries.
                throw new InvalidOperationException(StringDecoder2.GetString(1579418601));
            }
            TwoOperandNode entry = source.Next();
            entries.Add(entry);
            pending += entry.GetPriority();
        } while (pending > 0);
    }

    void IEventBinder.Visit(IVisitorHost host, ValueTypeHandler handler)
    {
        // Entries are handed to the host in the order Bind read them.
        foreach (TwoOperandNode entry in entries)
        {
            host.Host(entry);
        }
    }
}

internal static class MathHelpers2
{
    /// <summary>
    /// Limits to the range 0 to 2; NaN fails both comparisons and is returned unchanged.
    /// </summary>
    internal static double Clamp(double value)
    {
        if (value < 0d)
        {
            return 0d;
        }
        if (value > 2d)
        {
            return 2d;
        }
        return value;
    }

    internal static int AtLeastOne(int value)
    {
        if (value < 1)
        {
            return 1;
        }
        return value;
    }
}

internal abstract class ArgumentParser3 : PropertyHandlerBase
{
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Default;
    }

    /// <summary>
    /// Splits the value into at most three tokens and returns them as a list in input order. Tokens
    /// of kind 35 are labels: one label must stand alone, one may appear once beside other tokens,
    /// and any other label is parsed as a color at most once. A token of kind 13 is a nonzero
    /// integer allowed once. Any other kind is rejected, with the error carrying that token's kind.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        CssValueList result = new CssValueList();
        IList<IMeasurement> parts = TokenSplitter.Split(value);
        if (parts.Count > 3)
        {
            throw CharUtils.InvalidValue(value.GetInt16());
        }
        bool alternateSeen = false;
        bool numberSeen = false;
        bool nameSeen = false;
        foreach (IMeasurement part in parts)
        {
            if (part.GetInt16() == 35)
            {
                string text = part.GetLabel();
                if (text == StringDecoder2.GetString(1580722351))
                {
                    // This label is valid only as the single token.
                    if (parts.Count > 1)
                    {
                        throw CharUtils.InvalidValue(part.GetInt16());
                    }
                    result.AddItem(ValueCatalog.Palette.Default);
                }
                else if (text == StringDecoder2.GetString(1580694163))
                {
                    // This label needs a companion token and may appear only once.
                    if (alternateSeen || parts.Count == 1)
                    {
                        throw CharUtils.InvalidValue(part.GetInt16());
                    }
                    alternateSeen = true;
                    result.AddItem(ValueCatalog.Palette.Alternate);
                }
                else
                {
                    if (nameSeen)
                    {
                        throw CharUtils.InvalidValue(part.GetInt16());
                    }
                    nameSeen = true;
                    result.AddItem(ColorParser.Parse(text));
                }
            }
            else if (part.GetInt16() == 13)
            {
                int number = part.GetInt32();
                if (numberSeen || number == 0)
                {
                    throw CharUtils.InvalidValue(part.GetInt16());
                }
                numberSeen = true;
                // Only labels before the number count, so a negative number is rejected after this
                // label but accepted when the label comes later.
                if (alternateSeen && part.GetInt32() < 0)
                {
                    throw CharUtils.InvalidValue(part.GetInt16());
                }
                // The integer becomes a length with a second argument of 1.
                result.AddItem(new CssLength(number, 1));
            }
            else
            {
                throw CharUtils.InvalidValue(part.GetInt16());
            }
        }
        return result;
    }
}

internal abstract class ScriptStep
{
    /// <summary>
    /// StepNames, StepTypes and the cases of Create share one order of ten kinds, so an index into
    /// one matches the same position in the others; changing one means changing all three.
    /// </summary>
    public static readonly string[] StepNames = new string[]
    {
        StringDecoder2.GetString(1580594602),
        StringDecoder2.GetString(1580594183),
        StringDecoder2.GetString(1580594623),
        StringDecoder2.GetString(1580594608),
        StringDecoder2.GetString(1580594245),
        StringDecoder2.GetString(1580594200),
        StringDecoder2.GetString(1580594270),
        StringDecoder2.GetString(1580696750),
        StringDecoder2.GetString(1580594259),
        StringDecoder2.GetString(1580594276)
    };

    public static readonly Type[] StepTypes = new Type[]
    {
        typeof(DataIndex),
        typeof(GlyfTable),
        typeof(BoundsRecord),
        typeof(FontHeader),
        typeof(ArrayTable),
        typeof(LocationTable),
        typeof(RecordHeader9),
        typeof(NameRecordTable),
        typeof(BinaryRecord4),
        typeof(DataRecord)
    };

    private ValueStore3 store;
    internal FlagHelper Flags;
    /// <summary>
    /// Set only after Perform returns normally; if Perform throws it stays false and Flags.Release
    /// is skipped.
    /// </summary>
    private bool completed = false;

    public abstract void Perform();

    public abstract string GetStepName();

    protected ScriptStep()
    {
    }

    /// <summary>
    /// Must run before Execute, Lookup or ToString's flag part; Execute dereferences Flags and
    /// Lookup dereferences the store.
    /// </summary>
    public virtual void Initialize(ValueStore3 valueStore, FlagHelper flags)
    {
        store = valueStore;
        Flags = flags;
    }

    public virtual void Execute()
    {
        // Flags are reset and rewound to position 0 before every run, so Perform always starts
        // from the beginning.
        Flags.Reset();
        Flags.SetPosition(0L);
        Perform();
        completed = true;
        Flags.Release();
    }

    public virtual bool IsCompleted()
    {
        return completed;
    }

    public virtual ScriptStep Lookup(string name)
    {
        return store.GetLoaded(name);
    }

    public override string ToString()
    {
        // The null-conditional keeps ToString working before Initialize, when Flags is still null.
        return Flags?.ToString() + StringDecoder2.GetString(1580229749) + GetStepName() + StringDecoder2.GetString(1580711127) + GetType().FullName + StringDecoder2.GetString(1580709332);
    }

    public static ScriptStep Create(int kind)
    {
        switch (kind)
        {
            case 0:
                return new DataIndex();
            case 1:
                return new GlyfTable();
            case 2:
                return new BoundsRecord();
            case 3:
                return new FontHeader();
            case 4:
                return new ArrayTable();
            case 5:
                return new LocationTable();
            case 6:
                return new RecordHeader9();
            case 7:
                return new NameRecordTable();
            case 8:
                return new BinaryRecord4();
            case 9:
                return new DataRecord();
            default:
                // Kinds outside 0 to 9 return null and do not throw, so callers must check the
                // result.
                return null;
        }
    }
}

internal sealed class TextLayout3 : ReportElement
{
    public int RowCount;
    public int ColumnCount;
    public int LeftOffset;
    public int TopOffset;
    public int Mode;
    public int LeftPadding;
    public int RightPadding;
    public int TopPadding;
    public int BottomPadding;
    public int Spacing;

    public TextLayout3(ReportElement parent, StringTable10 strings, string name) : base(parent, strings, name)
    {
        // Layouts start in mode 0; the offsets, paddings and spacing keep their zero defaults
        // until set.
        Mode = 0;
    }

    public override void EmitEnd()
    {
        // Bindings are loaded onto this element itself when its end is emitted.
        LoadBindings(this);
    }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580672003);
    }

    public override void SetPainter(LayoutNode6 painter)
    {
        Painter = painter;
    }
}

internal sealed class SizeMeasurer : DocumentRenderer2
{
    internal override GraphicsElement2 CreateFormat()
    {
        // Every format is a PdfWriter, which RenderPage later casts back to; any other element
        // type there throws InvalidCastException.
        GraphicsElement2 writer = new PdfWriter(true);
        return writer;
    }

    internal override EncodedImage2 CreateContext(ColorStyle2 style)
    {
        ImageSource3 image = new ImageSource3();
        image.SetEnabled(true);
        return image;
    }

    internal override SizeF RenderPage(ContextSettings settings, GraphicsElement2 element, Stream output)
    {
        PdfWriter writer = (PdfWriter)element;
        // A writer whose stack depth is zero produces nothing: output is left untouched and an
        // empty size is returned.
        if (writer.GetStackDepth() == 0)
        {
            return default(SizeF);
        }
        // Copies the writer's output into the caller's stream, then reports the page size from the
        // renderer in the settings.
        DocumentRenderer2.CopyStreamRewind(writer.GetOutputStream(), output);
        return settings.GetRenderer().GetPageSize();
    }
}

internal sealed class ContextHolder6
{
    private DoublePair2 state;
    private AffineMatrix6 options;
    private DocumentHolder store;

    public ContextHolder6()
    {
        // All three members start non-null or Unset, so getters return usable defaults until a
        // setter replaces them.
        SetOptions(new AffineMatrix6());
        state = DoublePair2.Unset;
        SetStore(new DocumentHolder());
    }

    public DoublePair2 GetState()
    {
        return state;
    }

    public void SetState(DoublePair2 value)
    {
        state = value;
    }

    public AffineMatrix6 GetOptions()
    {
        return options;
    }

    public void SetOptions(AffineMatrix6 value)
    {
        options = value;
    }

    internal DocumentHolder GetStore()
    {
        return store;
    }

    internal void SetStore(DocumentHolder value)
    {
        store = value;
    }
}

internal sealed class ExportOptions3
{
    private Aspose.Foundation.UriResolver.UriResolver uriResolver;
    private Uri baseUri;
    private bool embedFonts;
    private Dictionary<string, RectangleF> glyphBounds;
    private bool subset;
    private string fileName;
    private ITextSetter outputSettings;
    /// <summary>
    /// Hinting defaults on and resolution to 96; the other options start false or null.
    /// </summary>
    private bool useHinting = true;
    private int resolution = 96;

    public ExportOptions3()
    {
    }

    public Aspose.Foundation.UriResolver.UriResolver GetUriResolver()
    {
        return uriResolver;
    }

    public void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver value)
    {
        uriResolver = value;
    }

    public bool GetEmbedFonts()
    {
        return embedFonts;
    }

    public void SetEmbedFonts(bool value)
    {
        embedFonts = value;
    }

    public Dictionary<string, RectangleF> GetGlyphBounds()
    {
        return glyphBounds;
    }

    public void SetGlyphBounds(Dictionary<string, RectangleF> value)
    {
        // Stores the caller's dictionary reference, so later changes to that dictionary show
        // through GetGlyphBounds.
        glyphBounds = value;
    }

    public bool GetUseHinting()
    {
        return useHinting;
    }

    public void SetUseHinting(bool value)
    {
        useHinting = value;
    }

    public bool GetSubset()
    {
        return subset;
    }

    public void SetSubset(bool value)
    {
        subset = value;
    }

    public int GetResolution()
    {
        return resolution;
    }

    public void SetResolution(int value)
    {
        resolution = value;
    }

    public string GetFileName()
    {
        return fileName;
    }

    public void SetFileName(string value)
    {
        fileName = value;
    }

    public ITextSetter GetOutputSettings()
    {
        return outputSettings;
    }

    public void SetOutputSettings(ITextSetter value)
    {
        outputSettings = value;
    }

    public Uri GetBaseUri()
    {
        return baseUri;
    }

    public void SetBaseUri(Uri value)
    {
        baseUri = value;
    }
}

internal sealed class ShapeElement2
{
    internal PointF StartPoint;
    internal PointF EndPoint;
    internal string Caption;
    public string Key;
    internal PointF Offset;
    internal DocumentState3 LeftSide;
    internal DocumentState3 RightSide;
    public string Text;
    internal IGraphicsRegion Style;
    internal PlacementInfo Shape;
    internal List<string> Tokens;
    internal string Prefix;
    internal float Width;
    internal GraphicsPath Outline;
    internal RectangleF Bounds;
    internal float Height;
    internal int ColorValue;
    internal Matrix Transform;

    public ShapeElement2(string key, IList<string> tokens, string prefix, string caption, PointF startPoint, PointF endPoint, float width, float height, int colorValue, DocumentState3 leftSide, string text, IGraphicsRegion style)
    {
        Offset = new PointF(0f, 0f);
        Outline = null;
        Bounds = default(RectangleF);
        Key = key;
        Caption = caption;
        StartPoint = startPoint;
        EndPoint = endPoint;
        Width = width;
        Height = height;
        ColorValue = colorValue;
        LeftSide = leftSide;
        Text = text;
        Style = style;
        // Tokens are copied into a new list, so later changes to the caller's list do not affect
        // this shape; a null list throws.
        Tokens = new List<string>(tokens);
        Prefix = prefix;
        RightSide = new DocumentState3();
    }

    public ShapeElement2(string key, float width, string text)
    {
        Offset = new PointF(0f, 0f);
        Outline = null;
        Bounds = default(RectangleF);
        Key = key;
        Caption = string.Empty;
        Width = width;
        if (key.StartsWith(StringDecoder2.GetString(1580694272)))
        {
            // When the key starts with the given prefix, every occurrence of that prefix and of a
            // second string is removed, and the rest is parsed as hexadecimal into ColorValue.
            // Otherwise ColorValue stays 0. This constructor leaves Tokens, Prefix and RightSide
            // null.
            ColorValue = int.Parse(key.Replace(StringDecoder2.GetString(1580694272), string.Empty).Replace(StringDecoder2.GetString(1580697006), string.Empty), NumberStyles.AllowHexSpecifier);
        }
        Text = text;
        Style = null;
    }

    public string GetKey()
    {
        return Key;
    }

    public List<string> GetTokens()
    {
        // Returns a copy, and an empty list when Tokens is null, so callers can change the result
        // freely.
        return Tokens == null ? new List<string>() : new List<string>(Tokens);
    }

    public string GetPrefix()
    {
        return Prefix;
    }

    public int GetColorValue()
    {
        return ColorValue;
    }

    public PlacementInfo HitTest(float x, float y)
    {
        // Always null: this shape reports no hit at any point.
        return null;
    }

    public Matrix GetTransform()
    {
        return Transform;
    }

    public void SetTransform(Matrix value)
    {
        Transform = value;
        // Changing the transform resets Outline and Bounds so geometry from the old placement is
        // not kept.
        Outline = null;
        Bounds = default(RectangleF);
    }

    public PointF GetOffset()
    {
        return Offset;
    }

    public void SetOffset(PointF value)
    {
        // Copies X and Y into the existing offset, then resets Outline and Bounds just as
        // SetTransform does.
        Offset.X = value.X;
        Offset.Y = value.Y;
        Outline = null;
        Bounds = default(RectangleF);
    }

    public string GetCaption()
    {
        return Caption;
    }

    public PointF GetStartPoint()
    {
        return StartPoint;
    }

    public PointF GetEndPoint()
    {
        return EndPoint;
    }

    public float GetWidth()
    {
        return Width;
    }

    public float GetHeight()
    {
        return Height;
    }
}
