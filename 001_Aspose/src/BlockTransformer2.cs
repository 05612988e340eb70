/*
 * Keeps one BlockArray for each count the parameter set reports, each built with its block size,
 * and applies them in index order to a byte buffer or to pairs of block arrays.
 */
using System.Drawing.Drawing2D;

internal sealed class BlockTransformer2
{
	private readonly BlockArray[] blocks;

	public BlockTransformer2(CryptoParameterSet parameters)
	{
		int count = parameters.aqbo();
		int blockSize = parameters.aqbp();
		blocks = new BlockArray[count];
		for (int i = 0; i < count; i++)
		{
			blocks[i] = new BlockArray(parameters, blockSize);
		}
	}

	public void ProcessBytes(byte[] data)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			// Block i starts at byte offset i << 8, which is i * 256, so block 2 begins at offset
			// 512.
			blocks[i].WriteBlocksAt(data, i << 8);
		}
	}

	public void ProcessBlocks(BlockArray target, BlockArray source)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			target[i].bqui(blocks[i], source);
		}
	}
}
