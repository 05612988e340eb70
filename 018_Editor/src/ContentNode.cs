/// <summary>
/// Sealed element node without fields, built through an empty public constructor.
/// </summary>
internal sealed class ContentNode : ElementNodeBase
{
    public ContentNode()
    {
    }
}
