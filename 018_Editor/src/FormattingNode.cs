/// <summary>
/// Sealed element node with an empty public constructor and no fields.
/// </summary>
internal sealed class FormattingNode : ElementNodeBase
{
    public FormattingNode()
    {
    }
}
