/*
 * Builds a tagged record spanning firstColumn..lastColumn: the type, the first column, one
 * two-byte value per column, then the last column.
 */
using System;
using System.Collections;

namespace Aspose.Cells
{
	internal sealed class ColumnRangeRecord: TaggedBlock
	{
		internal ColumnRangeRecord(ushort type, short firstColumn, short lastColumn,ArrayList formules)
			: base()
		{
			this.SetTag((short)0xbe);
			int length = lastColumn-firstColumn+1;
			SetSize((short)((6+2*length)));
			Data = new byte[(int) GetSize()];
			Data[0]=BitConverter.GetBytes(type)[0];
			Data[1]=BitConverter.GetBytes(type)[1];
			Data[2]=BitConverter.GetBytes(firstColumn)[0];
			Data[3]=BitConverter.GetBytes(firstColumn)[1];
			for (int i =0; i<length;i++) 
			{
                
				// Entries start at offset 4, so columns 2..4 give size 12, with values at bytes
				// 4–9 and lastColumn at 10–11. Each item must be a boxed ushort.
				System.Array.Copy(BitConverter.GetBytes((ushort)formules[i]),0,Data,2*i+4,2);				
			}
			Data[GetSize()-2]=BitConverter.GetBytes(lastColumn)[0];
			Data[GetSize()-1]=BitConverter.GetBytes(lastColumn)[1];
		}
	}
}
