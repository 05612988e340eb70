/*
 * Wraps an XPath NodeSet result so GetNodeIterator can hand it back.
 */
using System.Runtime.CompilerServices;
using System.Xml.XPath;

internal sealed class NodeSetIterator : XPathIteratorBase
{
  private readonly XPathNodeIterator iterator;

  internal NodeSetIterator(object value, XPathResultType resultType, LockTarget lockTarget)
  {
    if (resultType == XPathResultType.NodeSet)
    {
      // A value that is not an XPathNodeIterator leaves this null.
      iterator = value as XPathNodeIterator;
      return;
    }
    // Other result types leave the iterator unset.
    CssSetterGuard.fkia();
  }

  [SpecialName]
  public override XPathNodeIterator GetNodeIterator()
  {
    return iterator;
  }
}
