/*
 * Fills record type 156 for one sheet with a visibility byte, the given index, an optional legacy
 * name and the sheet name.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class RecordEncoder: RecordBase
	{
		internal RecordEncoder()
		{ 
			this.RecordType = 156; 
		}
		
		internal void WriteRecord(SheetSaveWriter writer, int index)
		{
			int num = 12;
			string legacyName = writer.LegacyName;
			if (legacyName != null)
			{
				num += legacyName.Length << 1;
			}
			// With no legacy name and the name "Sheet1", the size is 12 + 4 + 12 = 28 bytes.
			num += 4 + (writer.Sheet.Name.Length << 1);
			this.Data = new byte[num];
			// Byte 0 is 0 when the sheet is visible, 1 when it is hidden and 2 when it is very
			// hidden.
			if (!writer.Sheet.IsVisible)
			{
				this.Data[0] = 1;
				if (writer.Sheet.IsVeryHidden())
				{
					this.Data[0] = 2;
				}
			}
			Array.Copy(BitConverter.GetBytes(index), 0, this.Data, 4, 4);
			int num2 = 8;
			num2 = BinaryRecordCodec.WriteNullableString(this.Data, num2, legacyName);
			num2 = BinaryRecordCodec.WriteEmptyableString(this.Data, num2, writer.Sheet.Name);
		}
	}
}
