/*
 * Plain record holding an index, a data offset, a length, child indices, int values, and start and
 * end positions as long.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class TableEntry
{
  public int Index;
  public long DataOffset;
  public int Length;
  public List<int> ChildIndices;
  public int[] Values;
  public long StartPosition;
  public long EndPosition;
}
