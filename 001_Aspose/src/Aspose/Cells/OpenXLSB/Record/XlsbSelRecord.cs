/*
 * Writes the selection record (type 152). The pane id goes at byte 0, and the active row, column
 * and index as 4-byte integers at 4, 8 and 12. The selected areas start at offset 16, with the
 * buffer sized as 4 bytes plus 16 per area.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSelRecord : XlsbRecord
    {
		internal XlsbSelRecord()
		{
			identifier = 152;
		}
		internal void SetSelection(Selection selection)
		{
			this.data = new byte[20 + selection.Areas.Count * 16];
			this.data[0] = selection.PaneId;
			Array.Copy(BitConverter.GetBytes(selection.ActiveRow), 0, this.data, 4, 4);
			Array.Copy(BitConverter.GetBytes(selection.ActiveColumn), 0, this.data, 8, 4);
			Array.Copy(BitConverter.GetBytes(selection.ActiveIndex), 0, this.data, 12, 4);
			XlsbHelper.WriteSQREFS(selection.Areas, this.data, 16);
		}
    }
}
