/*
 * Mutable bag of counts for pages, bytes, lines, characters, words, images, fonts, objects and
 * blocks, plus column, row, depth and level; the fields mix int and long widths.
 */
using System.Text.Json;

internal sealed class PrintMetrics
{
  public int PageCount;
  public long TotalBytes;
  public int LineCount;
  public long CharCount;
  public long WordCount;
  public long ImageCount;
  public long FontCount;
  public long ObjectCount;
  public long BlockCount;
  public int ColumnCount;
  public int RowCount;
  public int Depth;
  public int Level;
}
