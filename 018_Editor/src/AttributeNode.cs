/// <summary>
/// Sealed ElementBase2 subclass with only an empty public constructor.
/// </summary>
internal sealed class AttributeNode : ElementBase2
{
    public AttributeNode()
    {
    }
}
