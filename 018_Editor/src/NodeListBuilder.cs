/*
 * Collects ComponentValue items into a list alongside a NodeSource reference.
 */
using System.Collections.Generic;

internal sealed class NodeListBuilder : ListBuilderBase
{
    NodeSource source;
    readonly List<ComponentValue> values = new List<ComponentValue>();
}
