/// <summary>
/// Sealed element node with no fields and an empty public constructor.
/// </summary>
internal sealed class RunNode : ElementNodeBase
{
    public RunNode()
    {
    }
}
