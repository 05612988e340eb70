/// <summary>
/// Archive entry that passes no data to its base but reports the length of the byte array it was
/// given.
/// </summary>
internal sealed class SizedPayload : ArchiveEntryBase
{
  private int length;

  public SizedPayload(byte[] data)
    : base(StringTable.xjd(-301275228), (byte[]) null)
  {
    this.length = data.Length;
  }

  internal override int GetLength()
  {
    return this.length;
  }
}
