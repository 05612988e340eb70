/// <summary>
/// Builds record type 147 from a worksheet. WriteSheetProperties sizes Data from the code name and
/// packs the sheet kind and outline settings into bytes 0 and 1. It then writes the tab color at
/// offset 3, fills bytes 11 to 18 with 0xFF, and writes the code name from offset 19.
/// </summary>
internal sealed class WorksheetPropertiesRecord : RecordBase
{
    internal WorksheetPropertiesRecord()
    {
        this.RecordType = 147;
    }

    internal void WriteSheetProperties(global::Aspose.Cells.Worksheet sheet)
    {
        string codeName = sheet.SheetCodeName;
        // The record has 23 fixed bytes plus 2 per code-name character, so a 6-character code name
        // gives 35 bytes.
        int num = 23;
        bool flag = codeName != null;
        if (flag)
        {
            num += codeName.Length * 2;
        }
        this.Data = new byte[num];
        // Byte 0 starts at 9 and adds 16 for a dialog sheet, 64 for summary rows below and 128 for
        // summary columns to the right. A dialog sheet with summary rows below gives 89.
        int num2 = 9;
        bool flag2 = sheet.Type == global::Aspose.Cells.SheetType.Dialog;
        if (flag2)
        {
            num2 |= 16;
        }
        bool summaryRowBelow = sheet.OutlineSettings.IsSummaryRowBelow;
        if (summaryRowBelow)
        {
            num2 |= 64;
        }
        bool summaryColumnRight = sheet.OutlineSettings.IsSummaryColumnRight;
        if (summaryColumnRight)
        {
            num2 |= 128;
        }
        this.Data[0] = (byte)num2;
        num2 = 0;
        // Byte 1 gets 1 when the page setup doesn't use percent scale and 4 when IsOutlineShown is
        // true. Byte 2 stays as allocated.
        bool flag3 = !sheet.GetPageSetup().IsPercentScale;
        if (flag3)
        {
            num2 |= 1;
        }
        bool isOutlineShown = sheet.IsOutlineShown;
        if (isOutlineShown)
        {
            num2 |= 4;
        }
        this.Data[1] = (byte)num2;
        RecordBase.WriteColor(this.Data, 3, sheet.TabColorValue, 64, sheet.GetTabColorIndex());
        for (int i = 11; i <= 18; i++)
        {
            this.Data[i] = byte.MaxValue;
        }
        int destIndex = 19;
        destIndex = BinaryRecordCodec.WriteEmptyableString(this.Data, destIndex, codeName);
    }
}
