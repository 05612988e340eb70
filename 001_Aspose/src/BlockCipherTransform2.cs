/*
 * Adapts a BitPaddingCalculator to IBlockTransform. The constructor sets the calculator up for one
 * direction and padding scheme and caches its sizes. Transform passes the input through
 * CreateBuffer, ApplyBuffer and WritePadding in that order and returns the count that WritePadding
 * reports.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class BlockCipherTransform2 : IBlockTransform {
	private BitPaddingCalculator calculator;
	private readonly int blockSize;
	private readonly int outputSize;

	public BlockCipherTransform2(bool forEncryption, PaddingScheme scheme) {
		calculator = new BitPaddingCalculator();
		calculator.Initialize(forEncryption, scheme);
		// The sizes are read after Initialize, so they match the chosen direction and scheme.
		blockSize = calculator.GetStartBytes();
		outputSize = calculator.GetEndBytes();
	}

	[SpecialName]
	public int BlockSize() {
		return blockSize;
	}

	[SpecialName]
	public int OutputSize() {
		return outputSize;
	}

	public int Transform(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random) {
		BitBuffer buffer = calculator.CreateBuffer(input, inputOffset, length);
		BitBuffer applied = calculator.ApplyBuffer(buffer);
		return calculator.WritePadding(applied, output, outputOffset);
	}
}
