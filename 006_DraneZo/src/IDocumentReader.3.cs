/*
 * A reader contract that loads items from an options source, opens document nodes and frames from
 * a context, and then maps, transforms or connects those nodes.
 */
using System.Collections.Generic;

internal interface IDocumentReader
{
    void Load(OptionsSource source, List<LoadedItem> items);

    LoadedItem Read(OptionsSource source);

    DocumentNode Open(NodeContext2 context, OpenOptions options);

    FrameRef OpenFrame(NodeContext2 context, FrameOptions options);

    MappedNode Map(DocumentNode node, MapOptions options);

    TransformResult Transform(DocumentNode node, TransformOptions options);

    /// <summary>
    /// The two Connect overloads differ only in their third parameter, which is either a
    /// ConnectorSpec or a ConnectorRule.
    /// </summary>
    ConnectResult Connect(DocumentNode node, ConnectOptions options, ConnectorSpec spec);

    ConnectResult Connect(DocumentNode node, ConnectOptions options, ConnectorRule rule);
}
