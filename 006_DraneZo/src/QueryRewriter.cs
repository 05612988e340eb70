/*
 * Holds expression children and reads parts of them back by position. Rewrite appends a node as a
 * child and returns it unchanged. VisitNode throws for any non-expression node. The readers use
 * the order of GetChildren: the first child, every child after the second, and the text tokens
 * under the second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[VersionInfo(VersionKind.Release)]
internal sealed partial class QueryRewriter : CompositeNode
{
    internal override string DisplayName
    {
        get
        {
            return StringTable.GetString(619297080);
        }
    }

    internal static QueryRewriter Create(SourceToken token)
    {
        return new QueryRewriter(token);
    }

    public ExpressionNode Rewrite(ExpressionNode node)
    {
        AddChild(node);
        return node;
    }

    protected override void VisitNode(Node node)
    {
        if (!(node is ExpressionNode))
        {
            throw Errors.InvalidChild();
        }
    }

    public ExpressionNode FirstNode()
    {
        // Throws if there are no children or if the first child is not an ExpressionNode.
        return (ExpressionNode)System.Linq.Enumerable.First(GetChildren());
    }

    public IEnumerable<ExpressionNode> SkipNodes()
    {
        // The cast happens lazily, so a bad child throws only during enumeration.
        return System.Linq.Enumerable.Cast<ExpressionNode>(System.Linq.Enumerable.Skip(GetChildren(), 2));
    }

    public IEnumerable<string> ReadFieldNames()
    {
        // Throws if there are fewer than two children, and skips grandchildren that are not
        // TextNode.
        foreach (TextNode token in System.Linq.Enumerable.OfType<TextNode>(System.Linq.Enumerable.First(System.Linq.Enumerable.Skip(GetChildren(), 1)).GetChildren()))
        {
            string text = token.GetText().Trim();
            // Two table strings are for a leading colon, chosen by whether there is also a
            // trailing colon. A third is for a trailing colon alone. Text with no colon at either
            // end yields an empty string.
            if (text.StartsWith(":"))
            {
                string value = ((!text.EndsWith(":")) ? StringTable.GetString(619619807) : StringTable.GetString(619612936));
                yield return value;
            }
            else if (text.EndsWith(":"))
            {
                string value = StringTable.GetString(619613339);
                yield return value;
            }
            else
            {
                yield return string.Empty;
            }
        }
    }

    public override void AcceptVisitor(NodeVisitor visitor)
    {
        visitor.Visit(this);
    }
}
