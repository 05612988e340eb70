/*
 * Serializes one custom sheet view into a 64-byte record body. The body holds the GUID, tab id,
 * zoom, tab color and active pane, followed by a 32-bit option word and the visible cell range.
 * Two 8-byte numeric fields and the first visible row and column of the split panes close it. The
 * constructor only sets the id and Length; CreateData allocates the body and fills it from a
 * CustomSheetView, its cursor ending exactly at 64.
 */
using System;
using System.Text;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// 记录
    /// </summary>
    internal class UsersViewBeginRecord : BIFFRecord
    {

        public UsersViewBeginRecord()
        {
            Identifier = 0x01AA;
            Length = 0x40;
        }

        /// <param name="view"></param>
        internal void CreateData(CustomSheetView view)
        {
            data = new byte[0x40];
            int index = 0x00;
            Array.Copy(view._Guid.ToByteArray(), 0x00, this.data, index, 0x10);
            index += 0x10;
            // Tab id, zoom and tab color each take 2 bytes of a 4-byte slot, at 16, 20 and 24; the
            // active pane is one byte at 28.
            Array.Copy(BitConverter.GetBytes(view.TabId), 0, this.data, index, 0x02);
            index += 0x04;
            Array.Copy(BitConverter.GetBytes(view.Zoom), 0, this.data, index, 0x02);
            index += 0x04;
            Array.Copy(BitConverter.GetBytes(view.TabColorIndex), 0, this.data, index, 0x02);
            index += 0x04;
            this.data[index] = view.Panes.ActivePane;
            index = index + 0x04;

            // The option word goes at offset 32, and bits 0x01 to 0x8000 are display and print
            // flags. 0x10000 is set when the split is not kept, the reverse sense of the others.
            // 0x100000 is never set here, and Normal view sets no view-type bit.
            int option = 0;

            if (view.ShowPageBreaks) option |= 0x01;
            if (view.ShowFormulas) option |= 0x02;
            if (view.IsGridlinesVisible) option |= 0x04;
            if (view.IsRowColumnHeadersVisible) option |= 0x08;
            if (view.IsOutlineShown) option |= 0x10;
            if (view.DisplayZeros) option |= 0x20;
            if (view.PageSetup.CenterHorizontally) option |= 0x40;
            if (view.PageSetup.CenterVertically) option |= 0x80;
            if (view.PageSetup.PrintHeadings) option |= 0x100;
            if (view.PageSetup.PrintGridlines) option |= 0x200;
            if (view.PageSetup.IsPercentScale) option |= 0x400;
            if (view.HasPrintArea) option |= 0x800;
            if (view.OnePrintArea) option |= 0x1000;
            if (view.HiddenCellsForFilter) option |= 0x2000;
            if (view.ShowFilterIcon) option |= 0x4000;
            if (view.IsPaneFrozen) option |= 0x8000;
            if (!view.IsKeptSplit) option |= 0x10000;
            if (view.IsSplitH) option |= 131072;
            if (view.IsSplitV) option |= 262144;
            if (view.IsHiddenRows) option |= 0x80000;
            if (view.IsHiddenColumns) option = option | 0x200000;
            if (view.IsFilterUnique)
            {
                option |= 0x02000000;
            }
            switch (view.ViewType)
            {
                case ViewType.PageBreakPreview:
                    option |= 0x04000000;
                    break;
                case ViewType.PageLayoutView:
                    option |= 0x08000000;
                    break;
            }

            // The ruler bit is written whatever the view type; the reader takes it the same way.
            if (view.IsRulerVisible) option |= 0x20000000;

            Array.Copy(BitConverter.GetBytes(option), 0x00, this.data, index, 0x04);

            index += 0x04;

            // The visible range takes four 2-byte fields from 36 to 43, copied from the low bytes
            // of each value.
            Array.Copy(BitConverter.GetBytes(view.VisibleArea.StartRow), 0x00, this.data, index, 0x02);
            Array.Copy(BitConverter.GetBytes(view.VisibleArea.EndRow), 0x00, this.data, index + 0x02, 0x02);
            Array.Copy(BitConverter.GetBytes(view.VisibleArea.StartColumn), 0x00, this.data, index + 0x04, 0x02);
            Array.Copy(BitConverter.GetBytes(view.VisibleArea.EndColumn), 0x00, this.data, index + 0x06, 0x02);

            index += 0x08;

            // Each numeric field is written only when above 0; otherwise its 8 bytes, at 44 and
            // 52, stay zero.
            if (view.NumX > 0) Array.Copy(BitConverter.GetBytes(view.NumX), 0x00, this.data, index, 0x08);
            if (view.NumY > 0) Array.Copy(BitConverter.GetBytes(view.NumY), 0x00, this.data, index + 0x08, 0x08);

            index += 0x10;

            // Without a first visible cell, bytes 60 to 63 are all 0xFF; otherwise the right
            // pane's first column goes to 60 and the bottom pane's first row to 62.
            if (!view.HasFirstVisibleRC)
            {
                this.data[index] = this.data[index + 0x01] = this.data[index + 0x02] = this.data[index + 0x03] = 0xFF;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(view.Panes.FirstVisibleColumnOfRightPane), 0x00, this.data, index, 0x02);
                Array.Copy(BitConverter.GetBytes(view.Panes.FirstVisibleRowOfBottomPane), 0x00, this.data, index + 0x02, 0x02);
            }

            index += 0x04;
        }

    }
}
