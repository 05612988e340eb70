using System;

/// <summary>
/// Maps values to animated nodes.
/// </summary>
internal abstract class NodeTransformerBase<TNode, TValue> : SequenceMapper<TNode, TValue>
    where TNode : AnimatedValue<TValue>
{
    /// <summary>
    /// Creates a node for the value using the specified converter.
    /// </summary>
    protected abstract TNode CreateNode(TValue value, Func<TValue, TValue> converter);

    /// <summary>
    /// Creates a node for the value.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    protected override TNode Convert(TValue value)
    {
        return this.CreateNode(value, this.CreateConverter<TValue>());
    }

    /// <summary>
    /// Completes the specified list; a single item gets a copy appended.
    /// </summary>
    /// <param name="items">The list to process.</param>
    /// <returns>The processed list.</returns>
    protected override TrackedList<TNode> Materialize(TrackedList<TNode> items)
    {
        // A single-item list gets a copy of that item appended, so later steps always see at least
        // two nodes.
        if (items.Length == 1)
        {
            // The copy is a new instance made from the first item.
            items.AppendItem((TNode)((FlaggedDisposable)items[0]).CreateInstance());
        }

        return items;
    }
}
