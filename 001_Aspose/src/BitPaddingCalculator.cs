/*
 * Sizes and runs a modular-exponentiation step for an RsaKeyParameters key. Initialize must run
 * first: it stores the key and derives the input (start) and output (end) byte counts from the
 * modulus bit length. WritePadding and ApplyBuffer then use those values.
 */
using System;

internal sealed class BitPaddingCalculator
{
	public BitPaddingCalculator()
	{
	}

	public void Initialize(bool forEncryption, RsaKeyParameters key)
	{
		this.key = key;
		this.bitLength = this.key.GetModulus().BitLength();
		// With forEncryption true the input is one byte shorter than the output, so the value
		// stays below the modulus. A 2048-bit modulus gives start 255 and end 256, and decryption
		// swaps the two.
		this.SetStartBytes(BitPaddingCalculator.ComputeStartBytes(this.bitLength, forEncryption));
		this.SetEndBytes(BitPaddingCalculator.ComputeEndBytes(this.bitLength, forEncryption));
	}

	public int GetStartBytes()
	{
		return this.startBytes;
	}

	private void SetStartBytes(int am)
	{
		this.startBytes = am;
	}

	public int GetEndBytes()
	{
		return this.endBytes;
	}

	private void SetEndBytes(int b)
	{
		this.endBytes = b;
	}

	private static int ComputeStartBytes(int size, bool reverseByteOrder)
	{
		if (!reverseByteOrder)
		{
			return (size + 7) / 8;
		}
		return (size - 1) / 8;
	}

	private static int ComputeEndBytes(int size, bool reverseByteOrder)
	{
		if (!reverseByteOrder)
		{
			return (size - 1) / 8;
		}
		return (size + 7) / 8;
	}

	public BigNumber CreateBuffer(byte[] first16, int iters, int size)
	{
		return new BigNumber(1, first16, iters, size);
	}

	public int WritePadding(BigNumber es, byte[] b, int i)
	{
		// Left-pads with zeros so the written value always fills exactly GetEndBytes bytes. A
		// value longer than that makes num negative, and Array.Clear then throws.
		int num = this.GetEndBytes() - es.ByteLength();
		Array.Clear(b, i, num);
		i += num;
		es.WriteTo(b, i);
		return this.GetEndBytes();
	}

	public BigNumber ApplyBuffer(BigNumber sm)
	{
		// Raises the input to the key's exponent modulo its modulus, so the key must already be
		// set by Initialize.
		return sm.ModPow(this.key.GetExponent(), this.key.GetModulus());
	}

	private RsaKeyParameters key;

	private int bitLength;

	private int startBytes;

	private int endBytes;
}
