/*
 * Builds the byte payload of a record with tag 2175 that describes one filter-column condition.
 * Each Write method grows the size from its current value and allocates Data afresh. It then
 * writes a 12-byte header holding the filter's cell area, followed by a criterion for text, a date
 * item or a blank.
 */
using System;
using System.Data;
using System.Text;
using Aspose.Cells;


#nullable disable
internal sealed class FilterCriteriaRecord : TaggedBlock
{
	internal FilterCriteriaRecord()
	{
		this.SetTag(2175);
		this.SetSize(12);
	}

	internal void WriteTextCriteria(FilterColumn filterColumn, object value)
	{
		string text = value.ToString();
		byte[] textBytes = Encoding.Unicode.GetBytes(text);
		// Example: the text "ab" is 4 UTF-16 bytes, so the size becomes 12 + 11 + 4 = 27. Byte 14
		// holds the character count 2, and byte 15 is set to 1 because there is no '?' or '*'.
		// Byte 22 is set to 1 and the text fills bytes 23 to 26.
		this.SetSize((short)(this.GetSize() + 11 + textBytes.Length));
		Data = new byte[this.GetSize()];
		int order = this.WriteAreaHeader(filterColumn.GetAutoFilter().GetRangeInfo().GetCellArea());
		Data[order] = 6;
		Data[order + 1] = 2;
		Data[order + 2] = (byte)(textBytes.Length / 2);
		if (text.IndexOf('?') < 0 && text.IndexOf('*') < 0)
		{
			Data[order + 3] = 1;
		}
		order += 10;
		Data[order] = 1;
		order++;
		Array.Copy(textBytes, 0, Data, order, textBytes.Length);
	}

	internal void WriteDateCriteria(FilterColumn filterColumn, DateTimeGroupItem diagrSp)
	{
		this.SetSize((short)(this.GetSize() + 24));
		Data = new byte[this.GetSize()];
		int num = this.WriteAreaHeader(filterColumn.GetAutoFilter().GetRangeInfo().GetCellArea());
		Array.Copy(BitConverter.GetBytes((short)diagrSp.Year), 0, Data, num, 2);
		Array.Copy(BitConverter.GetBytes((short)diagrSp.Month), 0, Data, num + 2, 2);
		Array.Copy(BitConverter.GetBytes(diagrSp.Day), 0, Data, num + 4, 4);
		Array.Copy(BitConverter.GetBytes((short)diagrSp.Hour), 0, Data, num + 8, 2);
		Array.Copy(BitConverter.GetBytes((short)diagrSp.Minute), 0, Data, num + 10, 2);
		Array.Copy(BitConverter.GetBytes((short)diagrSp.Second), 0, Data, num + 12, 2);
		num += 20;
		int num2 = 0;
		// Year grouping, or any value not listed, leaves the byte at offset 32 as zero.
		switch (diagrSp.DateTimeGroupingType)
		{
		case DateTimeGroupingType.Month:
			num2 = 1;
			break;
		case DateTimeGroupingType.Day:
			num2 = 2;
			break;
		case DateTimeGroupingType.Hour:
			num2 = 3;
			break;
		case DateTimeGroupingType.Minute:
			num2 = 4;
			break;
		case DateTimeGroupingType.Second:
			num2 = 5;
			break;
		}
		if (num2 != 0)
		{
			Data[num] = (byte)num2;
		}
	}

	internal void WriteBlankCriteria(FilterColumn filterColumn)
	{
		this.SetSize((short)(this.GetSize() + 10));
		Data = new byte[this.GetSize()];
		int num = this.WriteAreaHeader(filterColumn.GetAutoFilter().GetRangeInfo().GetCellArea());
		Data[num] = 12;
		Data[num + 1] = 2;
	}

	private int WriteAreaHeader(CellArea cellArea)
	{
		Data[0] = 127;
		Data[1] = 8;
		Data[2] = 1;
		Array.Copy(BitConverter.GetBytes(cellArea.StartRow), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes(cellArea.EndRow), 0, Data, 6, 2);
		Array.Copy(BitConverter.GetBytes(cellArea.StartColumn), 0, Data, 8, 2);
		Array.Copy(BitConverter.GetBytes(cellArea.EndColumn), 0, Data, 10, 2);
		return 12;
	}
}
