/*
 * Keeps one CipherBlockArray per block of a BlockLayout, each sized by the layout's block size.
 */
using System.Dynamic;

namespace Aspose.Cells
{
    internal sealed class RowBlockSet
    {
        private readonly CipherBlockArray[] blocks;

        public RowBlockSet(BlockLayout layout)
        {
            int num = layout.GetBlockCount();
            int num2 = layout.GetBlockSize();
            blocks = new CipherBlockArray[num];
            for (int i = 0; i < num; i++)
            {
                blocks[i] = new CipherBlockArray(layout, num2);
            }
        }

        public void FillBlocks(byte[] data)
        {
            for (int i = 0; i < blocks.Length; i++)
            {
                // Block i reads from data at offset i << 8, i.e. i × 256, so block 2 starts at
                // 512.
                blocks[i].ReadAt(data, i << 8);
            }
        }

        public void CopyBlocks(CipherBlockArray target, CipherBlockArray source)
        {
            for (int i = 0; i < blocks.Length; i++)
            {
                // For each index, calls Transform on target's element i with this set's block i
                // and source.
                target[i].Transform(blocks[i], source);
            }
        }
    }
}
