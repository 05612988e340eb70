/// <summary>
/// Adapts untyped node objects to INode by casting them and forwarding each call to the matching
/// INode member, and wraps box metrics in SourceNode and IntBound objects. Most accessors return a
/// default for a null node (null, -1 or 0, depending on the member). GetParent, AddChild, GetKind
/// and __ndc3beab90a56356f5e7b04fd cast without a check and so require a non-null INode. A non-null
/// argument that is not an INode throws.
/// </summary>
internal class NodeFactory : NodeFactoryBase2
{
    public override object ConvertToNode(object value)
    {
        if (value == null)
        {
            return null;
        }

        return ((INode)value).__n3844f972378828d8734e4f13();
    }

    /// <summary>
    /// AsValue reverses this by returning the metrics held by a SourceNode.
    /// </summary>
    public override object WrapValue(IBoxMetrics metrics)
    {
        return new SourceNode(metrics);
    }

    public override IBoxMetrics __nad1a7062cafbef54b2fe6b3b(int value, string text)
    {
        return new IntBound(value, text);
    }

    public override IBoxMetrics __nad1a7062cafbef54b2fe6b3b(IBoxMetrics metrics)
    {
        return new IntBound(metrics);
    }

    /// <summary>
    /// A null node is ignored, and a null metrics argument counts as width 0.
    /// </summary>
    public override void SetBounds(object node, IBoxMetrics first, IBoxMetrics second)
    {
        if (node == null)
        {
            return;
        }

        int firstWidth = 0;
        int secondWidth = 0;
        if (first != null)
        {
            firstWidth = first.GetWidth();
        }

        if (second != null)
        {
            secondWidth = second.GetWidth();
        }

        (node as INode).__n7a353b538968bce4095072d5(firstWidth);
        (node as INode).__nc2450d2a434eb77b1cda1398(secondWidth);
    }

    public override int __n8d6d888f53af1d7cafad124f(object node)
    {
        if (node == null)
        {
            return -1;
        }

        return ((INode)node).__n0009447f5edaca0e55597488();
    }

    public override int GetCount(object node)
    {
        if (node == null)
        {
            return -1;
        }

        return ((INode)node).__n80883d688ecda2a30406a4b1();
    }

    public override string GetName(object node)
    {
        if (node == null)
        {
            return null;
        }

        return ((INode)node).__n3fa42495cfe84c89006a5741();
    }

    public override int GetSize(object node)
    {
        if (node == null)
        {
            return 0;
        }

        return ((INode)node).__n6c0d7585d199cf8cc3e324c5();
    }

    /// <summary>
    /// Returns null for anything that is not a SourceNode, including null.
    /// </summary>
    public override IBoxMetrics AsValue(object value)
    {
        SourceNode source = value as SourceNode;
        if (source == null)
        {
            return null;
        }

        return source.__n1f66f49a17a4b4338b6d37ee();
    }

    public override object __nbae02a44e8336c47faff41f3(object node, int index)
    {
        if (node == null)
        {
            return null;
        }

        return ((INode)node).__nbae02a44e8336c47faff41f3(index);
    }

    public override int GetFlags(object node)
    {
        if (node == null)
        {
            return 0;
        }

        return ((INode)node).__n2a163161d3efd898e3d66f7e();
    }

    public override object GetParent(object node)
    {
        return ((INode)node).__n0381571341fd1b84c8c08ce7();
    }

    public override void AddChild(object parent, object child)
    {
        ((INode)parent).__ned0c76c142f9b982b0f76b6c((INode)child);
    }

    public override int GetKind(object node)
    {
        return ((INode)node).__n8facbbeb353b3bc2a138c125();
    }

    public override void __ndc3beab90a56356f5e7b04fd(object node, int value)
    {
        ((INode)node).__ne5944be26e1ccc368d5e1245(value);
    }

    /// <summary>
    /// A null node is ignored; otherwise all three arguments pass through unchanged.
    /// </summary>
    public override void SetEntry(object node, int first, int second, object value)
    {
        if (node == null)
        {
            return;
        }

        ((INode)node).__nb0dc90297234d697d596c7ad(first, second, value);
    }
}
