/*
 * Block transform contract with input and output block sizes and a per-block transform that
 * receives a random-number generator.
 */
using System.Security.Cryptography;

internal interface IBlockTransform
{
	int BlockSize();

	int OutputSize();

	int TransformBlock(byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset, RandomNumberGenerator random);
}
