/*
 * Builds an 8-byte tagged record from a cell area: each row bound takes the first two BitConverter
 * bytes, and each column takes one byte.
 */
using System;
using Aspose.Cells;

internal sealed class CellAreaRecord2 : TaggedBlock
{
    public CellAreaRecord2(CellArea cellArea)
    {
        SetTag((short) 222);
        SetSize((short) 8);
        Data = new byte[8];
        Data[0] = 12;
        Array.Copy(BitConverter.GetBytes(cellArea.StartRow), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes(cellArea.EndRow), 0, Data, 4, 2);
        Data[6] = (byte) cellArea.StartColumn;
        Data[7] = (byte) cellArea.EndColumn;
    }
}
