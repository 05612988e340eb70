/*
 * Builds the body listing the table styles: a 20-byte fixed part followed by the default table
 * style name and then the default pivot style name, each in UTF-16.
 */
using System;
using System.Text;
using Aspose.Cells.Tables;
using Aspose.Cells.OpenXLSB;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Summary description for TableStylesRecord.
	/// </summary>
	internal class TableStylesRecord : BIFFRecord
	{
		internal TableStylesRecord(TableStyleCollection tbStyles)
		{
			Identifier = 0x88E;
			Length = 20;
			if(tbStyles.DefaultTableStyleName != null)
				Length += (short)(tbStyles.DefaultTableStyleName.Length * 2);
			if(tbStyles.DefaultPivotStyleName != null)
				Length += (short)(tbStyles.DefaultPivotStyleName.Length * 2);

			data = new byte[Length];
			data[0] = 0x8E;
			data[1] = 0x08;
			// The count written is the collection's count plus 144.
			int cnt = tbStyles.Count + 144;
			System.Array.Copy(BitConverter.GetBytes(cnt), 0, data, 12, 4);

			// Each name's character count goes in a single byte (16 for the table name, 18 for the
			// pivot name), and the names are laid end to end from byte 20. Example: "TS1" and
			// "PS1" give Length 32, with the table name at bytes 20-25 and the pivot name at
			// 26-31.
			int offset = 20;
			if(tbStyles.DefaultTableStyleName != null)
			{
				data[16] = (byte)tbStyles.DefaultTableStyleName.Length;
				byte[] tsNameData = Encoding.Unicode.GetBytes(tbStyles.DefaultTableStyleName);
				System.Array.Copy(tsNameData, 0, data, offset, tsNameData.Length);
				offset += tsNameData.Length;
			}

			if(tbStyles.DefaultPivotStyleName !=null)
			{
				data[18] = (byte)tbStyles.DefaultPivotStyleName.Length;
				byte[] pvsNameData = Encoding.Unicode.GetBytes(tbStyles.DefaultPivotStyleName);
				System.Array.Copy(pvsNameData, 0, data, offset, pvsNameData.Length);
				offset += pvsNameData.Length;
			}
		}
	}
}
