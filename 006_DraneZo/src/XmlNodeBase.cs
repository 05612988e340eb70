/*
 * Abstract XML node view: namespace URI, local name, value and empty-element flag.
 */
using System.Xml.Resolvers;
internal abstract class XmlNodeBase
{
  public abstract string GetNamespaceUri();

  public abstract string GetLocalName();

  public abstract string GetNodeValue();

  public abstract bool IsEmptyElement();
}
