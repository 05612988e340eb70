/*
 * Builds the body for one table style: a 20-byte fixed part followed by the style name in UTF-16,
 * so a 6-character name gives Length 32.
 */
using System;
using System.Text;
using Aspose.Cells.Tables;
using Aspose.Cells.OpenXLSB;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Summary description for TableStyleRecord.
	/// </summary>
	internal class TableStyleRecord : BIFFRecord
	{
		internal TableStyleRecord(TableStyle tbStyle)
		{
			Identifier = 2191;
			Length = 20;
			if(tbStyle.Name != null)
			{
				Length += (short)(tbStyle.Name.Length * 2);
			}
			data = new byte[Length];
			data[0] = 0x8F;
			data[1] = 0x08;

			// Bit 0x02 marks a pivot table style and 0x04 a table style; both may be set.
			byte tableFlag = 0x00;
			if(tbStyle.ShowAsPivotTableStyle)
			{
				tableFlag |= 0x02;
			}
			if(tbStyle.ShowAsTableStyle)
			{
				tableFlag |= 0x04;
			}			

			data[12] = tableFlag;

			TableStyleElementCollection tbseColl = tbStyle.TableStyleElements;
			// The element count fills bytes 14-17 and the name's character count bytes 18-19.
			System.Array.Copy(BitConverter.GetBytes(tbseColl.Count), 0, data, 14, 4);

			int offset = 20;
			if(tbStyle.Name != null)
			{
				System.Array.Copy(BitConverter.GetBytes(tbStyle.Name.Length), 0, data, 18, 2);				
				byte[] nameData = Encoding.Unicode.GetBytes(tbStyle.Name);
				System.Array.Copy(nameData, 0, data, offset, nameData.Length);
			}
		}
	}
}
