/*
 * Fixed-width multiword integer helpers over little-endian uint arrays, with word 0 least
 * significant. Every loop runs through index top, so operands hold top+1 words and any carry or
 * borrow out of the top word is dropped. The add and subtract routines update two arrays in one
 * pass with two independent carries, shifting the added or subtracted operand left first. A shift
 * splits into a whole-word part (shift >> 5) and a bit part (shift & 31). The bit-length and
 * comparison helpers scan from the top word down.
 */
using System;

#pragma warning disable 1591

internal static class BigIntMath
{
	/// <summary>
	/// Computes accumulator += addend &lt;&lt; shift and target += (old accumulator &lt;&lt; shift)
	/// + (new accumulator &lt;&lt; shift), modulo 2^(32*(top+1)). Example with shift 0 and one
	/// word: target 1, accumulator 5 and addend 3 give accumulator 8 and target 1 + 5 + 8 = 14.
	/// scratch is only written when shift is 32 or more.
	/// </summary>
	internal static void AddInPlace(int top, int shift, uint[] target, uint[] addend, uint[] accumulator, uint[] scratch)
	{
		// carry belongs to target and accumulatorCarry to accumulator; after each word is stored,
		// each keeps the bits above 32 and feeds them into the next word.
		ulong carry = 0uL;
		ulong accumulatorCarry = 0uL;
		if (shift == 0)
		{
			for (int index = 0; index <= top; index++)
			{
				// The old accumulator word reaches target before the accumulator word is replaced,
				// and the new word after, so both versions are added.
				uint word = accumulator[index];
				carry += target[index];
				carry += word;
				accumulatorCarry += word;
				accumulatorCarry += addend[index];
				word = (uint)accumulatorCarry;
				accumulatorCarry >>= 32;
				accumulator[index] = word;
				carry += word;
				target[index] = (uint)carry;
				carry >>= 32;
			}
		}
		else if (shift < 32)
		{
			uint previousOld = 0u;
			uint previousNew = 0u;
			uint previousAddend = 0u;
			for (int index = 0; index <= top; index++)
			{
				uint oldWord = accumulator[index];
				// For uint, C# masks the shift count to five bits, so >> -shift acts as >> (32 -
				// shift) and brings in the high bits of the previous word. The previous word
				// starts at zero, so nothing enters word 0.
				uint shiftedOld = (oldWord << shift) | (previousOld >> -shift);
				previousOld = oldWord;
				carry += target[index];
				carry += shiftedOld;
				uint addendWord = addend[index];
				uint shiftedAddend = (addendWord << shift) | (previousAddend >> -shift);
				previousAddend = addendWord;
				// The accumulator itself is updated unshifted; only the addend is shifted into it.
				accumulatorCarry += oldWord;
				accumulatorCarry += shiftedAddend;
				uint newWord = (uint)accumulatorCarry;
				accumulatorCarry >>= 32;
				accumulator[index] = newWord;
				uint shiftedNew = (newWord << shift) | (previousNew >> -shift);
				previousNew = newWord;
				carry += shiftedNew;
				target[index] = (uint)carry;
				carry >>= 32;
			}
		}
		else
		{
			// The accumulator is overwritten at index while its shifted old value is read at index
			// - wordShift, so the old low words are saved first. The loop never reads scratch past
			// top - 1, so top words are enough.
			Array.Copy(accumulator, 0, scratch, 0, top);
			int wordShift = shift >> 5;
			int bitShift = shift & 0x1F;
			if (bitShift == 0)
			{
				// Words below wordShift receive nothing shifted, so neither target nor accumulator
				// changes there.
				for (int index = wordShift; index <= top; index++)
				{
					carry += target[index];
					carry += scratch[index - wordShift];
					accumulatorCarry += accumulator[index];
					accumulatorCarry += addend[index - wordShift];
					accumulator[index] = (uint)accumulatorCarry;
					accumulatorCarry >>= 32;
					// Index - wordShift was either updated in an earlier step or lies below
					// wordShift, where the accumulator is unchanged, so this reads the new
					// accumulator value.
					carry += accumulator[index - wordShift];
					target[index] = (uint)carry;
					carry >>= 32;
				}
			}
			else
			{
				uint previousOld = 0u;
				uint previousNew = 0u;
				uint previousAddend = 0u;
				for (int index = wordShift; index <= top; index++)
				{
					uint oldWord = scratch[index - wordShift];
					uint shiftedOld = (oldWord << bitShift) | (previousOld >> -bitShift);
					previousOld = oldWord;
					carry += target[index];
					carry += shiftedOld;
					uint addendWord = addend[index - wordShift];
					uint shiftedAddend = (addendWord << bitShift) | (previousAddend >> -bitShift);
					previousAddend = addendWord;
					accumulatorCarry += accumulator[index];
					accumulatorCarry += shiftedAddend;
					accumulator[index] = (uint)accumulatorCarry;
					accumulatorCarry >>= 32;
					uint newWord = accumulator[index - wordShift];
					uint shiftedNew = (newWord << bitShift) | (previousNew >> -bitShift);
					previousNew = newWord;
					carry += shiftedNew;
					target[index] = (uint)carry;
					carry >>= 32;
				}
			}
		}
	}

	/// <summary>
	/// Adds firstAddend &lt;&lt; shift to first and secondAddend &lt;&lt; shift to second in one
	/// pass, with separate carries. Words below shift &gt;&gt; 5 are untouched.
	/// </summary>
	internal static void AddShiftedInPlace(int top, int shift, uint[] first, uint[] second, uint[] firstAddend, uint[] secondAddend)
	{
		ulong firstCarry = 0uL;
		ulong secondCarry = 0uL;
		int wordShift = shift >> 5;
		int bitShift = shift & 0x1F;
		if (bitShift == 0)
		{
			for (int index = wordShift; index <= top; index++)
			{
				firstCarry += first[index];
				secondCarry += second[index];
				firstCarry += firstAddend[index - wordShift];
				secondCarry += secondAddend[index - wordShift];
				first[index] = (uint)firstCarry;
				firstCarry >>= 32;
				second[index] = (uint)secondCarry;
				secondCarry >>= 32;
			}
			return;
		}
		uint previousFirst = 0u;
		uint previousSecond = 0u;
		for (int index = wordShift; index <= top; index++)
		{
			uint firstWord = firstAddend[index - wordShift];
			uint secondWord = secondAddend[index - wordShift];
			uint shiftedFirst = (firstWord << bitShift) | (previousFirst >> -bitShift);
			uint shiftedSecond = (secondWord << bitShift) | (previousSecond >> -bitShift);
			previousFirst = firstWord;
			previousSecond = secondWord;
			firstCarry += first[index];
			secondCarry += second[index];
			firstCarry += shiftedFirst;
			secondCarry += shiftedSecond;
			first[index] = (uint)firstCarry;
			firstCarry >>= 32;
			second[index] = (uint)secondCarry;
			secondCarry >>= 32;
		}
	}

	/// <summary>
	/// Reads the words as two's complement: sign is 0 or 0xFFFFFFFF, taken from an arithmetic shift
	/// of the top word. High words equal to sign are skipped, stopping at word 0. The result is
	/// that index * 32 plus BitOperations.BitLength of the word XORed with sign.
	/// </summary>
	internal static int HighestBitSigned(int top, uint[] words)
	{
		int index;
		uint sign = (uint)((int)words[top] >> 31);
		for (index = top; index > 0 && words[index] == sign; index--)
		{
		}
		return index * 32 + BitOperations.BitLength(words[index] ^ sign);
	}

	/// <summary>
	/// The unsigned counterpart skips zero high words but stops at word 0.
	/// </summary>
	internal static int BitLength(int top, uint[] words)
	{
		int index;
		for (index = top; index > 0 && words[index] == 0; index--)
		{
		}
		return index * 32 + BitOperations.BitLength(words[index]);
	}

	/// <summary>
	/// Unsigned comparison from word top down, where the first differing word decides; equal arrays
	/// return false. Example: left [9, 1] and right [0, 2] with top 1 returns true at word 1
	/// without looking at word 0.
	/// </summary>
	internal static bool IsLessThan(int top, uint[] left, uint[] right)
	{
		int index = top;
		while (true)
		{
			if (left[index] < right[index])
			{
				return true;
			}
			if (left[index] > right[index])
			{
				break;
			}
			int next = index - 1;
			index = next;
			if (next < 0)
			{
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Subtracting mirror of AddInPlace: accumulator -= subtrahend &lt;&lt; shift and target -=
	/// (old accumulator &lt;&lt; shift) + (new accumulator &lt;&lt; shift).
	/// </summary>
	internal static void SubtractInPlace(int top, int shift, uint[] target, uint[] subtrahend, uint[] accumulator, uint[] scratch)
	{
		// Carries are signed: after a borrow the value is negative, and the arithmetic >> 32 turns
		// it into -1, which the next word then absorbs.
		long carry = 0L;
		long accumulatorCarry = 0L;
		if (shift == 0)
		{
			for (int index = 0; index <= top; index++)
			{
				uint word = accumulator[index];
				carry += target[index];
				carry -= word;
				accumulatorCarry += word;
				accumulatorCarry -= subtrahend[index];
				word = (uint)accumulatorCarry;
				accumulatorCarry >>= 32;
				accumulator[index] = word;
				carry -= word;
				target[index] = (uint)carry;
				carry >>= 32;
			}
		}
		else if (shift < 32)
		{
			uint previousOld = 0u;
			uint previousNew = 0u;
			uint previousSubtrahend = 0u;
			for (int index = 0; index <= top; index++)
			{
				uint oldWord = accumulator[index];
				uint shiftedOld = (oldWord << shift) | (previousOld >> -shift);
				previousOld = oldWord;
				carry += target[index];
				carry -= shiftedOld;
				uint subtrahendWord = subtrahend[index];
				uint shiftedSubtrahend = (subtrahendWord << shift) | (previousSubtrahend >> -shift);
				previousSubtrahend = subtrahendWord;
				accumulatorCarry += oldWord;
				accumulatorCarry -= shiftedSubtrahend;
				uint newWord = (uint)accumulatorCarry;
				accumulatorCarry >>= 32;
				accumulator[index] = newWord;
				uint shiftedNew = (newWord << shift) | (previousNew >> -shift);
				previousNew = newWord;
				carry -= shiftedNew;
				target[index] = (uint)carry;
				carry >>= 32;
			}
		}
		else
		{
			Array.Copy(accumulator, 0, scratch, 0, top);
			int wordShift = shift >> 5;
			int bitShift = shift & 0x1F;
			if (bitShift == 0)
			{
				for (int index = wordShift; index <= top; index++)
				{
					carry += target[index];
					carry -= scratch[index - wordShift];
					accumulatorCarry += accumulator[index];
					accumulatorCarry -= subtrahend[index - wordShift];
					accumulator[index] = (uint)accumulatorCarry;
					accumulatorCarry >>= 32;
					carry -= accumulator[index - wordShift];
					target[index] = (uint)carry;
					carry >>= 32;
				}
			}
			else
			{
				uint previousOld = 0u;
				uint previousNew = 0u;
				uint previousSubtrahend = 0u;
				for (int index = wordShift; index <= top; index++)
				{
					uint oldWord = scratch[index - wordShift];
					uint shiftedOld = (oldWord << bitShift) | (previousOld >> -bitShift);
					previousOld = oldWord;
					carry += target[index];
					carry -= shiftedOld;
					uint subtrahendWord = subtrahend[index - wordShift];
					uint shiftedSubtrahend = (subtrahendWord << bitShift) | (previousSubtrahend >> -bitShift);
					previousSubtrahend = subtrahendWord;
					accumulatorCarry += accumulator[index];
					accumulatorCarry -= shiftedSubtrahend;
					accumulator[index] = (uint)accumulatorCarry;
					accumulatorCarry >>= 32;
					uint newWord = accumulator[index - wordShift];
					uint shiftedNew = (newWord << bitShift) | (previousNew >> -bitShift);
					previousNew = newWord;
					carry -= shiftedNew;
					target[index] = (uint)carry;
					carry >>= 32;
				}
			}
		}
	}

	/// <summary>
	/// Subtracts firstSubtrahend &lt;&lt; shift from first and secondSubtrahend &lt;&lt; shift from
	/// second, with borrows carried as signed longs.
	/// </summary>
	internal static void SubtractShiftedInPlace(int top, int shift, uint[] first, uint[] second, uint[] firstSubtrahend, uint[] secondSubtrahend)
	{
		long firstCarry = 0L;
		long secondCarry = 0L;
		int wordShift = shift >> 5;
		int bitShift = shift & 0x1F;
		if (bitShift == 0)
		{
			for (int index = wordShift; index <= top; index++)
			{
				firstCarry += first[index];
				secondCarry += second[index];
				firstCarry -= firstSubtrahend[index - wordShift];
				secondCarry -= secondSubtrahend[index - wordShift];
				first[index] = (uint)firstCarry;
				firstCarry >>= 32;
				second[index] = (uint)secondCarry;
				secondCarry >>= 32;
			}
			return;
		}
		uint previousFirst = 0u;
		uint previousSecond = 0u;
		for (int index = wordShift; index <= top; index++)
		{
			uint firstWord = firstSubtrahend[index - wordShift];
			uint secondWord = secondSubtrahend[index - wordShift];
			uint shiftedFirst = (firstWord << bitShift) | (previousFirst >> -bitShift);
			uint shiftedSecond = (secondWord << bitShift) | (previousSecond >> -bitShift);
			previousFirst = firstWord;
			previousSecond = secondWord;
			firstCarry += first[index];
			secondCarry += second[index];
			firstCarry -= shiftedFirst;
			secondCarry -= shiftedSecond;
			first[index] = (uint)firstCarry;
			firstCarry >>= 32;
			second[index] = (uint)secondCarry;
			secondCarry >>= 32;
		}
	}

	/// <summary>
	/// Only the references are exchanged; the contents of each array stay where they are.
	/// </summary>
	internal static void Swap(ref uint[] left, ref uint[] right)
	{
		uint[] temp = left;
		left = right;
		right = temp;
	}
}
