/*
 * Groups small, mostly independent types: value holders, per-glyph metrics, binary record formats,
 * a windowed byte cursor, a brace-splitting token parser, a range lookup table with its iterator,
 * a quadratic curve with two length methods, and a gray-to-three-component color converter. The
 * two record formats first validate an expected header built by ConfigBuilder against the reader,
 * and throw FormatException on mismatch, before reading any content. The cursor keeps a position
 * and an optional window over a byte sink, and every bound it reports is capped by both. The
 * lookup table reads fixed 12-byte range records and iterates them as inclusive integer ranges.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#nullable disable

#pragma warning disable
#region Soft/7383.cs
/// <summary>
/// Mutable pair of a long offset and a string label; they stay 0 and null until set.
/// </summary>
internal sealed class StateHolder4
{
  private long offset;
  private string label;

  public long GetOffset() => this.offset;

  public void SetOffset(long value) => this.offset = value;

  public string GetLabel() => this.label;

  public void SetLabel(string value) => this.label = value;
}
#endregion

#region Soft/7384.cs
/// <summary>
/// The built value is the stored flag, so GetValue returns false until SetEnabled(true) is called.
/// </summary>
internal sealed class FlagHolder6 : Builder<bool>
{
  private bool enabled;

  public void SetEnabled(bool value) => this.enabled = value;

  public override bool GetValue() => this.enabled;
}
#endregion

#region Soft/7385.cs
#nullable disable
/// <summary>
/// The SVG DOM makes heavy use of animatable attributes. Instead of storing animatable attributes as a base type
/// (e.g. float) with a separate member for holding the animated value (e.g. animVal), we instead define the whole
/// interface as an animatable type (e.g. SVGAnimatedString). This approach reduces data replication.
/// </summary>
[DomName("SVGAnimatedString")]
[ComVisible(true)]
[Scriptable]
[Priority(PriorityLevel.Level3)]
internal sealed partial class AnimatedString : AnimatedValue<string>
{
  /// <summary>
  /// Returns a new AnimatedString around value and map, typed as object.
  /// </summary>
  internal override object CreateAnimated(string value, Func<string, string> map) => new AnimatedString(value, map);

  /// <summary>
  /// Formatting goes through ConverterRegistry instead of returning the held string directly.
  /// </summary>
  public override string ToString() => ConverterRegistry.FormatValue(this);
}
#endregion

#region Soft/7386.cs
internal sealed class GlyphInfo4
{
  private readonly FontBase2 metrics;
  private mst style;
  public bool isVisible;
  public int CodePoint;
  public int tag;
  public float offsetX;
  public float offsetY;
  public float scale;
  public GlyphRunBox Font;
  public int glyphIndex;
  public int level;
  public float size;
  public float spacing;

  /// <summary>
  /// 8203 is U+200B, the zero-width space.
  /// </summary>
  internal bool IsZeroWidth() => this.CodePoint == 8203;

  internal mst GetStyle() => this.style;

  internal void SetStyle(mst value) => this.style = value;

  internal FontBase2 GetMetrics() => this.metrics;

  /// <summary>
  /// Zero-width glyphs advance 0 without consulting metrics; otherwise the metric width is scaled
  /// by size, e.g. width 0.5 at size 12 gives 6.
  /// </summary>
  internal float ComputeAdvance() => this.IsZeroWidth() ? 0.0f : this.metrics.GetGlyphWidth(this.glyphIndex, this.CodePoint) * this.size;

  /// <summary>
  /// Metric height times the spacing factor, e.g. height 1.2 and spacing 1.5 give 1.8.
  /// </summary>
  internal float GetSpacedHeight() => this.metrics.Height() * this.spacing;

  internal float GetLineHeight() => this.metrics.Ascent();

  /// <summary>
  /// Returns 0 when the run's font style kind is Registry6.Defaults.None; otherwise it returns the
  /// metrics' advance width for the low/high pair.
  /// </summary>
  public float GetKerning(ushort low, ushort high)
  {
    return this.Font.GetFont().Style().GetKind() == Registry6.Defaults.None ? 0.0f : this.metrics.GetAdvanceWidth(low, high);
  }

  public override string ToString()
  {
    // Prints code point, offsets and tag, with numbers formatted in the current culture.
    return string.Format("{0} {1}, {2}, {3}", (object) this.CodePoint, (object) this.offsetX, (object) this.offsetY, (object) this.tag);
  }
}
#endregion

#region Soft/7387.cs
/// <summary>
/// Record whose header instance is 1346 or 1347, depending on whether the second and third blocks
/// are present; the header size follows that instance.
/// </summary>
internal sealed class DefaultHeaderFormat : BinaryRecord5
{
  /// <summary>
  /// Expected header: version 0, both instance values 1346 and 1347 registered, type 61468.
  /// </summary>
  public static ConfigBuilder CreateHeader2()
  {
    ConfigBuilder builder = new ConfigBuilder();
    builder.SetVersion(0);
    builder.AddInstance(1346);
    builder.AddInstance(1347);
    builder.SetType(61468);
    return builder;
  }

  protected override bool ReadHeader() => this.GetOwner().GetKind() == (ushort) 1347;

  protected override short GetHeaderKind()
  {
    // 1346 when either the second or the third block is null, 1347 only when both exist.
    return this.GetSecondBlock() == null || this.GetThirdBlock() == null ? (short) 1346 : (short) 1347;
  }

  protected override int GetHeaderSize()
  {
    // Instance 1346 gives 50; any other owner kind gives 66.
    return this.GetOwner().GetKind() == (ushort) 1346 ? 50 : 66;
  }

  protected override ConfigBuilder CreateHeader() => DefaultHeaderFormat.CreateHeader2();

  protected override void ReadBody(BinaryReader reader)
  {
    // Only checks the header against the reader; no payload is read here.
    if (!ConfigBuilder.Validate(this.CreateHeader(), reader))
      throw new FormatException("Invalid Extended LCID Picture data.");
  }
}
#endregion

#region Soft/7388.cs
/// <summary>
/// Chunk with a type-61457, length-4 header, followed by a packed header record and four trailing
/// bytes.
/// </summary>
internal sealed class SignedHeaderFormat : RecordBase
{
  internal PackedHeaderRecord header;
  /// <summary>
  /// Starts as four zero bytes, so WriteContent writes four bytes even if nothing was read.
  /// </summary>
  private byte[] trailer = new byte[4];

  public SignedHeaderFormat() => this.header = new PackedHeaderRecord();

  public static ConfigBuilder CreateFormatHeader()
  {
    ConfigBuilder builder = new ConfigBuilder();
    builder.SetVersion(0);
    builder.SetInstance(0);
    builder.SetType(61457);
    builder.SetLength(4L);
    return builder;
  }

  protected override void ReadContent(BinaryReader reader)
  {
    // Validation runs before any field is read. ReadBytes returns fewer than 4 bytes if the stream
    // ends early, and that shorter array is later written back.
    if (!ConfigBuilder.Validate(SignedHeaderFormat.CreateFormatHeader(), reader))
      throw new FormatException("Invalid Sound Data Chunk.");
    this.header.Read(reader);
    this.trailer = reader.ReadBytes(4);
  }

  protected override void WriteContent(BinaryWriter writer)
  {
    // Must mirror ReadContent: the header first, then the trailer.
    this.header.Write(writer);
    writer.Write(this.trailer);
  }
}
#endregion

#region Soft/7390.cs
internal sealed class ValueApplier2 : GuardedOperation
{
  protected override void Execute()
  {
    // With `as`, a context that is not a NameHolder becomes null, and c.GetName() then throws
    // NullReferenceException.
    NameHolder c = this.GetContext() as NameHolder;
    this.GetCurrentHandler().Apply(c.GetName());
  }
}
#endregion

#region Soft/7391.cs
internal abstract class BufferCursor
{
  internal ByteSinkBase source;
  private int position;
  /// <summary>
  /// Unlimited is int.MaxValue, so until TryAdvance(offset, length) narrows the window, only the
  /// sink's length or capacity bounds the cursor.
  /// </summary>
  private int windowLength = BufferCursor.Unlimited;
  protected static int Unlimited = int.MaxValue;

  protected BufferCursor(ByteSinkBase stream)
  {
    stream.GetCapacity();
    this.source = stream;
  }

  public abstract BufferCursor Advance(int offset, int length);

  public abstract BufferCursor Advance(int length);

  /// <summary>
  /// Fails without moving on a negative length or one past GetAvailable; on success only the
  /// position moves and the window is kept.
  /// </summary>
  public bool TryAdvance(int length)
  {
    if (length > this.GetAvailable() || length < 0)
      return false;
    this.position += length;
    return true;
  }

  /// <summary>
  /// Moves by offset and sets the window to length. With sink length 100 at position 0,
  /// TryAdvance(20, 30) leaves position 20 and GetAvailable = min(80, 30) = 30.
  /// </summary>
  public bool TryAdvance(int offset, int length)
  {
    if (offset + length > this.GetAvailable() || offset < 0 || length < 0)
      return false;
    this.position += offset;
    this.windowLength = length;
    return true;
  }

  /// <summary>
  /// Measured against capacity, while GetAvailable measures against the current length; both are
  /// capped by the window.
  /// </summary>
  public int GetWindowSize() => Math.Min(this.source.GetCapacity() - this.position, this.windowLength);

  public int GetAvailable() => Math.Min(this.source.GetLength() - this.position, this.windowLength);

  protected int ToAbsolute(int relativeOffset) => this.position + relativeOffset;

  /// <summary>
  /// Shortens a request so it ends within windowLength, e.g. windowLength 30, offset 25 and window
  /// 10 give 5.
  /// </summary>
  protected int ClampLength(int absoluteOffset, int window)
  {
    return Math.Min(window, this.windowLength - absoluteOffset);
  }
}
#endregion

#region Soft/7392.cs
internal sealed class TokenParser2 : ParserBase2
{
  /// <summary>
  /// Accepts any symbol not enclosed in delimiters, and every symbol when the source is verbatim.
  /// </summary>
  public override bool CanParse(string symbol) => !TextUtils.IsEnclosedInDelimiters(symbol) || this.Source.IsVerbatim();

  public override CommandResult ParseCore(string latex)
  {
    this.Source.SetText(latex);
    // Without a ready resolver, the name is cleared and null is returned before any parsing.
    if (!this.Resolver.IsReady())
    {
      this.SetCurrentName((string) null);
      return (CommandResult) null;
    }
    List<CommandResult> resultList = new List<CommandResult>();
    SegmentParser parserCopy = new SegmentParser(this.Resolver);
    // Non-verbatim text is split on braces and each piece is parsed in order, so "a{b}c" parses
    // "a", "b", "c" and the braces are dropped. Split always yields at least one element, so the
    // last index is valid.
    if (!this.Source.IsVerbatim())
    {
      string latex1 = latex;
      char[] chArray = new char[2]{ '{', '}' };
      string[] strArray = latex1.Split(chArray);
      TextUtils.RemoveEmptyStrings(strArray);
      for (int index = 0; index < strArray.Length - 1; ++index)
        resultList.AddRange(parserCopy.Parse(strArray[index], this.Source.IsVerbatim()));
      resultList.AddRange(parserCopy.Parse(strArray[strArray.Length - 1], this.Source.IsVerbatim()));
    }
    else
      resultList.AddRange(parserCopy.Parse(latex, this.Source.IsVerbatim()));
    CommandResult res = (CommandResult) null;
    if (resultList.Count > 0)
    {
      // Normalization runs only for non-inline sources, and before space and symbol nodes are
      // stripped.
      if (!this.Source.IsInline())
        this.Resolver.Normalize(resultList);
      TextUtils.RemoveOfType(resultList, typeof (SpaceNode));
      TextUtils.RemoveOfType(resultList, typeof (SymbolNode));
      // Stripping can empty the list, so the count is checked again.
      if (resultList.Count > 0)
      {
        // Outside any group or container the nodes are combined and returned. Inside one, a group
        // is appended to the resolver's children and null is returned.
        if (!this.Resolver.IsInGroup() && !this.Resolver.IsInContainer())
        {
          res = AppContext2.Current().GetFactory().Combine(resultList.ToArray());
        }
        else
        {
          CommandResult container = ElementFactory7.CreateGroup(this.Resolver, resultList.ToArray());
          this.Resolver.GetChildren().Add(container);
        }
      }
    }
    this.SetCurrentName((string) null);
    return res;
  }
}
#endregion

#region Soft/7393.cs
internal sealed class PageTable2 : LookupTableBase
{
  private int count;

  protected PageTable2(ElementCursor a, TableOptions b)
    : base(a, 12, b)
  {
    // Range count at byte 12; records of 12 bytes (start, end, value) follow from byte 16.
    this.count = this.data.ReadInt32(12);
  }

  /// <summary>
  /// Record a sits at 16 + 12a, e.g. record 2 has start at 40, end at 44 and value at 48.
  /// </summary>
  private int GetRangeStart(int a) => this.data.ReadInt32(16 + a * 12);

  private int GetRangeEnd(int a) => this.data.ReadInt32(16 + a * 12 + 4);

  private int GetRangeValue(int a) => this.data.ReadInt32(16 + a * 12 + 8);

  public override int FindIndex(int a)
  {
    // A -1 index maps to LookupConstants.NotFound; any other index selects that record's value.
    int index = this.data.BinarySearch(16, 12, 20, 12, this.count, a);
    return index == -1 ? LookupConstants.NotFound : this.GetRangeValue(index);
  }

  /// <summary>
  /// Read from byte 8, not from the range count at byte 12.
  /// </summary>
  public override int GetCount() => this.data.ReadInt32(8);

  public override IIterator<int> CreateIterator() => new PageTable2.Enumerator2(this);

  private sealed class Enumerator2 : IIterator<int>
  {
    private int rangeIndex;
    private int rangeEnd;
    private bool hasCurrent;
    private int current;
    private PageTable2 owner;

    /// <summary>
    /// Preloads the first range's start as pending. An empty table leaves nothing pending, so
    /// IsEmpty returns false at once.
    /// </summary>
    public Enumerator2(PageTable2 a)
    {
      this.owner = a;
      if (this.owner.count <= 0)
        return;
      this.current = this.owner.GetRangeStart(this.rangeIndex);
      this.rangeEnd = this.owner.GetRangeEnd(this.rangeIndex);
      this.hasCurrent = true;
    }

    /// <summary>
    /// Returns true when a value is pending, stepping within the current range or to the next
    /// range's start. Ends are inclusive: ranges [3,5] and [9,9] yield 3, 4, 5, 9.
    /// </summary>
    public bool IsEmpty()
    {
      if (this.hasCurrent)
        return true;
      if (this.rangeIndex >= this.owner.count)
        return false;
      if (this.current < this.rangeEnd)
      {
        ++this.current;
        this.hasCurrent = true;
        return true;
      }
      ++this.rangeIndex;
      if (this.rangeIndex >= this.owner.count)
        return false;
      this.hasCurrent = true;
      this.current = this.owner.GetRangeStart(this.rangeIndex);
      this.rangeEnd = this.owner.GetRangeEnd(this.rangeIndex);
      return true;
    }

    /// <summary>
    /// Consumes the pending value, so the next call advances; it throws once the ranges are
    /// exhausted.
    /// </summary>
    public int Current()
    {
      if (!this.hasCurrent && !this.IsEmpty())
        throw new InvalidOperationException("get_Current");
      this.hasCurrent = false;
      return this.current;
    }

    public void Reset() => throw new NotSupportedException();
  }

  internal sealed class PageTableFactory : LookupTableBase.FactoryBase
  {
    protected override ElementResult Create(ElementCursor a) => new PageTable2(a, this.GetOptions());
  }
}
#endregion

#region Soft/7395.cs
/// <summary>
/// Quadratic Bézier defined by start, control and end points.
/// </summary>
internal struct QuadraticCurve2
{
  public readonly Vector2F Start;
  public readonly Vector2F Control;
  public readonly Vector2F End;

  public QuadraticCurve2(Vector2F p0, Vector2F p1, Vector2F p2)
  {
    this.Start = p0;
    this.Control = p1;
    this.End = p2;
  }

  public Vector2F Evaluate(float t)
  {
    // Bernstein form (1-t)²P0 + 2t(1-t)P1 + t²P2; t = 0.5 gives 0.25P0 + 0.5P1 + 0.25P2.
    return (float) ((1.0 - (double) t) * (1.0 - (double) t)) * this.Start + 2f * t * (float) (1.0 - (double) t) * this.Control + t * t * this.End;
  }

  internal double ComputeLength()
  {
    // Degenerate cases: all points equal gives 0. Equal ends make the curve go out and back, which
    // gives |start - control|. A control on an endpoint gives the straight chord.
    if (this.Start == this.End)
    {
      if (this.Start == this.Control)
        return 0.0;
      return (this.Start - this.Control).Length();
    }
    if (this.Control == this.Start || this.Control == this.End)
      return (this.Start - this.End).Length();
    // With A = P1-P0 and B = P0-2P1+P2, the squared speed is a t² + b t + c, and the closed-form
    // integral of its root over [0,1] is num5 + num6. For P0 (0,0), P1 (1,1), P2 (2,0), this gives
    // a=16, b=-16, c=8 and a length of about 1.414 + 0.881 = 2.296.
    Vector2F pt1_1 = this.Control - this.Start;
    Vector2F pt2 = this.Start - 2f * this.Control + this.End;
    if (!pt2.IsZero())
    {
      float a = 4f * Vector2F.Dot(pt2, pt2);
      float b = 8f * Vector2F.Dot(pt1_1, pt2);
      float c = 4f * Vector2F.Dot(pt1_1, pt1_1);
      float num2 = 4f * c * a - b * b;
      float num3 = 2f * a + b;
      float num4 = a + b + c;
      float num5 = (float) (0.25f / a * (num3 * Math.Sqrt(num4) - b * Math.Sqrt(c)));
      // A zero discriminant means the speed is linear in t, so the log term is dropped.
      if (num2 == 0f)
        return num5;
      float num6 = (float) (num2 / (8.0 * Math.Pow(a, 1.5)) * (Math.Log(2.0 * Math.Sqrt(a * num4) + num3) - Math.Log(2.0 * Math.Sqrt(a * c) + b)));
      return num5 + num6;
    }
    // A zero B means the control is the midpoint, so the length is 2|A|, e.g. P0 (0,0), P1 (1,0),
    // P2 (2,0) gives 2.
    return 2f * pt1_1.Length();
  }

  internal double ComputeLengthNumeric()
  {
    Vector2F calverix1;
    if (this.Start == this.End)
    {
      if (this.Start == this.Control)
        return 0.0;
      calverix1 = this.Start - this.Control;
      return calverix1.Length();
    }
    if (this.Control == this.Start || this.Control == this.End)
    {
      calverix1 = this.Start - this.End;
      return calverix1.Length();
    }
    float num1 = 1f / 1000f;
    calverix1 = this.End - this.Start;
    // The parameter step is 0.001 divided by the chord length, e.g. 0.0005 for a chord of 2, and
    // the sampled segment lengths are summed.
    float num2 = num1 / calverix1.Length();
    float num3 = 0.0f;
    for (double num5 = num2; num5 < 1.0; num5 += num2)
    {
      calverix1 = this.Evaluate((float) (num5 - num2)) - this.Evaluate((float) num5);
      num3 += calverix1.Length();
    }
    return num3;
  }

  public override int GetHashCode()
  {
    return (this.Start.GetHashCode() * 397 ^ this.Control.GetHashCode()) * 397 ^ this.End.GetHashCode();
  }

  public override string ToString() => this.Format((IFormatProvider) CultureInfo.CurrentCulture);

  private string Format(IFormatProvider provider)
  {
    // The culture's group separator joins the points, e.g. "<p0, p1, p2>" under a comma culture.
    // The pooled builder is released only after its text is taken.
    string str = NumberFormatInfo.GetInstance(provider).NumberGroupSeparator;
    StringBuilder stringBuilder = StringBuilderPool.Acquire();
    stringBuilder.Append('<');
    stringBuilder.Append(this.Start.ToString(provider));
    stringBuilder.Append(str);
    stringBuilder.Append(' ');
    stringBuilder.Append(this.Control.ToString(provider));
    stringBuilder.Append(str);
    stringBuilder.Append(' ');
    stringBuilder.Append(this.End.ToString(provider));
    stringBuilder.Append('>');
    string s = stringBuilder.ToString();
    StringBuilderPool.Release(stringBuilder);
    return s;
  }
}
#endregion

#region Soft/7396.cs
internal sealed class ColorSpaceConverter2 : ColorTransform3
{
  public override double[] Convert(double[] color, double[] dest)
  {
    // Copies the single gray component into three slots, so dest must hold at least 3.
    dest[0] = color[0];
    dest[1] = color[0];
    dest[2] = color[0];
    return dest;
  }

  public override byte[] Convert(byte[] color, byte[] dest)
  {
    dest[0] = color[0];
    dest[1] = color[0];
    dest[2] = color[0];
    return dest;
  }

  /// <summary>
  /// Writes three copies of each of length inputs, so dest needs 3*length slots, e.g. [0.2, 0.7]
  /// becomes [0.2, 0.2, 0.2, 0.7, 0.7, 0.7].
  /// </summary>
  public override double[] Replicate(double[] indices, double[] dest, int length)
  {
    int num1 = 0;
    int num2 = 0;
    while (num2 < length)
    {
      double num3 = indices[num2];
      dest[num1++] = num3;
      dest[num1++] = num3;
      dest[num1++] = num3;
      ++num2;
    }
    return dest;
  }

  public override byte[] Replicate(byte[] indices, byte[] dest, int length)
  {
    int num1 = 0;
    int num2 = 0;
    while (num2 < length)
    {
      byte num3 = indices[num2];
      dest[num1++] = num3;
      dest[num1++] = num3;
      dest[num1++] = num3;
      ++num2;
    }
    return dest;
  }

  public override byte[] Threshold(double[] color, byte[] dest)
  {
    double[] numArray = color;
    // Below 0.01 maps to 0, anything else to 1; only dest[0] is written.
    dest[0] = numArray[0] < 0.01 ? (byte) 0 : (byte) 1;
    return dest;
  }

  /// <summary>
  /// The identity and passthrough overloads return the input array itself and ignore the other
  /// arguments.
  /// </summary>
  public override double[] Identity(double[] a, double[] options) => a;

  public override byte[] Identity(byte[] a, byte[] options) => a;

  public override double[] Passthrough(double[] a, double[] options, int length) => a;

  public override byte[] Passthrough(byte[] a, byte[] options, int length) => a;

  public override ColorSpaceKind5 GetComponentType() => ColorSpaceKind5.Gray;

  public override ColorSpaceKind4 GetColorSpaceKind() => ColorSpaceKind4.DeviceGray;

  public override int GetComponentCount() => 1;

  public override IAnnotationCollection2 CreateDecoder() => new GrayColor();

  public override PdfObject GetBaseColorSpace() => (PdfObject) this.GetNamedValue();

  protected override bool IsValidRange(double[] components)
  {
    // After the base check, every component must lie in [0, 1] inclusive; an empty array passes
    // whenever the base check does.
    if (!base.IsValidRange(components))
      return false;
    foreach (double num in components)
    {
      if (num < 0.0 || num > 1.0)
        return false;
    }
    return true;
  }
}
#endregion

#region Soft/7397.cs
#nullable disable
/// <summary>Represents an ECMAScript binary operation node.</summary>
internal sealed partial class BinaryOperatorNode : BinaryNodeBase
{
  /// <summary>
  /// True for &amp;&amp;, || and ?? only.
  /// </summary>
  internal static bool IsLogicalOperator(OperatorKind a) => a == OperatorKind.LogicalAnd || a == OperatorKind.LogicalOr || a == OperatorKind.NullishCoalescing;

  protected override BinaryNodeBase CreateBinary(AstNode a, AstNode b)
  {
    // Keeps this node's operator and takes the new operands.
    return new BinaryOperatorNode(this.GetOperator(), a, b);
  }
}
#endregion

#region Soft/7398.cs
internal sealed class ItemCollection11
{
  private List<IInputState> items;

  internal ItemCollection11() => this.items = new List<IInputState>();

  /// <summary>
  /// Returns the live list, so callers' changes affect the collection.
  /// </summary>
  public List<IInputState> GetItems() => this.items;
}
#endregion
