/// <summary>
/// Sealed ParagraphBase subclass whose only member is an empty public constructor.
/// </summary>
internal sealed class BlockWrapper : ParagraphBase
{
    public BlockWrapper()
    {
    }
}
