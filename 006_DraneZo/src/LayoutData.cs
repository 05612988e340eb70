/*
 * Plain mutable record of an index, offsets, a length, an index list and a value array, with no
 * behavior.
 */
using System.Collections.Generic;

internal sealed class LayoutData
{
  public int Index;
  public long Offset;
  public int Length;
  public List<int> Indices;
  public int[] Values;
  public long Start;
  public long End;
}
