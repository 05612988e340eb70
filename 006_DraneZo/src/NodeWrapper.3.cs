/// <summary>
/// Region that holds another region in an internal field.
/// </summary>
internal sealed class NodeWrapper : Region
{
    internal Region Wrapped;
}
