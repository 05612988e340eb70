/*
 * Wraps an XPath evaluation result that must be a node set and exposes it as an XPathNodeIterator.
 * Any other result type is passed to ThrowHelper.ThrowEmptyError.
 */
using System.Xml.XPath;

internal sealed class NodeSetValue2 : ResultFactory2
{
    private readonly XPathNodeIterator iterator;

    internal NodeSetValue2(object a, XPathResultType result, DomDocument c)
    {
        if (result == XPathResultType.NodeSet)
            this.iterator = a as XPathNodeIterator;
        else
            ThrowHelper.ThrowEmptyError();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override XPathNodeIterator NodeIterator() => this.iterator;
}
