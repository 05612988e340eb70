/*
 * Collects the nodes of an XPath node-set result into a list, which Nodes returns.
 */
using System.Collections.Generic;
using System.Xml.XPath;

internal sealed class XPathNodeList : ResultFactory2
{
    private readonly List<Node4> nodes;

    internal XPathNodeList(object value, XPathResultType type)
    {
        // Only the node-set type is accepted; any other type reaches ThrowHelper.ThrowEmptyError.
        // A value that is not an XPathNodeIterator leaves the list empty.
        if (type == XPathResultType.NodeSet)
        {
            this.nodes = new List<Node4>();
            var xPathNodeIterator = value as XPathNodeIterator;
            if (xPathNodeIterator != null)
            {
                while (xPathNodeIterator.MoveNext())
                {
                    this.nodes.Add(((DocumentNodeNavigator) xPathNodeIterator.Current).GetCurrentNode());
                }
            }

            return;
        }

        ThrowHelper.ThrowEmptyError();
    }

    public override List<Node4> Nodes()
    {
        return this.nodes;
    }
}
