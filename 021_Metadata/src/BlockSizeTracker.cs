using System;

internal sealed class BlockSizeTracker
{
  private DualSourceConfig config;
  private int blockSize;
  private int leadingBits;
  private int trailingBits;

  public void Configure(bool reversed, DualSourceConfig source)
  {
    this.config = source;
    // The block size always comes from the first source of the config.
    this.blockSize = this.config.First().lba();
    this.SetLeadingBits(BlockSizeTracker.ComputeLeadingBits(this.blockSize, reversed));
    this.SetTrailingBits(BlockSizeTracker.ComputeTrailingBits(this.blockSize, reversed));
  }

  public int GetLeadingBits() => this.leadingBits;

  private void SetLeadingBits(int value) => this.leadingBits = value;

  public int GetTrailingBits() => this.trailingBits;

  private void SetTrailingBits(int value) => this.trailingBits = value;

  /// <summary>
  /// Uses integer division. Size 9 gives 2 leading and 1 trailing, size 8 gives 1 and 0, and
  /// reversed swaps the two.
  /// </summary>
  private static int ComputeLeadingBits(int size, bool reversed) => !reversed ? (size + 7) / 8 : (size - 1) / 8;

  private static int ComputeTrailingBits(int size, bool reversed) => !reversed ? (size - 1) / 8 : (size + 7) / 8;

  public BitSegment CreateSegment(byte[] buffer, int offset, int length) => new BitSegment(1, buffer, offset, length);

  /// <summary>
  /// Zero-pads so the segment ends at offset plus the trailing count, and always returns that
  /// count. The segment must be no longer than the count, or Array.Clear throws.
  /// </summary>
  public int WriteSegment(BitSegment segment, byte[] buffer, int offset)
  {
    int num = this.GetTrailingBits() - segment.fhb();
    Array.Clear((Array) buffer, offset, num);
    int index = offset + num;
    segment.fgy(buffer, index);
    return this.GetTrailingBits();
  }

  public BitSegment AppendSegment(BitSegment segment) => segment.fgy(this.config.Second(), this.config.First());
}
