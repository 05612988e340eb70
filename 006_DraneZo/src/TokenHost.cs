/*
 * Gathers small layout, document and binary-record helpers. A cell layout returns a full-height
 * rectangle at one edge of a box and passes it on together with the length it did not use.
 * Tree-node bases keep an extra cursor, a lookup node reads two named page scopes, and a policy
 * compares a dictionary's size with a threshold. A binary record reads and writes a matrix, a
 * flags word and thirteen optional 16-bit fields in one fixed order, which its read, write and
 * copy methods must all keep. The rest build a two-color palette, line-numbering sheets and typed
 * property converters registered by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using DraneZo;

#nullable disable
internal sealed partial class TokenHost : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
  public sealed partial class TokenKind : XmlElementRule
  {
    /// <summary>
    /// Three shared kinds, each built once during type initialization from a string-table entry;
    /// the fields are public and not readonly, so other code can reassign them.
    /// </summary>
    public static TokenHost.TokenKind First = new TokenHost.TokenKind(StringTable5.Lookup(-844211626));
    public static TokenHost.TokenKind Second = new TokenHost.TokenKind(StringTable5.Lookup(-844211605));
    public static TokenHost.TokenKind Third = new TokenHost.TokenKind(StringTable5.Lookup(-844219110));
  }
}

/// <summary>
/// Places one cell as a full-height rectangle against an edge of the containing box, with its width
/// taken from one of two lengths, and returns that rectangle after handing it to cozy.
/// </summary>
internal sealed class RowCellLayout : kpb
{
  public override RectangleF ArrangeCell(BoxContext box)
  {
    // Both lengths are fetched at index 0; the property below decides which one sets the width and
    // which one is passed on as target.
    LengthValue2 before = this.bywj(0);
    LengthValue2 after = this.bywk(0);
    LengthValue2 target;
    RectangleF bounds;
    // Two ids put the rectangle at the right edge sized by after, one id puts it at the left edge
    // sized by before, and every other id puts it at the right edge sized by before.
    switch ((PropertyId) this.bywr().ckbg())
    {
      case PropertyId.PR_LEFT:
      case PropertyId.PR_RETRIEVE_BOUNDARY:
        target = before;
        // The width is the after offset, and x is pulled back from box.arwf by that same
        // offset.
        bounds = new RectangleF((float) ((double) box.arwf - ((INumericValue2) this.dmfy()).Offset(after)), 0.0f, (float) ((INumericValue2) this.dmfy()).Offset(after), (float) box.arwg);
        break;
      case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
        target = after;
        // Left edge: x is 0 and the width is the before offset, so the rectangle grows rightward
        // from the box origin.
        bounds = new RectangleF(0.0f, 0.0f, (float) ((INumericValue2) this.dmfy()).Offset(before), (float) box.arwg);
        break;
      default:
        target = after;
        // Right edge sized by before: with box.arwf = 200 and a before offset of 30, bounds is x =
        // 170, y = 0, width 30, height box.arwg.
        bounds = new RectangleF((float) ((double) box.arwf - ((INumericValue2) this.dmfy()).Offset(before)), 0.0f, (float) ((INumericValue2) this.dmfy()).Offset(before), (float) box.arwg);
        break;
    }
    // In every branch target is the length not used for the width, and cozy gets the same bounds
    // that the method returns.
    this.cozy(bounds, this.bywr(), target);
    return bounds;
  }

  internal override string Label() => StringTable5.Lookup(-844703839);

  public override string Identifier() => StringTable5.Lookup(-844703956);

  public override int Code() => 59;
}

/// <summary>
/// Base for result nodes that remember their parent's cursor next to their own, plus a depth that
/// stays 0 until a subclass calls SetDepth.
/// </summary>
internal abstract class TreeNodeBase : ElementResult
{
  private ElementCursor parent;
  private int depth;

  protected TreeNodeBase(ElementCursor cursor, ElementCursor parent)
    : base(cursor)
  {
    this.parent = parent;
  }

  protected ElementCursor Parent() => this.parent;

  /// <summary>
  /// Virtual so a subclass can compute depth instead of storing it; the base returns whatever
  /// SetDepth last stored.
  /// </summary>
  public virtual int Depth() => this.depth;

  protected void SetDepth(int value) => this.depth = value;

  /// <summary>
  /// Nested base keeping a second cursor, set once by either constructor and read back through
  /// ResolveSource; the two constructors differ only in what they pass to the base.
  /// </summary>
  internal abstract class ScopedNode : ElementResult.cwm
  {
    private ElementCursor source;

    protected ScopedNode(ByteBuffer buffer, ElementCursor source)
      : base(buffer)
    {
      this.source = source;
    }

    protected ScopedNode(ElementCursor cursor, ElementCursor source)
      : base(cursor)
    {
      this.source = source;
    }

    protected ElementCursor ResolveSource() => this.source;
  }
}

/// <summary>
/// Config node exposing two named items as page scopes; each accessor finds its item by a
/// string-table key and casts the converted value, so an item holding any other type makes the cast
/// throw InvalidCastException.
/// </summary>
internal sealed class EntryLookup : BaseElement2
{
  public ValueParser.PageScope PrimaryEntry() => (ValueParser.PageScope) this.FindItem(StringTable5.Lookup(-844422629)).fpeg();

  public ValueParser.PageScope SecondaryEntry() => (ValueParser.PageScope) this.FindItem(StringTable5.Lookup(-844716092)).fpeg();

  internal override ConfigNode2 CreateInstance() => (ConfigNode2) new EntryLookup();

  internal static string TypeKey() => StringTable5.Lookup(-844422593);

  /// <summary>
  /// Returns the same key as the static TypeKey, so the instance and static paths agree.
  /// </summary>
  internal override string __n16eab3381e3b27ffdec9deab() => EntryLookup.TypeKey();

  /// <summary>
  /// Declares exactly one dependency, the key returned by KeyProvider2.goky.
  /// </summary>
  internal override string[] Dependencies() => new string[1]
  {
    KeyProvider2.goky()
  };
}

internal static class MissingDependencyHelper
{
  /// <summary>
  /// Has an empty body; calling it performs no check and has no effect.
  /// </summary>
  internal static void EnsureLoaded()
  {
  }

  /// <summary>
  /// Builds the message from an opening text ended by a line break, two formatted lines that both
  /// insert the same string-table value, and a closing line, then wraps the given exception as the
  /// inner one.
  /// </summary>
  internal static MissingOptionalDependencyException CreateMissingDependencyError(Exception innerException)
  {
    // A null inner exception is rejected before any text is built, so a returned exception always
    // carries a cause.
    if (innerException == null)
      throw new ArgumentNullException(StringTable5.Lookup(-844444487));
    StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844444338));
    stringBuilder.AppendLine();
    stringBuilder.AppendLine(string.Format(StringTable5.Lookup(-844444406), (object) StringTable5.Lookup(-844444208)));
    stringBuilder.AppendLine(string.Format(StringTable5.Lookup(-844444188), (object) StringTable5.Lookup(-844444208)));
    stringBuilder.AppendLine(StringTable5.Lookup(-844444053));
    return new MissingOptionalDependencyException(stringBuilder.ToString(), innerException);
  }
}

internal sealed class XmlConvertSaver : ConverterBase
{
  public override bool ExportDocument(
    XmlTextWriter writer,
    PdfFormat format,
    Document document,
    bool flag,
    ConvertErrorAction errorAction)
  {
    // The base result is discarded; this override returns true whenever the base call finishes
    // without throwing.
    base.ExportDocument(writer, format, document, flag, errorAction);
    return true;
  }
}

internal static partial class CharacterMask
{
  /// <summary>
  /// Tests whether amount belongs to a character set; 32-bit processes use the byte table, where
  /// any entry other than 255 counts as set.
  /// </summary>
  public static bool IsSetInMask(int amount)
  {
    // On 64-bit processes a constant bit set replaces the table: shifting it left by offset moves
    // bit 63 - offset into the sign position. C# masks a long shift count to six bits, so range =
    // offset - 64 acts as a guard that is negative only when offset < 64, and the AND is negative
    // only when both sign bits are set.
    if (IntPtr.Size == 8)
    {
      // amount 48 gives offset 0, so the result is the constant's own sign bit; amount 47 wraps
      // offset to 4294967295, range stays positive and the result is false.
      ulong offset = (uint) (amount - 48);
      long bits = -17875860044349952L << (int) offset;
      ulong range = offset - 64UL;
      return (bits & (long) range) < 0L;
    }
    return CharacterMask.GetMaskByte(amount) != (int) byte.MaxValue;
  }

  /// <summary>
  /// Reads the table entry for amount, treating any amount at or past the table length as 255, the
  /// value IsSetInMask reads as not set.
  /// </summary>
  public static int GetMaskByte(int amount)
  {
    ArraySlice<byte> table = CharacterMask.eoks();
    if (amount >= table.GetLength())
      return (int) byte.MaxValue;
    table = CharacterMask.eoks();
    return (int) table[amount];
  }
}

/// <summary>
/// Policy whose check becomes true once the synchronized dictionary of font registries holds at
/// least threshold items.
/// </summary>
internal sealed class CountThresholdPolicy : Dictionaries.sxi<ITextRenderingState, FontRegistry>
{
  /// <summary>
  /// Defaults to 50; SetThreshold can change it at any time and the next check uses the new value.
  /// </summary>
  private int threshold = 50;

  public CountThresholdPolicy(Dictionaries owner)
    : base(owner)
  {
  }

  public void SetThreshold(int value) => this.threshold = value;

  /// <summary>
  /// At-or-above test: with the default, 49 items gives false and 50 gives true; a threshold of 0
  /// or below gives true even for an empty dictionary.
  /// </summary>
  protected override bool __n426a14c9a73e3955eecc4f4c(SynchronizedDictionary<ITextRenderingState, FontRegistry> items) => items.Count >= this.threshold;
}

/// <summary>
/// Contract-failure handlers: HandleFailure never returns a message because it always throws
/// NullReferenceException, and ReportFailure ignores all of its arguments.
/// </summary>
internal static class ContractFailureHandler
{
  public static string HandleFailure(
    ContractFailureKind kind,
    string userMessage,
    string conditionText,
    Exception innerException)
  {
    throw new NullReferenceException();
  }

  public static void ReportFailure(
    ContractFailureKind kind,
    string displayMessage,
    string userMessage,
    string conditionText,
    Exception innerException)
  {
  }
}

/// <summary>
/// Binary record holding a 4-byte matrix, a flags word and thirteen optional 16-bit fields;
/// ReadFields, WriteTo and CopyFrom must list those thirteen fields in the same order.
/// </summary>
internal sealed class TransformRecord : SerializableBlock
{
  private float scale;
  private ushort flags;
  private ushort ascentLimit;
  private ushort unitsPerEm;
  private ushort capHeight;
  private ushort descent;
  private ushort version;
  private ushort stemWidth;
  private ushort weightClass;
  private ushort charSetIndex;
  private ushort maxLimit;
  private ushort blockSize;
  private ushort maxBytes;
  private ushort checksum;
  private ushort count;
  /// <summary>
  /// Replaced in the first constructor; the loading constructor keeps this empty instance until
  /// ReadFields fills it.
  /// </summary>
  private awy matrix = new awy();

  /// <summary>
  /// Used for a new record: sets the non-zero defaults that WriteTo emits when nothing is read,
  /// while flags stays 0.
  /// </summary>
  internal TransformRecord(vck owner, FontFile2 font)
    : base(owner, font)
  {
    this.scale = 1f;
    this.matrix = new awy((ushort) 1, (ushort) 0);
    this.version = (ushort) 2;
    this.unitsPerEm = (ushort) 1024;
    this.ascentLimit = (ushort) 4096;
    this.charSetIndex = (ushort) byte.MaxValue;
    this.maxLimit = (ushort) byte.MaxValue;
    this.maxBytes = (ushort) 8192;
    this.stemWidth = (ushort) 16;
    this.blockSize = (ushort) 4096;
    this.weightClass = (ushort) byte.MaxValue;
    this.capHeight = (ushort) byte.MaxValue;
    this.descent = (ushort) byte.MaxValue;
    this.checksum = (ushort) byte.MaxValue;
    this.count = (ushort) 30;
  }

  /// <summary>
  /// Used when loading: every field except matrix stays zero, scale included, until ReadFields
  /// runs.
  /// </summary>
  internal TransformRecord(riq source, uint offset, uint length, uint tag)
    : base(source, offset, length, tag)
  {
  }

  public static string TypeLabel() => StringTable5.Lookup(-844871623);

  public float Scale() => this.scale;

  public awy Matrix() => this.matrix;

  internal void SetMatrix(awy value) => this.matrix = value;

  public ushort Flags() => this.flags;

  internal void SetFlags(ushort value) => this.flags = value;

  public ushort AscentLimit() => this.ascentLimit;

  public ushort UnitsPerEm() => this.unitsPerEm;

  public ushort CapHeight() => this.capHeight;

  public ushort Descent() => this.descent;

  public ushort Version() => this.version;

  public ushort StemWidth() => this.stemWidth;

  internal void SetStemWidth(ushort value) => this.stemWidth = value;

  public ushort WeightClass() => this.weightClass;

  internal void SetWeightClass(ushort value) => this.weightClass = value;

  public ushort CharSetIndex() => this.charSetIndex;

  internal void SetCharSetIndex(ushort value) => this.charSetIndex = value;

  public ushort MaxLimit() => this.maxLimit;

  internal void SetMaxLimit(ushort value) => this.maxLimit = value;

  public ushort BlockSize() => this.blockSize;

  internal void SetBlockSize(ushort value) => this.blockSize = value;

  public ushort MaxBytes() => this.maxBytes;

  internal void SetMaxBytes(ushort value) => this.maxBytes = value;

  public ushort Checksum() => this.checksum;

  internal void SetChecksum(ushort value) => this.checksum = value;

  public ushort Count() => this.count;

  internal override void ReadFields(BinaryInput input)
  {
    input.fanu(this.GetDataLength());
    this.matrix.amuz(input.fanx(4));
    // scale is derived from the matrix just read rather than read separately, so after a read it
    // matches the matrix.
    this.scale = this.matrix.amva();
    this.flags = input.faol();
    // The extended fields are read only when the matrix is not the pair amuu 0 with amuw 20480;
    // for that pair they keep their current values.
    if ((int) this.matrix.amuu() != 0 || (int) this.matrix.amuw() != 20480)
    {
      uint num = this.GetSize();
      uint minimumSize = 6U;
      // The minimum of 6 matches the 4 matrix bytes and the 2-byte flags already read; a record of
      // 6 or less has no extended fields to read.
      if (num > minimumSize)
      {
        this.ascentLimit = input.faol();
        this.unitsPerEm = input.faol();
        this.capHeight = input.faol();
        this.descent = input.faol();
        this.version = input.faol();
        this.stemWidth = input.faol();
        this.weightClass = input.faol();
        this.charSetIndex = input.faol();
        this.maxLimit = input.faol();
        this.blockSize = input.faol();
        this.maxBytes = input.faol();
        this.checksum = input.faol();
        this.count = input.faol();
      }
    }
    // Base reading runs only after this record's own fields have been consumed.
    base.ReadFields(input);
  }

  internal override void WriteTo(out byte[] A_0, out uint A_1, out uint A_2)
  {
    // Only an owned record is serialized again from its fields; any other record is written by the
    // base.
    if (this.IsOwned())
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        using (BinaryStreamWriter writer = new BinaryStreamWriter((Stream) memoryStream, true))
        {
          writer.WriteBytes(this.matrix.amuy());
          writer.WriteUInt16(this.flags);
          // Same matrix test as in ReadFields but with no size check, so whether the extended
          // fields are written depends on the matrix alone.
          if ((int) this.matrix.amuu() != 0 || (int) this.matrix.amuw() != 20480)
          {
            // Order must match ReadFields exactly, or a round trip shifts every later value by one
            // field.
            writer.WriteUInt16(this.ascentLimit);
            writer.WriteUInt16(this.unitsPerEm);
            writer.WriteUInt16(this.capHeight);
            writer.WriteUInt16(this.descent);
            writer.WriteUInt16(this.version);
            writer.WriteUInt16(this.stemWidth);
            writer.WriteUInt16(this.weightClass);
            writer.WriteUInt16(this.charSetIndex);
            writer.WriteUInt16(this.maxLimit);
            writer.WriteUInt16(this.blockSize);
            writer.WriteUInt16(this.maxBytes);
            writer.WriteUInt16(this.checksum);
            writer.WriteUInt16(this.count);
          }
          // FinishSerialize gets the writer and stream while both are still open, before the using
          // blocks dispose them.
          this.FinishSerialize(writer, memoryStream, out A_0, out A_1, out A_2);
          return;
        }
      }
    }
    else
      base.WriteTo(out A_0, out A_1, out A_2);
  }

  internal override void CopyFrom(SerializableBlock block)
  {
    // A null source leaves this record unchanged; a source of any other record type throws a typed
    // exception that names this record's type label.
    if (block == null)
      return;
    TransformRecord other;
    if ((other = block as TransformRecord) == null)
      throw ExceptionFactory2.CreateTypedException(typeof (StringLookupException), ErrorInfo3.Create(zex.gmrd.GetCode(), zex.gmrd.GetMessage(), new object[1]
      {
        (object) TransformRecord.TypeLabel()
      }));
    this.scale = other.scale;
    // The matrix is cloned so the two records do not share one matrix instance; every other field
    // is a value type and copies directly.
    this.matrix = other.Matrix().Clone() as awy;
    this.flags = other.flags;
    this.ascentLimit = other.ascentLimit;
    this.unitsPerEm = other.unitsPerEm;
    this.capHeight = other.CapHeight();
    this.descent = other.descent;
    this.version = other.version;
    this.stemWidth = other.stemWidth;
    this.weightClass = other.weightClass;
    this.charSetIndex = other.charSetIndex;
    this.maxLimit = other.maxLimit;
    this.blockSize = other.blockSize;
    this.maxBytes = other.maxBytes;
    this.checksum = other.checksum;
    this.count = other.count;
  }
}

/// <summary>
/// One-bit palette with two entries: index 0 is white (255, 255, 255) and index 1 is black (0, 0,
/// 0).
/// </summary>
internal sealed class MonochromePalette : ColorTableBase
{
  private ColorValue[] entries;
  private readonly int bitsPerPixel = 1;

  public MonochromePalette() => this.InitializeEntries();

  private void InitializeEntries()
  {
    this.entries = new ColorValue[2]
    {
      new ColorValue((byte) byte.MaxValue, (byte) byte.MaxValue, (byte) byte.MaxValue),
      new ColorValue((byte) 0, (byte) 0, (byte) 0)
    };
  }

  [SpecialName]
  public override ColorValue[] Entries() => this.entries;

  /// <summary>
  /// Stores the given array as is, with no check on its length.
  /// </summary>
  [SpecialName]
  public override void Entries(ColorValue[] value) => this.entries = value;

  public override int BitsPerPixel() => this.bitsPerPixel;

  /// <summary>
  /// Starts from a new palette holding the default two entries and passes it to a base helper
  /// called on this instance.
  /// </summary>
  public override object Clone()
  {
    MonochromePalette clone = new MonochromePalette();
    this.__na25afaf334bd754e55c31197((ColorTableBase) clone);
    return (object) clone;
  }
}

/// <summary>
/// Exposes four named values as sheets and no rules; restart starts as NullValue.
/// </summary>
internal sealed class LineNumberSettings : IStyleCatalog
{
  private ExtensionList firstExtensions;
  private ExtensionList secondExtensions;
  private EastAsianLayoutProperty layout;
  private LineNumberSettings.WlineNumberRestartValue restart = LineNumberSettings.WlineNumberRestartValue.NullValue;

  public LineNumberSettings()
  {
  }

  /// <summary>
  /// Builds a new array on each call in a fixed order: two extension lists, the layout, then the
  /// restart value, which goes through fbvs instead of a direct cast.
  /// </summary>
  public NameValuePair2[] GetSheets()
  {
    List<NameValuePair2> pairList = new List<NameValuePair2>();
    pairList.Add(new NameValuePair2(StringTable5.Lookup(-844727550), (IValueHolder) this.firstExtensions));
    pairList.Add(new NameValuePair2(StringTable5.Lookup(-844727532), (IValueHolder) this.secondExtensions));
    pairList.Add(new NameValuePair2(StringTable5.Lookup(-844727528), (IValueHolder) this.layout));
    pairList.Add(new NameValuePair2(StringTable5.Lookup(-844727511), NameValuePair2.fbvs<LineNumberSettings.WlineNumberRestartValue>(this.restart)));
    return pairList.ToArray();
  }

  public ChildNode2[] GetRules() => new ChildNode2[0];

  internal enum WlineNumberRestartValue
  {
    [Description("newPage")] New_page,
    [Description("newSection")] New_section,
    [Description("continuous")] Continuous,
    [Description("null value")] NullValue,
  }
}

/// <summary>
/// Each overload picks a converter class from the value's CLR type, stores the value in it, adds it
/// to the owner's items under the given name and returns it.
/// </summary>
internal sealed class PropertyFactory
{
  /// <summary>
  /// The value is set before the converter is added, so the owner never holds a converter without
  /// its value.
  /// </summary>
  private static void Register(ConverterBase4 converter, ChildNode5 owner, string name, object value)
  {
    converter.fpeh(value);
    owner.GetItems().Add(name, converter);
  }

  public static ConverterBase4 CreateProperty(ChildNode5 owner, string name, float value)
  {
    ijp element = new ijp();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) value);
    return (ConverterBase4) element;
  }

  public static ConverterBase4 CreateProperty(ChildNode5 owner, string name, int value)
  {
    bmq element = new bmq();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) value);
    return (ConverterBase4) element;
  }

  public static ConverterBase4 CreateProperty(ChildNode5 owner, string name, bool value)
  {
    BooleanState element = new BooleanState();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) value);
    return (ConverterBase4) element;
  }

  public static ConverterBase4 CreateProperty(ChildNode5 owner, string name, string value)
  {
    gor element = new gor();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) value);
    return (ConverterBase4) element;
  }

  public static ConverterBase4 CreateProperty(ChildNode5 owner, string name, char value)
  {
    CharTokenMatcher element = new CharTokenMatcher();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) value);
    return (ConverterBase4) element;
  }

  /// <summary>
  /// Covers values that have no typed overload; the value is passed on as given.
  /// </summary>
  public static ConverterBase4 CreateObjectProperty(ChildNode5 owner, string name, object value)
  {
    sst element = new sst();
    PropertyFactory.Register((ConverterBase4) element, owner, name, value);
    return (ConverterBase4) element;
  }

  /// <summary>
  /// Stores a zero-length float array, so the item starts with no elements instead of null.
  /// </summary>
  public static ConverterBase4 CreateEmptyArrayProperty(ChildNode5 owner, string name)
  {
    FloatArrayConverter element = new FloatArrayConverter();
    PropertyFactory.Register((ConverterBase4) element, owner, name, (object) new float[0]);
    return (ConverterBase4) element;
  }
}
