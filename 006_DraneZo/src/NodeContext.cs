/// <summary>
/// Pairs an ItemBase with a PageOverlay. Both are fixed at construction through private setters and
/// then only read through the getters, and neither argument is checked for null.
/// </summary>
internal sealed class NodeContext : Entry

{

    private ItemBase node;

    private PageOverlay context;

    internal NodeContext(ItemBase value, PageOverlay parserState)

    {

        SetNode(value);

        SetContext(parserState);

    }

    internal ItemBase GetNode()

    {

        return node;

    }

    private void SetNode(ItemBase value)

    {

        node = value;

    }

    internal PageOverlay GetContext()

    {

        return context;

    }

    private void SetContext(PageOverlay value)

    {

        context = value;

    }

}
