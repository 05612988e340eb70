/// <summary>
/// Stores a key/digest byte-array pair and, in Combine, passes it together with a second pair to
/// asv.moe.
/// </summary>
internal sealed class ByteArrayTransformer {

  private byte[] sourceKey;
  private byte[] sourceDigest;

  #region 構築

  internal ByteArrayTransformer(byte[] key, byte[] digest) {
    sourceKey = key;
    sourceDigest = digest;
  }

  #endregion

  internal void Combine(byte[] key, byte[] digest) {
    asv.moe(sourceKey, sourceDigest, key, digest);
  }
}
