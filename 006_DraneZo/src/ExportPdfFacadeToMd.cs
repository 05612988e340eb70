/*
 * Several small internal helpers for drawing and conversion. PageLayoutOperator sends path output
 * through one shared emitter. NodeEqualityComparer2 compares script values, counting two NaN
 * numbers as equal. DocumentOptions2 exposes its fields as named configuration nodes.
 * PdfConverterFactory binds one converter per PDF path on demand. GradientColorStops maps fill and
 * stroke colors and growth onto the ends of its stop list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PageLayoutOperator : SessionHolder
{
  /// <summary>
  /// The constructor creates this emitter, and ApplyLayout hands it to the path cursor, so footer,
  /// path segments and prologue all go to the same output.
  /// </summary>
  private ArithmeticCircuitEmitter emitter;

  public PageLayoutOperator(PageBuilder2 pageBuilder) : base(pageBuilder)
  {
    this.emitter = new ArithmeticCircuitEmitter(pageBuilder);
  }

  /// <summary>
  /// The order is fixed: clear two snapshot slots, emit the footer, replay the built path through
  /// the cursor, then emit the prologue.
  /// </summary>
  public void ApplyLayout(PathBuilder4 pathBuilder)
  {
    // Both gfkl calls run before the footer, with the same arguments, for indices 1 and 0.
    GetSnapshot().gfkl(1, 4, false);
    GetSnapshot().gfkl(0, 4, false);
    this.emitter.EmitFooter();
    GraphicsPath2 path = pathBuilder.BuildPath();
    RelativePathCursor cursor = new RelativePathCursor(this.emitter);
    path.__n8434553e4cedd6c23429b2a2(cursor);
    this.emitter.EmitPrologue();
  }

  /// <summary>
  /// This is ApplyLayout with no path, so only the footer and prologue are emitted.
  /// </summary>
  public void ResetLayout()
  {
    GetSnapshot().gfkl(1, 4, false);
    GetSnapshot().gfkl(0, 4, false);
    this.emitter.EmitFooter();
    this.emitter.EmitPrologue();
  }
}

internal sealed class NodeEqualityComparer2 : IEqualityComparer<ScriptValue2>
{
  public static readonly NodeEqualityComparer2 Instance = new NodeEqualityComparer2();

  bool IEqualityComparer<ScriptValue2>.Equals(ScriptValue2 left, ScriptValue2 right)
  {
    return IsSameOrBothNaN(left, right);
  }

  public int GetHashCode(ScriptValue2 value)
  {
    return value.GetHashCode();
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
  internal static bool IsSameOrBothNaN(ScriptValue2 left, ScriptValue2 right)
  {
    CachedNumber leftNumber = left as CachedNumber;
    CachedNumber rightNumber = right as CachedNumber;
    if (left == right)
    {
      return true;
    }
    // For example, two separate NaN numbers return true, while NaN against 1.0 returns false. Two
    // equal non-NaN numbers that are different instances fall through to false.
    if ((object)leftNumber != null && (object)rightNumber != null && double.IsNaN(leftNumber.Value))
    {
      return double.IsNaN(rightNumber.Value);
    }
    return false;
  }
}

internal sealed class DocumentOptions2 : IGlyphTables
{
  private CounterHolder counterA;
  private CounterHolder counterB;
  private CounterHolder counterC;
  private BorderStyle5 borderA;
  private BorderStyle5 borderB;
  private BooleanFlag2 flag;
  private PropertyHolder settings;
  private BooleanFlag2 outline;
  private BorderStyle5 borderC;
  private ColorSpaceInfo colorSpace;

  internal PropertyHolder GetSettings()
  {
    return this.settings;
  }

  internal void SetSettings(PropertyHolder value)
  {
    this.settings = value;
  }

  internal BooleanFlag2 GetOutline()
  {
    return this.outline;
  }

  internal void SetOutline(BooleanFlag2 value)
  {
    this.outline = value;
  }

  /// <summary>
  /// This always returns an empty array, so the options have no property entries.
  /// </summary>
  public PropertyEntry2[] GetTablesA()
  {
    return new PropertyEntry2[0];
  }

  /// <summary>
  /// This builds ten nodes in a fixed order, each pairing a decoded name with a field, and some
  /// fields may be null.
  /// </summary>
  public ConfigNode2[] GetTablesB()
  {
    List<ConfigNode2> nodes = new List<ConfigNode2>();
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672662), this.counterA));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666212), this.counterB));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666231), this.counterC));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666119), this.borderA));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666133), this.borderB));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666152), this.flag));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666168), this.settings));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580666313), this.outline));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580662964), this.borderC));
    nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672304), this.colorSpace));
    return nodes.ToArray();
  }
}

internal sealed class PdfConverterFactory : ConverterPageEnumerator
{
  private readonly string[] pdfFilePaths;

  /// <summary>
  /// A null array gives the base class a count of 0 and is stored as an empty array, so indexing
  /// stays consistent with that count.
  /// </summary>
  public PdfConverterFactory(params string[] pdfFilePaths) : base(pdfFilePaths != null ? pdfFilePaths.Length : 0)
  {
    this.pdfFilePaths = pdfFilePaths != null ? pdfFilePaths : Array.Empty<string>();
  }

  protected override DraneZo.Facades.PdfConverter CreateConverter(int index)
  {
    DraneZo.Facades.PdfConverter converter=new DraneZo.Facades.PdfConverter();
    converter.BindPdf(this.pdfFilePaths[index]);
    return  converter;
  }
}

internal sealed class GradientColorStops : ClipRegion2
{
  /// <summary>
  /// Fill uses the last stop and stroke uses the first, so at least one stop must exist.
  /// </summary>
  protected override Color ReadFillColor()
  {
    return  GetPoints()[GetPoints().Count -1].GetColor();
  }
  protected override Color ReadStrokeColor()
  {
    return  GetPoints()[0].GetColor();
  }
  /// <summary>
  /// Top growth extends the end of the stops, and bottom growth extends the start.
  /// </summary>
  protected override void ApplyTopGrowth(float amount)
  {
    ExtendEnd(amount);
  }
  protected override void ApplyBottomGrowth(float amount)
  {
    ExtendStart(amount);
  }
}
