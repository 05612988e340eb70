/// <summary>
/// Writes a shape's foreign data as one XML element whose attributes carry type, size, mapping and
/// compression settings, with an optional nested element holding the advc() value. The caller
/// builds it with the data and an open XmlStreamWriter, then calls WriteForeignData, which emits
/// nothing unless image or object data is present.
/// </summary>
internal sealed class ForeignDataWriter
{
  private Aspose.Diagram.ForeignData foreignData;
  private XmlStreamWriter writer;

  internal ForeignDataWriter(Aspose.Diagram.ForeignData foreignData, XmlStreamWriter writer)
  {
    this.foreignData = foreignData;
    this.writer = writer;
  }

  internal void WriteForeignData()
  {
    if (this.foreignData == null || this.foreignData.ImageData == null && this.foreignData.ObjectData == null)
      return;
    this.writer.StartElement(StringTable.GetString2(-231424884));
    this.WriteProperties();
    this.WriteDataElement();
    this.writer.EndEmptyOrFullElement();
  }

  protected void WriteProperties()
  {
    // The foreign type goes through WriteNonEmptyAttribute and the remaining values through
    // WriteAttribute; the compression type is written only when it is not None, but its level is
    // written either way.
    this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231446748), DiagramValueConverter.FormatForeignType(this.foreignData.ForeignType));
    this.writer.WriteAttribute(StringTable.GetString2(-231446730), (int) this.foreignData.ObjectType);
    this.writer.WriteAttribute(StringTable.GetString2(-231446777), this.foreignData.ShowAsIcon);
    this.writer.WriteAttribute(StringTable.GetString2(-231446768), this.foreignData.ObjectWidth);
    this.writer.WriteAttribute(StringTable.GetString2(-231446558), this.foreignData.ObjectHeight);
    this.writer.WriteAttribute(StringTable.GetString2(-231446579), this.foreignData.MappingMode);
    this.writer.WriteAttribute(StringTable.GetString2(-231446561), this.foreignData.ExtentX);
    this.writer.WriteAttribute(StringTable.GetString2(-231446611), this.foreignData.ExtentY);
    if (this.foreignData.CompressionType != Aspose.Diagram.CompressionType.None)
      this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231446621), DiagramValueConverter.FormatCompressionType(this.foreignData.CompressionType));
    this.writer.WriteAttribute(StringTable.GetString2(-231446647), this.foreignData.CompressionLevel);
  }

  private void WriteDataElement()
  {
    if (this.foreignData.advc() == null)
      return;
    this.writer.StartElement(StringTable.GetString2(-231434598));
    this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435010), this.foreignData.advc());
    this.writer.EndEmptyOrFullElement();
  }
}
