/*
 * Computes a SHA-512/t digest truncated to a bit length the caller chooses, with its own initial
 * state. The constructor validates the length, then derives the initial hash words by hashing a
 * fixed byte sequence plus the length's decimal digits from fixed starting words, and saves the
 * result. Flush resets the base state and restores those saved words. DoFinal pads, writes only
 * digestLength bytes of the eight 64-bit words most significant first, and then resets. Context
 * copies both the running state and the saved initial words.
 */
using System;

internal sealed class Sha512tDigest : Sha512Digest
{
	private readonly int digestLength;

	private ulong initialA;

	private ulong initialB;

	private ulong initialC;

	private ulong initialD;

	private ulong initialE;

	private ulong initialF;

	private ulong initialG;

	private ulong initialH;

	/// <summary>
	/// Accepts bit lengths below 512 that are multiples of 8, except 384. For example, 256 gives
	/// digestLength 32 and the digits 2, 5, 6 in the initial-state derivation.
	/// </summary>
	public Sha512tDigest(int bitLength)
	{
		if (bitLength >= 512)
		{
			throw new ArgumentException(StringTable.xjd(-301819634), StringTable.xjd(-301819529));
		}
		if (bitLength % 8 != 0)
		{
			throw new ArgumentException(StringTable.xjd(-301819540), StringTable.xjd(-301819582));
		}
		if (bitLength == 384)
		{
			throw new ArgumentException(StringTable.xjd(-301818177), StringTable.xjd(-301818224));
		}
		digestLength = bitLength / 8;
		ComputeInitialState(digestLength * 8);
		// ComputeInitialState leaves input processed and padding applied, so Flush is needed to
		// reset the base state and load the saved words.
		Flush();
	}

	public Sha512tDigest(Sha512tDigest other)
		: base(other)
	{
		digestLength = other.digestLength;
		Context(other);
	}

	public override string AlgorithmName()
	{
		return StringTable.xjd(-301818227) + (digestLength * 8).ToString();
	}

	public override int Position()
	{
		return digestLength;
	}

	public override int DoFinal(byte[] output, int offset)
	{
		FinishPadding();
		// Each word gets only the bytes still owed after the earlier words. With digestLength 28,
		// HashD gets length 4 and writes only its high 32 bits, while HashE through HashH get
		// negative lengths and write nothing.
		UInt64ToBigEndian(HashA, output, offset, digestLength);
		UInt64ToBigEndian(HashB, output, offset + 8, digestLength - 8);
		UInt64ToBigEndian(HashC, output, offset + 16, digestLength - 16);
		UInt64ToBigEndian(HashD, output, offset + 24, digestLength - 24);
		UInt64ToBigEndian(HashE, output, offset + 32, digestLength - 32);
		UInt64ToBigEndian(HashF, output, offset + 40, digestLength - 40);
		UInt64ToBigEndian(HashG, output, offset + 48, digestLength - 48);
		UInt64ToBigEndian(HashH, output, offset + 56, digestLength - 56);
		Flush();
		return digestLength;
	}

	public override void Flush()
	{
		base.Flush();
		HashA = initialA;
		HashB = initialB;
		HashC = initialC;
		HashD = initialD;
		HashE = initialE;
		HashF = initialF;
		HashG = initialG;
		HashH = initialH;
	}

	private void ComputeInitialState(int bitLength)
	{
		HashA = 14964410163792538797uL;
		HashB = 2216346199247487646uL;
		HashC = 11082046791023156622uL;
		HashD = 65953792586715988uL;
		HashE = 17630457682085488500uL;
		HashF = 4512832404995164602uL;
		HashG = 13413544941332994254uL;
		HashH = 18322165818757711068uL;
		ProcessByte(83);
		ProcessByte(72);
		ProcessByte(65);
		ProcessByte(45);
		ProcessByte(53);
		ProcessByte(49);
		ProcessByte(50);
		ProcessByte(47);
		// Each digit is emitted as its ASCII character by adding 48. A length of 224 yields the
		// bytes for 2, 2, 4.
		if (bitLength > 100)
		{
			ProcessByte((byte)(bitLength / 100 + 48));
			bitLength %= 100;
			ProcessByte((byte)(bitLength / 10 + 48));
			bitLength %= 10;
			ProcessByte((byte)(bitLength + 48));
		}
		else if (bitLength > 10)
		{
			ProcessByte((byte)(bitLength / 10 + 48));
			bitLength %= 10;
			ProcessByte((byte)(bitLength + 48));
		}
		else
		{
			ProcessByte((byte)(bitLength + 48));
		}
		// The padded state after this input becomes the saved initial state.
		FinishPadding();
		initialA = HashA;
		initialB = HashB;
		initialC = HashC;
		initialD = HashD;
		initialE = HashE;
		initialF = HashF;
		initialG = HashG;
		initialH = HashH;
	}

	/// <summary>
	/// The high half is written first, and the low half only when more than four bytes are wanted.
	/// </summary>
	private static void UInt64ToBigEndian(ulong value, byte[] output, int offset, int length)
	{
		if (length > 0)
		{
			UInt32ToBigEndian((uint)(value >> 32), output, offset, length);
			if (length > 4)
			{
				UInt32ToBigEndian((uint)value, output, offset + 4, length - 4);
			}
		}
	}

	private static void UInt32ToBigEndian(uint value, byte[] output, int offset, int length)
	{
		// Writes the first min(4, length) bytes with byte 0 most significant. With length 2, only
		// the top 16 bits are stored.
		int index = Math.Min(4, length);
		while (--index >= 0)
		{
			int shift = 8 * (3 - index);
			output[offset + index] = (byte)(value >> shift);
		}
	}

	public override CounterModeCipher Context()
	{
		return new Sha512tDigest(this);
	}

	public override void Context(CounterModeCipher other)
	{
		Sha512tDigest source = (Sha512tDigest)other;
		// Instances with different output lengths cannot exchange state, so this throws instead.
		if (digestLength != source.digestLength)
		{
			throw new StrictCastException(StringTable.xjd(-301818114));
		}
		CopyStateFrom(source);
		initialA = source.initialA;
		initialB = source.initialB;
		initialC = source.initialC;
		initialD = source.initialD;
		initialE = source.initialE;
		initialF = source.initialF;
		initialG = source.initialG;
		initialH = source.initialH;
	}
}
