/*
 * Contract for a block cipher that reports its block and IV sizes and encrypts using a supplied
 * random generator.
 */
using System.Security.Cryptography;

internal interface IBlockCipher
{
    int GetBlockSize();

    int GetIvSize();

    int EncryptBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random);
}
