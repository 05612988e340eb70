/// <summary>
/// Renders a chain of SelectorNode links as text, walking backward through Previous, and carries
/// the SchemaSet computed for the starting link. The two factories differ only in which SchemaSet
/// method derives that schema. AppendTo splits the chain at each link whose combinator is not
/// Nested or None, and writes the earlier part, the operator and the later segment in that order.
/// </summary>
internal sealed class ChainWriter
{
    private readonly SchemaSet schema;
    internal readonly SelectorNode node;
    internal SelectorChain context;

    private ChainWriter(SelectorNode link, SchemaSet tableKind)
    {
        node = link;
        schema = tableKind;
    }

    internal static ChainWriter CreateForNode(SelectorNode linkTable)
    {
        return new ChainWriter(linkTable, SchemaSet.ekmy(linkTable));
    }
    
    internal static ChainWriter CreateForRoot(SelectorNode link)
    {
        return new ChainWriter(link, SchemaSet.ekmz(link));
    }

    public string ToText()
    {
        // The pooled builder is handed back only after ToString has copied its content.
        var sb = StringBuilderPool.Rent();
        AppendTo(sb);
        var ret = sb.ToString();
        StringBuilderPool.Return(sb);
        return ret;
    }
    
    internal SchemaSet GetSchema()
    {
        return schema;
    }

    internal void AppendTo(System.Text.StringBuilder sb)
    {
        AppendTo(sb, node);
    }
    
    private void AppendTo(System.Text.StringBuilder sb, SelectorNode link)
    {
        var linksSb = StringBuilderPool.Rent();
        
        // Collects links until one has a combinator other than Nested or None; that link is
        // appended before the check, so it closes the current segment.
        for (; link != null; link = link.Previous)
        {
            link.AppendTo(linksSb);
            
            if(link.Modifiers != Combinator.Nested && link.Modifiers != Combinator.None)
                break;
        }

        if (link != null)
        {
            var separator = string.Empty;
            switch (link.Modifiers)
            {
                case Combinator.Add:
                    separator = " + ";
                    break;
                case Combinator.Subtract:
                    separator = " - ";
                    break;
                case Combinator.Multiply:
                    separator = " * ";
                    break;
                case Combinator.Divide:
                    separator = " / ";
                    break;
            }

            link = link.Previous;
            var linkSb = linksSb.ToString();
            linksSb.Clear();
            // The earlier part is rendered recursively into the cleared builder. For example, if c
            // is the starting link with None and its Previous b has Add, the segment holds c's
            // text then b's, and the output is a's rendering, then " + ", then that segment.
            AppendTo(linksSb, link);
            sb.Append(linksSb.ToString());
            sb.Append(separator);
            sb.Append(linkSb);
        }
        else
            sb.Append(linksSb.ToString());
        
        StringBuilderPool.Return(linksSb);
    }
}
