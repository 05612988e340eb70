/*
 * A plain record of column count, row count and a long byte count.
 */
using System.Resources;

internal sealed class TableInfo
{
    public int Columns;
    public int Rows;
    public long ByteCount;
}
