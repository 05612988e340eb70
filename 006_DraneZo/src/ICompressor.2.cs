/*
 * Compresses bytes into a CompressedData result and decompresses raw bytes back into a byte array.
 */
using System.Security.Cryptography;

internal interface ICompressor
{
  CompressedData Compress(byte[] data);

  byte[] Decompress(byte[] data);
}
