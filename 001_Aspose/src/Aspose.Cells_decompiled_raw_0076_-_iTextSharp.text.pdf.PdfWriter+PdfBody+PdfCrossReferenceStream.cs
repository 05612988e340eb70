/*
 * Reduces double-length binary polynomials, held as arrays of 64-bit words with word 0 holding the
 * lowest bits, modulo a fixed polynomial of the given degree over GF(2), where addition is XOR.
 * PolynomialMultiplier holds the degree, the word counts and one IReductionStep kernel. Its
 * one-operand Multiply and MultiplyRepeated fill a productWords-long scratch buffer from the input
 * with ShiftReducer.bfai, then let the kernel fold that buffer back into Words words at the
 * caller's result offset. Each kernel folds bits at or above degree back onto lower bits, for
 * x^degree + x^term + 1 (pair kernels) or x^degree + x^term3 + x^term2 + x^term1 + 1 (quad
 * kernels), in word-parallel, unrolled or bit-by-bit form. Many kernels overwrite their src buffer
 * while they work, so callers hand them scratch memory.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract partial class PolynomialMultiplier : BinaryField
{
	/// <summary>
	/// Degree of the reduction polynomial; the kernels keep only the bits below this position in
	/// their output.
	/// </summary>
	protected readonly int degree;

	/// <summary>
	/// Number of 64-bit words in an operand or reduced result, taken from
	/// BitSetHelper.WordCount(degree); it is the length handed to bfai and the value Length()
	/// reports.
	/// </summary>
	protected readonly int Words;

	/// <summary>
	/// Scratch length, twice Words, so the double-length value a kernel reads fits in one buffer.
	/// </summary>
	protected readonly int productWords;

	/// <summary>
	/// Reduction step used by every call on this instance; kernels take their own degree and terms
	/// from their constructors, so this kernel should describe the same polynomial as degree.
	/// </summary>
	protected readonly PolynomialMultiplier.IReductionStep kernel;

	/// <summary>
	/// Subclasses supply the two-operand form; each offset marks where an operand or the result
	/// starts in its array.
	/// </summary>
	public abstract void Multiply(ulong[] a, int aOffset, ulong[] b, int bOffset, ulong[] result, int resultOffset);

	/// <summary>
	/// One expand-and-reduce step: bfai fills a fresh productWords-long buffer from Words words of
	/// source, the kernel reduces that buffer into result, and the buffer then goes to
	/// BitSetHelper.FillWords. source and result may be the same array, because source is fully
	/// read into the buffer before the kernel writes result.
	/// </summary>
	public void Multiply(ulong[] source, int sourceOffset, ulong[] result, int resultOffset)
	{
		// A new buffer on each call, so separate calls on one instance share no scratch state.
		ulong[] array = new ulong[this.productWords];
		ShiftReducer.bfai(source, sourceOffset, this.Words, array, 0);
		this.kernel.ReduceInto(array, 0, result, resultOffset);
		// The whole scratch buffer, all productWords words, is passed on once the result has been
		// written.
		BitSetHelper.FillWords(this.productWords, array, 0);
	}

	/// <summary>
	/// Applies the same step count times, feeding each result back in as the next input. Example:
	/// count = 3 gives one step before the loop and two inside it, since --count yields 2 and then
	/// 1 before it reaches 0. result holds the running value, and the one scratch buffer serves
	/// every step.
	/// </summary>
	public void MultiplyRepeated(ulong[] source, int sourceOffset, int count, ulong[] result, int resultOffset)
	{
		// A count of zero or less is rejected before any array is touched.
		if (count < 1)
		{
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301851048), StringTable.xjd(-301851051));
		}
		ulong[] array = new ulong[this.productWords];
		ShiftReducer.bfai(source, sourceOffset, this.Words, array, 0);
		this.kernel.ReduceInto(array, 0, result, resultOffset);
		while (--count > 0)
		{
			// From the second step on, the input is the previous result, read back from result
			// itself.
			ShiftReducer.bfai(result, resultOffset, this.Words, array, 0);
			this.kernel.ReduceInto(array, 0, result, resultOffset);
		}
		BitSetHelper.FillWords(this.productWords, array, 0);
	}

	protected PolynomialMultiplier(int degree, PolynomialMultiplier.IReductionStep kernel)
	{
		this.degree = degree;
		this.Words = BitSetHelper.WordCount(degree);
		// Twice Words, so a value up to twice the operand length fits; a product of two Words-word
		// polynomials needs no more.
		this.productWords = this.Words + this.Words;
		this.kernel = kernel;
	}

	public int Degree()
	{
		return this.degree;
	}

	/// <summary>
	/// Returns the operand length in 64-bit words, not in bits.
	/// </summary>
	public int Length()
	{
		return this.Words;
	}

	/// <summary>
	/// Splits a bit position into a word index and a bit offset inside that 64-bit word. Example:
	/// bit 163 gives word 2 and shift 35, since 163 = 2 * 64 + 35.
	/// </summary>
	private static void SplitBitIndex(int bit, out int word, out int shift)
	{
		word = bit >> 6;
		shift = bit & 63;
	}

	internal static partial class ShiftKernels
	{
		internal sealed partial class ShiftKernelLow : PolynomialMultiplier.IReductionStep
		{
			internal ShiftKernelLow(int degree)
			{
				this.degree = degree;
			}

			private readonly int degree;
		}

		internal sealed partial class ShiftKernelHigh : PolynomialMultiplier.IReductionStep
		{
			internal ShiftKernelHigh(int degree)
			{
				this.degree = degree;
			}

			private readonly int degree;
		}
	}

	internal static partial class QuadKernels
	{
		internal sealed partial class QuadOffsetsA : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsA(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		/// <summary>
		/// Word-parallel reduction modulo x^degree + x^term3 + x^term2 + x^term1 + 1 for any degree
		/// and terms. Each fold XORs one 64-bit chunk of high bits into four places, and each term
		/// touches two words because its shift may straddle a word boundary.
		/// </summary>
		internal sealed class QuadTermReducer : PolynomialMultiplier.IReductionStep
		{
			internal QuadTermReducer(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term1 = this.term1;
				int term2 = this.term2;
				int term3 = this.term3;
				// Each exponent is split once into a word step and a bit shift, so the loop only
				// adds index to precomputed word offsets.
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term1, out int word1, out int shift1);
				PolynomialMultiplier.SplitBitIndex(term2, out int word2, out int shift2);
				PolynomialMultiplier.SplitBitIndex(term3, out int word3, out int shift3);
				// Starts at the chunk holding the top of the value and walks down, so each lower
				// fold reads words that higher folds have already updated. At index = topWord the
				// loop reads word 2 * topWord + 1, so src needs at least 2 * topWord + 2 words
				// past srcOff.
				int index = topWord;
				do
				{
					// high is the 64 bits starting at bit degree + 64 * index, built from two
					// words; C# masks ulong shift counts to their low six bits, so << -topShift
					// shifts left by 64 - topShift. Example: degree 163 gives topWord 2 and
					// topShift 35, and at index 0 high takes the top 29 bits of word 2 followed by
					// the low 35 bits of word 3.
					ulong high = (src[srcOff + index + topWord] >> topShift) | (src[srcOff + index + topWord + 1] << -topShift);
					// x^degree is replaced by 1 + x^term1 + x^term2 + x^term3, so the chunk is
					// added back at offset 0 and at each term's offset.
					src[srcOff + index] ^= high;
					// The << shift and >> -shift pair splits the shifted chunk across two
					// neighbouring words.
					src[srcOff + index + word1] ^= high << shift1;
					src[srcOff + index + word1 + 1] ^= high >> -shift1;
					src[srcOff + index + word2] ^= high << shift2;
					src[srcOff + index + word2 + 1] ^= high >> -shift2;
					src[srcOff + index + word3] ^= high << shift3;
					src[srcOff + index + word3 + 1] ^= high >> -shift3;
				}
				while (--index >= 0);
				// Words below topWord are copied whole; the partial top word is masked next.
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				// Keeps the low topShift bits of word topWord: with topShift 35 the mask is 2^35 -
				// 1, which clears everything from bit degree upward.
				dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsB : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsB(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsC : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsC(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		/// <summary>
		/// Same modulus as QuadTermReducer, but term1 and term2 are used directly as bit shifts, so
		/// this form relies on both lying below 64, in the first word. Only term3 is split into a
		/// word step and a shift.
		/// </summary>
		internal sealed class ExtendedQuadReducer : PolynomialMultiplier.IReductionStep
		{
			internal ExtendedQuadReducer(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term1 = this.term1;
				int term2 = this.term2;
				int term3 = this.term3;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term3, out int word3, out int shift3);
				int index = topWord;
				do
				{
					ulong high = (src[srcOff + index + topWord] >> topShift) | (src[srcOff + index + topWord + 1] << -topShift);
					// Offset 0 and both low terms land in word index; the bits they push past bit
					// 63 go into word index + 1 on the next line.
					src[srcOff + index] ^= high ^ (high << term1) ^ (high << term2);
					src[srcOff + index + 1] ^= (high >> -term1 ^ high >> -term2);
					src[srcOff + index + word3] ^= high << shift3;
					src[srcOff + index + word3 + 1] ^= high >> -shift3;
				}
				while (--index >= 0);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsD : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsD(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		/// <summary>
		/// Whole-word variant: each chunk is read as a single word at index + topWord and no top
		/// word is masked. This gives the same fold as QuadTermReducer only when degree is a
		/// multiple of 64.
		/// </summary>
		internal sealed class TailQuadReducer : PolynomialMultiplier.IReductionStep
		{
			internal TailQuadReducer(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term1 = this.term1;
				int term2 = this.term2;
				int term3 = this.term3;
				int topWord = degree >> 6;
				PolynomialMultiplier.SplitBitIndex(term1, out int word1, out int shift1);
				PolynomialMultiplier.SplitBitIndex(term2, out int word2, out int shift2);
				PolynomialMultiplier.SplitBitIndex(term3, out int word3, out int shift3);
				// Starts one word lower than the masked variants: with degree a multiple of 64,
				// topWord - 1 is the highest chunk a product of two values below degree can fill.
				int index = topWord - 1;
				do
				{
					ulong high = src[srcOff + index + topWord];
					src[srcOff + index] ^= high;
					src[srcOff + index + word1] ^= high << shift1;
					src[srcOff + index + word1 + 1] ^= high >> -shift1;
					src[srcOff + index + word2] ^= high << shift2;
					src[srcOff + index + word2 + 1] ^= high >> -shift2;
					src[srcOff + index + word3] ^= high << shift3;
					src[srcOff + index + word3 + 1] ^= high >> -shift3;
				}
				while (--index >= 0);
				// Exactly topWord words make up the result, with no mask, since degree & 63 is
				// zero here.
				Array.Copy(src, srcOff, dst, dstOff, topWord);
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsE : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsE(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		/// <summary>
		/// Bit-by-bit reduction for the same pentanomial with any degree and terms; it makes one
		/// pass per bit instead of one per word.
		/// </summary>
		internal sealed class BitQuadReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term1 = this.term1;
				int term2 = this.term2;
				int term3 = this.term3;
				// Folds positions 2 * degree - 2 down to degree, the highest a product of two
				// values below degree can set. The descending order lets a bit that a fold sends
				// to degree or above be folded again on a later pass. Example: degree 5 folds bits
				// 8, 7, 6 and 5.
				for (int bit = degree - 2; bit >= 0; bit--)
				{
					PolynomialMultiplier.SplitBitIndex(bit + degree, out int highWord, out int highShift);
					// The source bit is read but not cleared; only bits below degree reach dst, so
					// the high bits left in src do not matter.
					ulong value = (src[srcOff + highWord] >> highShift) & 1UL;
					PolynomialMultiplier.SplitBitIndex(bit, out int word0, out int shift0);
					src[srcOff + word0] ^= value << shift0;
					PolynomialMultiplier.SplitBitIndex(bit + term1, out int word1, out int shift1);
					src[srcOff + word1] ^= value << shift1;
					PolynomialMultiplier.SplitBitIndex(bit + term2, out int word2, out int shift2);
					src[srcOff + word2] ^= value << shift2;
					PolynomialMultiplier.SplitBitIndex(bit + term3, out int word3, out int shift3);
					src[srcOff + word3] ^= value << shift3;
				}
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				// When degree is a multiple of 64, the copy above already holds the whole result
				// and no partial word is written.
				if (topShift != 0)
				{
					dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
				}
			}

			internal BitQuadReducer(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsF : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsF(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}

		internal sealed partial class QuadOffsetsG : PolynomialMultiplier.IReductionStep
		{
			internal QuadOffsetsG(int degree, int term1, int term2, int term3)
			{
				this.degree = degree;
				this.term1 = term1;
				this.term2 = term2;
				this.term3 = term3;
			}

			private readonly int degree;

			private readonly int term1;

			private readonly int term2;

			private readonly int term3;
		}
	}

	internal static partial class PairKernels
	{
		internal sealed partial class PairOffsetsA : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsA(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Whole-word reduction modulo x^degree + x^term + 1: word index + topWord is folded onto
		/// word index and onto the term's offset. Like TailQuadReducer, it matches the masked form
		/// only when degree is a multiple of 64, and it copies exactly topWord words.
		/// </summary>
		internal sealed class PairReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				int topWord = degree >> 6;
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				int index = topWord - 1;
				do
				{
					// Whole words only, because the chunk at index sits at word index + topWord.
					ulong high = src[srcOff + index + topWord];
					src[srcOff + index] ^= high;
					src[srcOff + index + termWord] ^= (high << termShift);
					src[srcOff + index + termWord + 1] ^= (high >> -termShift);
				}
				while (--index >= 0);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
			}

			internal PairReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Trinomial reduction with a partial top word, but the term is used only as a word step:
		/// term &gt;&gt; 6 is kept and its low six bits play no part. The fold matches x^degree +
		/// x^term + 1 only when term is a multiple of 64.
		/// </summary>
		internal sealed class PairCarryReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				int termWord = term >> 6;
				int index = topWord;
				do
				{
					ulong high = (src[srcOff + index + topWord] >> topShift) | (src[srcOff + index + topWord + 1] << -topShift);
					src[srcOff + index] ^= high;
					// The chunk lands on a word boundary at the term's offset, so no shift split
					// is needed.
					src[srcOff + index + termWord] ^= high;
				}
				while (--index >= 0);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
			}

			internal PairCarryReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsB : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsB(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Unrolled trinomial reduction from seven source words into four result words, written for
		/// a degree with topWord 3. The if branch places the term one word up, the else branch two
		/// words up, as for a term in word 2. src is only read, and all the work happens in locals.
		/// </summary>
		internal sealed class FourWordReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				ulong w0 = src[srcOff];
				ulong w1 = src[srcOff + 1];
				ulong w2 = src[srcOff + 2];
				ulong w3 = src[srcOff + 3];
				ulong w4 = src[srcOff + 4];
				ulong w5 = src[srcOff + 5];
				ulong w6 = src[srcOff + 6];
				if (termWord == 1)
				{
					// Highest chunk first: only w6 is read, as there is no eighth word. Its fold
					// goes into w3 and the term's words w4 and w5, and each later carry reads the
					// words just updated.
					ulong carry = w6 >> topShift;
					w3 ^= carry;
					w4 ^= carry << termShift;
					w5 ^= carry >> -termShift;
					carry = w5 >> topShift | w6 << -topShift;
					w2 ^= carry;
					w3 ^= carry << termShift;
					w4 ^= carry >> -termShift;
					carry = w4 >> topShift | w5 << -topShift;
					w1 ^= carry;
					w2 ^= carry << termShift;
					w3 ^= carry >> -termShift;
					carry = w3 >> topShift | w4 << -topShift;
					w0 ^= carry;
					w1 ^= carry << termShift;
					w2 ^= carry >> -termShift;
				}
				else
				{
					ulong carry = w6 >> topShift;
					w3 ^= carry;
					w5 ^= carry << termShift;
					w6 ^= carry >> -termShift;
					carry = w5 >> topShift | w6 << -topShift;
					w2 ^= carry;
					w4 ^= carry << termShift;
					w5 ^= carry >> -termShift;
					carry = w4 >> topShift | w5 << -topShift;
					w1 ^= carry;
					w3 ^= carry << termShift;
					w4 ^= carry >> -termShift;
					carry = w3 >> topShift | w4 << -topShift;
					w0 ^= carry;
					w2 ^= carry << termShift;
					w3 ^= carry >> -termShift;
				}
				// Clears the bits from degree upward in the top result word, as the looped kernels
				// do with their final mask.
				w3 &= ~(ulong.MaxValue << topShift);
				dst[dstOff] = w0;
				dst[dstOff + 1] = w1;
				dst[dstOff + 2] = w2;
				dst[dstOff + 3] = w3;
			}

			internal FourWordReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsC : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsC(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Unrolled trinomial reduction from five source words into three, written for topWord 2
		/// with the term's word step fixed at 1. The first carry comes from w4 alone.
		/// </summary>
		internal sealed class ThreeWordReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				ulong w0 = src[srcOff];
				ulong w1 = src[srcOff + 1];
				ulong w2 = src[srcOff + 2];
				ulong w3 = src[srcOff + 3];
				ulong w4 = src[srcOff + 4];
				ulong carry = w4 >> topShift;
				w2 ^= carry;
				w3 ^= carry << termShift;
				w4 ^= carry >> -termShift;
				carry = (w3 >> topShift | w4 << -topShift);
				w1 ^= carry;
				w2 ^= carry << termShift;
				w3 ^= carry >> -termShift;
				carry = (w2 >> topShift | w3 << -topShift);
				w0 ^= carry;
				w1 ^= carry << termShift;
				w2 ^= carry >> -termShift;
				w2 &= ~(ulong.MaxValue << topShift);
				dst[dstOff] = w0;
				dst[dstOff + 1] = w1;
				dst[dstOff + 2] = w2;
			}

			internal ThreeWordReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsD : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsD(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Same as ThreeWordReducer but reads a sixth word, so the first carry joins w4 and w5 and
		/// high bits held in w5 are folded too.
		/// </summary>
		internal sealed class ThreeWordCarryReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				ulong w0 = src[srcOff];
				ulong w1 = src[srcOff + 1];
				ulong w2 = src[srcOff + 2];
				ulong w3 = src[srcOff + 3];
				ulong w4 = src[srcOff + 4];
				ulong w5 = src[srcOff + 5];
				ulong carry = w4 >> topShift | w5 << -topShift;
				w2 ^= carry;
				w3 ^= carry << termShift;
				w4 ^= carry >> -termShift;
				carry = (w3 >> topShift | w4 << -topShift);
				w1 ^= carry;
				w2 ^= carry << termShift;
				w3 ^= carry >> -termShift;
				carry = (w2 >> topShift | w3 << -topShift);
				w0 ^= carry;
				w1 ^= carry << termShift;
				w2 ^= carry >> -termShift;
				w2 &= ~(ulong.MaxValue << topShift);
				dst[dstOff] = w0;
				dst[dstOff + 1] = w1;
				dst[dstOff + 2] = w2;
			}

			internal ThreeWordCarryReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsE : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsE(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// General word-parallel trinomial reduction, the one-term counterpart of QuadTermReducer,
		/// with the same top-down order, the same src length need and the same final mask.
		/// </summary>
		internal sealed class TailWordReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				int index = topWord;
				do
				{
					ulong high = (src[srcOff + index + topWord] >> topShift) | (src[srcOff + index + topWord + 1] << -topShift);
					src[srcOff + index] ^= high;
					src[srcOff + index + termWord] ^= high << termShift;
					src[srcOff + index + termWord + 1] ^= high >> -termShift;
				}
				while (--index >= 0);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
			}

			internal TailWordReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsF : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsF(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Unrolled like FourWordReducer but reads eight words, so the top carry joins w6 and w7;
		/// the same two branches put the term in word 1 or word 2.
		/// </summary>
		internal sealed class EightWordReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				PolynomialMultiplier.SplitBitIndex(term, out int termWord, out int termShift);
				ulong w0 = src[srcOff];
				ulong w1 = src[srcOff + 1];
				ulong w2 = src[srcOff + 2];
				ulong w3 = src[srcOff + 3];
				ulong w4 = src[srcOff + 4];
				ulong w5 = src[srcOff + 5];
				ulong w6 = src[srcOff + 6];
				ulong w7 = src[srcOff + 7];
				if (termWord == 1)
				{
					ulong carry = (w6 >> topShift | w7 << -topShift);
					w3 ^= carry;
					w4 ^= carry << termShift;
					w5 ^= carry >> -termShift;
					carry = (w5 >> topShift | w6 << -topShift);
					w2 ^= carry;
					w3 ^= carry << termShift;
					w4 ^= carry >> -termShift;
					carry = (w4 >> topShift | w5 << -topShift);
					w1 ^= carry;
					w2 ^= carry << termShift;
					w3 ^= carry >> -termShift;
					carry = (w3 >> topShift | w4 << -topShift);
					w0 ^= carry;
					w1 ^= carry << termShift;
					w2 ^= carry >> -termShift;
				}
				else
				{
					ulong carry = (w6 >> topShift | w7 << -topShift);
					w3 ^= carry;
					w5 ^= carry << termShift;
					w6 ^= carry >> -termShift;
					carry = (w5 >> topShift | w6 << -topShift);
					w2 ^= carry;
					w4 ^= carry << termShift;
					w5 ^= carry >> -termShift;
					carry = (w4 >> topShift | w5 << -topShift);
					w1 ^= carry;
					w3 ^= carry << termShift;
					w4 ^= carry >> -termShift;
					carry = (w3 >> topShift | w4 << -topShift);
					w0 ^= carry;
					w2 ^= carry << termShift;
					w3 ^= carry >> -termShift;
				}
				w3 &= ~(ulong.MaxValue << topShift);
				dst[dstOff] = w0;
				dst[dstOff + 1] = w1;
				dst[dstOff + 2] = w2;
				dst[dstOff + 3] = w3;
			}

			internal EightWordReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		internal sealed partial class PairOffsetsG : PolynomialMultiplier.IReductionStep
		{
			internal PairOffsetsG(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}

		/// <summary>
		/// Bit-by-bit trinomial reduction: each position from 2 * degree - 2 down to degree is
		/// XORed back at offset 0 and at offset term, working from the top down.
		/// </summary>
		internal sealed class BitTailReducer : PolynomialMultiplier.IReductionStep
		{
			public void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff)
			{
				int degree = this.degree;
				int term = this.term;
				for (int bit = degree - 2; bit >= 0; bit--)
				{
					PolynomialMultiplier.SplitBitIndex(bit + degree, out int highWord, out int highShift);
					ulong value = (src[srcOff + highWord] >> highShift) & 1UL;
					PolynomialMultiplier.SplitBitIndex(bit, out int word0, out int shift0);
					src[srcOff + word0] ^= value << shift0;
					PolynomialMultiplier.SplitBitIndex(bit + term, out int termWord, out int termShift);
					src[srcOff + termWord] ^= value << termShift;
				}
				PolynomialMultiplier.SplitBitIndex(degree, out int topWord, out int topShift);
				Array.Copy(src, srcOff, dst, dstOff, topWord);
				if (topShift != 0)
				{
					dst[dstOff + topWord] = (src[srcOff + topWord] & ~(ulong.MaxValue << topShift));
				}
			}

			internal BitTailReducer(int degree, int term)
			{
				this.degree = degree;
				this.term = term;
			}

			private readonly int degree;

			private readonly int term;
		}
	}

	/// <summary>
	/// Contract for a kernel: read a double-length value from src at srcOff and write the value
	/// reduced below bit degree to dst at dstOff. Several implementations also overwrite src while
	/// working, so src should not be an array the caller still needs.
	/// </summary>
	internal interface IReductionStep
	{
		void ReduceInto(ulong[] src, int srcOff, ulong[] dst, int dstOff);
	}
}
