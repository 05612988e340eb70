/*
 * Serializes a node's children by asking the factory provider for one writer per child, and each
 * of those writers is visited with the parent element rather than the child. Visiting a single
 * node directly always throws.
 */
using System;

internal sealed class NodeExpander : SerializerWriter
{
    private readonly IFactoryProvider2 f;

    public NodeExpander(ScriptWriter writer, IFactoryProvider2 factoryProvider) :
        base(writer)
    {
        f = factoryProvider;
    }

    public override void Visit(CommandResult element)
    {
        Guard3.NotNull(element, StringTable5.Lookup(-844751360));
        // The element must also be a StyledNode, because the child count and the indexer come from
        // that cast, which throws otherwise.
        StyledNode INVALofChildNodes = (StyledNode)(object)element;

        for (int i = 0; i < INVALofChildNodes.GetCount(); i++)
        {
            CommandResult INVALchildNode = INVALofChildNodes[i];

            SerializerWriter INVALinitializer = f.CreateFactory(INVALchildNode);

            INVALinitializer.Visit(element);
        }
    }

    public override void VisitNode(CommandResult node)
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844751218));
    }
}
