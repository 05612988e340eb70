/*
 * Exposes properties and methods of page element types to a scripting layer, and converts pixel
 * data between colour formats. The descriptor classes fix the element type they describe and
 * register named read/write options; some also answer property queries by comparing the query
 * string with fixed resource strings. The binder classes register getters, setters and methods
 * against a property registrar. When a getter returns a node, it is wrapped for the current script
 * context, and it returns null when the node is absent. The two converters work as a pair: one
 * turns luma/chroma rows into packed 16-bit pixels, and the other produces luma/chroma triples
 * with neutral chroma.
 */
using System;

internal sealed partial class ElementMetadata2 : ElementDescriptorBase
{
  /// <summary>
  /// The language runs this once, before the first use of the type, so ElementType never reports an
  /// unset value.
  /// </summary>
  static ElementMetadata2()
  {
    elementType = typeof (MetadataNode);
  }

  /// <summary>
  /// Every option is registered as ReadWrite; the group and item descriptors below also register
  /// the last two of these options.
  /// </summary>
  public override void RegisterOptions()
  {
    RegisterOption(ResourceStrings.Get(990649847), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990771192), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990109054), AttributeFlags.ReadWrite);
  }

  public override Type ElementType
  {
    get { return elementType; }
  }

  /// <summary>
  /// Element types that name no base type fall back to the shared base element type.
  /// </summary>
  protected override Type DefaultBaseType
  {
    get { return ElementSupport.BaseElementType; }
  }
}

internal sealed partial class TextPropertyHandler : MethodMapperBase
{
  /// <summary>
  /// Sets the entry type once, before ElementType is first read.
  /// </summary>
  static TextPropertyHandler()
  {
    entryType = typeof (PropertyEntry);
  }

  public override void RegisterOptions()
  {
    RegisterOption(ResourceStrings.Get(990261335), AttributeFlags.ReadWrite);
  }

  public override Type ElementType
  {
    get { return entryType; }
  }

  /// <summary>
  /// The value node must hold a PropertyEntry, or the cast throws. Any query that is neither the
  /// get string nor the set string goes straight to the base class.
  /// </summary>
  protected override AttributeNode InvokeProperty(string query, AttributeNode value, AttributeNode[] args)
  {
    PropertyEntry el = (PropertyEntry) value.GetValue();
    // A get query returns the entry's text at once and never reaches the base call.
    if (query == ResourceStrings.Get(990261319))
    {
      return CreateValueNode(el.Text);
    }
    else
    {
      // A set query needs at least one argument; args[0] is stored through ToString. Control then
      // still continues to the base call, so its result is what this method returns.
      if (query == ResourceStrings.Get(990261427))
      {
        el.Text = args[0].ToString();
      }
    }

    return base.InvokeProperty(query, value, args);
  }
}

/// <summary>
/// Registers five read-only properties on an angle, each passed a null setter. Every getter wraps
/// the matching FormInfo for the current script context, and returns null when that FormInfo is
/// null.
/// </summary>
internal sealed class ShapeTransformBinder : StylePropertyGroupBase<__Angle>
{
  public override string BindingName
  {
    get { return ResourceStrings.Get(990707116); }
  }

  public override string BindingPath
  {
    get { return ResourceStrings.Get(990707084); }
  }

  protected override void RegisterBindings(PropertyCollectionBase<__Angle>.PropertyRegistrar registrar)
  {
    registrar.AddProperty(ResourceStrings.Get(990437358), ValueKind.ReadOnly, GetX, (PropertySetter<__Angle, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990437339), ValueKind.ReadOnly, GetY, (PropertySetter<__Angle, CssValue>) null);
    // Written inline, but it follows the same rule as the named getters: a null Dx gives null, and
    // otherwise Dx is wrapped for the script context.
    registrar.AddProperty(ResourceStrings.Get(990681198), ValueKind.ReadOnly,
      (__Angle angle) => { FormInfo n; return (n = angle.Dx) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue(); },
      (PropertySetter<__Angle, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990681175), ValueKind.ReadOnly, GetDy, (PropertySetter<__Angle, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990492677), ValueKind.ReadOnly, GetRotate, (PropertySetter<__Angle, CssValue>) null);
  }

  /// <summary>
  /// The assignment inside the test reads X only once. When X is null, null comes back and no
  /// wrapper is created.
  /// </summary>
  private CssValue GetX(__Angle angle)
  {
    FormInfo n;
    return (n = angle.X) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetY(__Angle angle)
  {
    FormInfo n;
    return (n = angle.Y) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetDy(__Angle angle)
  {
    FormInfo n;
    return (n = angle.Dy) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetRotate(__Angle angle)
  {
    FormInfo n;
    return (n = angle.Rotate) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }
}

/// <summary>
/// Registers the two end points of a line as four read-only properties. Each getter returns null
/// when its coordinate node is null.
/// </summary>
internal sealed class ShapeOffsetBinder : StylePropertyGroupBase<__Line>
{
  public override string BindingName
  {
    get { return ResourceStrings.Get(990679199); }
  }

  public override string BindingPath
  {
    get { return ResourceStrings.Get(990675589); }
  }

  /// <summary>
  /// Every setter is null, so these four properties can only be read from script.
  /// </summary>
  protected override void RegisterBindings(PropertyCollectionBase<__Line>.PropertyRegistrar registrar)
  {
    registrar.AddProperty(ResourceStrings.Get(990679284), ValueKind.ReadOnly, GetX1, (PropertySetter<__Line, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990679293), ValueKind.ReadOnly, GetY1, (PropertySetter<__Line, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990425726), ValueKind.ReadOnly, GetX2, (PropertySetter<__Line, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990679270), ValueKind.ReadOnly, GetY2, (PropertySetter<__Line, CssValue>) null);
  }

  private CssValue GetX1(__Line line)
  {
    FormInfo n;
    return (n = line.X1) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetY1(__Line line)
  {
    FormInfo n;
    return (n = line.Y1) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetX2(__Line line)
  {
    FormInfo n;
    return (n = line.X2) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  private CssValue GetY2(__Line line)
  {
    FormInfo n;
    return (n = line.Y2) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }
}

internal sealed partial class GroupMetadata : ElementDescriptorBase
{
  /// <summary>
  /// Sets the group type once, before ElementType is first read.
  /// </summary>
  static GroupMetadata()
  {
    groupType = typeof (GroupNode);
  }

  public override void RegisterOptions()
  {
    RegisterOption(ResourceStrings.Get(990108398), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990425675), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990771192), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990109054), AttributeFlags.ReadWrite);
  }

  public override Type ElementType
  {
    get { return groupType; }
  }

  protected override Type DefaultBaseType
  {
    get { return ElementSupport.BaseElementType; }
  }

  /// <summary>
  /// The value node must hold a GroupNode. Unmatched queries go to the base class.
  /// </summary>
  protected override AttributeNode InvokeProperty(string query, AttributeNode value, AttributeNode[] args)
  {
    GroupNode em = (GroupNode) value.GetValue();
    if (query == ResourceStrings.Get(990857278))
    {
      return CreateValueNode(em.GetContent());
    }
    else
    {
      // The content is set from args[0].ToString(), and an empty node comes back, so the base call
      // is skipped. At least one argument is required.
      if (query == ResourceStrings.Get(990857262))
      {
        em.SetContent(args[0].ToString());
        return CreateEmptyNode();
      }
    }

    return base.InvokeProperty(query, value, args);
  }
}

internal sealed partial class ItemMetadata : ElementDescriptorBase
{
  /// <summary>
  /// Sets the item type once, before ElementType is first read.
  /// </summary>
  static ItemMetadata()
  {
    itemType = typeof (ItemNode);
  }

  public override void RegisterOptions()
  {
    RegisterOption(ResourceStrings.Get(990860108), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990771192), AttributeFlags.ReadWrite);
    RegisterOption(ResourceStrings.Get(990109054), AttributeFlags.ReadWrite);
  }

  public override Type ElementType
  {
    get { return itemType; }
  }

  protected override Type DefaultBaseType
  {
    get { return ElementSupport.BaseElementType; }
  }
}

/// <summary>
/// Binds a rectangle's float coordinates as read/write properties. Getters box the float and wrap
/// it. Setters convert the script value with Convert.ChangeType, so a value that cannot become a
/// float throws.
/// </summary>
internal sealed class PointCoordinateBinder : StylePropertyGroupBase<__Rect>
{
  public override string BindingName
  {
    get { return ResourceStrings.Get(990701679); }
  }

  public override string BindingPath
  {
    get { return ResourceStrings.Get(990702064); }
  }

  /// <summary>
  /// X1 and Y1 get inline setters, while the others use named methods; all six convert to float in
  /// the same way.
  /// </summary>
  protected override void RegisterBindings(PropertyCollectionBase<__Rect>.PropertyRegistrar registrar)
  {
    registrar.AddProperty(ResourceStrings.Get(990437358), ValueKind.ReadWrite, GetX, SetX);
    registrar.AddProperty(ResourceStrings.Get(990437339), ValueKind.ReadWrite, GetY, SetY);
    registrar.AddProperty(ResourceStrings.Get(990679284), ValueKind.ReadWrite, GetX1,
      (__Rect rect, CssValue value) =>
      {
      rect.X1 = (float) System.Convert.ChangeType(value.ToObject(), typeof (float));
      });
    registrar.AddProperty(ResourceStrings.Get(990679293), ValueKind.ReadWrite, GetY1,
      (__Rect rect, CssValue value) =>
      {
      rect.Y1 = (float) System.Convert.ChangeType(value.ToObject(), typeof (float));
      });
    registrar.AddProperty(ResourceStrings.Get(990425726), ValueKind.ReadWrite, GetX2, SetX2);
    registrar.AddProperty(ResourceStrings.Get(990679270), ValueKind.ReadWrite, GetY2, SetY2);
  }

  private CssValue GetX(__Rect rect)
  {
    return WrapValue((object) (rect).X);
  }

  /// <summary>
  /// The script value is converted to float before it is stored. For example, a double 3.75 is
  /// stored as 3.75f, and a string such as "12" parses to 12f.
  /// </summary>
  private void SetX(__Rect rect, CssValue value)
  {
    (rect).X = (float) System.Convert.ChangeType((value).ToObject(), typeof (float));
  }

  private CssValue GetY(__Rect rect)
  {
    return WrapValue((object) (rect).Y);
  }

  private void SetY(__Rect rect, CssValue value)
  {
    (rect).Y = (float) System.Convert.ChangeType((value).ToObject(), typeof (float));
  }

  private CssValue GetX1(__Rect rect)
  {
    return WrapValue((object) (rect).X1);
  }

  private CssValue GetY1(__Rect rect)
  {
    return WrapValue((object) (rect).Y1);
  }

  private CssValue GetX2(__Rect rect)
  {
    return WrapValue((object) (rect).X2);
  }

  private void SetX2(__Rect rect, CssValue value)
  {
    (rect).X2 = (float) System.Convert.ChangeType((value).ToObject(), typeof (float));
  }

  private CssValue GetY2(__Rect rect)
  {
    return WrapValue((object) (rect).Y2);
  }

  private void SetY2(__Rect rect, CssValue value)
  {
    (rect).Y2 = (float) System.Convert.ChangeType((value).ToObject(), typeof (float));
  }
}

/// <summary>
/// Binds font colour, face and size. Colour and face go through as strings, and size through as an
/// int.
/// </summary>
internal sealed class ColorFaceBinder : StylePropertyGroupBase<__Font>
{
  public override string BindingName
  {
    get { return ResourceStrings.Get(990689895); }
  }

  public override string BindingPath
  {
    get { return ResourceStrings.Get(990690106); }
  }

  /// <summary>
  /// All three properties are read/write, and each is paired with a matching getter and setter.
  /// </summary>
  protected override void RegisterBindings(PropertyCollectionBase<__Font>.PropertyRegistrar registrar)
  {
    registrar.AddProperty(ResourceStrings.Get(990426467), ValueKind.ReadWrite, GetColor, SetColor);
    registrar.AddProperty(ResourceStrings.Get(990478624), ValueKind.ReadWrite, GetFace, SetFace);
    registrar.AddProperty(ResourceStrings.Get(990431720), ValueKind.ReadWrite, GetSize, SetSize);
  }

  private CssValue GetColor(__Font font)
  {
    return WrapValue((font).Color);
  }

  private void SetColor(__Font font, CssValue value)
  {
    (font).Color = (string) System.Convert.ChangeType((value).ToObject(), typeof (string));
  }

  private CssValue GetFace(__Font font)
  {
    return WrapValue((font).Face);
  }

  private void SetFace(__Font font, CssValue value)
  {
    (font).Face = (string) System.Convert.ChangeType((value).ToObject(), typeof (string));
  }

  private CssValue GetSize(__Font font)
  {
    return WrapValue((object) (font).Size);
  }

  /// <summary>
  /// Convert.ChangeType to int rounds a double to the nearest even whole number. For example, 12.5
  /// becomes 12 and 13.5 becomes 14, and a value that cannot convert throws.
  /// </summary>
  private void SetSize(__Font font, CssValue value)
  {
    (font).Size = (int) System.Convert.ChangeType((value).ToObject(), typeof (int));
  }
}

/// <summary>
/// Binds read-only document details, and registers one method that builds an expression from script
/// arguments.
/// </summary>
internal sealed class LinkInfoBinder : StylePropertyGroupBase<__Document>
{
  public override string BindingName
  {
    get { return ResourceStrings.Get(990683096); }
  }

  public override string BindingPath
  {
    get { return ResourceStrings.Get(990684288); }
  }

  protected override void RegisterBindings(PropertyCollectionBase<__Document>.PropertyRegistrar registrar)
  {
    registrar.AddProperty(ResourceStrings.Get(990431126), ValueKind.ReadOnly, GetTitle, (PropertySetter<__Document, CssValue>) null);
	  registrar.AddProperty(ResourceStrings.Get(990688969), ValueKind.ReadOnly, (__Document document) => { return WrapValue(document.Referrer); }, (PropertySetter<__Document, CssValue>)null);
    registrar.AddProperty(ResourceStrings.Get(990688568), ValueKind.ReadOnly, GetDomain, (PropertySetter<__Document, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990683082), ValueKind.ReadOnly, GetUrl, (PropertySetter<__Document, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990682684), ValueKind.ReadOnly, GetRootElement, (PropertySetter<__Document, CssValue>) null);
    registrar.AddProperty(ResourceStrings.Get(990688622), ValueKind.ReadOnly, GetStyleSheets, (PropertySetter<__Document, CssValue>) null);
    registrar.AddMethod(ResourceStrings.Get(990688600), CallMethod);
  }

  private CssValue GetTitle(__Document document)
  {
    return WrapValue((document).Title);
  }

  private CssValue GetDomain(__Document document)
  {
    return WrapValue((document).Domain);
  }

  private CssValue GetUrl(__Document document)
  {
    return WrapValue((document).URL);
  }

  private CssValue GetRootElement(__Document document)
  {
    FormInfo n;
    return (n = document.RootElement) == null ? null : CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  /// <summary>
  /// Only a StyleSheets value that is a FormInfo is wrapped. Any other object, or null, makes this
  /// getter return null.
  /// </summary>
  private CssValue GetStyleSheets(__Document document)
  {
    FormInfo n = null;
    FormInfo m;
    if ((m = (document.StyleSheets as FormInfo)) != null)
    {
      n = m;
    }

    if (n == null)
    {
      return null;
    }

    return CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }

  /// <summary>
  /// Expects at least two arguments, a ScriptObject first and a string second; the direct casts
  /// throw for other types. The result is wrapped only when CreateExpression returns a FormInfo,
  /// and otherwise null comes back.
  /// </summary>
  private CssValue CallMethod(__Document document, CssValue[] args)
  {
    FormInfo n = null;
    ScriptObject script = (ScriptObject) (args[0].GetValue());
    string expression = (string) (args[1].GetValue());
    FormInfo m;
    if ((m = (document.CreateExpression(script, expression) as FormInfo)) != null)
    {
      n = m;
    }

    if (n == null)
    {
      return null;
    }

    return CollectionWrapperFactory.Create(n, GetScriptContext()).ToCssValue();
  }
}

internal sealed partial class YuvToRgb565Converter : ImageConverterBase
{
  /// <summary>
  /// Fixes the red, green and blue luma weights, which sum to 1.0, and then derives the whole
  /// lookup table from them.
  /// </summary>
  public YuvToRgb565Converter()
  {
    redWeight = 0.299;
    greenWeight = 0.587;
    blueWeight = 0.114;
    BuildLookupTable();
  }

  /// <summary>
  /// Builds 7 slices of 256 ints in 16.16 fixed point. Slices 0 to 2 hold luma for red, green and
  /// blue. Slices 3 to 6 hold the Cr-to-red, Cb-to-green, Cr-to-green and Cb-to-blue terms, centred
  /// on 128, so a chroma value of 128 adds zero.
  /// </summary>
  private void BuildLookupTable()
  {
    int i;
    // From these weights, r1 = 1.402, r2 ≈ 0.344, r3 ≈ 0.714 and r4 = 1.772.
    double r1 = 2.0 - 2.0 * redWeight;
    double r2 = blueWeight * (2.0 - 2.0 * blueWeight) / greenWeight;
    double r3 = redWeight * (2.0 - 2.0 * redWeight) / greenWeight;
    double r4 = 2.0 - 2.0 * blueWeight;
    lookupTable = new int[1792];
    for (i = 0; i < 256; ++i)
    {
      lookupTable[i] = 65536 * i;
      lookupTable[i + 256] = 65536 * i;
      lookupTable[i + 512] = 65536 * i;
      // Worked example: ToFixedPoint(1.402) is 91881, so Cr 255 gives 91881 × 127 = 11668887, and
      // Cr 0 gives the same value with its sign flipped.
      lookupTable[i + 768] = ToFixedPoint(r1) * (i - 128);
      // The green terms are negative, so a chroma value above 128 lowers green.
      lookupTable[i + 1024] = - ToFixedPoint(r2) * (i - 128);
      lookupTable[i + 1280] = - ToFixedPoint(r3) * (i - 128);
      lookupTable[i + 1536] = ToFixedPoint(r4) * (i - 128);
    }
  }

  /// <summary>
  /// Rounds half up into 16.16 fixed point. For example, 1.0 gives 65536.
  /// </summary>
  private static int ToFixedPoint(double r)
  {
    return (int) ((r * 65536.0 + 0.5));
  }

  /// <summary>
  /// Reads 3 source bytes per pixel in Y, Cb, Cr order, and writes 2 bytes per pixel. Rows advance
  /// by RowStride in the source and by destScanWidth in the destination, so both buffers must cover
  /// height rows of width pixels at those strides.
  /// </summary>
  protected override void ConvertYuvToRgb565(byte[] src, int scanOffset, int srcColorModel,
    int width, int height, byte[] dest, int destOffset, int destScanWidth)
  {
    int index;
    int i;
    int red;
    int destIndex;
    int x;
    byte luma;
    byte cb;
    byte cr;
    int rowStart;
    for (i = 0; i < height; ++i)
    {
      // Source rows step by the inherited RowStride rather than by width × 3, so padded rows are
      // allowed.
      rowStart = scanOffset + RowStride * i;
      destIndex = i * destScanWidth + destOffset;
      for (x = 0; x < width; ++x)
      {
        index = x * 3 + rowStart;
        luma = src[index++];
        cb = src[index++];
        cr = src[index++];
        // Sums the fixed-point terms and shifts right by 16 to get whole values. For example, luma
        // 200 with Cr 255 gives (13107200 + 11668887) >> 16 = 378, which is clamped to 255 below.
        // With luma 100 and Cb = Cr = 128, red, green and blue all come out as 100.
        red = (lookupTable[(int) luma] + lookupTable[cr + 768]) >> 16;
        int green = (lookupTable[luma + 256] + lookupTable[cb + 1024] + lookupTable[cr + 1280]) >> 16;
        int blue = (lookupTable[luma + 512] + lookupTable[cb + 1536]) >> 16;
        // Each channel is clamped to 0..255 before packing, so out-of-range results can't spill
        // into a neighbouring bit field.
        if (red < 0)
        {
          red = 0;
        }
        else if (red > 255)
        {
          red = 255;
        }

        if (green < 0)
        {
          green = 0;
        }
        else if (green > 255)
        {
          green = 255;
        }

        if (blue < 0)
        {
          blue = 0;
        }
        else if (blue > 255)
        {
          blue = 255;
        }

        // Dividing by about 8.23 and rounding maps 0..255 onto 0..31. For example, 255 gives 31
        // and 128 gives 16. Blue goes in bits 0–4, green in bits 5–9 and red in bits 10–14, and
        // the top bit stays zero.
        int pixel = ((31 & (int) (blue / 8.225806451612904 + 0.5)) | ((31 & (int) (green / 8.225806451612904 + 0.5)) << 5)) |
                 ((31 & (int) (red / 8.225806451612904 + 0.5)) << 10);
        // The low byte is written first, then the high byte.
        dest[destIndex++] = (byte) (pixel & 255);
        dest[destIndex++] = (byte) ((pixel & 65280) >> 8);
      }
    }
  }
}

internal sealed class GrayChromaConverter : ByteTransformBase
{
  /// <summary>
  /// Walks src from index 0 in steps of 2, taking the first byte of each pair as the gray value. It
  /// writes one 3-byte triple per pair, starting at dest index 0, so dest must hold at least 3 ×
  /// ceil(src.Length / 2) bytes.
  /// </summary>
  protected override void ConvertGrayToYuv(byte[] src, int scanOffset, int srcColorModel, int width, int height, byte[] dest,
    int destOffset, int destScanWidth)
  {
    int destIndex = 0;
    for (int i = 0; i < src.Length; i += 2)
    {
      dest[destIndex] = src[i];
      // Both chroma bytes are set to 128, the neutral point of the table above. Fed into the YUV
      // converter, gray g therefore comes back with red, green and blue all equal to g.
      dest[destIndex + 1] = 128;
      dest[destIndex + 2] = 128;
      destIndex += 3;
    }
  }
}
