/*
 * Builds HMAC on top of HashEngine. SetKey turns the key into one block, XORs it into the inner
 * and outer pads, and keeps engine states taken after each pad is absorbed. Append feeds message
 * bytes, and FinalizeHash runs the outer pass and puts the inner state back, so the same key can
 * sign again. SetKey must come before Append.
 */
using System;

internal sealed class HmacState
{
	private readonly int hashSize;

	private readonly int blockSize;

	private HashEngine innerState;

	private HashEngine outerState;

	private readonly byte[] innerPad;

	private readonly byte[] outerPad;

	private readonly HashEngine digest = new HashEngine();

	public HmacState()
	{
		hashSize = digest.gqq();
		blockSize = digest.lgb();
		innerPad = new byte[blockSize];
		// The extra hashSize bytes hold the inner digest, written at offset blockSize by
		// FinalizeHash.
		outerPad = new byte[blockSize + hashSize];
	}

	public void SetKey(byte[] key)
	{
		digest.lgd();
		int num = key.Length;
		// A key longer than one block is hashed first, and then only its hashSize-byte digest is
		// used as the key.
		if (num > blockSize)
		{
			digest.gqp(key, 0, num);
			digest.lge(innerPad, 0);
			num = hashSize;
		}
		else
		{
			Array.Copy(key, 0, innerPad, 0, num);
		}
		Array.Clear(innerPad, num, blockSize - num);
		Array.Copy(innerPad, 0, outerPad, 0, blockSize);
		XorPad(innerPad, blockSize, 54);
		XorPad(outerPad, blockSize, 92);
		outerState = digest.lgc();
		outerState.gqp(outerPad, 0, blockSize);
		digest.gqp(innerPad, 0, innerPad.Length);
		innerState = digest.lgc();
	}

	public int GetHashSize()
	{
		return hashSize;
	}

	public void Append(byte[] data, int offset, int length)
	{
		digest.gqp(data, offset, length);
	}

	public int FinalizeHash(byte[] output, int offset)
	{
		digest.lge(outerPad, blockSize);
		digest.gqq(outerState);
		digest.gqp(outerPad, blockSize, digest.gqq());
		int result = digest.lge(output, offset);
		// Clears the inner digest out of the outer buffer once the result has been written.
		Array.Clear(outerPad, blockSize, hashSize);
		digest.gqq(innerState);
		return result;
	}

	private static void XorPad(byte[] pad, int length, byte value)
	{
		for (int i = 0; i < length; i++)
		{
			pad[i] = (byte)(pad[i] ^ value);
		}
	}
}
