using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#nullable disable
/// <summary>
/// Writes a report part followed by two resource parts, each framed by a size placeholder that is
/// patched once its content has been written.
/// </summary>
internal sealed class ReportExporter3 : SessionHolder
{
  public void Export()
  {
    short itemIndex = this.GetInner().eocy();
    SizeFieldWriter sizeWriter = new SizeFieldWriter(this.GetInner());
    // The placeholder must come before the content so that PatchLength can fill in the size of
    // everything written after it.
    sizeWriter.WritePlaceholder();
    this.GetSnapshot().gfkg(itemIndex);
    this.GetSnapshot().gfkh(0);
    this.GetSnapshot().gfkf(this.BuildReportXml());
    // The report part is closed here, before WriteResourceParts opens its own placeholders.
    sizeWriter.PatchLength(ContentType2.Report);
    this.WriteResourceParts(itemIndex);
  }

  /// <summary>
  /// Builds the whole report in memory as UTF-8 without a byte order mark, in this order: digest
  /// categories, preparation info, settings, then one element per page.
  /// </summary>
  private byte[] BuildReportXml()
  {
    using (MemoryStream memoryStream = new MemoryStream())
    {
      Encoding encoding = new UTF8Encoding(false);
      SafeXmlWriter xmlWriter = new SafeXmlWriter(memoryStream, encoding, false);
      xmlWriter.StartDocument(StringDecoder2.GetString(1580720089));
      xmlWriter.StartElement(StringDecoder2.GetString(1580885910));
      xmlWriter.StartElement(StringDecoder2.GetString(1580917577));
      xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1580885924));
      xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580697201), this.GetInner().eodg().fuyt() + StringDecoder2.GetString(1580885944));
      WriteDigestCategory(xmlWriter, StringDecoder2.GetString(1580885938), this.GetInner().eodc().bnof());
      WriteDigestCategory(xmlWriter, StringDecoder2.GetString(1580885568), this.GetInner().eodc().bnog());
      WriteDigestCategory(xmlWriter, StringDecoder2.GetString(1580885585), this.GetInner().eodc().bnoh());
      WriteDigestCategory(xmlWriter, StringDecoder2.GetString(1580885600), this.GetInner().eodc().bnoi());
      WriteDigestCategory(xmlWriter, StringDecoder2.GetString(1580885517), this.GetInner().eodc().bnoj());
      // The two EndElement calls close both elements opened above, so the preparation info is
      // written as a sibling of them.
      xmlWriter.EndElement();
      xmlWriter.EndElement();
      this.WritePreparationInfo(xmlWriter);
      this.GetInner().eodi().aozd(xmlWriter);
      // The page count is read again on every pass, so the loop follows the live page list.
      for (int index = 0; index < this.GetInner().eode().Count; ++index)
      {
        PdfPage page = this.GetInner().eode()[index];
        xmlWriter.StartElement(StringDecoder2.GetString(1580719449));
        xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580724628), page.GetWidth().ToString());
        xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580725828), page.GetHeight().ToString());
        foreach (KeyValuePair<short, ElementKey> keyValuePair in page.GetPaints())
        {
          ElementKey elementKey = keyValuePair.Value;
          string str;
          // A named destination is looked up by its name without any leading or trailing '#'
          // characters.
          if (!elementKey.IsNamedDestination())
            str = string.Empty;
          else
            str = elementKey.GetDestinationName().Trim('#');
          // A named destination with no entry in the lookup is left out entirely, while any other
          // destination is always written.
          if (!elementKey.IsNamedDestination() || this.GetInner().eodh()[str] != null)
          {
            xmlWriter.StartElement(StringDecoder2.GetString(1580672101));
            xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580718051), keyValuePair.Key.ToString());
            xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580885507), elementKey.IsNamedDestination().ToString());
            // A named destination writes the text of its lookup entry, and any other destination
            // writes its raw name untrimmed.
            xmlWriter.GetWriter().WriteCData(elementKey.IsNamedDestination() ? this.GetInner().eodh()[str].ToString() : elementKey.GetDestinationName());
            xmlWriter.EndElement();
          }
        }
        xmlWriter.EndElement();
      }
      xmlWriter.EndDocument();
      return UtilityHelpers.ReadAllBytes(memoryStream);
    }
  }

  private void WritePreparationInfo(SafeXmlWriter xmlWriter)
  {
    xmlWriter.StartElement(StringDecoder2.GetString(1581113882));
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885521), this.GetInner().eodc().bnnd().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885564), this.GetInner().eodc().bnnf().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885706), this.GetInner().eodc().bnnh().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885717), this.GetInner().eodc().bnnj().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885735), this.GetInner().eodc().bnnl().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885746), this.GetInner().eodc().bnnn().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885663), this.GetInner().eodc().bnnp().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885671), this.GetInner().eodc().bnnr().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580885683), this.GetInner().eodc().bnnt().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580884315), this.GetInner().eodc().bnnv().ToString(), true);
    WriteItem(xmlWriter, StringDecoder2.GetString(1580884324), this.GetInner().eodc().bnnx().ToString(), true);
    // The binary item is optional and is written as Base64 with the CDATA flag false; the text
    // item below is written only when it is non-empty.
    if (this.GetInner().eodc().bnnz() != null)
      WriteItem(xmlWriter, StringDecoder2.GetString(1580884337), Convert.ToBase64String(this.GetInner().eodc().bnnz()), false);
    if (UtilityHelpers.HasLength(this.GetInner().eodc().bnob()))
      WriteItem(xmlWriter, StringDecoder2.GetString(1580884225), this.GetInner().eodc().bnob(), true);
    xmlWriter.EndElement();
  }

  /// <summary>
  /// isCDATA is only recorded as an attribute, because the value is always written as CDATA.
  /// </summary>
  private static void WriteItem(SafeXmlWriter xmlWriter, string itemName, string value, bool isCDATA)
  {
    xmlWriter.StartElement(StringDecoder2.GetString(1580375584));
    xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580696750), itemName);
    xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580884246), isCDATA.ToString());
    xmlWriter.GetWriter().WriteCData(value);
    xmlWriter.EndElement();
  }

  /// <summary>
  /// Entries whose value is null or empty are skipped, so a category can be written with no
  /// children.
  /// </summary>
  private static void WriteDigestCategory(SafeXmlWriter xmlWriter, string typeName, Dictionary<string, string> digest)
  {
    xmlWriter.StartElement(StringDecoder2.GetString(1580884258));
    xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580696750), typeName);
    foreach (KeyValuePair<string, string> keyValuePair in digest)
    {
      string str1 = keyValuePair.Key;
      string str2 = keyValuePair.Value;
      if (UtilityHelpers.HasLength(str2))
      {
        xmlWriter.StartElement(StringDecoder2.GetString(1580670141));
        xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580718051), str1);
        xmlWriter.WriteAttributeString(StringDecoder2.GetString(1580884273), str2);
        xmlWriter.EndElement();
      }
    }
    xmlWriter.EndElement();
  }

  /// <summary>
  /// The reference part refers back to the report through itemIndex, so it must be written after
  /// both the report and the resource parts.
  /// </summary>
  private void WriteResourceParts(short itemIndex)
  {
    SizeFieldWriter sizeWriter = new SizeFieldWriter(this.GetInner());
    sizeWriter.WritePlaceholder();
    this.GetSnapshot().gfkh(1);
    this.GetSnapshot().gfkp(StringDecoder2.GetString(1580884427));
    this.GetSnapshot().gfkf(EmbeddedResources.GetAuxiliaryData());
    sizeWriter.PatchLength(ContentType2.Resource);
    sizeWriter.WritePlaceholder();
    this.GetSnapshot().gfkg(1);
    this.GetSnapshot().gfkg(itemIndex);
    this.GetSnapshot().gfkp(StringDecoder2.GetString(1580884427));
    sizeWriter.PatchLength(ContentType2.Reference);
  }
}
