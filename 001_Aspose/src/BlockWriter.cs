/*
 * Packs appended entries into Blocks of at most 100 entries, opening a new Block on the shared
 * store whenever the current one fills. ApplyTo later writes every Block to a writer in creation
 * order.
 */
using System.Collections.Generic;

internal sealed class BlockWriter
{
    private BlockStore store;
    private Block currentBlock;
    private List<Block> blocks;
    private readonly int maxEntriesPerBlock = 100;

    public BlockWriter(BlockStore store)
    {
        this.store = store;
        blocks = new List<Block>();
    }

    public void ApplyTo(PdfWriter2 writer)
    {
        foreach (Block block in blocks)
        {
            block.WriteTo(writer);
        }
    }

    public BlockRef Append(int kind, byte[] data)
    {
        if (currentBlock == null || currentBlock.EntryCount() == maxEntriesPerBlock)
        {
            currentBlock = new Block(store);
            blocks.Add(currentBlock);
        }
        // The reference is the block id plus the entry's index in that block, taken before the
        // add. For example, the 101st append opens a new block and gets index 0.
        BlockRef reference = new BlockRef(currentBlock.GetId(), currentBlock.EntryCount());
        currentBlock.AddEntry(kind, data);
        return reference;
    }
}
