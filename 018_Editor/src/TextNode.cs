/// <summary>
/// Sealed element node that carries no state and has an empty constructor.
/// </summary>
internal sealed class TextNode : ElementNodeBase
{
    public TextNode()
    {
    }
}
