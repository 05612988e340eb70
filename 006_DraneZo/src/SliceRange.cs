/// <summary>
/// Maps a contiguous run of codes to 16-bit offsets read from a big-endian table. Codes from
/// firstCode up to firstCode + entryCount - 1 are the only ones that resolve, and the enumerator
/// walks exactly that run.
/// </summary>
internal sealed class SliceRange : RangeSequence
{
  private int firstCode;
  private int entryCount;
  protected SliceRange(BigEndianTable table, ProtocolVersion version) : base(table, 6, version)
  {
    // firstCode is read at offset 6 and entryCount at offset 8.
    firstCode = IntReader.ReadUInt16(6);
    entryCount = IntReader.ReadUInt16(8);
  }
  public override int GetOffsetAt(int code)
  {
    if (code >= firstCode)
    {
      if (code < firstCode + entryCount)
        return IntReader.ReadUInt16(10 + (code - firstCode) * 2);
    }
    return RecordTable7.NotFound;
  }
  /// <summary>
  /// Reads its own value at offset 4, independent of entryCount.
  /// </summary>
  public override int GetCount() => this.IntReader.ReadUInt16(4);
  public override ICursor<int> CreateEnumerator() => new SliceRange.Enumerator2(this);
  internal sealed class Factory2 : RangeSequence.ProviderFactoryBase
  {
    protected override CachedValue CreateValue(BigEndianTable table)
    {
      return new SliceRange(table, GetTargetObject());
    }
  }
  internal sealed class Enumerator2 : ICursor<int>
  {
    private int position;
    private SliceRange owner;
    public Enumerator2(SliceRange owner)
    {
      position = owner.firstCode;
      this.owner = owner;
    }
    /// <summary>
    /// MoveNext only tests; GetCurrent does the advancing and returns the code from before the
    /// increment.
    /// </summary>
    public bool MoveNext() => this.position < owner.firstCode + owner.entryCount;
    public int GetCurrent()
    {
      if (!MoveNext())
        throw new System.InvalidOperationException(StringDecoder2.GetString(1580482704));
      int position = this.position;
      this.position = position + 1;
      return position;
    }
    public void Reset()
    {
      throw new System.NotSupportedException(StringDecoder2.GetString(1580483407));
    }
  }
}
