/*
 * Collects the five attributes of one image operator while a visitor walks them, then applies them
 * to a render context or writes them back out. VisitNode stores each attribute by name. ApplyEntry
 * pushes the values into text and image state only when all five are present, and WriteEntries
 * emits them in a fixed order followed by the operator code 176.
 */
using System.Runtime.CompilerServices;
using Aspose.Pcl.Creader.Attr;

#nullable disable

internal sealed class ImageAttributeSet3 : AttributeValue2
{
  private Attribute3 colorMapping;
  private Attribute3 colorDepth;
  private Attribute3 sourceWidth;
  private Attribute3 sourceHeight;
  private Attribute3 destinationSize;

  public override void ApplyEntry(RenderContext2 context)
  {
    // If any one attribute is missing the whole entry does nothing, so partial input changes no
    // state.
    if (this.colorMapping == null || this.colorDepth == null || this.sourceWidth == null || this.sourceHeight == null || this.destinationSize == null)
      return;
    ITextStateSettings settings = ((IIndexedCollection) context).GetTextState();
    settings.SetDashArray(DashPatternTable.Get(AttributeValue2.GetIntValue(this.colorMapping)));
    int num1 = AttributeValue2.GetIntValue(this.colorDepth);
    // Values outside 0 to 2 are skipped and the earlier setting stays in place. For example, 3 is
    // ignored while 2 is cast to ColorDepthKind.
    if (num1 >= 0 && num1 <= 2)
      settings.SetRenderingIntent((ColorDepthKind) num1);
    int num2 = AttributeValue2.GetIntValue(this.sourceWidth);
    context.GetImageState().SetSourceWidth(num2);
    int num3 = AttributeValue2.GetIntValue(this.sourceHeight);
    context.GetImageState().SetSourceHeight(num3);
    // Index 0 of the pair becomes the destination width and index 1 the height.
    float[] source = AttributeValue2.GetFloatPair(this.destinationSize);
    context.GetImageState().SetDestinationWidth(source[0]);
    context.GetImageState().SetDestinationHeight(source[1]);
    context.SetImageMode(0);
  }

  [SpecialName]
  public override string ImageTypeName() => AttributeValue2.ToHexString(176);

  public override void WriteEntries(Emitter4 v)
  {
    AttributeValue2.WriteAttribute(this.colorMapping, v);
    AttributeValue2.WriteAttribute(this.colorDepth, v);
    AttributeValue2.WriteAttribute(this.sourceWidth, v);
    AttributeValue2.WriteAttribute(this.sourceHeight, v);
    AttributeValue2.WriteAttribute(this.destinationSize, v);
    v.WriteCode(176);
  }

  protected internal override void VisitNode(Attribute3 a)
  {
    // Attributes with other names are ignored, and a repeated name overwrites the one stored
    // earlier.
    switch (a.GetAttrName())
    {
      case AttrName.ColorMapping:
        this.colorMapping = a;
        break;
      case AttrName.ColorDepth:
        this.colorDepth = a;
        break;
      case AttrName.SourceWidth:
        this.sourceWidth = a;
        break;
      case AttrName.SourceHeight:
        this.sourceHeight = a;
        break;
      case AttrName.DestinationSize:
        this.destinationSize = a;
        break;
    }
  }

  public Attribute3 GetColorMapping() => this.colorMapping;

  public void SetColorMapping(Attribute3 v) => this.colorMapping = v;

  public Attribute3 GetColorDepth() => this.colorDepth;

  public void SetColorDepth(Attribute3 v) => this.colorDepth = v;

  public Attribute3 GetSourceWidth() => this.sourceWidth;

  public void SetSourceWidth(Attribute3 v) => this.sourceWidth = v;

  public Attribute3 GetSourceHeight() => this.sourceHeight;

  public void SetSourceHeight(Attribute3 v) => this.sourceHeight = v;

  public Attribute3 GetDestinationSize() => this.destinationSize;

  public void SetDestinationSize(Attribute3 v) => this.destinationSize = v;
}
