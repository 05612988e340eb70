/*
 * Holds a fixed number of ixr blocks, all built from the same CryptoParameterSet, and applies one
 * ixr operation to every block in index order. Pairwise methods combine block i here with block i
 * of one or two other arrays, so those arrays need at least as many blocks or an
 * IndexOutOfRangeException stops the loop partway through. Write methods place each block in a
 * shared buffer at a position derived from its index.
 */
using Aspose.Cells;
using System.Runtime.CompilerServices;

internal sealed class BlockArray
{
	private readonly ixr[] blocks;

	/// <summary>
	/// Count fixes the length for the life of the array; a count of zero gives an empty array on
	/// which every loop does nothing.
	/// </summary>
	internal BlockArray(CryptoParameterSet parameters, int count)
	{
		blocks = new ixr[count];
		for (int i = 0; i < count; i++)
		{
			blocks[i] = new ixr(parameters);
		}
	}

	[IndexerName("Block")]
	internal ixr this[int index]
	{
		get
		{
			return blocks[index];
		}
		set
		{
			blocks[index] = value;
		}
	}

	internal void CopyFromBlocks(BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquj(other.blocks[i]);
		}
	}

	/// <summary>
	/// Stops at the first block whose bqui(value) returns true, and returns false for an empty
	/// array.
	/// </summary>
	internal bool AnyBlockHas(int value)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i].bqui(value))
			{
				return true;
			}
		}
		return false;
	}

	internal void ProbeBlocks(BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqui(other.blocks[i]);
		}
	}

	internal void ResetBlocks()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqul();
		}
	}

	internal void AndWithBlocks(BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqum(other.blocks[i]);
		}
	}

	internal void ClearBlocks()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquk();
		}
	}

	internal int GetBlockCount()
	{
		return blocks.Length;
	}

	/// <summary>
	/// Adds up the int that each block's bquk returns for the matching blocks of first and second.
	/// </summary>
	internal int SumBlocks(BlockArray first, BlockArray second)
	{
		int total = 0;
		for (int i = 0; i < blocks.Length; i++)
		{
			total += blocks[i].bquk(first.blocks[i], second.blocks[i]);
		}
		return total;
	}

	internal void FlipBlocks()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquj();
		}
	}

	/// <summary>
	/// Block i goes at offset + i * parameters.aqbz(); for example, offset 10 with aqbz() of 16
	/// puts block 2 at 42.
	/// </summary>
	internal void WriteBlocks(CryptoParameterSet parameters, byte[] buffer, int offset)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquq(buffer, offset + i * parameters.aqbz());
		}
	}

	internal void ProbeBlockPair(ixr block, BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqui(block, other.blocks[i]);
		}
	}

	internal void OrBlocks(BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqul(other.blocks[i]);
		}
	}

	internal void MarkBlocks()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqui();
		}
	}

	internal void UnmarkBlocks()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqum();
		}
	}

	internal void XorBlocks(BlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquk(other.blocks[i]);
		}
	}

	/// <summary>
	/// Positions are offset + i narrowed to ushort, so offset 5 gives 5, 6 and 7 for three blocks.
	/// </summary>
	internal void WriteBlocksAt(byte[] buffer, int offset)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bqui(buffer, (ushort)(offset + i));
		}
	}

	internal void WriteBlocksSequential(byte[] buffer, ushort position)
	{
		for (int index = 0; index < blocks.Length; index++)
		{
			blocks[index].bquj(buffer, position++);
		}
	}

	/// <summary>
	/// Treats the buffer as rows of Length blocks: with 4 blocks and row 2, the positions are 8
	/// through 11.
	/// </summary>
	internal void WriteBlocksStrided(byte[] buffer, ushort row)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquk(buffer, (ushort)(blocks.Length * row + i));
		}
	}

	internal void IntersectBlocks(BlockArray first, BlockArray second)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].bquj(first.blocks[i], second.blocks[i]);
		}
	}
}
