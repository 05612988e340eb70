/*
 * Packs a sheet view's display settings into a 30-byte payload. Bytes 0 and 1 hold on/off flags
 * and byte 2 a view-kind code. The visible row and column, tab color, zoom and top row are copied
 * in at fixed offsets, and the rest of the array stays zero.
 */
using System;
using Aspose.Cells;

internal sealed class WindowOptionsRecord : RecordBase
{
    internal WindowOptionsRecord()
    {
        DataLength = 137;
    }

    internal void BuildRecordData(SheetViewState view)
    {
        Data = new byte[30];

        byte flags = 0;
        if (view.GetShowGridlines())
        {
            flags |= 2;
        }
        if (view.GetShowRowColumnHeaders())
        {
            flags |= 4;
        }
        if (view.GetShowZeros())
        {
            flags |= 8;
        }
        if (view.ShowOutline())
        {
            flags |= 16;
        }
        if (view.ShowBreaks())
        {
            flags |= 32;
        }
        if (view.IsRightToLeft())
        {
            flags |= 64;
        }
        // The bit 128 flag is forced on for dialog and BIFF4 macro sheets even when the tab is not
        // selected.
        if (view.IsTabSelected
            || view.Sheet.Type == SheetType.Dialog
            || view.Sheet.Type == SheetType.BIFF4Macro)
        {
            flags |= 128;
        }
        Data[0] = flags;

        flags = 0;
        if (view.ShowComments())
        {
            flags |= 1;
        }
        Data[1] = flags;

        // Normal view, like any unlisted kind, leaves byte 2 at its initial zero.
        switch (view.GetViewKind())
        {
            case ViewType.PageLayoutView:
                Data[2] = 2;
                break;
            case ViewType.PageBreakPreview:
                Data[2] = 1;
                break;
            case ViewType.NormalView:
                break;
        }

        Array.Copy(BitConverter.GetBytes(view.FirstVisibleRow), 0, Data, 6, 4);
        Array.Copy(BitConverter.GetBytes(view.FirstVisibleColumn), 0, Data, 10, 4);
        Array.Copy(BitConverter.GetBytes(view.GetTabColorIndex()), 0, Data, 14, 4);
        // The ushort cast keeps only the low 16 bits, so a zoom of 70000 would be stored as 4464.
        Array.Copy(BitConverter.GetBytes((ushort)view.GetZoom()), 0, Data, 18, 2);

        Data[20] = 100;
        Data[22] = 60;
        Data[24] = 100;

        // The four bytes at offset 26 end exactly at the array's 30-byte length.
        Array.Copy(BitConverter.GetBytes(view.TopRow), 0, Data, 26, 4);
    }
}
