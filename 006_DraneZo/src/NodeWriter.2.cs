/*
 * Renders a linked chain of SymbolReference nodes into text, inserting comment and
 * processing-instruction marker strings; the two factories differ only in the NodeFormatting that
 * GetMode returns, which rendering does not consult.
 */
using System.Linq;
using System.Runtime;
using System.Text;

internal sealed class NodeWriter
{
    private readonly NodeFormatting formatting;
    internal readonly SymbolReference head;
    internal ExpressionTree tree;

    private NodeWriter(SymbolReference dataNode, NodeFormatting operators)
    {
        this.head = dataNode;
        this.formatting = operators;
    }

    internal static NodeWriter CreateFirst(SymbolReference dataNode)
    {
        return new NodeWriter(dataNode, NodeFormatting.ForParent(dataNode));
    }

    internal static NodeWriter CreateSecond(SymbolReference dataNode)
    {
        return new NodeWriter(dataNode, NodeFormatting.ForIncrease(dataNode));
    }

    public string ToText()
    {
        // The pooled builder is released only after its content has been copied into ret.
        StringBuilder strBuider = StringBuilderPool.Acquire();
        Render(strBuider);
        string ret = strBuider.ToString();
        StringBuilderPool.Release(strBuider);
        return ret;
    }

    internal NodeFormatting GetMode()
    {
        return this.formatting;
    }

    internal void Render(StringBuilder builder)
    {
        Render(builder, head);
    }

    private void Render(StringBuilder builder, SymbolReference node)
    {
        StringBuilder currLevelbuilder = StringBuilderPool.Acquire();
        // Collects text up to and including the first node whose kind is neither Literal nor None,
        // so that marker node's own text ends up in the prefix.
        for (; node != null; node = node.Next)
        {
            node.AppendTo(currLevelbuilder);
            if (node.Kind != NodeFlag.Literal && node.Kind != NodeFlag.None)
                break;
        }

        // The rest after the marker is rendered first and emitted ahead of the marker string and
        // the prefix, so segments come out reversed: A, CommentStart M, B gives "B", "<!--", then
        // A followed by M's text. Kinds other than the four listed add no marker string, and each
        // marker adds one recursion level and one pooled builder.
        if (node != null)
        {
            string typeStr = string.Empty;
            switch (node.Kind)
            {
                case NodeFlag.CommentStart:
                    typeStr = "<!--";
                    break;
                case NodeFlag.ProcessingStart:
                    typeStr = "<?";
                    break;
                case NodeFlag.CommentEnd:
                    typeStr = "-->";
                    break;
                case NodeFlag.ProcessingEnd:
                    typeStr = "?>";
                    break;
            }
            node = node.Next;
            string sufStr = currLevelbuilder.ToString();
            // The prefix is saved before the buffer is cleared and reused for the recursive
            // output.
            currLevelbuilder.Clear();
            Render(currLevelbuilder, node);
            builder.Append(currLevelbuilder.ToString());

            builder.Append(typeStr);

            builder.Append(sufStr);
        }
        else
        {
            builder.Append(currLevelbuilder.ToString());
        }
        StringBuilderPool.Release(currLevelbuilder);
    }
}
