/*
 * Holds several unrelated internal types. NttEngine runs butterfly passes and element-wise steps
 * over blocks of DoubleHolder pairs, with every arithmetic step delegated to a shared
 * ModArithmetic. SlicerCollection2 keeps styles and builds them per slicer style type, and
 * PrefixedRecord wraps a record payload that starts with two bytes. ConfigParser reads name/value
 * entries from XML into the workbook context, and ReaderFactory2 builds an OperandPair from a
 * stored source. LineCollection keeps style runs together with a text buffer that mirrors them,
 * caches that text, and measures it line by line.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Slicers;

/// <summary>
/// Each block holds 1 &lt;&lt; logLength values as half as many pairs: the first member of pair i
/// is at offset + i and the second at offset + i + half. The root table arithmetic.sso is read as
/// interleaved pairs, so entry k occupies slots 2k and 2k + 1.
/// </summary>
internal sealed class NttEngine
{
	/// <summary>
	/// Every arithmetic step and table comes from this instance; the second constructor lets
	/// several engines share one instance.
	/// </summary>
	private ModArithmetic arithmetic;

	internal NttEngine()
	{
		arithmetic = new ModArithmetic();
	}

	internal NttEngine(ModArithmetic arithmetic)
	{
		this.arithmetic = arithmetic;
	}

	/// <summary>
	/// Applies stk to the two first members and to the two second members; like every pair helper
	/// here it returns a new two-element array that callers read as pair[0] and pair[1].
	/// </summary>
	internal DoubleHolder[] AddPairs(DoubleHolder aRe, DoubleHolder aIm, DoubleHolder bRe, DoubleHolder bIm)
	{
		DoubleHolder re = arithmetic.stk(aRe, bRe);
		DoubleHolder im = arithmetic.stk(aIm, bIm);
		return new DoubleHolder[2] { re, im };
	}

	/// <summary>
	/// Applies stl member by member with the a pair as the left operand, so swapping the arguments
	/// changes the result.
	/// </summary>
	internal DoubleHolder[] SubtractPairs(DoubleHolder aRe, DoubleHolder aIm, DoubleHolder bRe, DoubleHolder bIm)
	{
		DoubleHolder re = arithmetic.stl(aRe, bRe);
		DoubleHolder im = arithmetic.stl(aIm, bIm);
		return new DoubleHolder[2] { re, im };
	}

	/// <summary>
	/// All products come from stm: the first result joins the like-member products aRe·bRe and
	/// aIm·bIm with stl, and the second joins the cross products aRe·bIm and aIm·bRe with stk.
	/// Callers pass a root from sso, or a pair whose second member went through stn, as b.
	/// </summary>
	internal DoubleHolder[] ButterflyPairs(DoubleHolder aRe, DoubleHolder aIm, DoubleHolder bRe, DoubleHolder bIm)
	{
		DoubleHolder re1 = aRe;
		DoubleHolder im1 = aIm;
		DoubleHolder re2 = bRe;
		DoubleHolder im2 = bIm;
		DoubleHolder re = arithmetic.stl(arithmetic.stm(re1, re2), arithmetic.stm(im1, im2));
		DoubleHolder im = arithmetic.stk(arithmetic.stm(re1, im2), arithmetic.stm(im1, re2));
		return new DoubleHolder[2] { re, im };
	}

	internal DoubleHolder[] SquareSumPairs(DoubleHolder aRe, DoubleHolder aIm, DoubleHolder bRe, DoubleHolder bIm)
	{
		DoubleHolder re1 = bRe;
		DoubleHolder im1 = bIm;
		DoubleHolder re = arithmetic.stl(arithmetic.stq(re1), arithmetic.stq(im1));
		DoubleHolder im = arithmetic.stp(arithmetic.stm(re1, im1));
		return new DoubleHolder[2] { re, im };
	}

	/// <summary>
	/// Derives one shared factor from both members (stq of each, joined by stk, then str) and
	/// scales the first member and the stn of the second member by it.
	/// </summary>
	internal DoubleHolder[] ReduceSquaredPair(DoubleHolder aRe, DoubleHolder aIm)
	{
		DoubleHolder re1 = aRe;
		DoubleHolder im1 = aIm;
		DoubleHolder norm = arithmetic.stk(arithmetic.stq(re1), arithmetic.stq(im1));
		norm = arithmetic.str(norm);
		DoubleHolder re = arithmetic.stm(re1, norm);
		DoubleHolder im = arithmetic.stm(arithmetic.stn(im1), norm);
		return new DoubleHolder[2] { re, im };
	}

	/// <summary>
	/// Runs the steps of ReduceSquaredPair on the b pair inline, then combines the a pair with that
	/// result using the same term pattern as ButterflyPairs.
	/// </summary>
	internal DoubleHolder[] ButterflyStage(DoubleHolder aRe, DoubleHolder aIm, DoubleHolder bRe, DoubleHolder bIm)
	{
		DoubleHolder re1 = aRe;
		DoubleHolder im1 = aIm;
		DoubleHolder re2 = bRe;
		DoubleHolder im2 = bIm;
		DoubleHolder norm = arithmetic.stk(arithmetic.stq(re2), arithmetic.stq(im2));
		norm = arithmetic.str(norm);
		re2 = arithmetic.stm(re2, norm);
		im2 = arithmetic.stm(arithmetic.stn(im2), norm);
		DoubleHolder re = arithmetic.stl(arithmetic.stm(re1, re2), arithmetic.stm(im1, im2));
		DoubleHolder im = arithmetic.stk(arithmetic.stm(re1, im2), arithmetic.stm(im1, re2));
		return new DoubleHolder[2] { re, im };
	}

	/// <summary>
	/// Runs logLength − 1 in-place passes over the half pairs. Worked example with logLength 3
	/// (half 4): the first pass pairs 0,1 with 2,3 using root entry 2; the second pairs 0 with 1
	/// using entry 4 and 2 with 3 using entry 5; then the loop ends.
	/// </summary>
	internal void ForwardTransform(DoubleHolder[] data, int offset, uint logLength)
	{
		// half is the pair count; with logLength 0 or 1 the loop body never runs because level
		// starts at 1.
		int half = 1 << (int)logLength >> 1;
		int span = half;
		uint level = 1u;
		for (int rootBase = 2; level < logLength; rootBase <<= 1)
		{
			int step = span >> 1;
			int groups = rootBase >> 1;
			int group = 0;
			int start = 0;
			while (group < groups)
			{
				int end = start + step;
				// The level with base rootBase reads root entries rootBase through rootBase +
				// groups − 1.
				DoubleHolder rootRe = arithmetic.sso[(rootBase + group) << 1];
				DoubleHolder rootIm = arithmetic.sso[((rootBase + group) << 1) + 1];
				int index;
				for (index = start; index < end; index++)
				{
					DoubleHolder re0 = data[offset + index];
					DoubleHolder im0 = data[offset + index + half];
					DoubleHolder re1 = data[offset + index + step];
					DoubleHolder im1 = data[offset + index + step + half];
					// The second pair is multiplied by the root before the sum and difference; all
					// four slots are read before any write, so the in-place update stays
					// consistent.
					DoubleHolder[] pair = ButterflyPairs(re1, im1, rootRe, rootIm);
					re1 = pair[0];
					im1 = pair[1];
					pair = AddPairs(re0, im0, re1, im1);
					data[offset + index] = pair[0];
					data[offset + index + half] = pair[1];
					pair = SubtractPairs(re0, im0, re1, im1);
					data[offset + index + step] = pair[0];
					data[offset + index + step + half] = pair[1];
				}
				group++;
				// Each group covers span pairs; span halves at the end of every level, so step
				// also halves.
				start += span;
			}
			span = step;
			level++;
		}
	}

	/// <summary>
	/// Undoes ForwardTransform by running its passes in reverse order. For logLength 3 it first
	/// pairs 0 with 1 (entry 4) and 2 with 3 (entry 5), then pairs 0,1 with 2,3 (entry 2), and
	/// finally scales every slot.
	/// </summary>
	internal void InverseTransform(DoubleHolder[] data, int offset, uint logLength)
	{
		int half = 1 << (int)logLength >> 1;
		int level = (int)logLength;
		int length = 1 << (int)logLength;
		int rootBase = length;
		int step = 1;
		for (; level > 1; level--)
		{
			int nextBase = rootBase >> 1;
			int span = step << 1;
			int group = 0;
			int start = 0;
			while (start < half)
			{
				int end = start + step;
				DoubleHolder rootRe = arithmetic.sso[(nextBase + group) << 1];
				// The root's second member goes through stn, unlike the forward pass.
				DoubleHolder rootIm = arithmetic.stn(arithmetic.sso[((nextBase + group) << 1) + 1]);
				int index;
				for (index = start; index < end; index++)
				{
					DoubleHolder re0 = data[offset + index];
					DoubleHolder im0 = data[offset + index + half];
					DoubleHolder re1 = data[offset + index + step];
					DoubleHolder im1 = data[offset + index + step + half];
					// Sum and difference come first and only the difference is rotated, the
					// reverse of the forward order.
					DoubleHolder[] pair = AddPairs(re0, im0, re1, im1);
					data[offset + index] = pair[0];
					data[offset + index + half] = pair[1];
					pair = SubtractPairs(re0, im0, re1, im1);
					re0 = pair[0];
					im0 = pair[1];
					pair = ButterflyPairs(re0, im0, rootRe, rootIm);
					data[offset + index + step] = pair[0];
					data[offset + index + step + half] = pair[1];
				}
				group++;
				start += span;
			}
			step = span;
			rootBase = nextBase;
		}
		// Scales all length slots, both halves, by ssp[logLength]; logLength 0 leaves the single
		// slot unchanged.
		if (logLength > 0)
		{
			DoubleHolder scale = arithmetic.ssp[(int)logLength];
			for (int index = 0; index < length; index++)
			{
				data[offset + index] = arithmetic.stm(data[offset + index], scale);
			}
		}
	}

	/// <summary>
	/// Works on the whole block, both halves; the index-- != 0 idiom visits length − 1 down to 0,
	/// so logLength 0 still touches one slot.
	/// </summary>
	internal void AddArrays(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength; index-- != 0;)
		{
			target[targetOffset + index] = arithmetic.stk(target[targetOffset + index], source[sourceOffset + index]);
		}
	}

	internal void SubtractArrays(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength; index-- != 0;)
		{
			target[targetOffset + index] = arithmetic.stl(target[targetOffset + index], source[sourceOffset + index]);
		}
	}

	internal void NegateRange(DoubleHolder[] data, int offset, uint logLength)
	{
		for (int index = 1 << (int)logLength; index-- != 0;)
		{
			data[offset + index] = arithmetic.stn(data[offset + index]);
		}
	}

	/// <summary>
	/// Touches only slots half through length − 1, which are the second members of the pairs.
	/// </summary>
	internal void NegateUpperHalf(DoubleHolder[] data, int offset, uint logLength)
	{
		int length = 1 << (int)logLength;
		for (int index = length >> 1; index < length; index++)
		{
			data[offset + index] = arithmetic.stn(data[offset + index]);
		}
	}

	/// <summary>
	/// Combines each target pair with the source pair at the same index through ButterflyPairs and
	/// writes the result back into the target; the source is only read.
	/// </summary>
	internal void ForwardSplitStage(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder re = target[targetOffset + index];
			DoubleHolder im = target[targetOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder otherRe = source[sourceOffset + index];
			DoubleHolder otherIm = source[sourceOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder[] pair = ButterflyPairs(re, im, otherRe, otherIm);
			target[targetOffset + index] = pair[0];
			target[targetOffset + index + (1 << (int)logLength >> 1)] = pair[1];
		}
	}

	/// <summary>
	/// Same as ForwardSplitStage, except that the second member of the source pair goes through stn
	/// before the combine.
	/// </summary>
	internal void InverseSplitStage(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder re = target[targetOffset + index];
			DoubleHolder im = target[targetOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder otherRe = source[sourceOffset + index];
			DoubleHolder otherIm = arithmetic.stn(source[sourceOffset + index + (1 << (int)logLength >> 1)]);
			DoubleHolder[] pair = ButterflyPairs(re, im, otherRe, otherIm);
			target[targetOffset + index] = pair[0];
			target[targetOffset + index + (1 << (int)logLength >> 1)] = pair[1];
		}
	}

	/// <summary>
	/// The first member of each pair becomes stk(stq(first), stq(second)), and the second member is
	/// overwritten with the shared value arithmetic.sst.
	/// </summary>
	internal void SquareHalves(DoubleHolder[] data, int offset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder re = data[offset + index];
			DoubleHolder im = data[offset + index + (1 << (int)logLength >> 1)];
			data[offset + index] = arithmetic.stk(arithmetic.stq(re), arithmetic.stq(im));
			data[offset + index + (1 << (int)logLength >> 1)] = arithmetic.sst;
		}
	}

	/// <summary>
	/// Applies stm with the same factor to every slot in the block.
	/// </summary>
	internal void ScaleRange(DoubleHolder[] data, int offset, DoubleHolder factor, uint logLength)
	{
		for (int index = 1 << (int)logLength; index-- != 0;)
		{
			data[offset + index] = arithmetic.stm(data[offset + index], factor);
		}
	}

	/// <summary>
	/// Same layout as ForwardSplitStage, but each pair goes through ButterflyStage with the source
	/// pair as b.
	/// </summary>
	internal void SquareSplitStage(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder re = target[targetOffset + index];
			DoubleHolder im = target[targetOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder otherRe = source[sourceOffset + index];
			DoubleHolder otherIm = source[sourceOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder[] pair = ButterflyStage(re, im, otherRe, otherIm);
			target[targetOffset + index] = pair[0];
			target[targetOffset + index + (1 << (int)logLength >> 1)] = pair[1];
		}
	}

	/// <summary>
	/// Writes only the lower half of target: str of the stk-joined stq values of all four members.
	/// The upper half of target keeps its previous values.
	/// </summary>
	internal void MultiplyBlocks(DoubleHolder[] target, int targetOffset, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder firstRe = first[firstOffset + index];
			DoubleHolder firstIm = first[firstOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder secondRe = second[secondOffset + index];
			DoubleHolder secondIm = second[secondOffset + index + (1 << (int)logLength >> 1)];
			target[targetOffset + index] = arithmetic.str(arithmetic.stk(arithmetic.stk(arithmetic.stq(firstRe), arithmetic.stq(firstIm)), arithmetic.stk(arithmetic.stq(secondRe), arithmetic.stq(secondIm))));
		}
	}

	/// <summary>
	/// Combines first with third and second with fourth through ButterflyPairs, each with the
	/// second member of the later pair put through stn, then joins the two products member by
	/// member with stk.
	/// </summary>
	internal void MultiplyBlocksWide(DoubleHolder[] target, int targetOffset, DoubleHolder[] first, int firstOffset, DoubleHolder[] second, int secondOffset, DoubleHolder[] third, int thirdOffset, DoubleHolder[] fourth, int fourthOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder firstRe = first[firstOffset + index];
			DoubleHolder firstIm = first[firstOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder secondRe = second[secondOffset + index];
			DoubleHolder secondIm = second[secondOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder thirdRe = third[thirdOffset + index];
			DoubleHolder thirdIm = third[thirdOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder fourthRe = fourth[fourthOffset + index];
			DoubleHolder fourthIm = fourth[fourthOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder[] pair = ButterflyPairs(firstRe, firstIm, thirdRe, arithmetic.stn(thirdIm));
			DoubleHolder productRe = pair[0];
			DoubleHolder productIm = pair[1];
			pair = ButterflyPairs(secondRe, secondIm, fourthRe, arithmetic.stn(fourthIm));
			DoubleHolder otherRe = pair[0];
			DoubleHolder otherIm = pair[1];
			target[targetOffset + index] = arithmetic.stk(productRe, otherRe);
			target[targetOffset + index + (1 << (int)logLength >> 1)] = arithmetic.stk(productIm, otherIm);
		}
	}

	/// <summary>
	/// Scales both members of target pair i by the single source value at sourceOffset + i; the
	/// upper half of source is never read.
	/// </summary>
	internal void MultiplyAccumulate(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			target[targetOffset + index] = arithmetic.stm(target[targetOffset + index], source[sourceOffset + index]);
			target[targetOffset + index + (1 << (int)logLength >> 1)] = arithmetic.stm(target[targetOffset + index + (1 << (int)logLength >> 1)], source[sourceOffset + index]);
		}
	}

	/// <summary>
	/// Like MultiplyAccumulate, but the factor is str of the source value, computed once per pair
	/// and used for both members.
	/// </summary>
	internal void MultiplyAccumulateScaled(DoubleHolder[] target, int targetOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder factor = arithmetic.str(source[sourceOffset + index]);
			target[targetOffset + index] = arithmetic.stm(target[targetOffset + index], factor);
			target[targetOffset + index + (1 << (int)logLength >> 1)] = arithmetic.stm(target[targetOffset + index + (1 << (int)logLength >> 1)], factor);
		}
	}

	/// <summary>
	/// Per pair: the quotient is ButterflyStage(work, divisor); the quotient times work (second
	/// member through stn) is subtracted from result; then work is replaced by the quotient with
	/// its second member through stn.
	/// </summary>
	internal void InverseSquareStage(DoubleHolder[] divisor, int divisorOffset, DoubleHolder[] work, int workOffset, DoubleHolder[] result, int resultOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder divisorRe = divisor[divisorOffset + index];
			DoubleHolder divisorIm = divisor[divisorOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder workRe = work[workOffset + index];
			DoubleHolder workIm = work[workOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder resultRe = result[resultOffset + index];
			DoubleHolder resultIm = result[resultOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder[] pair = ButterflyStage(workRe, workIm, divisorRe, divisorIm);
			DoubleHolder quotientRe = pair[0];
			DoubleHolder quotientIm = pair[1];
			pair = ButterflyPairs(quotientRe, quotientIm, workRe, arithmetic.stn(workIm));
			workRe = pair[0];
			workIm = pair[1];
			pair = SubtractPairs(resultRe, resultIm, workRe, workIm);
			result[resultOffset + index] = pair[0];
			result[resultOffset + index + (1 << (int)logLength >> 1)] = pair[1];
			// work is written last, because its old values are still needed for the product
			// subtracted from result.
			work[workOffset + index] = quotientRe;
			work[workOffset + index + (1 << (int)logLength >> 1)] = arithmetic.stn(quotientIm);
		}
	}

	/// <summary>
	/// Follows the same per-pair steps as InverseSquareStage, but reads source and accumulator and
	/// writes into target and work, so source and accumulator are left untouched unless they share
	/// storage with an output.
	/// </summary>
	internal void InverseSquareBlocks(DoubleHolder[] target, int targetOffset, DoubleHolder[] work, int workOffset, DoubleHolder[] divisor, int divisorOffset, DoubleHolder[] source, int sourceOffset, DoubleHolder[] accumulator, int accumulatorOffset, uint logLength)
	{
		for (int index = 1 << (int)logLength >> 1; index-- != 0;)
		{
			DoubleHolder divisorRe = divisor[divisorOffset + index];
			DoubleHolder divisorIm = divisor[divisorOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder sourceRe = source[sourceOffset + index];
			DoubleHolder sourceIm = source[sourceOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder accumulatorRe = accumulator[accumulatorOffset + index];
			DoubleHolder accumulatorIm = accumulator[accumulatorOffset + index + (1 << (int)logLength >> 1)];
			DoubleHolder[] pair = ButterflyStage(sourceRe, sourceIm, divisorRe, divisorIm);
			DoubleHolder quotientRe = pair[0];
			DoubleHolder quotientIm = pair[1];
			pair = ButterflyPairs(quotientRe, quotientIm, sourceRe, arithmetic.stn(sourceIm));
			sourceRe = pair[0];
			sourceIm = pair[1];
			pair = SubtractPairs(accumulatorRe, accumulatorIm, sourceRe, sourceIm);
			target[targetOffset + index] = pair[0];
			target[targetOffset + index + (1 << (int)logLength >> 1)] = pair[1];
			work[workOffset + index] = quotientRe;
			work[workOffset + index + (1 << (int)logLength >> 1)] = arithmetic.stn(quotientIm);
		}
	}

	/// <summary>
	/// Splits a block of size 1 &lt;&lt; logLength into two half-size blocks whose own halves sit
	/// at quarter. For source pairs 2i and 2i + 1, their sum goes to evens pair i, and their
	/// difference times root entry i + half goes to odds pair i. For logLength 3: i = 0 uses source
	/// pairs 0 and 1 with entry 4, and i = 1 uses pairs 2 and 3 with entry 5.
	/// </summary>
	internal void ForwardBlockStage(DoubleHolder[] evens, int evensOffset, DoubleHolder[] odds, int oddsOffset, DoubleHolder[] source, int sourceOffset, uint logLength)
	{
		int half = 1 << (int)logLength >> 1;
		int quarter = half >> 1;
		// These two copies survive only when quarter is 0 (logLength of 1 or less); otherwise
		// iteration 0 overwrites them.
		evens[evensOffset] = source[sourceOffset];
		odds[oddsOffset] = source[sourceOffset + half];
		for (int index = 0; index < quarter; index++)
		{
			DoubleHolder re0 = source[sourceOffset + (index << 1)];
			DoubleHolder im0 = source[sourceOffset + (index << 1) + half];
			DoubleHolder re1 = source[sourceOffset + (index << 1) + 1];
			DoubleHolder im1 = source[sourceOffset + (index << 1) + 1 + half];
			DoubleHolder[] pair = AddPairs(re0, im0, re1, im1);
			DoubleHolder re = pair[0];
			DoubleHolder im = pair[1];
			// Every output written by the loop goes through sto.
			evens[evensOffset + index] = arithmetic.sto(re);
			evens[evensOffset + index + quarter] = arithmetic.sto(im);
			pair = SubtractPairs(re0, im0, re1, im1);
			re = pair[0];
			im = pair[1];
			// The root's second member goes through stn here; InverseBlockStage uses the root
			// unchanged.
			pair = ButterflyPairs(re, im, arithmetic.sso[(index + half) << 1], arithmetic.stn(arithmetic.sso[((index + half) << 1) + 1]));
			re = pair[0];
			im = pair[1];
			odds[oddsOffset + index] = arithmetic.sto(re);
			odds[oddsOffset + index + quarter] = arithmetic.sto(im);
		}
	}

	/// <summary>
	/// Merges two half-size blocks back into one block. Odds pair i is multiplied by root entry i +
	/// half; the sum with evens pair i goes to target pair 2i and the difference goes to pair 2i +
	/// 1. No sto step is applied.
	/// </summary>
	internal void InverseBlockStage(DoubleHolder[] target, int targetOffset, DoubleHolder[] evens, int evensOffset, DoubleHolder[] odds, int oddsOffset, uint logLength)
	{
		int half = 1 << (int)logLength >> 1;
		int quarter = half >> 1;
		target[targetOffset] = evens[evensOffset];
		target[targetOffset + half] = odds[oddsOffset];
		for (int index = 0; index < quarter; index++)
		{
			DoubleHolder re0 = evens[evensOffset + index];
			DoubleHolder im0 = evens[evensOffset + index + quarter];
			DoubleHolder[] pair = ButterflyPairs(odds[oddsOffset + index], odds[oddsOffset + index + quarter], arithmetic.sso[(index + half) << 1], arithmetic.sso[((index + half) << 1) + 1]);
			DoubleHolder re1 = pair[0];
			DoubleHolder im1 = pair[1];
			pair = AddPairs(re0, im0, re1, im1);
			DoubleHolder re = pair[0];
			DoubleHolder im = pair[1];
			target[targetOffset + (index << 1)] = re;
			target[targetOffset + (index << 1) + half] = im;
			pair = SubtractPairs(re0, im0, re1, im1);
			re = pair[0];
			im = pair[1];
			target[targetOffset + (index << 1) + 1] = re;
			target[targetOffset + (index << 1) + 1 + half] = im;
		}
	}
}

/// <summary>
/// Holds two mutable integer fields, copied together by CopyFrom.
/// </summary>
internal sealed class IntPair2
{
	internal int First;

	internal int Second;

	internal IntPair2()
	{
	}

	/// <summary>
	/// Copies both fields from other; passing null throws a NullReferenceException.
	/// </summary>
	internal void CopyFrom(IntPair2 other)
	{
		First = other.First;
		Second = other.Second;
	}
}

/// <summary>
/// Stores TableStyleWrapper items for a WorksheetCollection and builds a new style from a slicer
/// style type using the factory method that matches it.
/// </summary>
internal sealed class SlicerCollection2 : global::Aspose.Cells.CollectionBase<TableStyleWrapper>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string collectionName = StringTable.xjd(-301095596);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private WorksheetCollection worksheets;

	internal SlicerCollection2(WorksheetCollection worksheets)
	{
		this.worksheets = worksheets;
	}

	internal WorksheetCollection GetWorksheets()
	{
		return worksheets;
	}

	internal string GetCollectionName()
	{
		return collectionName;
	}

	internal void SetCollectionName(string name)
	{
		collectionName = name;
	}

	/// <summary>
	/// Walks backward so that RemoveAt does not shift indices still to be visited; every entry for
	/// which == holds is removed, not just the first.
	/// </summary>
	internal void RemoveItem(TableStyleWrapper item)
	{
		for (int index = base.Count; index-- != 0;)
		{
			if (this[index] == item)
			{
				RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Returns the list count after the add, which is one more than the index of the new item.
	/// </summary>
	internal int AddItem(TableStyleWrapper item)
	{
		base.InnerList.Add(item);
		return base.InnerList.Count;
	}

	[IndexerName("cjqp")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public TableStyleWrapper this[int index] => (TableStyleWrapper)base.InnerList[index];

	/// <summary>
	/// Compares after ToUpper on both sides, so the match ignores case, and returns the first hit
	/// or null. A null name, or a stored style whose GetName returns null, throws.
	/// </summary>
	public TableStyleWrapper FindByName(string name)
	{
		string upperName = name.ToUpper();
		for (int i = 0; i < base.InnerList.Count; i++)
		{
			TableStyleWrapper style = this[i];
			if (style.GetName().ToUpper() == upperName)
			{
				return style;
			}
		}
		return null;
	}

	/// <summary>
	/// Maps each of the fourteen listed slicer style types to its own TableStyleFactory3 method,
	/// passing the worksheets; any other value returns null.
	/// </summary>
	internal TableStyleWrapper CreateSlicerStyle(SlicerStyleType type)
	{
		switch (type)
		{
		case SlicerStyleType.SlicerStyleLight1:
			return TableStyleFactory3.BuildTableStyles(worksheets);
		case SlicerStyleType.SlicerStyleLight2:
			return TableStyleFactory3.BuildTableStyle(worksheets);
		case SlicerStyleType.SlicerStyleLight3:
			return TableStyleFactory3.CreateTableStyle(worksheets);
		case SlicerStyleType.SlicerStyleLight4:
			return TableStyleFactory3.BuildDefaultTableStyle(worksheets);
		case SlicerStyleType.SlicerStyleLight5:
			return TableStyleFactory3.BuildTableStyle2(worksheets);
		case SlicerStyleType.SlicerStyleLight6:
			return TableStyleFactory3.CreateTableStyle2(worksheets);
		case SlicerStyleType.SlicerStyleOther1:
			return TableStyleFactory3.CreateTableStyle3(worksheets);
		case SlicerStyleType.SlicerStyleOther2:
			return TableStyleFactory3.CreateTableStyle4(worksheets);
		case SlicerStyleType.SlicerStyleDark1:
			return TableStyleFactory3.CreateAccent1TableStyle(worksheets);
		case SlicerStyleType.SlicerStyleDark2:
			return TableStyleFactory3.CreateAccent2TableStyle(worksheets);
		case SlicerStyleType.SlicerStyleDark3:
			return TableStyleFactory3.CreateAccentTableStyle(worksheets);
		case SlicerStyleType.SlicerStyleDark4:
			return TableStyleFactory3.CreateAlternateAccentTableStyle(worksheets);
		case SlicerStyleType.SlicerStyleDark5:
			return TableStyleFactory3.CreateAccent1Style(worksheets);
		case SlicerStyleType.SlicerStyleDark6:
			return TableStyleFactory3.CreateAccent2Style(worksheets);
		default:
			return null;
		}
	}
}

/// <summary>
/// An EncodedBlock of type PrefixedRecord whose payload begins with two bytes, read back through
/// GetFirst and GetSecond.
/// </summary>
internal sealed class PrefixedRecord : EncodedBlock
{
	/// <summary>
	/// The buffer is checked by ValidateBuffer before the base constructor runs, so a payload
	/// shorter than two bytes never reaches the base.
	/// </summary>
	public PrefixedRecord(bool hasColor, bool hasDepth, byte[] buffer)
		: base(RecordType.PrefixedRecord, hasColor, hasDepth, ValidateBuffer(buffer))
	{
	}

	/// <summary>
	/// Casts type and subtype to byte, which keeps only their low 8 bits. It passes them as a
	/// two-byte array together with moreBuffer to ArrayCopier.acrt and always sets hasDepth to
	/// false.
	/// </summary>
	public PrefixedRecord(bool hasColor, int type, int subtype, byte[] moreBuffer)
		: base(RecordType.PrefixedRecord, hasColor, false, ArrayCopier.acrt(new byte[2] { (byte)type, (byte)subtype }, moreBuffer))
	{
	}

	/// <summary>
	/// Throws an ArgumentException for fewer than two bytes; a null buffer fails earlier, on
	/// Length.
	/// </summary>
	private static byte[] ValidateBuffer(byte[] buffer)
	{
		if (buffer.Length < 2)
		{
			throw new ArgumentException(StringTable.xjd(-301787114), StringTable.xjd(-301787037));
		}
		return buffer;
	}

	/// <summary>
	/// The byte is widened to int, so the value ranges from 0 to 255.
	/// </summary>
	public int GetFirst()
	{
		return GetPayload()[0];
	}

	public int GetSecond()
	{
		return GetPayload()[1];
	}

	/// <summary>
	/// Passes the payload with the bounds 2 and its length to ArrayCopier.acrq, which places the
	/// two leading bytes outside that range.
	/// </summary>
	public byte[] GetPayload2()
	{
		return ArrayCopier.acrq(GetPayload(), 2, GetPayload().Length);
	}
}

/// <summary>
/// Walks an XML subtree, stores name/value entries in context.ahzr and hands the other recognised
/// child elements to their own readers. It keeps the reader in a field so that ParseEntry can use
/// it.
/// </summary>
internal sealed class ConfigParser
{
	private WorkbookContext2 context;

	private XmlTokenReader currentReader;

	internal ConfigParser(WorkbookContext2 context)
	{
		this.context = context;
	}

	/// <summary>
	/// An empty element is skipped whole. Otherwise the method reads into the first child start
	/// element, reads once more into that child's children, and dispatches each of them by name.
	/// </summary>
	internal void ParseBlock(XmlTokenReader reader)
	{
		currentReader = reader;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// If no child start element follows, the method returns without consuming anything more.
		if (!DocumentHelpers.AdvanceToStart(reader))
		{
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			// Names are lower-cased before they are compared, so the match here ignores case.
			string name = reader.GetQualifiedName().ToLower();
			if (name == StringTable.xjd(-301332449))
			{
				ParseSection(reader);
			}
			else if (name == StringTable.xjd(-301318996))
			{
				ChartDataBinder binder = new ChartDataBinder(context, true, context.ahzf);
				binder.athk(reader);
			}
			else if (name == StringTable.xjd(-301332479))
			{
				PageSetupReader pageSetupReader = new PageSetupReader(context);
				pageSetupReader.ParseBlock(reader);
			}
			else if (name == StringTable.xjd(-301332374))
			{
				FormattedTextReader textReader = new FormattedTextReader(context);
				textReader.ParseDocument(reader);
			}
			else
			{
				// Unrecognised elements are skipped with their content, which keeps the loop
				// positioned at the next sibling.
				reader.SkipElementContent();
			}
		}
	}

	[BoolFlag(true)]
	internal void ParseSection(XmlTokenReader reader)
	{
		currentReader = reader;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301310004))
			{
				ParseEntry();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	[BoolFlag(true)]
	private void ParseEntry()
	{
		string name = null;
		string value = null;
		if (currentReader.HasAttributes())
		{
			while (currentReader.MoveToNextAttribute())
			{
				string attributeName = currentReader.GetQualifiedName();
				if (attributeName == StringTable.xjd(-301357850))
				{
					name = currentReader.ReadValueString();
				}
				else if (attributeName == StringTable.xjd(-301256206))
				{
					value = currentReader.ReadValueString();
				}
			}
		}
		if (name != null)
		{
			// Strips one matching pair of enclosing quotes: 'abc' and "abc" both become abc, while
			// 'abc" or a one-character value stay as they are.
			if (value != null && value.Length >= 2 && ((value[0] == '\'' && value[value.Length - 1] == '\'') || (value[0] == '"' && value[value.Length - 1] == '"')))
			{
				value = value.Substring(1, value.Length - 2);
			}
			// Only the first entry for a name is stored; later entries with the same name are
			// ignored.
			if (context.ahzr[name] == null)
			{
				context.ahzr.Add(name, value);
			}
		}
		currentReader.SkipElementContent();
	}
}

/// <summary>
/// SetScope must run before Scope, because Scope builds its ClientOptions from the stored source.
/// </summary>
internal sealed class ReaderFactory2 : IScopeHolder
{
	private RandomSource3 source;

	public ReaderFactory2()
	{
	}

	public void SetScope(RecordBase3 record)
	{
		source = record.bymx();
	}

	/// <summary>
	/// Each call creates a new ClientOptions and returns it paired with the result of its bels()
	/// call.
	/// </summary>
	public OperandPair Scope()
	{
		ClientOptions options = new ClientOptions(source);
		return new OperandPair(options.bels(), options);
	}
}

/// <summary>
/// A list of StyleEntry runs plus a text buffer that mirrors their text. Each run's primary index
/// is its start offset in that text and its secondary index is its length. Locked runs hold plain
/// text and are skipped by the run lookups.
/// </summary>
internal sealed class LineCollection : global::System.Collections.Generic.List<StyleEntry>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isTextCached;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StringBuilder textBuilder = new StringBuilder();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string cachedText = string.Empty;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool HasBreak;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int StartOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int EndOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int lastNewlineIndex = -1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int linkCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Size MeasuredSize = Size.Empty;

	public LineCollection()
	{
	}

	/// <summary>
	/// Rebuilds the string only after a change and then reuses it until the next mutation.
	/// </summary>
	internal string GetText()
	{
		if (!isTextCached)
		{
			isTextCached = true;
			cachedText = textBuilder.ToString();
		}
		return cachedText;
	}

	/// <summary>
	/// Replaces the buffer and the cache together and leaves the runs untouched, so run offsets may
	/// no longer match the new text.
	/// </summary>
	internal void SetText(string text)
	{
		textBuilder = new StringBuilder(text);
		cachedText = text;
		isTextCached = true;
	}

	internal string ReadPlaceholder()
	{
		return null;
	}

	internal bool IsEmpty()
	{
		return string.IsNullOrEmpty(GetText());
	}

	internal bool IsBlank()
	{
		return string.IsNullOrEmpty(GetText().Trim());
	}

	internal int GetLength()
	{
		return textBuilder.Length;
	}

	/// <summary>
	/// An empty buffer makes the indexer throw, which is why EndsWithNewline and EndsWithWhitespace
	/// check Length first.
	/// </summary>
	internal char GetLastChar()
	{
		return textBuilder[textBuilder.Length - 1];
	}

	internal bool HasVisibleText()
	{
		return DoubleFormatter.stv(GetText());
	}

	internal bool EndsWithNewline()
	{
		if (textBuilder.Length > 0)
		{
			return GetLastChar() == '\n';
		}
		return false;
	}

	internal bool EndsWithWhitespace()
	{
		if (textBuilder.Length > 0)
		{
			return CssValueFormatter.IsRegularSpace(GetLastChar());
		}
		return false;
	}

	internal bool StartsWithWhitespace()
	{
		if (textBuilder.Length > 0)
		{
			return CssValueFormatter.IsRegularSpace(textBuilder[0]);
		}
		return false;
	}

	/// <summary>
	/// Returns every field to the value it had at construction, including clearing the runs and
	/// setting the link count to zero.
	/// </summary>
	public void Reset()
	{
		Clear();
		linkCount = 0;
		textBuilder.Remove(0, textBuilder.Length);
		cachedText = string.Empty;
		HasBreak = false;
		StartOffset = 0;
		EndOffset = 0;
		MeasuredSize = Size.Empty;
		lastNewlineIndex = -1;
		isTextCached = false;
	}

	public int GetLinkCount()
	{
		return linkCount;
	}

	/// <summary>
	/// Empties only the text buffer; the runs and the link count are kept.
	/// </summary>
	internal void ClearText()
	{
		textBuilder.Remove(0, textBuilder.Length);
		isTextCached = false;
	}

	/// <summary>
	/// Shifts every run's primary index by the inserted length so the runs still point at their own
	/// characters; for example, a run at 0 moves to 3 after prepending "abc".
	/// </summary>
	internal void PrependText(string text)
	{
		textBuilder.Insert(0, text);
		for (int i = 0; i < base.Count; i++)
		{
			StyleEntry entry = this[i];
			entry.SetPrimaryIndex(entry.GetPrimaryIndex() + text.Length);
		}
		isTextCached = false;
	}

	/// <summary>
	/// Appends the newline only when the text has some non-whitespace character, and returns
	/// whether it did.
	/// </summary>
	internal bool AppendNewline()
	{
		if (!string.IsNullOrEmpty(GetText().Trim()))
		{
			textBuilder.Append('\n');
			isTextCached = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inserts line after the last newline, or at lastNewlineIndex when that is set. With empty
	/// text, line becomes the whole text; with no newline found, line is prepended.
	/// </summary>
	internal void ReplaceLastLine(string line)
	{
		if (string.IsNullOrEmpty(GetText()))
		{
			textBuilder = new StringBuilder(line);
			isTextCached = false;
			return;
		}
		int index = -1;
		if (lastNewlineIndex == -1)
		{
			// For "ab\ncd" the search finds index 2, so the result is "ab", then the StringTable
			// string, then line and "cd".
			index = GetText().LastIndexOf('\n');
		}
		else
		{
			// Advances past a run of consecutive newlines so that index ends on the last one;
			// lastNewlineIndex is then cleared and applies to one call only.
			while (lastNewlineIndex < GetText().Length && GetText()[lastNewlineIndex] == '\n')
			{
				lastNewlineIndex++;
			}
			index = lastNewlineIndex - 1;
			lastNewlineIndex = -1;
		}
		if (index == -1)
		{
			textBuilder.Insert(0, line);
			isTextCached = false;
			return;
		}
		// The character at index is dropped and replaced by the StringTable string, and line goes
		// directly in front of the remaining text.
		string head = GetText().Substring(0, index) + StringTable.xjd(-301373166);
		string tail = line + GetText().Substring(index + 1);
		textBuilder = new StringBuilder(head);
		textBuilder.Append(tail);
		isTextCached = false;
	}

	/// <summary>
	/// Marks the cache stale even when count is zero or negative and nothing is appended.
	/// </summary>
	internal void AppendSpaces(int count)
	{
		for (int i = 0; i < count; i++)
		{
			textBuilder.Append(' ');
		}
		isTextCached = false;
	}

	/// <summary>
	/// Keeps the buffer in step with the runs, and counts the run as a link when its key is set.
	/// </summary>
	public void AddRun(StyleEntry entry)
	{
		Add(entry);
		textBuilder.Append(entry.text);
		isTextCached = false;
		if (entry.key != null)
		{
			linkCount++;
		}
	}

	public StyleEntry GetFirstRun()
	{
		return GetVisibleRun(0);
	}

	/// <summary>
	/// Returns the last unlocked run, or null when every run is locked or the list is empty.
	/// </summary>
	public StyleEntry GetLastRun()
	{
		for (int index = base.Count - 1; index >= 0; index--)
		{
			StyleEntry entry = this[index];
			if (!entry.isLocked)
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// position counts only unlocked runs: for [locked, A, locked, B], position 1 returns B, and a
	/// position past the last unlocked run returns null.
	/// </summary>
	public StyleEntry GetVisibleRun(int position)
	{
		int visibleIndex = 0;
		for (int i = 0; i < base.Count; i++)
		{
			StyleEntry entry = this[i];
			if (!entry.isLocked)
			{
				if (visibleIndex == position)
				{
					return entry;
				}
				visibleIndex++;
			}
		}
		return null;
	}

	/// <summary>
	/// After the removal, the buffer is rebuilt from the text of the remaining runs, so text added
	/// outside runs (spaces, newlines, prepended or set text) is dropped.
	/// </summary>
	public void RemoveRunAt(int index)
	{
		StyleEntry entry = this[index];
		RemoveAt(index);
		// linkCount is raised in AddRun when key is set, and lowered here on the same condition.
		if (entry.key != null)
		{
			linkCount--;
		}
		textBuilder.Remove(0, textBuilder.Length);
		foreach (StyleEntry item in this)
		{
			textBuilder.Append(item.text);
		}
		isTextCached = false;
	}

	/// <summary>
	/// The new run is marked as locked, so GetFirstRun, GetLastRun and GetVisibleRun skip it while
	/// its text still counts in the buffer.
	/// </summary>
	public StyleEntry AddTextRun(string text)
	{
		StyleEntry entry = new StyleEntry();
		entry.text = text;
		entry.isLocked = true;
		Add(entry);
		textBuilder.Append(text);
		isTextCached = false;
		return entry;
	}

	/// <summary>
	/// Walks the text one character at a time, adding glyph widths to the current line and keeping
	/// the tallest character height. At each newline the line's height is added to the total and
	/// the widest line is kept. The result is the widest line by the sum of the line heights.
	/// </summary>
	internal SizeF MeasureText(Aspose.Cells.Font defaultFont)
	{
		SizeF result = SizeF.Empty;
		if (IsEmpty())
		{
			return result;
		}
		string text = GetText();
		global::System.Collections.Hashtable childMap = BuildChildMap();
		float lineWidth = 0f;
		float lineHeight = 0f;
		float maxWidth = 0f;
		float totalHeight = 0f;
		int position = 0;
		int runIndex = 0;
		StyleEntry run = ((base.Count > 0) ? this[0] : null);
		for (int i = 0; i < text.Length; i++, position++)
		{
			// Moves to the next run once position passes the current run's start plus length; the
			// runs are assumed to be in text order.
			for (; run != null && position >= run.GetPrimaryIndex() + run.GetSecondaryIndex(); run = ((runIndex < base.Count) ? this[runIndex] : null))
			{
				runIndex++;
			}
			Aspose.Cells.Font runFont;
			// Characters outside every run, or in a run without a font, are measured with
			// defaultFont.
			if (run != null && position >= run.GetPrimaryIndex() && position < run.GetPrimaryIndex() + run.GetSecondaryIndex() && run.GetFont() != null)
			{
				runFont = run.GetFont();
			}
			else
			{
				runFont = defaultFont;
			}
			System.Drawing.Font drawingFont = DrawingUtils.ResolveFont(text[i].ToString(), runFont, null, null);
			// A character whose font cannot be resolved adds neither width nor height.
			if (drawingFont == null)
			{
				continue;
			}
			System.Drawing.FontStyle style = drawingFont.Style;
			float size = drawingFont.Size;
			string fontName = FontCatalog.atnc().amyb(drawingFont.Name);
			string resolvedName = DrawingUtils.SubstituteFontName(text[i].ToString(), fontName, style);
			FontMetrics metrics = FontCatalog.atnc().auca(resolvedName, style, false);
			float charHeight = TextMetrics.GetFontWidthScale(resolvedName, size);
			if (charHeight == 0f)
			{
				// A zero height from GetFontWidthScale falls back to the metrics value scaled by
				// DPI/72; for example, 12 at 96 DPI becomes 16.
				charHeight = metrics.awtt(size) * DpiHelper.GetDpi() / 72f;
			}
			ChildItem child = (ChildItem)childMap[position];
			if (child != null)
			{
				// A child keeps its height once it has a size; the height is filled in only while
				// the size is still empty. The width is recomputed on every pass.
				if (child.bcvp == SizeF.Empty)
				{
					child.bcvp.Height = charHeight;
				}
				child.bcvp.Width = (float)UnitConverter3.PointsScaleToInt(metrics.awtu(child.bcvm, size), UnitConverter3.GetDpi());
				lineWidth += child.bcvp.Width;
				lineHeight = Math.Max(lineHeight, child.bcvp.Height);
				// Consumes the characters the child covers. With bcvn 3 and bcvo 6, skip is 2, and
				// together with the loop increment the next character read is offset 6 of the run.
				int skip = child.bcvo - child.bcvn - 1;
				i += skip;
				position += skip;
			}
			else if (text[i] == '\n')
			{
				totalHeight += lineHeight;
				maxWidth = Math.Max(maxWidth, lineWidth);
				lineWidth = 0f;
				lineHeight = 0f;
			}
			else
			{
				float glyphWidth = metrics.awtt((int)text[i], size, style);
				lineWidth += glyphWidth;
				lineHeight = Math.Max(lineHeight, charHeight);
			}
		}
		// Adds the last line when it does not end with a newline; trailing newlines add nothing
		// further.
		if (lineWidth > 0f || lineHeight > 0f)
		{
			totalHeight += lineHeight;
			maxWidth = Math.Max(maxWidth, lineWidth);
		}
		result.Width = maxWidth;
		result.Height = totalHeight;
		return result;
	}

	/// <summary>
	/// Maps each child to its absolute text position, the run's start plus the child's bcvn. When
	/// two children share a position, the one from the earlier run is kept.
	/// </summary>
	private global::System.Collections.Hashtable BuildChildMap()
	{
		global::System.Collections.Hashtable map = new global::System.Collections.Hashtable();
		if (base.Count == 0)
		{
			return map;
		}
		foreach (StyleEntry entry in this)
		{
			if (entry.children == null)
			{
				continue;
			}
			int start = entry.GetPrimaryIndex();
			foreach (ChildItem child in entry.children)
			{
				int position = start + child.bcvn;
				if (!map.ContainsKey(position))
				{
					map[position] = child;
				}
			}
		}
		return map;
	}
}
