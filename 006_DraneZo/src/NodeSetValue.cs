/*
 * Takes the first node of an XPath node-set result. The constructor advances the iterator once and
 * keeps the node behind the current navigator, and Source returns that node.
 */
using System.Xml.XPath;

#nullable disable
internal sealed class NodeSetValue : ResultFactory2
  {
    private readonly Node4 source;

    internal NodeSetValue(object value, XPathResultType resultType)
    {
      XPathNodeIterator xpathNodeIterator = (XPathNodeIterator) null;
      if (resultType == XPathResultType.NodeSet)
      {
        xpathNodeIterator = value as XPathNodeIterator;
      }
      else
      {
        // Any result type other than NodeSet goes to ThrowHelper.ThrowEmptyError.
        ThrowHelper.ThrowEmptyError();
        return;
      }
      // If the value is not an iterator, source stays null.
      if (xpathNodeIterator == null)
        return;
      xpathNodeIterator.MoveNext();
      this.source = ((DocumentNodeNavigator) xpathNodeIterator.Current).GetCurrentNode();
    }

    public override Node4 Source() => this.source;
  }
