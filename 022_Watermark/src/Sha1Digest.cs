internal sealed partial class Sha1Digest
{
  private uint[] state;
  private long byteCount;
  private byte[] buffer;
  private int bufferOffset;
  private uint[] words;
  private byte[] digest;

  /// <summary>
  /// Allocates five state words, a 64-byte block buffer and an 80-word schedule before Reset, which
  /// is called last.
  /// </summary>
  public Sha1Digest()
  {
    this.state = new uint[5];
    this.buffer = new byte[64];
    this.words = new uint[80];
    this.Reset();
  }
}
