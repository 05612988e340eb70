/*
 * Computes roots and authentication paths over cipher.paddingSize binary trees of 2^afco leaves
 * each. BuildTree picks one leaf per tree from afco-bit groups of message, derives it with
 * DecryptBlock, and collects, for each level j, the root of the sibling subtree through
 * ComputeAuthPath. ComputeRoot takes those RecordBody values, climbs each tree with
 * EncryptWithTags from leaf to root, and merges all roots with Decrypt. The words at offsets 16 to
 * 28 of a FixedRecordBuffer are set before each call, with 24 holding the level and 28 the node
 * index. ComputeRoot writes into the caller's address; the others work on copies.
 */
using System.Collections.Generic;
using System.Web;
using Org.BouncyCastle.Math;

#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal static class MerkleTreeHelper
{
	internal static byte[] ComputeAuthPath(BlockCipherParams cipher, byte[] secret, uint startIndex, int height, byte[] seed, FixedRecordBuffer address)
	{
		// startIndex must start a block of 2^height leaves; otherwise the method returns null.
		// Example: height 2 accepts 4, since 4 >> 2 << 2 = 4, but rejects 6, which gives 4.
		if (((startIndex >> height) << height) != startIndex)
		{
			return null;
		}
		FixedRecordBuffer working = new FixedRecordBuffer(address);
		Stack<ByteBlob2> stack = new Stack<ByteBlob2>();
		byte[] leaf = new byte[cipher.afch];
		for (uint index = 0u; index < (uint)(1 << height); index++)
		{
			working.SetUIntAt16AndClear(6u);
			working.SetUIntAt20(address.GetUIntAt20());
			working.SetUIntAt24(0u);
			working.SetUIntAt28(startIndex + index);
			cipher.DecryptBlock(seed, secret, working, leaf, 0);
			working.SetUIntAt16(3u);
			byte[] node = cipher.Encrypt(seed, working, leaf);
			working.SetUIntAt24(1u);
			uint nodeHeight = 1u;
			uint nodeIndex = startIndex + index;
			// A stack entry with the same height as the new node is its left sibling. The two
			// combine into the parent, and for the odd index of a right child, (nodeIndex - 1) / 2
			// is the parent index.
			while (stack.Count > 0 && stack.Peek().ateo == nodeHeight)
			{
				nodeIndex = (nodeIndex - 1) / 2;
				working.SetUIntAt28(nodeIndex);
				ByteBlob2 top = stack.Pop();
				cipher.EncryptWithTags(seed, working, top.aten, node, node);
				working.SetUIntAt24(++nodeHeight);
			}
			stack.Push(new ByteBlob2(node, nodeHeight));
		}
		// After all 2^height leaves the stack holds exactly one entry, the subtree root; for
		// height 0 that is the single leaf node.
		return stack.Peek().aten;
	}

	internal static RecordBody[] BuildTree(BlockCipherParams cipher, byte[] message, byte[] secret, byte[] seed, FixedRecordBuffer address, bool readEach)
	{
		FixedRecordBuffer working = new FixedRecordBuffer(address);
		RecordBody[] bodies = new RecordBody[cipher.paddingSize];
		uint[] indices = ((!readEach) ? GetIndices(message, cipher.afco, cipher.paddingSize) : null);
		for (uint tree = 0u; tree < cipher.paddingSize; tree++)
		{
			// readEach chooses between reading each group with GetIndex and reading all groups up
			// front with GetIndices.
			uint leafIndex = ((!readEach) ? indices[tree] : GetIndex(message, (int)tree, cipher.afco));
			working.SetUIntAt16AndClear(6u);
			working.SetUIntAt20(address.GetUIntAt20());
			working.SetUIntAt24(0u);
			// Leaf indices are global: tree t's leaves start at t << afco.
			working.SetUIntAt28((tree << cipher.afco) + leafIndex);
			byte[] leaf = new byte[cipher.afch];
			cipher.DecryptBlock(seed, secret, working, leaf, 0);
			working.SetUIntAt16(3u);
			byte[][] authPath = new byte[cipher.afco][];
			for (int j = 0; j < cipher.afco; j++)
			{
				// sibling is the level-j block next to the leaf's ancestor, and shifting it back
				// by j gives the block's first leaf. Example: leafIndex 5 and j 1 give (5 >> 1) ^
				// 1 = 3, so the sibling block starts at leaf 6.
				uint sibling = (leafIndex >> j) ^ 1u;
				authPath[j] = ComputeAuthPath(cipher, secret, (tree << cipher.afco) + (sibling << j), j, seed, working);
			}
			bodies[tree] = new RecordBody(leaf, authPath);
		}
		return bodies;
	}

	internal static byte[] ComputeRoot(BlockCipherParams cipher, RecordBody[] bodies, byte[] message, byte[] seed, FixedRecordBuffer address, bool readEach)
	{
		byte[][] roots = new byte[cipher.paddingSize][];
		uint[] indices = ((!readEach) ? GetIndices(message, cipher.afco, cipher.paddingSize) : null);
		for (uint tree = 0u; tree < cipher.paddingSize; tree++)
		{
			uint leafIndex = ((!readEach) ? indices[tree] : GetIndex(message, (int)tree, cipher.afco));
			byte[] leaf = bodies[tree].GetHeader();
			address.SetUIntAt24(0u);
			address.SetUIntAt28((tree << cipher.afco) + leafIndex);
			byte[] node = cipher.Encrypt(seed, address, leaf);
			byte[][] authPath = bodies[tree].GetChunks();
			uint nodeIndex = (tree << cipher.afco) + leafIndex;
			for (int j = 0; j < cipher.afco; j++)
			{
				address.SetUIntAt24((uint)(j + 1));
				// Bit j of leafIndex tells whether the node is a left (0) or right (1) child,
				// which sets the argument order. Both branches give the parent index
				// floor(nodeIndex / 2).
				if (((int)leafIndex & (1 << j)) == 0)
				{
					nodeIndex /= 2;
					address.SetUIntAt28(nodeIndex);
					cipher.EncryptWithTags(seed, address, node, authPath[j], node);
				}
				else
				{
					nodeIndex = (nodeIndex - 1) / 2;
					address.SetUIntAt28(nodeIndex);
					cipher.EncryptWithTags(seed, address, authPath[j], node, node);
				}
			}
			roots[tree] = node;
		}
		FixedRecordBuffer rootAddress = new FixedRecordBuffer(address);
		// A fresh copy with word 16 set to 4 is used to merge the per-tree roots, passed through
		// ArrayCopier.acro, into one value.
		rootAddress.SetUIntAt16AndClear(4u);
		rootAddress.SetUIntAt20(address.GetUIntAt20());
		byte[] result = new byte[cipher.afch];
		cipher.Decrypt(seed, rootAddress, ArrayCopier.acro(roots), result);
		return result;
	}

	/// <summary>
	/// Takes bits consecutive bits starting at bit index·bits, least significant bit of each byte
	/// first, and places them lowest first. Example: data[0] = 6 (binary 110), bits 3 and index 0
	/// give 0 + 2 + 4 = 6.
	/// </summary>
	private static uint GetIndex(byte[] data, int index, int bits)
	{
		int offset = index * bits;
		uint value = 0u;
		for (int i = 0; i < bits; i++)
		{
			value ^= (uint)(((int)((uint)data[offset >> 3] >> (offset & 0x7)) & 1) << i);
			offset++;
		}
		return value;
	}

	/// <summary>
	/// Buffers data one whole byte at a time and takes one bits-wide group per index. available
	/// counts the buffered bits not yet used, and a new byte is read only when fewer than bits
	/// remain.
	/// </summary>
	private static uint[] GetIndices(byte[] data, int bits, int count)
	{
		uint[] indices = new uint[count];
		int offset = 0;
		int available = 0;
		BigInteger buffer = BigInteger.cjkb;
		for (int i = 0; i < count; i++)
		{
			while (available < bits)
			{
				buffer = buffer.cjli(8).cjky(BigInteger.cjla((int)data[offset]));
				offset++;
				available += 8;
			}
			available -= bits;
			indices[i] = (uint)buffer.cjlj(available).cjlc(BigInteger.cjkd.cjll(bits))
				.cjlj();
		}
		return indices;
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
