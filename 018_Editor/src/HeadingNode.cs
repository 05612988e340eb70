/// <summary>
/// Sealed element node whose body is just an empty public constructor.
/// </summary>
internal sealed class HeadingNode : ElementNodeBase
{
    public HeadingNode()
    {
    }
}
