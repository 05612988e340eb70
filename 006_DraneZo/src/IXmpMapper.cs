/*
 * Clones and merges mappers, and classifies an XmlNode as an XmpFieldType.
 */
using DraneZo;

#nullable disable
internal interface IXmpMapper
{
  IXmpMapper Clone();

  IXmpMapper Merge(IXmpMapper other);

  XmpFieldType GetFieldType(System.Xml.XmlNode node);
}
