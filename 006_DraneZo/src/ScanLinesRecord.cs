/*
 * Stores the scan-line count attribute and serializes it ahead of tag 185, with no payload after
 * the tag.
 */
using System.Collections.Generic;
internal sealed class ScanLinesRecord : GraphicsObjectBase
{
  private NodeBinding2 numberOfScanLines;
  public override IList<IBinaryData> CollectObjects()
  {
    // Returns null, not an empty list, so callers receive no child objects.
    return null;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetKey()
  {
    return GraphicsObjectBase.ToHexString(185);
  }
  public override void Serialize(CompactBinaryWriter writer)
  {
    GraphicsObjectBase.WriteAttribute(numberOfScanLines, writer);
    writer.WriteByte(185);
  }
  protected internal override void ApplyAttribute(NodeBinding2 attribute)
  {
    // Attributes with any other link are ignored.
    if (attribute.GetLink() == PclParameter.NumberOfScanLines)
    {
      numberOfScanLines = attribute;
    }
  }
  public NodeBinding2 GetNumberOfScanLines()
  {
    return this.numberOfScanLines;
  }
  public void SetNumberOfScanLines(NodeBinding2 value)
  {
    numberOfScanLines = value;
  }
}
