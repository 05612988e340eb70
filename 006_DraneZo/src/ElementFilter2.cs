/// <summary>
/// Decides node removal for the NodeRemovalVisitor base: Resolve returns Reject when ShouldRemove
/// matches and Accept otherwise. ShouldRemove applies three independent rules, and each rule is
/// switched off by its own skip flag. All flags start false, so every rule applies until a setter
/// turns it off. Two rules match a fixed local name on a node with no child nodes. The third
/// matches a fixed local name on an element that lacks a fixed attribute.
/// </summary>
internal sealed class ElementFilter2 : NodeRemovalVisitor
{
    private bool skipEmptyNodes;

    private bool skipNamedNodes;

    private bool skipTypedNodes;

    internal bool GetSkipEmptyNodes()
    {
        return this.skipEmptyNodes;
    }

    internal void SetSkipEmptyNodes(bool value)
    {
        this.skipEmptyNodes = value;
    }

    internal bool GetSkipNamedNodes()
    {
        return this.skipNamedNodes;
    }

    internal void SetSkipNamedNodes(bool value)
    {
        this.skipNamedNodes = value;
    }

    internal bool GetSkipTypedNodes()
    {
        return this.skipTypedNodes;
    }

    internal void SetSkipTypedNodes(bool value)
    {
        this.skipTypedNodes = value;
    }

    public override FilterResult Resolve(Node4 node)
    {
        if (this.ShouldRemove(node))
        {
            return FilterResult.Reject;
        }
        else
        {
            return FilterResult.Accept;
        }
    }

    private bool ShouldRemove(Node4 node)
    {
        if (!GetSkipEmptyNodes() && node.LocalName == StringDecoder2.GetString(1580669769) && Node4.NodeAccess.GetChildNodeList(node).Length == 0)
        {
            return true;
        }
        if (!GetSkipNamedNodes() && node.LocalName == StringDecoder2.GetString(1580374518) && Node4.NodeAccess.GetChildNodeList(node).Length == 0)
        {
            return true;
        }
        // The cast to Element6 assumes that any node with this local name is that element type.
        if (!GetSkipTypedNodes() && node.LocalName == StringDecoder2.GetString(1580269665) && !((Element6)(object)node).HasAttribute(StringDecoder2.GetString(1580336679)))
        {
            return true;
        }
        return false;
    }
}
