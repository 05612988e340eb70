/*
 * Derives a byte layout from a level of 2, 3 or 4, and drives key generation, sealing and opening
 * through CipherCore2. Seal fills a buffer with generated keys, stores a digest of the region
 * starting at the body offset, and ends with the second half of the seed; VerifyTag recomputes and
 * compares that digest. OpenBlock derives a 32-byte secret and an encrypted output from a seed and
 * the key's leading bytes. OpenRecord decrypts, re-encrypts to compare with the input, and on
 * mismatch swaps in a digest of the stored seed half and the input, without branching on the
 * comparison.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SecretBoxCipher
{
	private readonly CipherCore2 core;

	private int variant;

	private int frameSize;

	private int suffixLength;

	private int bodyLength;

	private int prefixLength;

	private int headerLength;

	private int bodyOffset;

	private int outputSize;

	private int payloadSize;

	/// <summary>
	/// For level 2 the sizes are frame 768, header 800, body 640, payload 768 and output 768 + 800
	/// + 64 = 1632. Level 3 gives output 2400 and level 4 gives 3168. Any other level throws
	/// ArgumentException.
	/// </summary>
	internal SecretBoxCipher(int level)
	{
		SetVariant(level);
		switch (level)
		{
		case 2:
			SetPrefixLength(3);
			SetSuffixLength(128);
			SetBodyLength(GetVariant() * 320);
			break;
		case 3:
			SetPrefixLength(2);
			SetSuffixLength(128);
			SetBodyLength(GetVariant() * 320);
			break;
		case 4:
			SetPrefixLength(2);
			SetSuffixLength(160);
			SetBodyLength(GetVariant() * 352);
			break;
		default:
			throw new ArgumentException(StringTable.GetString(-301807222) + level + StringTable.GetString(-301807232), StringTable.GetString(-301807131));
		}
		SetFrameSize(level * 384);
		SetHeaderLength(GetFrameSize() + 32);
		SetBodyOffset(GetFrameSize());
		SetPayloadSize(GetBodyLength() + GetSuffixLength());
		SetOutputSize(GetBodyOffset() + GetHeaderLength() + 64);
		core = new CipherCore2(this);
	}

	internal int GetVariant()
	{
		return variant;
	}

	private void SetVariant(int value)
	{
		variant = value;
	}

	internal int GetFrameSize()
	{
		return frameSize;
	}

	private void SetFrameSize(int value)
	{
		frameSize = value;
	}

	internal int GetSuffixLength()
	{
		return suffixLength;
	}

	private void SetSuffixLength(int value)
	{
		suffixLength = value;
	}

	internal int GetBodyLength()
	{
		return bodyLength;
	}

	private void SetBodyLength(int value)
	{
		bodyLength = value;
	}

	internal int GetPrefixLength()
	{
		return prefixLength;
	}

	private void SetPrefixLength(int value)
	{
		prefixLength = value;
	}

	internal int GetHeaderLength()
	{
		return headerLength;
	}

	private void SetHeaderLength(int value)
	{
		headerLength = value;
	}

	internal int GetBodyOffset()
	{
		return bodyOffset;
	}

	private void SetBodyOffset(int value)
	{
		bodyOffset = value;
	}

	internal int GetTagLength()
	{
		return GetHeaderLength();
	}

	internal int GetOutputSize()
	{
		return outputSize;
	}

	private void SetOutputSize(int value)
	{
		outputSize = value;
	}

	internal int GetPayloadSize()
	{
		return payloadSize;
	}

	private void SetPayloadSize(int value)
	{
		payloadSize = value;
	}

	/// <summary>
	/// The digest covers level*384 + 32 bytes from offset level*384, the same region Seal hashes.
	/// It is compared with the 32 bytes at level*768 + 32, which equals output size minus 64, where
	/// Seal stored it.
	/// </summary>
	internal bool VerifyTag(byte[] key)
	{
		int level = GetVariant();
		int publicOffset = level * 384;
		int hashOffset = level * 768;
		byte[] digest = new byte[32];
		ComputeDigest(key, publicOffset, publicOffset + 32, digest, 0);
		return ArrayCopier.RangesEqual(32, digest, 0, key, hashOffset + 32);
	}

	internal bool IsAuthentic(byte[] data)
	{
		return ByteComparer.Compare(this, data) < 0;
	}

	internal void SplitKeyMaterial(RandomSource3 random, out byte[] seed, out byte[] output)
	{
		seed = RandomSource3.NextBytes(random, 64);
		Seal(seed, out output);
	}

	/// <summary>
	/// seed needs at least 64 bytes. Its bytes 32 to 63 become the last 32 bytes of output, which
	/// OpenRecord digests as fallback input.
	/// </summary>
	internal void Seal(byte[] seed, out byte[] output)
	{
		output = new byte[GetOutputSize()];
		core.GenerateKeys(seed, output);
		ComputeDigest(output, GetBodyOffset(), GetHeaderLength(), output, GetOutputSize() - 64);
		Array.Copy(seed, 32, output, GetOutputSize() - 32, 32);
	}

	internal static void ComputeHmac(byte[] input, byte[] output)
	{
		WriteDigest(new BufferWriter(512), input, 0, input.Length, output, 0);
	}

	private static void ComputeDigest(byte[] input, int offset, int count, byte[] output, int outputOffset)
	{
		WriteDigest(new BufferWriter(256), input, offset, count, output, outputOffset);
	}

	private static void WriteDigest(BufferWriter writer, byte[] input, int offset, int count, byte[] output, int outputOffset)
	{
		writer.WriteBytes(input, offset, count);
		writer.ReadBytes(output, outputOffset);
	}

	/// <summary>
	/// data needs payloadSize bytes from offset. mismatchMask is -1 when the re-encryption differs
	/// from data and 0 when it matches. Only the first 32 bytes of derived reach output.
	/// </summary>
	internal void OpenRecord(byte[] key, byte[] data, int offset, byte[] output, int outputOffset)
	{
		byte[] message = new byte[64];
		core.Decrypt(data, offset, key, message);
		// Appends the digest Seal stored over the header region, the counterpart of the digest
		// OpenBlock takes of its key.
		Array.Copy(key, GetOutputSize() - 64, message, 32, 32);
		byte[] derived = new byte[64];
		ComputeHmac(message, derived);
		byte[] reencrypted = new byte[GetPayloadSize()];
		core.Encrypt(key, GetBodyOffset(), message, 0, derived, 32, reencrypted, 0);
		int mismatchMask = ~ConstantTimeEquals(GetPayloadSize(), reencrypted, 0, data, offset);
		byte[] fallback = new byte[32];
		SizedDigest digest = new SizedDigest(256);
		digest.WriteBytes(key, GetOutputSize() - 32, 32);
		digest.WriteBytes(data, offset, GetPayloadSize());
		digest.ReadBlock(fallback, 0, 32);
		ConditionalCopy(derived, fallback, 32, mismatchMask);
		Array.Copy(derived, 0, output, outputOffset, 32);
	}

	/// <summary>
	/// message is the first 32 seed bytes plus a digest of the first headerLength bytes of key. Its
	/// 64 derived bytes split into a 32-byte secret and 32 bytes fed to the encryption.
	/// </summary>
	internal void OpenBlock(byte[] key, byte[] seed, byte[] output, int outputOffset, byte[] secret, int secretOffset)
	{
		byte[] message = new byte[64];
		byte[] derived = new byte[64];
		Array.Copy(seed, 0, message, 0, 32);
		ComputeDigest(key, 0, GetTagLength(), message, 32);
		ComputeHmac(message, derived);
		core.Encrypt(key, 0, message, 0, derived, 32, output, outputOffset);
		Array.Copy(derived, 0, secret, secretOffset, 32);
	}

	/// <summary>
	/// Replaces target with source byte by byte when mask is -1 and leaves it unchanged when mask
	/// is 0, using XOR and AND instead of a branch. The attributes keep the JIT from inlining or
	/// optimizing it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	private static void ConditionalCopy(byte[] target, byte[] source, int count, int mask)
	{
		for (int j = 0; j < count; j++)
		{
			int current = target[j];
			int difference = current ^ source[j];
			current ^= difference & mask;
			target[j] = (byte)current;
		}
	}

	/// <summary>
	/// Returns -1 for equal ranges and 0 otherwise. ORing the byte XORs makes difference 0 only
	/// when every pair matches, and at most 255 otherwise. (difference - 1) &gt;&gt; 31 is then -1
	/// for 0 and 0 for 1 to 255.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static int ConstantTimeEquals(int count, byte[] left, int leftOffset, byte[] right, int rightOffset)
	{
		int difference = 0;
		for (int j = 0; j < count; j++)
		{
			difference |= left[leftOffset + j] ^ right[rightOffset + j];
		}
		difference |= difference >> 16;
		difference &= 65535;
		return (difference - 1) >> 31;
	}
}
