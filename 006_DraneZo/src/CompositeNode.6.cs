/*
 * A node that, when written, puts its content between an optional leading node and an optional
 * trailing node, and that can also flatten its children into one string. Dispatch writes _before,
 * then GetContent(), then _after, and skips either neighbour when it is null. BuildText walks the
 * sibling chain from GetFirstChild. It appends a TextNode's text, a ValueNode's value, or the
 * string form of any other node.
 */
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed class CompositeNode : CompositeNodeBase
{
    private readonly INode _after;
    private readonly INode _before;

    private CompositeNode(NodeOwner owner, INode before = null, INode after = null)
        : base(owner)
    {
        _before = before;
        _after = after;
    }

    internal static CompositeNode Create(NodeOwner owner, INode before, INode after)
    {
        return new CompositeNode(owner, before, after);
    }

    public override void Visit(INodeVisitor visitor)
    {
        visitor.VisitComposite(this);
    }

    protected override void Dispatch(NodeWriter writer)
    {
        if (_before != null)
        {
            _before.Write(writer);
        }

        // The content is written every time, whether or not either neighbour is present.
        GetContent().Write(writer);

        if (_after != null)
        {
            _after.Write(writer);
        }
    }

    public string BuildText()
    {
        TextNode textNode = null;
        StringBuilder builder = PooledBuilder.Acquire();
        for (Node node = GetFirstChild(); node != null; node = node.GetNext())
        {
            textNode = node as TextNode;
            if (textNode != null)
            {
                builder.Append(textNode.GetText());
                continue;
            }

            var valueNode = node as ValueNode;
            if (valueNode != null)
            {
                builder.Append(valueNode.GetValue());
            }
            else
            {
                builder.Append(node);
            }
        }

        // The string is copied out before the builder goes back to the pool through Release.
        string text = builder.ToString();
        PooledBuilder.Release(builder);
        return text;
    }
}
