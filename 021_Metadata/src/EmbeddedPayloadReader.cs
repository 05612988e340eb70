/*
 * Wraps a source stream so its reads are decrypted with a key built from a caller prefix plus a
 * base64 string. The same decryption context feeds the stream adapter and supplies the cache key,
 * and one cache is shared by all calls.
 */
using System;
using System.IO;

#nullable disable
internal static class EmbeddedPayloadReader
{
  private static readonly BitSegment PublicExponent = BitSegment.fgz(65537UL);
  private static readonly EntryCache Cache = new EntryCache();

  public static Stream WrapDecrypted(Stream source, byte[] keyPrefix, string encodedKey)
  {
    byte[] inArray = Convert.FromBase64String(encodedKey);
    // The prefix bytes come first, then the decoded bytes: a 2-byte prefix and 3 decoded bytes
    // give a 5-byte array.
    byte[] numArray = new byte[keyPrefix.Length + inArray.Length];
    Buffer.BlockCopy(keyPrefix, 0, numArray, 0, keyPrefix.Length);
    Buffer.BlockCopy(inArray, 0, numArray, keyPrefix.Length, inArray.Length);
    BitSegment makeByteNumber = new BitSegment(1, numArray);
    DualSourceConfig config = new DualSourceConfig(false, makeByteNumber, EmbeddedPayloadReader.PublicExponent);
    DecryptionContext context = new DecryptionContext(new CipherEngine(false, config, false));
    CacheKey key = new CacheKey();
    key.bwi(context.__nfebbbaa65709d9aab456babe());
    CacheKey digest = key;
    return new DecryptingStream(new StreamAdapter(source, context), digest, EmbeddedPayloadReader.Cache, false);
  }
}
