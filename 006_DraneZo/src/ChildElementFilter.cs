/// <summary>
/// Matches when the current scope's first child is an element node (NodeType 1) whose key, read
/// through AttributeAccessor, equals any key supplied at construction.
/// </summary>
internal sealed class ChildElementFilter : Filter<EmitContext>
{
    private readonly AttributeKey3[] keys;

    public ChildElementFilter(params AttributeKey3[] keys)
    {
        this.keys = keys;
    }

    /// <summary>
    /// Returns false for a non-element first child, and always returns false when no keys were
    /// given.
    /// </summary>
    public override bool __n32fc6d969e9e8ac6912713c9(
            EmitContext context)
    {
        if (context.GetScope().FirstChild.NodeType == 1)
        {
            Element6 element = (Element6)context.GetScope().FirstChild;
            foreach (AttributeKey3 key in keys)
                if (AttributeAccessor.cudx(element).fexz.Equals(key))
                    return true;
        }

        return false;
    }
}
