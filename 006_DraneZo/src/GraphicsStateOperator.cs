/*
 * Collects up to eight brush-related attributes from a node visit and applies them to the render
 * context's brush in a fixed order: RGB color, gray level, pattern selection with optional origin,
 * primary array, and finally null brush. Later steps overwrite earlier ones, so when several are
 * present the last applicable one decides the final brush color. WriteTo emits the stored
 * attributes in its own order, then operator 99.
 */
using System;
using Aspose.Pcl.Creader.Attr;

internal sealed class GraphicsStateOperator : AttributeValue2
{
  private Attribute3 rgbColor;
  private Attribute3 grayLevel;
  private Attribute3 patternSelectId;
  private Attribute3 patternOrigin;
  private Attribute3 newDestinationSize;
  private Attribute3 primaryArray;
  private Attribute3 primaryDepth;
  private Attribute3 nullBrush;

  public override void ApplyEntry(RenderContext2 A_0)
  {
    // The render context is used through its indexed-collection view, which exposes the brush and
    // the pattern table.
    IIndexedCollection context = (IIndexedCollection) A_0;
    if (this.rgbColor != null)
    {
      int[] numArray = AttributeValue2.GetColorComponents(this.rgbColor);
      // The RGB array must have exactly as many components as the Rgb color space reports; any
      // other length throws, and the length is included in the message.
      if (numArray.Length != ColorSpaceHelper.GetComponentCount(BuilderKind.Rgb))
        throw new ArgumentException(StringTable5.Lookup(-844200837) + numArray.Length);
      context.GetBrush().SetColorSpace(BuilderKind.Rgb);
      context.GetBrush().SetColor(new ColorValue(numArray[0], numArray[1], numArray[2]));
    }
    // Runs after the RGB step, so a gray level present together with an RGB color replaces it. The
    // one byte value fills all three channels.
    if (this.grayLevel != null)
    {
      int level = AttributeValue2.GetByteValue(this.grayLevel);
      context.GetBrush().SetColorSpace(BuilderKind.Gray);
      context.GetBrush().SetColor(new ColorValue(level, level, level));
    }
    if (this.patternSelectId != null)
    {
      // The pattern id is read as a count, and the pattern with that id in the context's pattern
      // table supplies the brush color.
      int patternId = ((CountSource) this.patternSelectId).GetCount();
      ColorValue color = context.GetPatterns().GetById(patternId).ToColor();
      context.GetBrush().SetColor(color);
      // An origin is only read when a pattern was selected. It is only applied when the brush's
      // current color space is Pattern; this step never sets the color space itself. The row index
      // becomes X and the column index becomes Y.
      if (this.patternOrigin != null)
      {
        int num1 = ((AttrRange) this.patternOrigin).GetRowIndex();
        int num2 = ((AttrRange) this.patternOrigin).GetColumnIndex();
        if (context.GetBrush().GetColorSpace() == BuilderKind.Pattern)
        {
          context.GetBrush().GetColor().GetPattern().SetOriginX(num1);
          context.GetBrush().GetColor().GetPattern().SetOriginY(num2);
        }
      }
    }
    if (this.primaryArray != null)
    {
      int[] numArray = AttributeValue2.GetColorComponents(this.primaryArray);
      // The primary array is checked against the brush's current color space, not a fixed space.
      // Its length must match that space's component count, or the call throws.
      if (numArray.Length != ColorSpaceHelper.GetComponentCount(context.GetBrush().GetColorSpace()))
      {
        ArgumentException argumentException = new ArgumentException(StringTable5.Lookup(-844200900) + numArray.Length + StringTable5.Lookup(-845040807) + ColorSpaceHelper.GetComponentCount(context.GetBrush().GetColorSpace()));
        throw argumentException;
      }
      // When the brush has no color yet, an empty one is created and tagged with the brush's color
      // space, so the channel setters below have an object to write to.
      if (context.GetBrush().GetColor() == null)
      {
        context.GetBrush().SetColor(new ColorValue());
        context.GetBrush().GetColor().SetColorSpace(context.GetBrush().GetColorSpace());
      }
      context.GetBrush().GetColor().SetRed(numArray[0]);
      // Channels are filled by position: a one-element array sets only red, a two-element array
      // sets red and green, and three or more set all three.
      if (numArray.Length > 1)
        context.GetBrush().GetColor().SetGreen(numArray[1]);
      if (numArray.Length > 2)
        context.GetBrush().GetColor().SetBlue(numArray[2]);
    }
    // The null brush is checked last, so when it is present it clears any color set by the steps
    // above.
    if (this.nullBrush == null)
      return;
    context.GetBrush().SetColor((ColorValue) null);
  }

  public override string OperatorName() => AttributeValue2.ToHexString(99);

  public override void WriteTo(Emitter4 A_0)
  {
    // Gray is written before RGB here, which is the reverse of the order ApplyEntry uses. The
    // operator byte comes after all the attributes.
    AttributeValue2.WriteAttribute(this.grayLevel, A_0);
    AttributeValue2.WriteAttribute(this.rgbColor, A_0);
    AttributeValue2.WriteAttribute(this.patternSelectId, A_0);
    AttributeValue2.WriteAttribute(this.patternOrigin, A_0);
    AttributeValue2.WriteAttribute(this.newDestinationSize, A_0);
    AttributeValue2.WriteAttribute(this.primaryArray, A_0);
    AttributeValue2.WriteAttribute(this.primaryDepth, A_0);
    AttributeValue2.WriteAttribute(this.nullBrush, A_0);
    A_0.WriteOperator(99);
  }

  protected internal override void VisitNode(Attribute3 A_0)
  {
    // Each recognized attribute name fills its own field, and a repeated name replaces the earlier
    // one. Names not listed here are ignored.
    if (A_0.GetName() == AttrName.RGBColor)
      this.rgbColor = A_0;
    else if (A_0.GetName() == AttrName.GrayLevel)
      this.grayLevel = A_0;
    else if (A_0.GetName() == AttrName.PatternSelectID)
      this.patternSelectId = A_0;
    else if (A_0.GetName() == AttrName.PatternOrigin)
      this.patternOrigin = A_0;
    else if (A_0.GetName() == AttrName.NewDestinationSize)
      this.newDestinationSize = A_0;
    else if (A_0.GetName() == AttrName.PrimaryArray)
      this.primaryArray = A_0;
    else if (A_0.GetName() == AttrName.PrimaryDepth)
      this.primaryDepth = A_0;
    else if (A_0.GetName() == AttrName.NullBrush)
      this.nullBrush = A_0;
  }

  public Attribute3 GetRgbColorAttr() => this.rgbColor;

  public void SetRgbColorAttr(Attribute3 A_0) => this.rgbColor = A_0;

  public Attribute3 GetGrayLevelAttr() => this.grayLevel;

  public void SetGrayLevelAttr(Attribute3 A_0) => this.grayLevel = A_0;

  public Attribute3 GetPatternSelectIdAttr() => this.patternSelectId;

  public void SetPatternSelectIdAttr(Attribute3 A_0) => this.patternSelectId = A_0;

  public Attribute3 GetPatternOriginAttr() => this.patternOrigin;

  public void SetPatternOriginAttr(Attribute3 A_0) => this.patternOrigin = A_0;

  public Attribute3 GetNewDestinationSizeAttr() => this.newDestinationSize;

  public void SetNewDestinationSizeAttr(Attribute3 A_0) => this.newDestinationSize = A_0;

  public Attribute3 GetPrimaryArrayAttr() => this.primaryArray;

  public void SetPrimaryArrayAttr(Attribute3 A_0) => this.primaryArray = A_0;

  public Attribute3 GetPrimaryDepthAttr() => this.primaryDepth;

  public void SetPrimaryDepthAttr(Attribute3 A_0) => this.primaryDepth = A_0;

  public Attribute3 GetNullBrushAttr() => this.nullBrush;

  public void SetNullBrushAttr(Attribute3 A_0) => this.nullBrush = A_0;
}
