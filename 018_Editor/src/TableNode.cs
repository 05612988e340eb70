/// <summary>
/// Sealed element node declaring nothing but an empty public constructor.
/// </summary>
internal sealed class TableNode : ElementNodeBase
{
    public TableNode()
    {
    }
}
