/// <summary>
/// Holds a block's kind, level and index. The constructor takes level and index and always starts
/// the kind as BlockKind.Standard. The setters do no checks, so any int value, negatives included,
/// is kept.
/// </summary>
internal sealed class BlockHeader
{
    private BlockKind blockType;

    private int blockLevel;

    private int blockIndex;

    internal BlockHeader(int level, int index)
    {
        SetBlockLevel(level);
        SetBlockType(BlockKind.Standard);
        SetBlockIndex(index);
    }

    internal BlockKind GetBlockType()
    {
        return this.blockType;
    }

    internal void SetBlockType(BlockKind a)
    {
        this.blockType = a;
    }

    internal int GetBlockLevel()
    {
        return this.blockLevel;
    }

    internal void SetBlockLevel(int a)
    {
        this.blockLevel = a;
    }

    internal int GetBlockIndex()
    {
        return this.blockIndex;
    }

    internal void SetBlockIndex(int a)
    {
        this.blockIndex = a;
    }
}
