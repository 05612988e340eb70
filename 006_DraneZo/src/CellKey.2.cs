/*
 * Plain value type grouping a row index, a column index and a flag byte.
 */
using System;
internal struct CellKey
{
    public int Row;
    public int Column;
    public byte Flags;
}
