/*
 * A block transform contract that reports input and output block sizes and writes Transform output
 * into a buffer at an offset, using a RandomNumberGenerator.
 */
using System.Security.Cryptography;

internal interface ICipherTransform
{
    int GetBlockSize();

    int GetOutputBlockSize();

    int Transform(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}
