/*
 * Holds two byte arrays that PublicKey and PrivateKey return as stored. Array input goes through
 * ArrayCopier.Clone, and string input goes through TextCodec2.GetBytes.
 */
#nullable disable
internal sealed class KeyMaterialPair : IKeyMaterial
{
  protected readonly byte[] firstBytes;
  protected readonly byte[] secondBytes;

  public KeyMaterialPair(byte[] first, byte[] second)
  {
    this.firstBytes = ArrayCopier.Clone(first);
    this.secondBytes = ArrayCopier.Clone(second);
  }

  public KeyMaterialPair(string first, string second)
  {
    this.firstBytes = TextCodec2.GetBytes(first);
    this.secondBytes = TextCodec2.GetBytes(second);
  }

  public byte[] PublicKey() => this.firstBytes;

  public byte[] PrivateKey() => this.secondBytes;
}
