/*
 * Block transform contract with separate input and output block sizes and a caller-supplied random
 * source.
 */
using System.Security.Cryptography;

internal interface IEncryptor
{
	int GetBlockSize();

	int GetOutputBlockSize();

	int Transform(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}
