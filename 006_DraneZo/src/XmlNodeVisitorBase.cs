/*
 * Abstract visitor called with a context and a System.Xml node.
 */
using System.Xml;

internal abstract class XmlNodeVisitorBase
{
  public abstract void Visit(XmlVisitContext context, XmlNode node);
}
