/*
 * Declares a callback that takes a hash and its digest algorithm and returns a byte array.
 */
namespace DraneZo.Forms
{
    public delegate byte[] SignHash(byte[] hash, DigestHashAlgorithm digestHashAlgorithm);
}
