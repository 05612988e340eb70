/*
 * Holds a fixed number of CipherBlock objects built from one BlockLayout and applies each
 * operation to every block in turn. Methods that take other arrays pair block i here with block i
 * there, and the loop runs over this array's length. An array passed in with fewer blocks
 * therefore throws IndexOutOfRangeException partway through, after the earlier blocks have already
 * changed. The array's size is set once in the constructor, but the indexer's setter can swap
 * individual blocks.
 */
using System.Runtime.CompilerServices;

internal sealed class CipherBlockArray
{
	private readonly CipherBlock[] blocks;

	internal CipherBlockArray(BlockLayout layout, int count)
	{
		// Each slot gets its own CipherBlock from the same layout, so no two indices share an
		// instance.
		blocks = new CipherBlock[count];
		for (int i = 0; i < count; i++)
		{
			blocks[i] = new CipherBlock(layout);
		}
	}

	/// <summary>
	/// This exposes the indexer under the name Block instead of the default Item to callers that
	/// use the property name.
	/// </summary>
	[IndexerName("Block")]
	internal CipherBlock this[int index]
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

	internal void Combine(CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyr(other.blocks[i]);
		}
	}

	/// <summary>
	/// Stops at the first block whose atyq(value) returns true. An array with no blocks returns
	/// false.
	/// </summary>
	internal bool ContainsMatch(int value)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i].atyq(value))
			{
				return true;
			}
		}
		return false;
	}

	internal void ApplyMask(CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyq(other.blocks[i]);
		}
	}

	internal void ResetAll()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyt();
		}
	}

	internal void MixWith(CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyu(other.blocks[i]);
		}
	}

	internal void ProcessAll()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atys();
		}
	}

	internal int GetBlockCount()
	{
		return blocks.Length;
	}

	/// <summary>
	/// Adds the per-block results of atys, taking the matching blocks of both arrays. The result is
	/// 0 when there are no blocks.
	/// </summary>
	internal int SumCombine(CipherBlockArray first, CipherBlockArray second)
	{
		int sum = 0;
		for (int i = 0; i < blocks.Length; i++)
		{
			sum += blocks[i].atys(first.blocks[i], second.blocks[i]);
		}
		return sum;
	}

	internal void Refresh()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyr();
		}
	}

	/// <summary>
	/// The layout passed here sets the stride through btaz(), and it need not be the layout given
	/// to the constructor.
	/// </summary>
	internal void WriteTo(BlockLayout layout, byte[] buffer, int offset)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			// Blocks are written back to back. For example, if btaz() returns 16 and offset is
			// 100, block 2 starts at byte 132.
			blocks[i].atyx(buffer, offset + i * layout.btaz());
		}
	}

	internal void ApplyBlock(CipherBlock block, CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyq(block, other.blocks[i]);
		}
	}
	
	internal void UpdateFrom(CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyt(other.blocks[i]);
		}
	}

	internal void ClearAll()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyq();
		}
	}

	internal void AdvanceAll()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyu();
		}
	}

	internal void ScaleBy(CipherBlockArray other)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atys(other.blocks[i]);
		}
	}
	
	/// <summary>
	/// Block i reads at start + i. The position is cast to ushort, so it wraps past 65535.
	/// </summary>
	internal void ReadAt(byte[] data, int start)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyq(data, (ushort)(start + i));
		}
	}

	/// <summary>
	/// This gives the same consecutive positions as ReadAt, but it counts with a ushort that is
	/// advanced after each block.
	/// </summary>
	internal void ReadSequence(byte[] data, ushort position)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			CipherBlock block = blocks[i];
			byte[] source = data;
			ushort current = position;
			// The post-increment hands the current position to this block and leaves the next one
			// for the following block.
			position = (ushort)(current + 1);
			block.atyr(source, current);
		}
	}

	internal void WriteStrided(byte[] data, ushort row)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			// The row is treated as a run of blocks.Length slots. With 4 blocks and row 3, the
			// blocks use indices 12 to 15.
			blocks[i].atys(data, (ushort)(blocks.Length * row + i));
		}
	}

	internal void Transform(CipherBlockArray first, CipherBlockArray second)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i].atyr(first.blocks[i], second.blocks[i]);
		}
	}
}
