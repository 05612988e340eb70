/*
 * XMP field node that clones itself, merges with another node, and classifies an XmlNode by field
 * type.
 */
using System.Xml;
using DraneZo;

#nullable disable
#pragma warning disable CS1591
internal interface IXmpFieldNode
{
  IXmpFieldNode Clone();

  IXmpFieldNode Merge(IXmpFieldNode other);

  XmpFieldType GetFieldType(XmlNode node);
}
