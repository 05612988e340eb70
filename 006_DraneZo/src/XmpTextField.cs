using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class XmpTextField : XmpNode, IAnnotatable, IXmpMetadataField, IXmlNodeStore
{
  private bool suppressed = false;
  private static readonly Regex attributePattern = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581222394));

  /// <summary>
  /// An empty field throws before any XML is built. The element returned is the outer one, even
  /// though the value goes into the element from AppendToElement.
  /// </summary>
  public override XmlNode ReadNode()
  {
    if (this.Field() == DraneZo.XmpField.Empty)
      throw new InvalidOperationException(StringDecoder2.GetString(1581220450));
    XmlElement element1 = XmpNode.GetDocument().CreateElement(this.Field().Prefix, this.Field().LocalName, this.Field().NamespaceUri);
    XmlElement xmlNode = this.AppendToElement(element1);
    // Short values that match attributePattern are written as a qualified attribute; everything
    // else becomes element text.
    if (this.ShouldWriteAsAttribute())
    {
      XmlAttribute attribute = XmpNode.GetDocument().CreateAttribute(this.NamespaceContext().GetPrefix(), StringDecoder2.GetString(1581222346), this.NamespaceContext().GetNamespaceUri());
      attribute.Value = this.Field().Value.ToString();
      xmlNode.Attributes.Append(attribute);
    }
    else
    {
      string text = XmpNode.FormatValue(this.Field().Value);
      if (text.Contains(StringDecoder2.GetString(1580726296)))
        text = text.Replace(StringDecoder2.GetString(1580726296), string.Empty);
      xmlNode.InnerText = text;
    }
    return element1;
  }

  /// <summary>
  /// Reading order: text content first, then the qualified attribute, and finally an empty value
  /// for an empty element.
  /// </summary>
  public override void WriteNode(XmlNode a)
  {
    if (!this.IsValidNode(a))
      throw new ArgumentException(StringDecoder2.GetString(1581222001));
    XmlNode xmlNode = this.ParseChildren(a);
    if (xmlNode.HasChildNodes)
      this.SetField(new DraneZo.XmpField(a.Prefix, a.LocalName, a.NamespaceURI, (DraneZo.XmpValue) xmlNode.InnerText));
    else if (xmlNode.Attributes != null && xmlNode.Attributes[this.NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581221910)] != null)
    {
      XmlAttribute attribute = xmlNode.Attributes[this.NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581221910)];
      if (attribute == null)
        throw new ArgumentException(StringDecoder2.GetString(1581223315));
      this.SetField(new DraneZo.XmpField(a.Prefix, a.LocalName, a.NamespaceURI, (DraneZo.XmpValue) attribute.Value));
    }
    else
      this.SetField(new DraneZo.XmpField(a.Prefix, a.LocalName, a.NamespaceURI, (DraneZo.XmpValue) string.Empty));
  }

  /// <summary>
  /// A struct node is checked through its qualified child. Otherwise it accepts a text child, a
  /// qualified attribute with no children, or a wholly empty element with no attributes.
  /// </summary>
  public override bool IsValidNode(XmlNode a)
  {
    if (a == null)
      return false;
    if (this.IsStructNode(a))
      return this.IsValidNode(XmpNode.FindChildNode(a.FirstChild, this.NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581220584)));
    if (a.NodeType == XmlNodeType.Element && a.HasChildNodes && a.FirstChild.NodeType == XmlNodeType.Text)
      return true;
    if (a.NodeType == XmlNodeType.Element && !a.HasChildNodes && a.Attributes != null && a.Attributes[this.NamespaceContext().GetPrefix() + StringDecoder2.GetString(1581221910)] != null)
      return true;
    return a.NodeType == XmlNodeType.Element && a.InnerXml == string.Empty && (a.Attributes == null || a.Attributes.Count == 0);
  }

  [SpecialName]
  public override DraneZo.XmpFieldType FieldType()
  {
    return DraneZo.XmpFieldType.Property;
  }

  [SpecialName]
  public bool ShouldWriteAsAttribute()
  {
    // Setting suppressed forces element text even when the value matches the pattern.
    return !this.suppressed && XmpTextField.attributePattern.IsMatch(this.Field().Value.ToString());
  }

  protected override bool IsFieldAllowed(DraneZo.XmpField a)
  {
    return this.Field().Name != this.NamespaceContext().GetRestrictedName() && (this.Field().Name != this.NamespaceContext().GetLanguageFieldName() || a == DraneZo.XmpField.Lang);
  }

  public bool IsSuppressed() => this.suppressed;

  public void SetSuppressed(bool value) => this.suppressed = value;
}
