/*
 * Builds record type 153 from workbook settings. Bytes 0 and 1 hold flag bits and byte 2 is fixed
 * at 1. Bytes 4 to 7 hold a security value, and an optional code name follows from offset 8.
 */
using System;
using Aspose.Cells;

internal sealed class WorkbookOptionsWriter : RecordBase
{
	internal WorkbookOptionsWriter()
	{
		this._type = 153;
	}

	internal void WriteOptions(Workbook workbook)
	{
		int num = 0;
		int num2 = 0;
		if (workbook.WorkbookData != null)
		{
			DocumentProperties2 documentProperties = workbook.WorkbookData.DocumentProperties;
			if (documentProperties.Security != null)
			{
				num = EnumStringConverter.ToValue(documentProperties.Security);
			}
			else
			{
				num = 0;
			}
			if (documentProperties.ReadOnlyRecommended)
			{
				num2 = 1;
			}
		}
		else
		{
			num = 0;
		}
		// The length is 8 bytes plus 4, plus 2 per code-name character when a code name exists, so
		// "Book" gives 8 + 4 + 8 = 20 bytes.
		int num3 = 8;
		if (workbook.Worksheets.GetCodeName() == null)
		{
			num3 += 4;
		}
		else
		{
			num3 += 4 + workbook.Worksheets.GetCodeName().Length * 2;
		}
		this._data = new byte[num3];
		// Byte 0 starts at 32 and gains 1 and 8 from its two flags, so with both flags set it is
		// 41.
		this._data[0] = 32;
		if (workbook.Settings.Date1904)
		{
			byte[] data = this._data;
			int num4 = 0;
			data[num4] |= 1;
		}
		if (workbook.Settings.RemovePersonalInformation)
		{
			byte[] data2 = this._data;
			int num5 = 0;
			data2[num5] |= 8;
		}
		if (workbook.Settings.HidePivotFieldList)
		{
			byte[] data3 = this._data;
			int num6 = 1;
			data3[num6] |= 4;
		}
		if (num2 == 1)
		{
			byte[] data4 = this._data;
			int num7 = 1;
			data4[num7] |= 8;
		}
		// Shape display types other than these two leave byte 1 unchanged.
		switch (workbook.Settings.ShapeDisplayType)
		{
		case ShapeDisplayType.Placeholders:
		{
			byte[] data5 = this._data;
			int num8 = 1;
			data5[num8] |= 32;
			break;
		}
		case ShapeDisplayType.None:
		{
			byte[] data6 = this._data;
			int num9 = 1;
			data6[num9] |= 64;
			break;
		}
		}
		switch (workbook.Settings.UpdateLinksType)
		{
		case UpdateLinksType.Never:
			// The update links value is OR-ed into byte 1, keeping the flags set in it above.
			this._data[1] |= 1;
			break;
		case UpdateLinksType.Always:
			this._data[1] |= 2;
			break;
		}
		this._data[2] = 1;
		if (!workbook.SkipSecurity)
		{
			// When SkipSecurity is set, bytes 4 to 7 stay zero; otherwise BitConverter writes the
			// value in the machine's byte order.
			System.Array.Copy(BitConverter.GetBytes(num), 0, this._data, 4, 4);
		}
		if (workbook.Worksheets.GetCodeName() != null)
		{
			int num10 = 8;
			num10 = BinaryRecordCodec.WriteEmptyableString(this._data, num10, workbook.Worksheets.GetCodeName());
		}
	}
}
