/*
 * Builds the 24-byte body for one table style element, with bytes 0-1 repeating the identifier
 * 2192 (0x0890) low byte first.
 */
using System;
using System.Text;
using Aspose.Cells.Tables;
using Aspose.Cells.OpenXLSB;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Summary description for TableStyleElementRecord.
	/// </summary>
	internal class TableStyleElementRecord : BIFFRecord
	{
		internal TableStyleElementRecord(TableStyleElement elm)
		{
			Identifier = 2192;
			Length = 24;
			data = new byte[Length];
			data[0] = 0x90;
			data[1] = 0x08;
			int wholeType = XlsbUtil.SetTableStyleElementType(elm.Type); 
			// The type from XlsbUtil is replaced by fixed values for the two grand-total element
			// types. Type, size and DxfId then go in as four-byte integers at 12, 16 and 20.
			switch(elm.Type)
			{
				case TableStyleElementType.GrandTotalRow:
					wholeType = 2;
					break;
				case TableStyleElementType.GrandTotalColumn:
					wholeType = 7;
					break;
			}
			System.Array.Copy(BitConverter.GetBytes(wholeType), 0, data, 12, 4);
			System.Array.Copy(BitConverter.GetBytes(elm.Size), 0, data, 16, 4);
			System.Array.Copy(BitConverter.GetBytes(elm.DxfId), 0, data, 20, 4);
		}
	}
}
