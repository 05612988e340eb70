/*
 * Keeps a binary tree of equal-size byte blocks in one heap-ordered array (children of n at 2n + 1
 * and 2n + 2), with the leaves in the last leafCount slots, a mask of which slots exist and a
 * present flag per slot. Blocks move two ways: upward, ComputeParent combines a node's filled
 * children through parameters.akab into the parent; downward, ExpandTree derives both children of
 * each filled node through DeriveChildren. SelectSiblingNodes and SelectCoveringNodes pick which
 * node blocks to export for a set of leaf indices, and the sizing, copy-out and load methods reuse
 * the same selection and order.
 */
using System;

internal sealed class ErasureCodec
{
	internal ErasureCodec(CipherParams parameters, uint leafCount, int blockSize)
	{
		this.parameters = parameters;
		this.treeDepth = BitHelper.BitWidth(leafCount) + 1U;
		// With d = treeDepth this is 2^(d-1) - 1 + leafCount: that many internal slots followed by
		// the leaves. For d = 4 and leafCount = 5, nodeCount is 12, internal nodes are 0..6 and
		// leaves are 7..11.
		this.nodeCount = (uint)((1 << (int)this.treeDepth) - 1 - ((1 << (int)this.treeDepth - 1) - (long)((ulong)leafCount)));
		this.leafCount = leafCount;
		this.blockSize = blockSize;
		this.Blocks = new byte[(int)this.nodeCount][];
		for (int i = 0; i < (long)((ulong)this.nodeCount); i++)
		{
			this.Blocks[i] = new byte[blockSize];
		}
		this.present = new bool[(int)this.nodeCount];
		this.nodeMask = new byte[this.nodeCount];
		// acro is given the leaf range. The loop then marks, bottom-up, every internal node with
		// an existing child, and node 0 is marked outright. With leaves 7..11 marked, nodes 3, 4
		// and 5 get marked (5 through child 11), while 6, whose children 13 and 14 lie past the
		// array, stays unmarked.
		ArrayCopier.acro(this.nodeMask, (int)(this.nodeCount - this.leafCount), (int)this.nodeCount, 1);
		for (uint num = this.nodeCount - this.leafCount; num > 0U; num -= 1U)
		{
			if (this.NodeExists(2U * num + 1U) || this.NodeExists(2U * num + 2U))
			{
				this.nodeMask[(int)num] = 1;
			}
		}
		this.nodeMask[0] = 1;
	}

	internal byte[][] GetBlocks()
	{
		return this.Blocks;
	}

	internal uint CheckCount()
	{
		// Equals the index of the first leaf, which is also the number of internal slots.
		return this.nodeCount - this.leafCount;
	}

	/// <summary>
	/// Null entries leave their leaf unfilled. The upward pass walks from the highest index down,
	/// so each node is handled after its children; the first index, nodeCount itself, is rejected
	/// by NodeExists.
	/// </summary>
	internal void LoadSources(byte[][] sources, byte[] salt)
	{
		uint num = this.nodeCount - this.leafCount;
		for (int i = 0; i < (long)((ulong)this.leafCount); i++)
		{
			if (sources[i] != null)
			{
				global::System.Array.Copy(sources[i], 0, this.Blocks[(long)((ulong)num) + (long)i], 0, this.blockSize);
				this.present[(long)((ulong)num) + (long)i] = true;
			}
		}
		for (uint num2 = this.nodeCount; num2 > 0U; num2 -= 1U)
		{
			this.ComputeParent(num2, salt);
		}
	}

	/// <summary>
	/// Returns -1 if a non-null source lands on a leaf that is already filled, or if the upward
	/// pass cannot fill node 0. Leaves copied before a -1 return stay filled.
	/// </summary>
	internal int TryLoadSources(byte[][] sources, byte[] salt)
	{
		uint num = this.nodeCount - this.leafCount;
		for (int i = 0; i < (long)((ulong)this.leafCount); i++)
		{
			if (sources[i] != null)
			{
				if (this.present[(long)((ulong)num) + (long)i])
				{
					return -1;
				}
				if (sources[i] != null)
				{
					global::System.Array.Copy(sources[i], 0, this.Blocks[(long)((ulong)num) + (long)i], 0, this.blockSize);
					this.present[(long)((ulong)num) + (long)i] = true;
				}
			}
		}
		for (uint num2 = this.nodeCount; num2 > 0U; num2 -= 1U)
		{
			this.ComputeParent(num2, salt);
		}
		if (!this.present[0])
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Fills the nodes chosen by SelectSiblingNodes from data in order, ajzw bytes each, then
	/// expands them downward. Returns -1 when length runs out before every chosen node is filled,
	/// and keeps the nodes already copied; bytes beyond what is needed are ignored.
	/// </summary>
	internal int RecoverBlocks(uint[] indices, uint count, byte[] data, uint length, byte[] salt, uint context)
	{
		uint[] array = new uint[]
		{
			0U
		};
		uint num = length;
		uint[] array2 = this.SelectSiblingNodes(indices, count, array);
		int num2 = 0;
		while ((long)num2 < (long)((ulong)array[0]))
		{
			if (num < (uint)this.parameters.ajzw)
			{
				return -1;
			}
			num -= (uint)this.parameters.ajzw;
			global::System.Array.Copy(data, num2 * this.parameters.ajzw, this.Blocks[(int)array2[num2]], 0, this.parameters.ajzw);
			this.present[(int)array2[num2]] = true;
			num2++;
		}
		this.ExpandTree(salt, context);
		return 0;
	}

	/// <summary>
	/// Concatenates the blocks of the covering nodes, blockSize bytes each, and reports the total
	/// through length[0]. For leaves 0 and 1 of the example tree, that is node 3 alone.
	/// </summary>
	internal byte[] AssembleBlocks(uint[] indices, uint count, int[] length)
	{
		uint[] array = new uint[1];
		uint[] array2 = this.SelectCoveringNodes(indices, count, array);
		length[0] = (int)array[0] * this.blockSize;
		byte[] array3 = new byte[length[0]];
		byte[] array4 = array3;
		for (int i = 0; i < (long)((ulong)array[0]); i++)
		{
			global::System.Array.Copy(this.Blocks[(int)array2[i]], 0, array3, i * this.blockSize, this.blockSize);
		}
		return array4;
	}

	/// <summary>
	/// First records, for each selected leaf, its path from the leaf up to a child of node 0, one
	/// row per level. Then, level by level, it takes the sibling of each path node unless that
	/// sibling is on a selected path at the same level. While HasRightChild is false and the
	/// sibling has a child index inside the array, it steps to 2n + 1. Each result is listed once.
	/// In the example tree, leaf 0 (node 7) has the path 7, 3, 1 and yields 8, 4 and 2.
	/// </summary>
	private uint[] SelectSiblingNodes(uint[] indices, uint count, uint[] resultCount)
	{
		uint num = this.treeDepth - 1U;
		uint[][] array = new uint[(int)num][];
		for (int i = 0; i < (long)((ulong)num); i++)
		{
			array[i] = new uint[(int)count];
		}
		for (int j = 0; j < (long)((ulong)count); j++)
		{
			uint num2 = 0U;
			uint num3 = indices[j] + (this.nodeCount - this.leafCount);
			array[(int)num2][j] = num3;
			num2 += 1U;
			while ((num3 = this.Parent(num3)) != 0U)
			{
				array[(int)num2][j] = num3;
				num2 += 1U;
			}
		}
		uint[] array2 = new uint[this.leafCount];
		uint num4 = 0U;
		for (int k = 0; k < (long)((ulong)num); k++)
		{
			for (int l = 0; l < (long)((ulong)count); l++)
			{
				if (this.HasExistingSibling(array[k][l]))
				{
					uint num5 = this.Sibling(array[k][l]);
					if (!this.Contains(array[k], count, num5))
					{
						while (!this.HasRightChild(num5) && !this.HasNoChildren(num5))
						{
							num5 = 2U * num5 + 1U;
						}
						if (!this.Contains(array2, num4, num5))
						{
							array2[(int)num4] = num5;
							num4 += 1U;
						}
					}
				}
			}
		}
		resultCount[0] = num4;
		return array2;
	}

	/// <summary>
	/// Odd nodes are left children and take node + 1; even nodes take node - 1. A left child at the
	/// end of the array gets 0 after a message on the error stream.
	/// </summary>
	private uint Sibling(uint node)
	{
		if (this.IsOdd(node))
		{
			if (node + 1U < this.nodeCount)
			{
				return node + 1U;
			}
			global::System.Console.Error.Write(StringTable.xjd(-301615353));
			return 0U;
		}
		return node - 1U;
	}

	private bool HasNoChildren(uint node)
	{
		return 2U * node + 1U >= this.nodeCount;
	}

	/// <summary>
	/// True for any existing even node, or an existing odd node whose node + 1 also exists.
	/// </summary>
	private bool HasExistingSibling(uint node)
	{
		return this.NodeExists(node) && (!this.IsOdd(node) || this.NodeExists(node + 1U));
	}

	/// <summary>
	/// The data size RecoverBlocks expects: ajzw bytes per selected sibling, so 3 × ajzw for leaf 0
	/// of the example tree.
	/// </summary>
	internal uint ComputeLength(uint[] indices, uint count)
	{
		uint[] array = new uint[1];
		this.SelectSiblingNodes(indices, count, array);
		return array[0] * (uint)this.parameters.ajzw;
	}

	/// <summary>
	/// Writes the same sibling blocks in the order RecoverBlocks reads them. num tracks length
	/// minus bytes written, so the result equals bytes written only when length equals
	/// output.Length. If length is too small, the method returns 0 after an error message.
	/// </summary>
	internal int CopyRecovered(uint[] indices, uint count, byte[] output, int length)
	{
		uint[] array = new uint[1];
		int num = length;
		uint[] array2 = this.SelectSiblingNodes(indices, count, array);
		for (int i = 0; i < (long)((ulong)array[0]); i++)
		{
			num -= this.parameters.ajzw;
			if (num < 0)
			{
				global::System.Console.Error.Write(StringTable.xjd(-301615285));
				return 0;
			}
			global::System.Array.Copy(this.Blocks[(int)array2[i]], 0, output, i * this.parameters.ajzw, this.parameters.ajzw);
		}
		return output.Length - num;
	}

	/// <summary>
	/// Counts ajzx bytes per covering node, while AssembleBlocks and TryFillBlocks step by
	/// blockSize.
	/// </summary>
	internal uint ComputeSize(uint[] indices, uint count)
	{
		uint[] array = new uint[1];
		this.SelectCoveringNodes(indices, count, array);
		return array[0] * (uint)this.parameters.ajzx;
	}

	/// <summary>
	/// Marks the selected leaves, then, bottom-up, marks each existing internal node other than 0
	/// whose existing children are all marked. Each marked subtree therefore holds only selected
	/// leaves. Each selected leaf then climbs while its parent is marked and contributes the
	/// highest marked node once. Leaves 0 and 1 (nodes 7 and 8) mark node 3 but not node 1, so the
	/// result is {3}.
	/// </summary>
	private uint[] SelectCoveringNodes(uint[] indices, uint count, uint[] resultCount)
	{
		uint num = this.nodeCount - this.leafCount;
		bool[] array = new bool[this.nodeCount];
		for (int i = 0; i < (long)((ulong)count); i++)
		{
			array[(int)(num + indices[i])] = true;
		}
		for (uint num2 = this.Parent(this.nodeCount - 1U); num2 > 0U; num2 -= 1U)
		{
			if (this.NodeExists(num2))
			{
				if (this.NodeExists(2U * num2 + 2U))
				{
					if (array[2 * (int)num2 + 1] && array[2 * (int)num2 + 2])
					{
						array[(int)num2] = true;
					}
				}
				else if (array[2 * (int)num2 + 1])
				{
					array[(int)num2] = true;
				}
			}
		}
		uint[] array2 = new uint[this.leafCount];
		uint num3 = 0U;
		for (int j = 0; j < (long)((ulong)count); j++)
		{
			uint num4 = indices[j] + num;
			for (;;)
			{
				if (!array[(int)this.Parent(num4)])
				{
					if (this.Contains(array2, num3, num4))
					{
						break;
					}
					array2[(int)num3] = num4;
					num3 += 1U;
					break;
				}
				else
				{
					uint num5 = this.Parent(num4);
					num4 = num5;
					if (num5 == 0U)
					{
						break;
					}
				}
			}
		}
		resultCount[0] = num3;
		return array2;
	}

	/// <summary>
	/// Linear search over the first count entries only.
	/// </summary>
	private bool Contains(uint[] values, uint count, uint value)
	{
		for (int i = 0; i < (long)((ulong)count); i++)
		{
			if (values[i] == value)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fills the parent of node once all of the parent's existing children are filled and the
	/// parent is not. The input is tag byte 3, the left block, the right block when
	/// HasRightChild(parent), CipherParams.ajyu bytes of salt and two bytes from bujl of the parent
	/// index; lrp then writes ajzx bytes into the parent. Both children reach the same parent, so
	/// the present check turns the second call into a no-op.
	/// </summary>
	private void ComputeParent(uint node, byte[] salt)
	{
		if (!this.NodeExists(node))
		{
			return;
		}
		uint num = this.Parent(node);
		if (this.present[(int)num])
		{
			return;
		}
		if (!this.present[2 * (int)num + 1])
		{
			return;
		}
		if (this.NodeExists(2U * num + 2U) && !this.present[2 * (int)num + 2])
		{
			return;
		}
		((IByteStream)this.parameters.akab).WriteByte(3);
		((IByteStream)this.parameters.akab).WriteBytes(this.Blocks[2 * (int)num + 1], 0, this.parameters.ajzx);
		if (this.HasRightChild(num))
		{
			((IByteStream)this.parameters.akab).WriteBytes(this.Blocks[2 * (int)num + 2], 0, this.parameters.ajzx);
		}
		((IByteStream)this.parameters.akab).WriteBytes(salt, 0, CipherParams.ajyu);
		((IByteStream)this.parameters.akab).WriteBytes(ByteConverter2.bujl(num), 0, 2);
		this.parameters.akab.lrp(this.Blocks[(int)num], 0, this.parameters.ajzx);
		this.present[(int)num] = true;
	}

	internal byte[] GetCheckBlock(uint index)
	{
		return this.Blocks[(int)(this.nodeCount - this.leafCount + index)];
	}

	/// <summary>
	/// Inverse of AssembleBlocks: data must hold exactly one blockSize block per covering node, in
	/// the same order. Too little data or any leftover gives -1, and blocks copied before a short
	/// return stay filled.
	/// </summary>
	internal int TryFillBlocks(uint[] indices, uint count, byte[] data, uint length)
	{
		int num = (int)length;
		uint[] array = new uint[1];
		uint[] array2 = this.SelectCoveringNodes(indices, count, array);
		for (int i = 0; i < (long)((ulong)array[0]); i++)
		{
			num -= this.blockSize;
			if (num < 0)
			{
				return -1;
			}
			global::System.Array.Copy(data, i * this.blockSize, this.Blocks[(int)array2[i]], 0, this.blockSize);
			this.present[(int)array2[i]] = true;
		}
		if (num != 0)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Blocks[0] becomes the caller's array itself, not a copy, so writes through either reference
	/// are shared. ExpandTree then derives the existing nodes below it.
	/// </summary>
	internal void Initialize(byte[] root, byte[] salt, uint context)
	{
		this.Blocks[0] = root;
		this.present[0] = true;
		this.ExpandTree(salt, context);
	}

	/// <summary>
	/// Visits nodes in ascending order up to the parent of the last slot, so a parent is filled
	/// before its children are visited. Each filled node yields 2 × ajzw bytes: the first ajzw go
	/// to the left child, the next ajzw to the right child if it exists, and children already
	/// filled are left untouched. The scratch buffer holds 2 × hashLength bytes, so ajzw may be at
	/// most hashLength.
	/// </summary>
	private void ExpandTree(byte[] salt, uint context)
	{
		byte[] array = new byte[2 * ErasureCodec.hashLength];
		uint num = this.Parent(this.nodeCount - 1U);
		for (uint num2 = 0U; num2 <= num; num2 += 1U)
		{
			if (this.present[(int)num2])
			{
				this.DeriveChildren(array, this.Blocks[(int)num2], salt, 1, context, num2);
				if (!this.present[2 * (int)num2 + 1])
				{
					global::System.Array.Copy(array, 0, this.Blocks[2 * (int)num2 + 1], 0, this.parameters.ajzw);
					this.present[2 * (int)num2 + 1] = true;
				}
				if (this.NodeExists(2U * num2 + 2U) && !this.present[2 * (int)num2 + 2])
				{
					global::System.Array.Copy(array, this.parameters.ajzw, this.Blocks[2 * (int)num2 + 2], 0, this.parameters.ajzw);
					this.present[2 * (int)num2 + 2] = true;
				}
			}
		}
	}

	/// <summary>
	/// Feeds tag, ajzw bytes of node, CipherParams.ajyu bytes of salt, then context and index as
	/// two bytes each, and lrp writes 2 × ajzw bytes to output. Values above 65535 wrap in the
	/// ushort casts.
	/// </summary>
	private void DeriveChildren(byte[] output, byte[] node, byte[] salt, byte tag, uint context, uint index)
	{
		((IByteStream)this.parameters.akab).WriteByte(tag);
		((IByteStream)this.parameters.akab).WriteBytes(node, 0, this.parameters.ajzw);
		((IByteStream)this.parameters.akab).WriteBytes(salt, 0, CipherParams.ajyu);
		((IByteStream)this.parameters.akab).WriteBytes(ByteConverter2.bujl((ushort)context), 0, 2);
		((IByteStream)this.parameters.akab).WriteBytes(ByteConverter2.bujl((ushort)index), 0, 2);
		this.parameters.akab.lrp(output, 0, 2 * this.parameters.ajzw);
	}

	private bool IsOdd(uint node)
	{
		return (node & 1U) == 1U;
	}

	/// <summary>
	/// Checks that index 2n + 2 lies inside the array and that n exists; the mask of the child
	/// itself is not read.
	/// </summary>
	private bool HasRightChild(uint node)
	{
		return 2U * node + 2U < this.nodeCount && this.NodeExists(node);
	}

	/// <summary>
	/// Maps odd (left) and even (right) children back to their parent, so 7 and 8 both give 3.
	/// </summary>
	private uint Parent(uint node)
	{
		if (this.IsOdd(node))
		{
			return (node - 1U) / 2U;
		}
		return (node - 2U) / 2U;
	}

	/// <summary>
	/// Out-of-range indices count as missing, so callers can probe 2n + 1 and 2n + 2 without
	/// separate bounds checks.
	/// </summary>
	private bool NodeExists(uint node)
	{
		return node < this.nodeCount && this.nodeMask[(int)node] == 1;
	}

	private uint treeDepth;

	/// <summary>
	/// Same array GetBlocks returns; slot i holds node i.
	/// </summary>
	internal byte[][] Blocks;

	private int blockSize;

	/// <summary>
	/// Filled flag per node; ComputeParent and ExpandTree skip slots that are already filled.
	/// </summary>
	private bool[] present;

	/// <summary>
	/// A value of 1 marks a slot that belongs to the tree shape built in the constructor.
	/// </summary>
	private byte[] nodeMask;

	private uint nodeCount;

	private uint leafCount;

	private CipherParams parameters;

	/// <summary>
	/// Half the size of ExpandTree's scratch buffer.
	/// </summary>
	private static int hashLength = 32;
}
