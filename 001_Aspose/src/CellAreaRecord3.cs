/*
 * Builds a tagged record of type 545 from an array formula: a 12-byte header holding the cell
 * area, followed by the formula's data.
 */
using System;

internal sealed class CellAreaRecord3 : TaggedBlock
{
	internal CellAreaRecord3()
	{
		SetTag((short)545);
	}

	internal void WriteCellArea(ArrayFormula c)
	{
		Aspose.Cells.CellArea cellArea = c.bmva();
		byte[] formulaFlagData = c.GetData();
		SetSize((short)(12 + formulaFlagData.Length));
		Data = new byte[GetSize()];
		Array.Copy(formulaFlagData, 0, Data, 12, formulaFlagData.Length);
		// Bytes 0-1 hold the start row and 2-3 the end row in machine byte order, 4-5 the start
		// and end columns truncated to a byte, 6 is fixed at 2, and 7-11 stay zero; 10 data bytes
		// give size 22.
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), Data, 2);
		Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, Data, 2, 2);
		Data[4] = (byte)cellArea.StartColumn;
		Data[5] = (byte)cellArea.EndColumn;
		Data[6] = 2;
	}
}
