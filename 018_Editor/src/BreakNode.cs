/// <summary>
/// Sealed element node with no state and an empty public constructor.
/// </summary>
internal sealed class BreakNode : ElementNodeBase
{
    public BreakNode()
    {
    }
}
