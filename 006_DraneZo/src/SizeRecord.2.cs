/*
 * Mutable size record holding row and column counts plus a long length.
 */
using DraneZo;

internal sealed class SizeRecord
{
    public int Rows;

    public int Columns;

    public long Length;
}
