/// <summary>
/// Pairs an int index array with a 64-bit offset; Indices is null by default.
/// </summary>
internal struct IndexBlock
{
  public int[] Indices;
  public long Offset;
}
