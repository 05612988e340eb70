/*
 * Collects a FontName attribute during traversal, writes it out followed by operator 85, and on
 * apply hands the attribute's string value to the render context's font state as the font to
 * select; with no attribute captured, apply does nothing.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class FontNameOperator : AttributeValue2
{
  private Attribute3 fontName;

  public override void ApplyEntry(RenderContext2 A_0)
  {
    if (this.fontName == null)
      return;
    string g = AttributeValue2.GetStringValue(this.fontName);
    ((FontLookup) A_0.GetFontState()).SelectFont(g);
  }

  public override string OperatorName() => AttributeValue2.ToHexString(85);

  public override void WriteTo(Emitter4 A_0)
  {
    AttributeValue2.WriteAttribute(this.fontName, A_0);
    A_0.WriteOperator(85);
  }

  protected internal override void VisitNode(Attribute3 A_0)
  {
    if (A_0.GetName() != AttrName.FontName)
      return;
    this.fontName = A_0;
  }

  public Attribute3 GetFontNameAttr() => this.fontName;

  public void SetFontNameAttr(Attribute3 A_0) => this.fontName = A_0;
}
