/*
 * Attribute node holding one StreamName attribute, with no children and its name from eoii(94).
 * Attributes with any other name are ignored on assignment. WriteTo writes the stored attribute,
 * then gnhs(94), the same code used for the name.
 */
using System.Collections.Generic;

internal sealed class StreamAttributeNode : AttributeBase
{
  private Attribute2 streamAttribute;

  public override IList<IBlob> GetChildren() => null;

  public override string GetName()
  {
    return AttributeBase.eoii(94);
  }

  public override void WriteTo(AttributeWriter2 writer)
  {
    AttributeBase.eoij(this.streamAttribute, writer);
    writer.gnhs(94);
  }

  protected internal override void OnAttributeAssigned(Attribute2 attribute)
  {
    if (attribute.ctep() != Aspose.Pcl.Creader.Attr.AttrName.StreamName)
      return;
    this.streamAttribute = attribute;
  }

  public Attribute2 GetStreamAttribute() => this.streamAttribute;

  public void SetStreamAttribute(Attribute2 attribute) => this.streamAttribute = attribute;
}
