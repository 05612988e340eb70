/// <summary>
/// Reads an indexed block: a count, an offset size, count+1 packed offsets, then data fetched using
/// the last offset.
/// </summary>
internal sealed class OffsetIndexData
{
  private readonly int[] offsets;
  private readonly byte[] data;
  private readonly int count;
  private readonly ValueReader reader;
  private readonly short offsetSize;

  internal OffsetIndexData(ValueReader reader)
  {
    this.reader = reader;
    this.count = (int) this.reader.ReadUInt16();
    this.offsetSize = (short) this.reader.ReadInt16();
    this.offsets = this.reader.ReadPackedValues(this.offsetSize, this.count + 1);
    // The last offset minus one is passed: offsets 1, 4, 9 for a count of 2 pass 8.
    this.data = this.reader.GetReader().beek(this.offsets[this.count] - 1);
  }

  internal byte[] GetData() => this.data;
}
