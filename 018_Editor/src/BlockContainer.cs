/// <summary>
/// Sealed ParagraphBase subclass that adds nothing beyond an empty constructor.
/// </summary>
internal sealed class BlockContainer : ParagraphBase
{
    public BlockContainer()
    {
    }
}
