/*
 * Holds the list-formatting types used when converting a document and when reading level settings
 * from XML. ListFormatState is a property bag whose constructor creates every object-valued part
 * except the title and the data buffer. ListLevel fills itself from a binary record in
 * ApplyFromDocument, exposes its parts as named children through GetSheets and GetRules, and
 * writes its alignment, picture and border parts to a ContentWriter. ListLevelInfo builds a level
 * description from XML attributes, ErrorLogger3 passes messages to a flag holder from the
 * application services, and OperationFactory turns short codes into operation nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;

/// <summary>
/// Plain get/set container; every setter replaces the stored reference without copying, so callers
/// share the object they pass in.
/// </summary>
internal sealed class ListFormatState
{
  private TransformData2 transform;
  private FontInfo2 geometry;
  private string title;
  private CodeMap style;
  private int id;
  private int order;
  private FontNotice matrix;
  private VectorHolder bounds;
  private int level;
  private ResourceTable3 resources;
  private double scale;
  private LayoutData layout;
  private LookupTable3 options;
  private byte[] data;

  /// <summary>
  /// Creates each object-valued field so getters do not return null for them, while title and data
  /// stay null and the numeric fields stay zero.
  /// </summary>
  public ListFormatState()
  {
    this.transform = new TransformData2();
    this.geometry = new FontInfo2();
    this.style = new CodeMap();
    this.matrix = new FontNotice();
    this.bounds = new VectorHolder();
    this.resources = new ResourceTable3();
    this.layout = new LayoutData();
    this.options = new LookupTable3();
    // The six values 1, 0, 0, 1, 0, 0 are handed to the matrix object through its grey method.
    double[] numArray1 = new double[6]
    {
      1.0,
      0.0,
      0.0,
      1.0,
      0.0,
      0.0
    };
    // A new double array is zero-filled by the runtime, so bounds starts with four zeros.
    double[] numArray2 = new double[4];
    this.matrix.grey(numArray1);
    this.bounds.SetValues(numArray2);
  }

    public byte[] GetData() => this.data;

    public void SetData(byte[] a) => this.data = a;

    public TransformData2 GetTransform() => this.transform;

    public void SetTransform(TransformData2 a) => this.transform = a;

    public FontInfo2 GetGeometry() => this.geometry;

    public void SetGeometry(FontInfo2 a) => this.geometry = a;

    public string GetTitle() => this.title;

    public void SetTitle(string a) => this.title = a;

    internal CodeMap GetStyle() => this.style;

    internal void SetStyle(CodeMap a) => this.style = a;

    public int GetId() => this.id;

    public void SetId(int a) => this.id = a;

    public int GetOrder() => this.order;

    public void SetOrder(int a) => this.order = a;

    public FontNotice GetMatrix() => this.matrix;

    public void SetMatrix(FontNotice a) => this.matrix = a;

    public VectorHolder GetBounds() => this.bounds;

    public void SetBounds(VectorHolder a) => this.bounds = a;

    public int GetLevel() => this.level;

    public void SetLevel(int a) => this.level = a;

    public ResourceTable3 GetResources() => this.resources;

    public void SetResources(ResourceTable3 a) => this.resources = a;

    public double GetScale() => this.scale;

    public void SetScale(double a) => this.scale = a;

    public LayoutData GetLayout() => this.layout;

    public void SetLayout(LayoutData a) => this.layout = a;

    public LookupTable3 GetOptions() => this.options;

    public void SetOptions(LookupTable3 a) => this.options = a;
}

/// <summary>
/// One list level, filled from a binary document record and then exposed to the style catalog and
/// to the writer.
/// </summary>
internal sealed class ListLevel : IStyleCatalog
{
  private ExtensionList start;
  private ExtensionList format;
  private ExtensionList restart;
  private TextValue font;
  private BoolSetting indent;
  private TextRun4 text;
  private ExtensionList marker;
  private ResourceGroup paragraphProperties;
  private JustificationProperty alignment;
  private NumberingProperties picture;
  private CharacterProperties border;
  private ExtensionList index;
  private ValueHolder3 hyperlink;
  private BoolSetting runProperties;
  /// <summary>
  /// Starts at NullValue, so ApplyFromDocument keeps this value when the record's suffix code is
  /// not 0, 1 or 2.
  /// </summary>
  private ListLevel.WlistLevelSuffixValues suffix = ListLevel.WlistLevelSuffixValues.NullValue;

  public ExtensionList GetIndex() => this.index;

  public void SetIndex(ExtensionList a) => this.index = a;

  public ValueHolder3 GetHyperlink() => this.hyperlink;

  public void SetHyperlink(ValueHolder3 a) => this.hyperlink = a;

  public BoolSetting GetRunProperties() => this.runProperties;

  public void SetRunProperties(BoolSetting a) => this.runProperties = a;

  public ExtensionList GetStart() => this.start;

  public void SetStart(ExtensionList a) => this.start = a;

  public ExtensionList GetFormat() => this.format;

  public void SetFormat(ExtensionList a) => this.format = a;

  public ExtensionList GetRestart() => this.restart;

  public void SetRestart(ExtensionList a) => this.restart = a;

  public TextValue GetFont() => this.font;

  public void SetFont(TextValue a) => this.font = a;

  public BoolSetting GetIndent() => this.indent;

  public void SetIndent(BoolSetting a) => this.indent = a;

  public ListLevel.WlistLevelSuffixValues GetSuffix() => this.suffix;

  public void SetSuffix(ListLevel.WlistLevelSuffixValues a) => this.suffix = a;

  public TextRun4 GetText() => this.text;

  public void SetText(TextRun4 a) => this.text = a;

  public ExtensionList GetMarker() => this.marker;

  public void SetMarker(ExtensionList a) => this.marker = a;

  public ResourceGroup GetParagraphProperties() => this.paragraphProperties;

  public void SetParagraphProperties(ResourceGroup a) => this.paragraphProperties = a;

  public JustificationProperty GetAlignment() => this.alignment;

  public void SetAlignment(JustificationProperty a) => this.alignment = a;

  public NumberingProperties GetPicture() => this.picture;

  public void SetPicture(NumberingProperties a) => this.picture = a;

  public CharacterProperties GetBorder() => this.border;

  public void SetBorder(CharacterProperties a) => this.border = a;

  private static string ReplacePlaceholders(string a)
  {
    string str1 = a;
    string oldValue1 = new string(new char[1]);
    string str2 = StringTable5.Lookup(-844727343);
    string str3 = str1.Replace(oldValue1, str2);
    string str4 = str3.Replace(new string(new char[1]{ '\u0001' }), StringTable5.Lookup(-844727336));
    string str5 = str4.Replace(new string(new char[1]{ '\u0002' }), StringTable5.Lookup(-844727313));
    string str6 = str5.Replace(new string(new char[1]{ '\u0003' }), StringTable5.Lookup(-844727306));
    string str7 = str6.Replace(new string(new char[1]{ '\u0004' }), StringTable5.Lookup(-844727299));
    string str8 = str7.Replace(new string(new char[1]{ '\u0005' }), StringTable5.Lookup(-844727420));
    string str9 = str8.Replace(new string(new char[1]{ '\u0006' }), StringTable5.Lookup(-844727413));
    string str10 = str9.Replace(new string(new char[1]{ '\a' }), StringTable5.Lookup(-844727406));
    return str10.Replace(new string(new char[1]{ '\b' }), StringTable5.Lookup(-844727399));
  }

  /// <summary>
  /// Fills this level from record b, using c as the level index and d as the font index into the
  /// font list that a.eaqa() returns.
  /// </summary>
  internal void ApplyFromDocument(Document8 a, FontTable2 b, int c, short d)
  {
    this.SetIndex(new ExtensionList(c));
    this.SetStart(new ExtensionList(b.GetHeader().asez()));
    this.SetFormat(new ExtensionList((int) b.GetHeader().asfb()));
    // Suffix codes 0, 1 and 2 map to Tab, Space and Nothing. Any other code leaves the current
    // suffix as it is.
    switch (b.GetHeader().asff())
    {
      case 0:
        this.SetSuffix(ListLevel.WlistLevelSuffixValues.Tab);
        break;
      case 1:
        this.SetSuffix(ListLevel.WlistLevelSuffixValues.Space);
        break;
      case 2:
        this.SetSuffix(ListLevel.WlistLevelSuffixValues.Nothing);
        break;
    }
    // When d equals 4095 no font is set and the font entry stays null; any other value indexes the
    // font array directly.
    if ((int) d != 4095)
      this.SetFont(new TextValue(ExportItem.fnar(a.eaqa().edlb()[(int) d])));
    this.SetText(new TextRun4());
    // The footer bytes are decoded as UTF-16 little-endian text before the control-character
    // placeholders are replaced.
    this.GetText().bxch(ListLevel.ReplacePlaceholders(Encoding.Unicode.GetString(b.GetFooter().andt())));
    this.SetAlignment(new JustificationProperty());
    // Codes 0, 1 and 2 give Left, Center and Right. Any other code leaves the new
    // JustificationProperty at its own default.
    switch (b.GetHeader().asfd())
    {
      case 0:
        this.GetAlignment().SetAlignment(JustificationProperty.WjcValue.Left);
        break;
      case 1:
        this.GetAlignment().SetAlignment(JustificationProperty.WjcValue.Center);
        break;
      case 2:
        this.GetAlignment().SetAlignment(JustificationProperty.WjcValue.Right);
        break;
    }
    this.SetPicture(new NumberingProperties());
    // The primary records fill the picture part; the null arguments and -1 are passed through
    // unchanged to gxif.
    this.GetPicture().gxif(a, b.GetPrimaryRecords(), 0, (gwe) null, (lqy) null, -1);
    this.SetBorder(new CharacterProperties());
    // The secondary records fill the border part, with false and zero passed to ApplySprms.
    this.GetBorder().ApplySprms(a, b.GetSecondaryRecords(), false, (byte) 0);
  }

  /// <summary>
  /// Returns three name/value pairs, for index, hyperlink and runProperties in that order. Any of
  /// these fields may still be null.
  /// </summary>
  public NameValuePair2[] GetSheets()
  {
    List<NameValuePair2> list = new List<NameValuePair2>();
    list.Add(new NameValuePair2(StringTable5.Lookup(-844727588), (IValueHolder) this.index));
    list.Add(new NameValuePair2(StringTable5.Lookup(-844727392), (IValueHolder) this.hyperlink));
    list.Add(new NameValuePair2(StringTable5.Lookup(-844727371), (IValueHolder) this.runProperties));
    return list.ToArray();
  }

  /// <summary>
  /// Returns thirteen named children in a fixed order. Unset fields are passed as null, and the
  /// index field is listed here as well as in GetSheets.
  /// </summary>
  public ChildNode2[] GetRules()
  {
    List<ChildNode2> list = new List<ChildNode2>();
    list.Add(new ChildNode2(StringTable5.Lookup(-844727532), (IStyleCatalog) this.start));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725179), (IStyleCatalog) this.format));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725173), (IStyleCatalog) this.restart));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725158), (IStyleCatalog) this.font));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725139), (IStyleCatalog) this.indent));
    // The suffix is an enum rather than a catalog, so fbvs wraps it before it is added as a child.
    list.Add(new ChildNode2(StringTable5.Lookup(-844725135), NameValuePair2.fbvs<ListLevel.WlistLevelSuffixValues>(this.suffix)));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725242), (IStyleCatalog) this.text));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725240), (IStyleCatalog) this.marker));
    list.Add(new ChildNode2(StringTable5.Lookup(-844727729), (IStyleCatalog) this.paragraphProperties));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725213), (IStyleCatalog) this.alignment));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725206), (IStyleCatalog) this.picture));
    list.Add(new ChildNode2(StringTable5.Lookup(-844725200), (IStyleCatalog) this.border));
    list.Add(new ChildNode2(StringTable5.Lookup(-844727588), (IStyleCatalog) this.index));
    return list.ToArray();
  }

  /// <summary>
  /// Writes alignment, then picture, then border to a, skipping any part that is null. Only picture
  /// and border take the context b.
  /// </summary>
  internal void NotifyChanged(ContentWriter a, DocumentContext3 b)
  {
    if (this.alignment != null)
      this.alignment.WriteAlignment(a);
    if (this.picture != null)
      this.picture.gxig(a, b);
    if (this.border == null)
      return;
    this.border.WriteRunProperties(a, b);
  }

  /// <summary>
  /// Each Description attribute holds the text form of the value; NullValue marks a suffix that has
  /// not been set.
  /// </summary>
  internal enum WlistLevelSuffixValues
  {
    [Description("tab")] Tab,
    [Description("space")] Space,
    [Description("nothing")] Nothing,
    [Description("null value")] NullValue,
  }
}

/// <summary>
/// Sends messages to a flag holder fetched from the application services. Each method first checks
/// that holder and does nothing when the check fails.
/// </summary>
internal sealed class ErrorLogger3 : ILogger2
{
  /// <summary>
  /// Fetches the holder from AppServices on each call rather than storing it, so each check and
  /// each write use whatever that chain returns at that time.
  /// </summary>
  private IFlagHolder3 GetFlags() => AppServices.GetInstance().GetXyzProvider().__nb90df8afc3fff1177d81844a();

  /// <summary>
  /// Runs only when IsLocked is true, and stores the formatted text through SetValue.
  /// </summary>
  public void Log(string a)
  {
    if (!this.GetFlags().IsLocked())
      return;
    this.GetFlags().SetValue(string.Format(StringTable5.Lookup(-844868519), (object) a));
  }

  /// <summary>
  /// Formats the message together with the exception's ToString output and stores the result
  /// through SetName.
  /// </summary>
  public void Log(string a, Exception b)
  {
    if (!this.GetFlags().IsLocked())
      return;
    this.GetFlags().SetName(string.Format(StringTable5.Lookup(-844868488), (object) a, (object) b.ToString()));
  }

  public void Log(Exception a)
  {
    if (!this.GetFlags().IsLocked())
      return;
    this.GetFlags().SetName(string.Format(StringTable5.Lookup(-844868555), (object) a.ToString()));
  }

  /// <summary>
  /// Unlike the Log overloads, this one is gated by IsEnabled and stores the text without
  /// formatting it.
  /// </summary>
  public void Debug(string a)
  {
    if (!this.GetFlags().IsEnabled())
      return;
    this.GetFlags().SetName(a);
  }
}

/// <summary>
/// A level description read from XML: level index, pattern, suffix kind and font name.
/// </summary>
internal sealed class ListLevelInfo
{
  private uint levelIndex;
  private string pattern;
  private SuffixKind suffix;
  private string fontName;

  internal uint GetLevelIndex() => this.levelIndex;

  internal void SetLevelIndex(uint a) => this.levelIndex = a;

  internal string GetPattern() => this.pattern;

  internal void SetPattern(string a) => this.pattern = a;

  internal SuffixKind GetSuffix() => this.suffix;

  internal void SetSuffix(SuffixKind a) => this.suffix = a;

  internal string GetFontName() => this.fontName;

  internal void SetFontName(string a) => this.fontName = a;

  /// <summary>
  /// Builds a new instance from the node's attributes; any attribute not present leaves its field
  /// at its default.
  /// </summary>
  internal static ListLevelInfo Read(XmlNode a)
  {
    ListLevelInfo a1 = new ListLevelInfo();
    ListLevelInfo.ReadAttributes(a, a1);
    return a1;
  }

  /// <summary>
  /// Compares the value without regard to case against three looked-up strings. A value that
  /// matches none leaves the suffix unchanged.
  /// </summary>
  private static void ReadSuffix(ListLevelInfo a, XmlAttribute b)
  {
    if (b.Value.Equals(StringTable5.Lookup(-844740068), StringComparison.OrdinalIgnoreCase))
      a.SetSuffix(SuffixKind.Tab);
    else if (b.Value.Equals(StringTable5.Lookup(-844453993), StringComparison.OrdinalIgnoreCase))
      a.SetSuffix(SuffixKind.Space);
    else if (b.Value.Equals(StringTable5.Lookup(-844737611), StringComparison.OrdinalIgnoreCase))
      a.SetSuffix(SuffixKind.Nothing);
  }

  /// <summary>
  /// Matches each attribute by local name, ignoring case, and ignores names it does not know. If a
  /// name appears more than once, the last value read is kept.
  /// </summary>
  private static void ReadAttributes(XmlNode a, ListLevelInfo b)
  {
    foreach (XmlAttribute attribute in a.Attributes)
    {
      if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
      {
        uint result;
        // A value that is not a valid unsigned integer, such as "-1" or "x", is skipped and leaves
        // the level index unchanged.
        if (uint.TryParse(attribute.Value, out result))
          b.SetLevelIndex(result);
      }
      else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
        b.SetPattern(attribute.Value);
      else if (attribute.LocalName.Equals(StringTable5.Lookup(-844453978), StringComparison.OrdinalIgnoreCase))
        ListLevelInfo.ReadSuffix(b, attribute);
      else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454383), StringComparison.OrdinalIgnoreCase))
        b.SetFontName(attribute.Value);
    }
  }
}

/// <summary>
/// Has no state; Create returns a new instance each time.
/// </summary>
internal sealed class OperationFactory
{
  internal static OperationFactory Create() => new OperationFactory();

  /// <summary>
  /// Maps code a to a node built from operand b and rule c, so codes 0 through 9 and 11 each give a
  /// different node type.
  /// </summary>
  public ICssRule CreateOperator(short a, Operand b, ICssRule c)
  {
    switch ((int) a)
    {
      case 0:
        return new StyleDeclaration(b, c);
      case 1:
        return new BinaryOperation(b, c);
      case 2:
        return new StyleTextNode(b, c);
      case 3:
        return new DivideOperation2(b, c);
      case 4:
        return new AddOperation2(b, c);
      case 5:
        return new MultiplyOperation(b, c);
      case 6:
        return new ModuloOperation(b, c);
      case 7:
        return new CssRuleContainer(b, c);
      case 8:
        return new NotOperation(b, c);
      case 9:
        return new PowerOperation2(b, c);
      case 11:
        return new CompareOperation(b, c);
      // Any other code, including 10 and negative values, returns null, so callers must check the
      // result.
      default:
        return null;
    }
  }

  /// <summary>
  /// Always builds a BinaryOperation, the same type that CreateOperator returns for code 1.
  /// </summary>
  public ICssStyleRule CreateBinding(Operand a, ICssRule b) => new BinaryOperation(a, b);
}
