/// <summary>
/// Sealed element node that adds only an empty public constructor.
/// </summary>
internal sealed class RowNode : ElementNodeBase
{
    public RowNode()
    {
    }
}
