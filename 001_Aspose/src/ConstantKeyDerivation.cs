/*
 * A BlockAlgorithm whose base starts from a fixed 64-byte table and which reports a 32-byte
 * output. Copies go through the source-taking constructor, which pulls the source's state in
 * through mvv.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ConstantKeyDerivation : BlockAlgorithm
{
	private static readonly byte[] initialVector = new byte[64]
	{
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1
	};

	public ConstantKeyDerivation()
		: base(initialVector)
	{
	}

	public ConstantKeyDerivation(ConstantKeyDerivation source)
		: base(initialVector)
	{
		mvv((CounterModeCipher)source);
	}

	[SpecialName]
	public override string Name()
	{
		return StringTable.xjd(-301765459);
	}

	public override int OutputSize()
	{
		return 32;
	}

	public override int CopyTo(byte[] output, int offset)
	{
		// The base writes 64 bytes into a scratch buffer, and only bytes 32 to 63 reach output,
		// filling output[offset] through output[offset + 31].
		byte[] buffer = new byte[64];
		base.CopyTo(buffer, 0);
		Array.Copy(buffer, 32, output, offset, 32);
		return 32;
	}

	public override CounterModeCipher Clone()
	{
		return new ConstantKeyDerivation(this);
	}
}
