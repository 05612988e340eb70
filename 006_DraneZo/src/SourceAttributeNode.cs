/*
 * Attribute node that holds a SourceType attribute and a DataOrg attribute, has no children and
 * takes its name from eoii(72). OnAttributeAssigned stores an incoming attribute in the matching
 * slot and ignores other names, so a later attribute of the same name replaces the earlier one.
 * WriteTo writes the source type, then the data org, then gnhs(72).
 */
using System.Collections.Generic;

internal sealed class SourceAttributeNode : AttributeBase
{
  private Attribute2 sourceTypeAttribute;
  private Attribute2 dataOrgAttribute;

  /// <summary>
  /// Returns null rather than an empty list.
  /// </summary>
  public override IList<IBlob> GetChildren() => null;

  public override string GetName()
  {
    return AttributeBase.eoii(72);
  }

  public override void WriteTo(AttributeWriter2 writer)
  {
    AttributeBase.eoij(this.sourceTypeAttribute, writer);
    AttributeBase.eoij(this.dataOrgAttribute, writer);
    writer.gnhs(72);
  }

  protected internal override void OnAttributeAssigned(Attribute2 attribute)
  {
    if (attribute.ctep() == Aspose.Pcl.Creader.Attr.AttrName.SourceType)
    {
      this.sourceTypeAttribute = attribute;
    }
    else
    {
      if (attribute.ctep() != Aspose.Pcl.Creader.Attr.AttrName.DataOrg)
        return;
      this.dataOrgAttribute = attribute;
    }
  }

  public Attribute2 GetSourceTypeAttribute() => this.sourceTypeAttribute;

  public void SetSourceTypeAttribute(Attribute2 attribute) => this.sourceTypeAttribute = attribute;

  public Attribute2 GetDataOrgAttribute() => this.dataOrgAttribute;

  public void SetDataOrgAttribute(Attribute2 attribute) => this.dataOrgAttribute = attribute;
}
