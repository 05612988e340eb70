/*
 * Turns a hashed input into a vector that must pass a norm check, by recursive halving over
 * DoubleHolder arrays and retrying with fresh randomness until the check passes. ForwardRecursive
 * and ForwardRecursiveBuffered build a tree in which each node stores 2^logn entries followed by
 * its two subtrees, and MultiplyStage rewrites that tree's leaves. SearchVector walks such a tree
 * through InverseRecursive. SearchVectorSigned instead derives blocks named gram00, gram01 and
 * gram11 from four sbyte bases and walks them through InverseStage. DecodeLoop and
 * DecodeLoopSigned seed a new dnd sampler for each attempt and call the matching search until it
 * reports 1, and all work happens in caller-owned arrays addressed by offsets.
 */
using System;

internal sealed class BinaryTransform
{
	private NttEngine ntt;

	private ModArithmetic modArith;

	/// <summary>
	/// Supplied by the caller and consulted at the end of every search to accept or reject a
	/// candidate, while the other two helpers are created per instance.
	/// </summary>
	private SampleNormChecker normChecker;

	internal BinaryTransform(SampleNormChecker checker)
	{
		ntt = new NttEngine();
		modArith = new ModArithmetic();
		normChecker = checker;
	}

	/// <summary>
	/// Size of a subtree over 2^level leaves, computed as (level + 1) &lt;&lt; level because +
	/// binds before &lt;&lt;. Each node holds 2^level entries plus two subtrees of level - 1, so
	/// level 0 gives 1, 1 gives 4, 2 gives 12 and 3 gives 32.
	/// </summary>
	internal uint ComputeOffset(uint level)
	{
		return level + 1 << (int)level;
	}

	/// <summary>
	/// Writes a subtree for 2^logn inputs at target, leaving the first size entries to
	/// InverseSquareBlocks, then the subtree built from second, then the one built from first.
	/// first and second are overwritten as work space, and temp needs size entries, which both
	/// recursive calls reuse once this level has consumed it. For logn 2 the node takes entries 0
	/// to 3, the left subtree 4 to 7 and the right 8 to 11, which is ComputeOffset(2) = 12 in all.
	/// </summary>
	internal void ForwardRecursive(DoubleHolder[] target, int targetOffset, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		int size = 1 << (int)logn;
		// A single input is its own leaf, so the value is copied and nothing else is touched.
		if (size == 1)
		{
			target[targetOffset] = first[firstOffset];
			return;
		}
		int half = size >> 1;
		// first is passed twice, standing in for the separate third operand that the buffered
		// variant supplies.
		ntt.InverseSquareBlocks(temp, tempOffset, target, targetOffset, first, firstOffset, second, secondOffset, first, firstOffset, logn);
		// Order matters here: second is refilled from first before first is refilled from temp, so
		// swapping these two lines would split data that has already been overwritten.
		ntt.ForwardBlockStage(second, secondOffset, second, secondOffset + half, first, firstOffset, logn);
		ntt.ForwardBlockStage(first, firstOffset, first, firstOffset + half, temp, tempOffset, logn);
		// The left child starts right after this node's size entries, and the right child also
		// skips the left child's ComputeOffset(logn - 1) entries.
		ForwardRecursive(target, targetOffset + size, second, secondOffset, second, secondOffset + half, logn - 1, temp, tempOffset);
		ForwardRecursive(target, targetOffset + size + (int)ComputeOffset(logn - 1), first, firstOffset, first, firstOffset + half, logn - 1, temp, tempOffset);
	}

	/// <summary>
	/// Produces the same layout as ForwardRecursive, but the splits done here write only into
	/// buffer, not into first or second. buffer must hold three size blocks from bufferOffset
	/// (start, middle and a work block), and the deeper levels reuse the work block as their temp.
	/// </summary>
	internal void ForwardRecursiveBuffered(DoubleHolder[] target, int targetOffset, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, DoubleHolder[] third, int thirdOffset, uint logn, DoubleHolder[] buffer, int bufferOffset)
	{
		int size = 1 << (int)logn;
		if (size == 1)
		{
			target[targetOffset] = first[firstOffset];
			return;
		}
		int half = size >> 1;
		int start = bufferOffset;
		int middle = bufferOffset + size;
		bufferOffset += size << 1;
		// first is copied into start so that it can be split while the caller's array stays
		// unchanged by these splits.
		Array.Copy(first, firstOffset, buffer, start, size);
		ntt.InverseSquareBlocks(buffer, middle, target, targetOffset, first, firstOffset, second, secondOffset, third, thirdOffset, logn);
		ntt.ForwardBlockStage(buffer, bufferOffset, buffer, bufferOffset + half, buffer, start, logn);
		ntt.ForwardBlockStage(buffer, start, buffer, start + half, buffer, middle, logn);
		// Moves the split of first back into middle, which frees the work block to serve the
		// recursive calls as their temp.
		Array.Copy(buffer, bufferOffset, buffer, middle, size);
		ForwardRecursive(target, targetOffset + size, buffer, middle, buffer, middle + half, logn - 1, buffer, bufferOffset);
		ForwardRecursive(target, targetOffset + size + (int)ComputeOffset(logn - 1), buffer, start, buffer, start + half, logn - 1, buffer, bufferOffset);
	}

	/// <summary>
	/// Only leaf entries change: the recursion skips each node's own size entries and follows
	/// ForwardRecursive's layout, so for logn 1 the entries at offset + 2 and offset + 3 are
	/// rewritten.
	/// </summary>
	internal void MultiplyStage(DoubleHolder[] values, int offset, uint index, uint logn)
	{
		int size = 1 << (int)logn;
		if (size == 1)
		{
			// At a leaf the value goes through sts and is then combined by stm with sti[index],
			// and index is the same for every leaf.
			values[offset] = modArith.stm(modArith.sts(values[offset]), modArith.sti[(int)index]);
		}
		else
		{
			MultiplyStage(values, offset + size, index, logn - 1);
			MultiplyStage(values, offset + size + (int)ComputeOffset(logn - 1), index, logn - 1);
		}
	}

	/// <summary>
	/// Converts 2^logn signed bytes into DoubleHolder values through stk, one per entry, in the
	/// same order.
	/// </summary>
	internal void ExpandSigned(DoubleHolder[] target, int targetOffset, sbyte[] source, int sourceOffset, uint logn)
	{
		int size = 1 << (int)logn;
		for (int j = 0; j < size; j++)
		{
			target[targetOffset + j] = modArith.stk((long)source[sourceOffset + j]);
		}
	}

	/// <summary>
	/// Offsets of the consecutive size blocks at the start of SearchVector's tree array; for logn 9
	/// they are 0, 512, 1024, 1536 and 2048, and the fifth is where the recursive tree begins.
	/// </summary>
	private int FirstBlockOffset(uint logn)
	{
		return 0;
	}

	private int SecondBlockOffset(uint logn)
	{
		return 1 << (int)logn;
	}

	private int ThirdBlockOffset(uint logn)
	{
		return 2 << (int)logn;
	}

	private int FourthBlockOffset(uint logn)
	{
		return 3 << (int)logn;
	}

	private int FifthBlockOffset(uint logn)
	{
		return 4 << (int)logn;
	}

	/// <summary>
	/// Works like InverseRecursive but from the three blocks third, fourth and fifth instead of a
	/// prebuilt tree, rebuilding them level by level. Every call in this class also passes temp as
	/// first and second, and the body addresses both through temp. second is resolved before first,
	/// and first's update depends on how second changed, so the two halves cannot be reordered.
	/// </summary>
	internal void InverseStage(dnd sampler, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, DoubleHolder[] third, int thirdOffset, DoubleHolder[] fourth, int fourthOffset, DoubleHolder[] fifth, int fifthOffset, uint index, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		// With a single entry, third becomes the per-leaf value through sts and stm with
		// sti[index]. Each output is then replaced by sampler.amsk of its old value with that
		// value, converted back through stk.
		if (logn == 0)
		{
			DoubleHolder value = third[thirdOffset];
			value = modArith.stm(modArith.sts(value), modArith.sti[(int)index]);
			first[firstOffset] = modArith.stk((long)sampler.amsk(first[firstOffset], value));
			second[secondOffset] = modArith.stk((long)sampler.amsk(second[secondOffset], value));
			return;
		}
		int size = 1 << (int)logn;
		int half = size >> 1;
		// third, fourth and fifth are updated together first; the splits below then rewrite third
		// and fifth in place by splitting into temp and copying back.
		ntt.InverseSquareStage(third, thirdOffset, fourth, fourthOffset, fifth, fifthOffset, logn);
		ntt.ForwardBlockStage(temp, tempOffset, temp, tempOffset + half, third, thirdOffset, logn);
		Array.Copy(temp, tempOffset, third, thirdOffset, size);
		ntt.ForwardBlockStage(temp, tempOffset, temp, tempOffset + half, fifth, fifthOffset, logn);
		Array.Copy(temp, tempOffset, fifth, fifthOffset, size);
		// The old fourth is saved in temp before fourth is rebuilt from the first halves of third
		// and fifth, because it is needed again after the second recursion.
		Array.Copy(fourth, fourthOffset, temp, tempOffset, size);
		Array.Copy(third, thirdOffset, fourth, fourthOffset, half);
		Array.Copy(fifth, fifthOffset, fourth, fourthOffset + half, half);
		int next = tempOffset + size;
		ntt.ForwardBlockStage(temp, next, temp, next + half, temp, secondOffset, logn);
		// second is resolved first, against fifth's halves, with its scratch starting after the
		// two size blocks this level still uses.
		InverseStage(sampler, temp, next, temp, next + half, fifth, fifthOffset, fifth, fifthOffset + half, fourth, fourthOffset + half, index, logn - 1, temp, next + size);
		// The merged result lands in a third temp block; the old second is moved to next and
		// reduced by it, and only then is the new value written back to second.
		ntt.InverseBlockStage(temp, tempOffset + (size << 1), temp, next, temp, next + half, logn);
		Array.Copy(temp, secondOffset, temp, next, size);
		ntt.SubtractArrays(temp, next, temp, tempOffset + (size << 1), logn);
		Array.Copy(temp, tempOffset + (size << 1), temp, secondOffset, size);
		// The saved old fourth is combined with that difference and added to first, so first's
		// target reflects how far second moved.
		ntt.ForwardSplitStage(temp, tempOffset, temp, next, logn);
		ntt.AddArrays(temp, firstOffset, temp, tempOffset, logn);
		int current = tempOffset;
		ntt.ForwardBlockStage(temp, current, temp, current + half, temp, firstOffset, logn);
		// first is then resolved against third's halves, with scratch at tempOffset + size, where
		// the earlier blocks are no longer needed.
		InverseStage(sampler, temp, current, temp, current + half, third, thirdOffset, third, thirdOffset + half, fourth, fourthOffset, index, logn - 1, temp, current + size);
		ntt.InverseBlockStage(temp, firstOffset, temp, current, temp, current + half, logn);
	}

	/// <summary>
	/// Walks a tree in the layout ForwardRecursive writes: source is what second is resolved from,
	/// and shift is an extra term added to first's target. second is resolved through the subtree
	/// at highTree before first goes through lowTree. first's target is the difference between
	/// source and the new second, passed through the node's own entries and then shifted. The cases
	/// logn 2 and 1 are unrolled; above that, temp needs size entries for this level plus whatever
	/// the deeper calls use after them.
	/// </summary>
	internal void InverseRecursive(dnd sampler, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, DoubleHolder[] tree, int treeOffset, DoubleHolder[] shift, int shiftOffset, DoubleHolder[] source, int sourceOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		// Unrolled four-entry case: lowTree and highTree are offsets 4 and 8, that is, the node's
		// 4 entries followed by a ComputeOffset(1) = 4 entry subtree. Inside each subtree, entries
		// 0 and 1 are its node and entries 2 and 3 are its leaves.
		if (logn == 2)
		{
			int lowTree = treeOffset + 4;
			int highTree = treeOffset + 8;
			// source is read in the order 0, 2, 1, 3, and the outputs are written back in that
			// same order.
			DoubleHolder p0 = source[sourceOffset];
			DoubleHolder p1 = source[sourceOffset + 2];
			DoubleHolder p2 = source[sourceOffset + 1];
			DoubleHolder p3 = source[sourceOffset + 3];
			DoubleHolder u0 = modArith.stk(p0, p2);
			DoubleHolder u1 = modArith.stk(p1, p3);
			DoubleHolder aRe = modArith.sto(u0);
			DoubleHolder aIm = modArith.sto(u1);
			u0 = modArith.stl(p0, p2);
			u1 = modArith.stl(p1, p3);
			DoubleHolder bRe = modArith.stm(modArith.stk(u0, u1), modArith.ssy);
			DoubleHolder bIm = modArith.stm(modArith.stl(u1, u0), modArith.ssy);
			DoubleHolder cRe = bRe;
			DoubleHolder cIm = bIm;
			// The high subtree's leaf at offset 3 is used before the one at offset 2, matching the
			// logn 1 branch.
			DoubleHolder sigma = tree[highTree + 3];
			bRe = modArith.stk((long)sampler.amsk(cRe, sigma));
			bIm = modArith.stk((long)sampler.amsk(cIm, sigma));
			p0 = modArith.stl(cRe, bRe);
			p1 = modArith.stl(cIm, bIm);
			p2 = tree[highTree];
			p3 = tree[highTree + 1];
			u0 = modArith.stl(modArith.stm(p0, p2), modArith.stm(p1, p3));
			u1 = modArith.stk(modArith.stm(p0, p3), modArith.stm(p1, p2));
			cRe = modArith.stk(u0, aRe);
			cIm = modArith.stk(u1, aIm);
			sigma = tree[highTree + 2];
			aRe = modArith.stk((long)sampler.amsk(cRe, sigma));
			aIm = modArith.stk((long)sampler.amsk(cIm, sigma));
			p0 = aRe;
			p1 = aIm;
			p2 = bRe;
			p3 = bIm;
			u0 = modArith.stm(modArith.stl(p2, p3), modArith.ssx);
			u1 = modArith.stm(modArith.stk(p2, p3), modArith.ssx);
			// second's four results are stored before first's target is built, because that target
			// is formed from source minus these values.
			second[secondOffset] = aRe = modArith.stk(p0, u0);
			second[secondOffset + 2] = bRe = modArith.stk(p1, u1);
			second[secondOffset + 1] = aIm = modArith.stl(p0, u0);
			second[secondOffset + 3] = bIm = modArith.stl(p1, u1);
			aRe = modArith.stl(source[sourceOffset], aRe);
			aIm = modArith.stl(source[sourceOffset + 1], aIm);
			bRe = modArith.stl(source[sourceOffset + 2], bRe);
			bIm = modArith.stl(source[sourceOffset + 3], bIm);
			p0 = aRe;
			p1 = bRe;
			p2 = tree[treeOffset];
			p3 = tree[treeOffset + 2];
			aRe = modArith.stl(modArith.stm(p0, p2), modArith.stm(p1, p3));
			bRe = modArith.stk(modArith.stm(p0, p3), modArith.stm(p1, p2));
			p0 = aIm;
			p1 = bIm;
			p2 = tree[treeOffset + 1];
			p3 = tree[treeOffset + 3];
			aIm = modArith.stl(modArith.stm(p0, p2), modArith.stm(p1, p3));
			bIm = modArith.stk(modArith.stm(p0, p3), modArith.stm(p1, p2));
			// shift is added only to first's target, and only after node entries 0 to 3 have been
			// applied.
			aRe = modArith.stk(aRe, shift[shiftOffset]);
			aIm = modArith.stk(aIm, shift[shiftOffset + 1]);
			bRe = modArith.stk(bRe, shift[shiftOffset + 2]);
			bIm = modArith.stk(bIm, shift[shiftOffset + 3]);
			p0 = aRe;
			p1 = bRe;
			p2 = aIm;
			p3 = bIm;
			u0 = modArith.stk(p0, p2);
			u1 = modArith.stk(p1, p3);
			aRe = modArith.sto(u0);
			aIm = modArith.sto(u1);
			u0 = modArith.stl(p0, p2);
			u1 = modArith.stl(p1, p3);
			bRe = modArith.stm(modArith.stk(u0, u1), modArith.ssy);
			bIm = modArith.stm(modArith.stl(u1, u0), modArith.ssy);
			cRe = bRe;
			cIm = bIm;
			sigma = tree[lowTree + 3];
			DoubleHolder sampledRe;
			bRe = sampledRe = modArith.stk((long)sampler.amsk(cRe, sigma));
			DoubleHolder sampledIm;
			bIm = sampledIm = modArith.stk((long)sampler.amsk(cIm, sigma));
			p0 = modArith.stl(cRe, sampledRe);
			p1 = modArith.stl(cIm, sampledIm);
			p2 = tree[lowTree];
			p3 = tree[lowTree + 1];
			u0 = modArith.stl(modArith.stm(p0, p2), modArith.stm(p1, p3));
			u1 = modArith.stk(modArith.stm(p0, p3), modArith.stm(p1, p2));
			cRe = modArith.stk(u0, aRe);
			cIm = modArith.stk(u1, aIm);
			sigma = tree[lowTree + 2];
			aRe = modArith.stk((long)sampler.amsk(cRe, sigma));
			aIm = modArith.stk((long)sampler.amsk(cIm, sigma));
			p0 = aRe;
			p1 = aIm;
			p2 = bRe;
			p3 = bIm;
			u0 = modArith.stm(modArith.stl(p2, p3), modArith.ssx);
			u1 = modArith.stm(modArith.stk(p2, p3), modArith.ssx);
			first[firstOffset] = modArith.stk(p0, u0);
			first[firstOffset + 2] = modArith.stk(p1, u1);
			first[firstOffset + 1] = modArith.stl(p0, u0);
			first[firstOffset + 3] = modArith.stl(p1, u1);
		}
		else if (logn == 1)
		{
			// Two-entry case: the leaf at treeOffset + 3 yields second, the residual (source minus
			// second) goes through node entries 0 and 1 plus shift, and the leaf at treeOffset + 2
			// yields first.
			DoubleHolder low = source[sourceOffset];
			DoubleHolder high = source[sourceOffset + 1];
			DoubleHolder sigma = tree[treeOffset + 3];
			DoubleHolder sampledLow;
			second[secondOffset] = sampledLow = modArith.stk((long)sampler.amsk(low, sigma));
			DoubleHolder sampledHigh;
			second[secondOffset + 1] = sampledHigh = modArith.stk((long)sampler.amsk(high, sigma));
			DoubleHolder diffLow = modArith.stl(low, sampledLow);
			DoubleHolder diffHigh = modArith.stl(high, sampledHigh);
			DoubleHolder treeLow = tree[treeOffset];
			DoubleHolder treeHigh = tree[treeOffset + 1];
			DoubleHolder productLow = modArith.stl(modArith.stm(diffLow, treeLow), modArith.stm(diffHigh, treeHigh));
			DoubleHolder productHigh = modArith.stk(modArith.stm(diffLow, treeHigh), modArith.stm(diffHigh, treeLow));
			low = modArith.stk(productLow, shift[shiftOffset]);
			high = modArith.stk(productHigh, shift[shiftOffset + 1]);
			sigma = tree[treeOffset + 2];
			first[firstOffset] = modArith.stk((long)sampler.amsk(low, sigma));
			first[firstOffset + 1] = modArith.stk((long)sampler.amsk(high, sigma));
		}
		else
		{
			int size = 1 << (int)logn;
			int half = size >> 1;
			// For logn 3 these are treeOffset + 8 and treeOffset + 8 + ComputeOffset(2) =
			// treeOffset + 20.
			int lowTree = treeOffset + size;
			int highTree = treeOffset + size + (int)ComputeOffset(logn - 1);
			// second first serves as scratch for the split of source and later receives its own
			// merged result.
			ntt.ForwardBlockStage(second, secondOffset, second, secondOffset + half, source, sourceOffset, logn);
			InverseRecursive(sampler, temp, tempOffset, temp, tempOffset + half, tree, highTree, second, secondOffset, second, secondOffset + half, logn - 1, temp, tempOffset + size);
			ntt.InverseBlockStage(second, secondOffset, temp, tempOffset, temp, tempOffset + half, logn);
			Array.Copy(source, sourceOffset, temp, tempOffset, size);
			ntt.SubtractArrays(temp, tempOffset, second, secondOffset, logn);
			ntt.ForwardSplitStage(temp, tempOffset, tree, treeOffset, logn);
			ntt.AddArrays(temp, tempOffset, shift, shiftOffset, logn);
			ntt.ForwardBlockStage(first, firstOffset, first, firstOffset + half, temp, tempOffset, logn);
			InverseRecursive(sampler, temp, tempOffset, temp, tempOffset + half, tree, lowTree, first, firstOffset, first, firstOffset + half, logn - 1, temp, tempOffset + size);
			ntt.InverseBlockStage(first, firstOffset, temp, tempOffset, temp, tempOffset + half, logn);
		}
	}

	/// <summary>
	/// Runs one attempt with a prebuilt tree, whose array holds four size blocks (b00, b01, b10,
	/// b11) followed by the tree that InverseRecursive walks. It returns 1 and writes signature
	/// only when the norm check passes; on 0 the signature range is left as it was.
	/// </summary>
	internal int SearchVector(dnd sampler, short[] signature, int signatureOffset, DoubleHolder[] tree, int treeOffset, ushort[] hashed, int hashedOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		int size = 1 << (int)logn;
		int t0 = tempOffset;
		int t1 = t0 + size;
		int b00 = treeOffset + FirstBlockOffset(logn);
		int b01 = treeOffset + SecondBlockOffset(logn);
		int b10 = treeOffset + ThirdBlockOffset(logn);
		int b11 = treeOffset + FourthBlockOffset(logn);
		int treeStart = treeOffset + FifthBlockOffset(logn);
		for (int j = 0; j < size; j++)
		{
			// hashed is widened entry by entry through stk before the forward transform.
			temp[t0 + j] = modArith.stk((long)hashed[hashedOffset + j]);
		}
		ntt.ForwardTransform(temp, t0, logn);
		// t0 and t1 both start from the transformed hash: t1 is combined with b01 and scaled by
		// stn(stg), while t0 is combined with b11 and scaled by stg itself.
		DoubleHolder inverseQ = modArith.stg;
		Array.Copy(temp, t0, temp, t1, size);
		ntt.ForwardSplitStage(temp, t1, tree, b01, logn);
		ntt.ScaleRange(temp, t1, modArith.stn(inverseQ), logn);
		ntt.ForwardSplitStage(temp, t0, tree, b11, logn);
		ntt.ScaleRange(temp, t0, inverseQ, logn);
		int z0 = t1 + size;
		int z1 = z0 + size;
		// The outputs z0 and z1 sit directly after t0 and t1, and InverseRecursive's scratch
		// begins after z1, so temp must extend past four size blocks.
		InverseRecursive(sampler, temp, z0, temp, z1, tree, treeStart, temp, t0, temp, t1, logn, temp, z1 + size);
		// The resolved pair is parked in t0 and t1 while z0 and z1 are reused for products with
		// the four blocks; the combined results end up in t0 and t1 before the inverse transforms.
		Array.Copy(temp, z0, temp, t0, size);
		Array.Copy(temp, z1, temp, t1, size);
		ntt.ForwardSplitStage(temp, z0, tree, b00, logn);
		ntt.ForwardSplitStage(temp, z1, tree, b10, logn);
		ntt.AddArrays(temp, z0, temp, z1, logn);
		Array.Copy(temp, t0, temp, z1, size);
		ntt.ForwardSplitStage(temp, z1, tree, b01, logn);
		Array.Copy(temp, z0, temp, t0, size);
		ntt.ForwardSplitStage(temp, t1, tree, b11, logn);
		ntt.AddArrays(temp, t1, temp, z1, logn);
		ntt.InverseTransform(temp, t0, logn);
		ntt.InverseTransform(temp, t1, logn);
		short[] firstPart = new short[size];
		uint norm = 0u;
		uint overflow = 0u;
		for (int j = 0; j < size; j++)
		{
			// Each diff is hashed minus the stk value of the t0 entry, and norm sums their
			// squares; for diffs 3 and -4 the running sum is 25.
			int diff = hashed[hashedOffset + j] - (int)modArith.stk(temp[t0 + j]);
			norm += (uint)(diff * diff);
			overflow |= norm;
			firstPart[j] = (short)diff;
		}
		// overflow keeps every bit that any partial sum ever had. If bit 31 was set, -(long)1 cast
		// to uint is 0xFFFFFFFF, so norm becomes uint.MaxValue instead of a small wrapped value.
		norm |= (uint)(-(long)(overflow >> 31));
		short[] secondPart = new short[size];
		for (int j = 0; j < size; j++)
		{
			// Each entry is the negated stk value of t1, and the short cast keeps only its low 16
			// bits.
			secondPart[j] = (short)(-(long)modArith.stk(temp[t1 + j]));
		}
		// The check receives the first part's squared norm together with secondPart itself.
		if (normChecker.IsWithinNormBoundIncremental(norm, secondPart, 0, logn))
		{
			Array.Copy(secondPart, 0, signature, signatureOffset, size);
			Array.Copy(firstPart, 0, temp, tempOffset, size);
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Runs the same attempt as SearchVector but starts from four sbyte bases instead of a prebuilt
	/// tree. It forms gram00, gram01 and gram11 from the transformed bases, walks them with
	/// InverseStage, then expands the bases again to map the result back. temp is used in size
	/// blocks from tempOffset, and the offset names are reassigned as each phase ends.
	/// </summary>
	internal int SearchVectorSigned(dnd sampler, short[] signature, int signatureOffset, sbyte[] basis0, int basis0Offset, sbyte[] basis1, int basis1Offset, sbyte[] basis2, int basis2Offset, sbyte[] basis3, int basis3Offset, ushort[] hashed, int hashedOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		int size = 1 << (int)logn;
		int block0 = tempOffset;
		int block1 = block0 + size;
		int block2 = block1 + size;
		int block3 = block2 + size;
		// The bases are placed swapped in pairs: basis0 in block1, basis1 in block0, basis2 in
		// block3 and basis3 in block2. The blocks from basis0 and basis2 are negated after the
		// transform.
		ExpandSigned(temp, block1, basis0, basis0Offset, logn);
		ExpandSigned(temp, block0, basis1, basis1Offset, logn);
		ExpandSigned(temp, block3, basis2, basis2Offset, logn);
		ExpandSigned(temp, block2, basis3, basis3Offset, logn);
		ntt.ForwardTransform(temp, block1, logn);
		ntt.ForwardTransform(temp, block0, logn);
		ntt.ForwardTransform(temp, block3, logn);
		ntt.ForwardTransform(temp, block2, logn);
		ntt.NegateRange(temp, block1, logn);
		ntt.NegateRange(temp, block3, logn);
		int work0 = block3 + size;
		int work1 = work0 + size;
		// block1's transformed value is saved at work0 before block1 is overwritten. gram00 then
		// ends in block0, gram01 in block1 and gram11 in block2, each built from SquareHalves or
		// InverseSplitStage results summed with AddArrays.
		Array.Copy(temp, block1, temp, work0, size);
		ntt.SquareHalves(temp, work0, logn);
		Array.Copy(temp, block0, temp, work1, size);
		ntt.InverseSplitStage(temp, work1, temp, block2, logn);
		ntt.SquareHalves(temp, block0, logn);
		ntt.AddArrays(temp, block0, temp, work0, logn);
		Array.Copy(temp, block1, temp, work0, size);
		ntt.InverseSplitStage(temp, block1, temp, block3, logn);
		ntt.AddArrays(temp, block1, temp, work1, logn);
		ntt.SquareHalves(temp, block2, logn);
		Array.Copy(temp, block3, temp, work1, size);
		ntt.SquareHalves(temp, work1, logn);
		ntt.AddArrays(temp, block2, temp, work1, logn);
		int gram00 = block0;
		int gram01 = block1;
		int gram11 = block2;
		// The saved copy at the old work0 becomes block1, so the original transformed basis0 block
		// feeds the target computation below.
		block1 = work0;
		work0 = block1 + size;
		work1 = work0 + size;
		for (int j = 0; j < size; j++)
		{
			// Unlike in SearchVector, each hashed value is cast to short first, so a value of
			// 32768 or more enters as a negative number.
			temp[work0 + j] = modArith.stk((long)(short)hashed[hashedOffset + j]);
		}
		ntt.ForwardTransform(temp, work0, logn);
		DoubleHolder inverseQ = modArith.stg;
		Array.Copy(temp, work0, temp, work1, size);
		ntt.ForwardSplitStage(temp, work1, temp, block1, logn);
		ntt.ScaleRange(temp, work1, modArith.stn(inverseQ), logn);
		ntt.ForwardSplitStage(temp, work0, temp, block3, logn);
		ntt.ScaleRange(temp, work0, inverseQ, logn);
		// Moves the pair t0, t1 to block3 and the block after it, which are exactly work0 and
		// work1 once they are rebased on gram11 + size.
		Array.Copy(temp, work0, temp, block3, size * 2);
		work0 = gram11 + size;
		work1 = work0 + size;
		// index is logn here, so every leaf uses sti[logn], and the scratch begins after work1.
		InverseStage(sampler, temp, work0, temp, work1, temp, gram00, temp, gram01, temp, gram11, logn, logn, temp, work1 + size);
		block0 = tempOffset;
		block1 = block0 + size;
		block2 = block1 + size;
		block3 = block2 + size;
		// Array.Copy handles the overlap of source and destination within temp, and the result
		// pair moves up one block to make room for block3.
		Array.Copy(temp, work0, temp, block3 + size, size * 2);
		work0 = block3 + size;
		work1 = work0 + size;
		// The bases are expanded and transformed again because the steps above overwrote block0 to
		// block2 and the copy overwrote block3.
		ExpandSigned(temp, block1, basis0, basis0Offset, logn);
		ExpandSigned(temp, block0, basis1, basis1Offset, logn);
		ExpandSigned(temp, block3, basis2, basis2Offset, logn);
		ExpandSigned(temp, block2, basis3, basis3Offset, logn);
		ntt.ForwardTransform(temp, block1, logn);
		ntt.ForwardTransform(temp, block0, logn);
		ntt.ForwardTransform(temp, block3, logn);
		ntt.ForwardTransform(temp, block2, logn);
		ntt.NegateRange(temp, block1, logn);
		ntt.NegateRange(temp, block3, logn);
		int scratch0 = work1 + size;
		int scratch1 = scratch0 + size;
		Array.Copy(temp, work0, temp, scratch0, size);
		Array.Copy(temp, work1, temp, scratch1, size);
		ntt.ForwardSplitStage(temp, scratch0, temp, block0, logn);
		ntt.ForwardSplitStage(temp, scratch1, temp, block2, logn);
		ntt.AddArrays(temp, scratch0, temp, scratch1, logn);
		Array.Copy(temp, work0, temp, scratch1, size);
		ntt.ForwardSplitStage(temp, scratch1, temp, block1, logn);
		Array.Copy(temp, scratch0, temp, work0, size);
		ntt.ForwardSplitStage(temp, work1, temp, block3, logn);
		ntt.AddArrays(temp, work1, temp, scratch1, logn);
		ntt.InverseTransform(temp, work0, logn);
		ntt.InverseTransform(temp, work1, logn);
		short[] firstPart = new short[size];
		uint norm = 0u;
		uint overflow = 0u;
		// Uses the same squared-norm sum and saturation as SearchVector.
		for (int j = 0; j < size; j++)
		{
			int diff = hashed[hashedOffset + j] - (int)modArith.stk(temp[work0 + j]);
			norm += (uint)(diff * diff);
			overflow |= norm;
			firstPart[j] = (short)diff;
		}
		norm |= (uint)(-(long)(overflow >> 31));
		short[] secondPart = new short[size];
		for (int j = 0; j < size; j++)
		{
			secondPart[j] = (short)(-(long)modArith.stk(temp[work1 + j]));
		}
		// On success only signature is written, and firstPart is discarded.
		if (normChecker.IsWithinNormBoundIncremental(norm, secondPart, 0, logn))
		{
			Array.Copy(secondPart, 0, signature, signatureOffset, size);
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Repeats attempts until SearchVector returns 1, with no limit on how many. Each attempt seeds
	/// a new gth from random through bekk and builds a dnd with stj[logn]. Because SearchVector
	/// writes signature only on success, a rejected attempt leaves it unchanged.
	/// </summary>
	internal void DecodeLoop(short[] signature, int signatureOffset, RandomSource4 random, DoubleHolder[] tree, int treeOffset, ushort[] hashed, int hashedOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		int offset = tempOffset;
		dnd sampler;
		do
		{
			gth state = new gth();
			state.bekk(random);
			sampler = new dnd(state, modArith.stj[(int)logn], modArith);
		}
		while (SearchVector(sampler, signature, signatureOffset, tree, treeOffset, hashed, hashedOffset, logn, temp, offset) == 0);
	}

	/// <summary>
	/// Same retry loop around SearchVectorSigned; the bases are expanded again on every attempt.
	/// </summary>
	internal void DecodeLoopSigned(short[] signature, int signatureOffset, RandomSource4 random, sbyte[] basis0, int basis0Offset, sbyte[] basis1, int basis1Offset, sbyte[] basis2, int basis2Offset, sbyte[] basis3, int basis3Offset, ushort[] hashed, int hashedOffset, uint logn, DoubleHolder[] temp, int tempOffset)
	{
		dnd sampler;
		do
		{
			gth state = new gth();
			state.bekk(random);
			sampler = new dnd(state, modArith.stj[(int)logn], modArith);
		}
		while (SearchVectorSigned(sampler, signature, signatureOffset, basis0, basis0Offset, basis1, basis1Offset, basis2, basis2Offset, basis3, basis3Offset, hashed, hashedOffset, logn, temp, tempOffset) == 0);
	}
}
