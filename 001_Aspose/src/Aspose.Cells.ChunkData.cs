/// <summary>
/// Holds a chunk's offset, its payload bytes and its owning ArchiveHeader in readonly fields;
/// GetHeaderValue reads a value from the payload through BinaryHelper3.bhlx starting at byte 4.
/// </summary>
internal sealed class ChunkData
{
  private readonly long offset;
  private readonly byte[] payload;
  private readonly ArchiveHeader owner;

  internal ChunkData(long offset, byte[] payload, ArchiveHeader owner)
  {
    this.offset = offset;
    this.payload = payload;
    this.owner = owner;
  }

  internal ArchiveHeader GetOwner() => this.owner;

  internal byte[] GetPayload() => this.payload;

  internal int GetHeaderValue() => BinaryHelper3.bhlx(this.payload, 4);

  internal long GetOffset() => this.offset;
}
