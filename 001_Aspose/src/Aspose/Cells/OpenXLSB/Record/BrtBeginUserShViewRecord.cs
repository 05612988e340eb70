/*
 * Writes a custom sheet view as a fixed 48-byte record with identifier 423. It holds a 16-byte
 * GUID, then tab id, zoom and gridline colour as 4-byte integers. A 4-byte flag word follows, then
 * the top-left visible cell as a range reference. The flag word packs display, print, filter and
 * split settings together with sheet visibility and view type.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginUserShViewRecord : XlsbRecord
	{
		internal BrtBeginUserShViewRecord(CustomSheetView cView)
		{
			identifier = 423;
			data = new byte[48];
			int num = 0;
			Array.Copy(cView._Guid.ToByteArray(), 0, data, num, 16);
			num += 16;
			Array.Copy(BitConverter.GetBytes(cView.TabId), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(cView.Zoom), 0, data, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(cView.GridlineColorIndex), 0, data, num, 4);
			num += 4;
			// Each boolean owns one bit. Some positions, such as 0x8000, 0x10000 and 0x100000, are
			// not set by this code.
			uint num2 = 0u;
			num2 |= (cView.ShowPageBreaks ? 1u : 0u);
			num2 |= (cView.ShowFormulas ? 2u : 0u);
			num2 |= (cView.IsGridlinesVisible ? 4u : 0u);
			num2 |= (cView.IsRowColumnHeadersVisible ? 8u : 0u);
			num2 |= (cView.IsOutlineShown ? 16u : 0u);
			num2 |= (cView.DisplayZeros ? 32u : 0u);
			num2 |= (cView.PageSetup.CenterHorizontally ? 64u : 0u);
			num2 |= (cView.PageSetup.CenterVertically ? 128u : 0u);
			num2 |= (cView.PageSetup.PrintHeadings ? 256u : 0u);
			num2 |= (cView.PageSetup.PrintGridlines ? 512u : 0u);
			num2 |= (cView.PageSetup.IsPercentScale ? 1024u : 0u);
			num2 |= (cView.HasPrintArea ? 2048u : 0u);
			num2 |= (cView.OnePrintArea ? 4096u : 0u);
			num2 |= (cView.IsFilter ? 8192u : 0u);
			num2 |= (cView.ShowFilterIcon ? 16384u : 0u);
			num2 |= (cView.IsSplitH ? 131072u : 0u);
			num2 |= (cView.IsSplitV ? 262144u : 0u);
			num2 |= (cView.IsHiddenRows ? 524288u : 0u);
			num2 |= (cView.IsHiddenColumns ? 2097152u : 0u);
			// Visibility and view type are exclusive choices, each encoded by one bit; any other
			// enum value leaves both bits clear.
			switch (cView.VisibilityType)
			{
			case VisibilityType.Hidden:
				num2 |= 4194304u;
				break;
			case VisibilityType.VeryHidden:
				num2 |= 8388608u;
				break;
			}
			num2 |= (cView.IsFilterUnique ? 33554432u : 0u);
			switch (cView.ViewType)
			{
			case ViewType.PageBreakPreview:
				num2 |= 67108864u;
				break;
			case ViewType.PageLayoutView:
				num2 |= 134217728u;
				break;
			}
			num2 |= (cView.IsRulerVisible ? 536870912u : 0u);
			Array.Copy(BitConverter.GetBytes(num2), 0, data, num, 4);
			num += 4;
			// The first visible cell is passed as a one-cell area whose start and end coincide. It
			// is written at offset 32, filling the remaining 16 bytes.
			XlsbHelper.WriteRef(CellArea.CreateCellArea(cView.FirstVisibleRow, cView.FirstVisibleColumn, cView.FirstVisibleRow, cView.FirstVisibleColumn), data, num);
		}
	}
}
