/// <summary>
/// A ContextWrapper over a BlockSource with BlockKey.Reserved, where fileVersion is false unless
/// given.
/// </summary>
internal sealed class SheetElement : ContextWrapper
{
    public SheetElement(BlockSource source)
        : this(source, fileVersion: false)
    {
    }

    public SheetElement(BlockSource source, bool fileVersion)
        : base(source, BlockKey.Reserved, fileVersion)
    {
    }
}
