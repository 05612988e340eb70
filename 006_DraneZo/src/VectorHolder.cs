/// <summary>
/// Holds an address.
/// </summary>
internal sealed class VectorHolder : ValueHolder20<Node4>
{
    /// <summary>
    /// Plain holder for a Url, with no validation done on set.
    /// </summary>
    private Url item;

    internal Url GetItem()
    {
        return this.item;
    }

    internal void SetItem(Url value)
    {
        item = value;
    }
}
