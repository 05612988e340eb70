/*
 * Builds record type 158 as a 29-byte payload: seven 4-byte view values at offsets 0 through 24,
 * then one flag byte at offset 28.
 */
using System;
using Aspose.Cells;

internal sealed class SheetFlagsRecord : RecordBase
{
	internal SheetFlagsRecord()
	{
		RecordType2 = 158;
	}

	internal void WriteRecordData(WorksheetViewSettings settings)
	{
		Payload = new byte[29];
		// BitConverter writes bytes in the machine's byte order.
		Array.Copy(BitConverter.GetBytes(settings.Spacing), 0, Payload, 0, 4);
		Array.Copy(BitConverter.GetBytes(settings.Padding), 0, Payload, 4, 4);
		Array.Copy(BitConverter.GetBytes(settings.RowHeight), 0, Payload, 8, 4);
		Array.Copy(BitConverter.GetBytes(settings.ColumnWidth), 0, Payload, 12, 4);
		Array.Copy(BitConverter.GetBytes(settings.ZoomScale), 0, Payload, 16, 4);
		Array.Copy(BitConverter.GetBytes(settings.Top), 0, Payload, 20, 4);
		Array.Copy(BitConverter.GetBytes(settings.Left), 0, Payload, 24, 4);
		// Flags always include 64; hidden visibility with shown gridlines and nothing else gives
		// 64 | 1 | 32 = 97.
		int flags = 64;
		if (settings.Visibility == VisibilityType.Hidden)
		{
			flags |= 1;
		}
		if (settings.IsHidden)
		{
			flags |= 4;
		}
		if (settings.ShowHeaders)
		{
			flags |= 8;
		}
		if (settings.ShowFormulas)
		{
			flags |= 16;
		}
		if (settings.ShowGridlines)
		{
			flags |= 32;
		}
		Payload[28] = (byte)flags;
	}
}
