/*
 * Declares a block transform reporting block and key sizes; each transform call takes offsets,
 * counts and a random number generator.
 */
using System.Security.Cryptography;

#nullable disable
internal interface ICipherTransform
{
  int GetBlockSize();

  int GetKeySize();

  int TransformBlock(
    byte[] input,
    int inputOffset,
    int inputCount,
    byte[] output,
    int outputOffset,
    RandomNumberGenerator random);
}
