/// <summary>
/// Tests nodes by name. Accept returns 1 when a node of type 1 matches the stored key and 3 for
/// every other node. Each filter keeps the key and a second key derived from it and a source span.
/// </summary>
internal sealed class NodeFilter : Filter2
{
    private NodeFilter(AttributeKey3 a, AttributeKey3 b)
    {
        this.name = a;
        this.resolvedName = b;
    }

    public static NodeFilter Create(AttributeKey3 a, Node3 b)
    {
        // Takes the span from the node's gnjq chain and uses the span overload.
        return NodeFilter.Create(a, b.gnjq.gwuy.gqyu());
    }

    public static NodeFilter Create(AttributeKey3 a, SourceSpan2 b)
    {
        AttributeKey3 b2 = a.coaz(b.buud());
        return new NodeFilter(a, b2);
    }

    /// <summary>
    /// A node of type 1 must be an Element6, or the cast below throws.
    /// </summary>
    public override short Accept(Node3 a)
    {
        if (a.NodeType == 1)
        {
            // When the key equals dipo, every node of type 1 matches without a name check.
            if (!this.name.Equals(AttributeNames.dipo))
            {
                ResolvedName resolved = ((Element6)a).fgqx().cace();
                // When the resolved name's feya equals diqx, feyd is compared with the derived
                // key. Otherwise feyb is compared with the plain key.
                if (AttributeNames.StandardKeys.diqx.Equals(resolved.feya))
                {
                    if (resolved.feyd.Equals(this.resolvedName))
                    {
                        return 1;
                    }
                }
                else if (resolved.feyb.Equals(this.name))
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }
        return 3;
    }

    private readonly AttributeKey3 name;

    private readonly AttributeKey3 resolvedName;
}
