/*
 * Writes the 29-byte pane record (type 0x97). The frozen column and row counts are stored as
 * doubles at 0 and 8, and pane.Row and pane.Column as 4-byte integers at 16 and 20. The active
 * pane byte goes at 24 and a flag byte at 28, while bytes 25 to 27 stay zero.
 */
using Aspose.Cells.CellsSs;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	class XlsbPaneRecord : XlsbRecord
	{
		internal XlsbPaneRecord()
		{
			identifier = 0x97;
		}
		internal void SetPane(PaneCollection pane, bool isFrozen, bool fFrozenNoSplit)
		{
			this.data = new byte[29];
			Array.Copy(BitConverter.GetBytes((double)pane.FreezedColumns), 0, this.data, 0, 8);
			Array.Copy(BitConverter.GetBytes((double)pane.FreezeRows), 0, this.data, 8, 8);
			Array.Copy(BitConverter.GetBytes(pane.Row), 0, this.data, 16, 4);
			Array.Copy(BitConverter.GetBytes(pane.Column), 0, this.data, 20, 4);
			this.data[24] = pane.ActivePane;
			// Flag 2 is only set together with flag 1, so fFrozenNoSplit has no effect unless
			// isFrozen is true.
			if(isFrozen)
			{
				this.data[28] |= 1;
				if(fFrozenNoSplit)
				{
					this.data[28] |= 2;
				}
			}
		}
	}
}
