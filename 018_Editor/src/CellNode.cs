/// <summary>
/// Sealed element node that adds only an empty public constructor.
/// </summary>
internal sealed class CellNode : ElementNodeBase
{
    public CellNode()
    {
    }
}
