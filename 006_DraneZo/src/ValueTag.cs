internal sealed partial class ValueTag : ItemEventArgs
{
    /// <summary>
    /// The WithOptions factory sets order and origin after construction, while the Simple and
    /// Alternate factories set only the id and kind.
    /// </summary>
    internal static ValueTag CreateWithOptions(string id, StyleOrigin origin, int order)
    {
        ValueTag tag = new ValueTag(id, NodeKind11.WithOptions);
        tag.SetOrder(order);
        tag.SetTarget(origin);
        return tag;
    }

    internal static ValueTag CreateSimple(string id)
    {
        return new ValueTag(id, NodeKind11.Simple);
    }

    internal static ValueTag CreateAlternate(string id)
    {
        return new ValueTag(id, NodeKind11.Alternate);
    }
}
