/// <summary>
/// Builds a fixed 16-byte record under tag 2057: constant bytes are filled first, then a sheet-type
/// code goes into bytes 2 and 3. The sheet-type constructor also sets byte 13 to 3 for charts and 4
/// otherwise, and the parameterless constructor writes 5 into byte 2.
/// </summary>
internal sealed class BiffHeaderRecord : TaggedBlock
{
    internal BiffHeaderRecord(Aspose.Cells.SheetType sheetType)
    {
        // Initialize has to run first because it allocates Data, which SetSheetType and the byte
        // 13 write index into.
        Initialize();
        SetSheetType(sheetType);
        if (sheetType == Aspose.Cells.SheetType.Chart)
        {
            Data[13] = 3;
        }
        else
        {
            Data[13] = 4;
        }
    }

    internal BiffHeaderRecord()
    {
        Initialize();
        Data[2] = 5;
        Data[3] = 0;
    }

    private void Initialize()
    {
        SetTag((short)2057);
        base.SetSize((short)16);
        Data = new byte[16];
        Data[1] = 6;
        Data[4] = 124;
        Data[5] = 32;
        Data[6] = 205;
        Data[7] = 7;
        Data[8] = 201;
        Data[9] = 192;
        Data[12] = 6;
        Data[13] = 4;
    }

    private void SetSheetType(Aspose.Cells.SheetType sheetType)
    {
        switch (sheetType)
        {
            case Aspose.Cells.SheetType.Chart:
                Data[2] = 32;
                Data[3] = 0;
                break;
            case Aspose.Cells.SheetType.BIFF4Macro:
            case Aspose.Cells.SheetType.InternationalMacro:
                Data[2] = 64;
                Data[3] = 0;
                break;
            case Aspose.Cells.SheetType.Worksheet:
            case Aspose.Cells.SheetType.Dialog:
                Data[2] = 16;
                Data[3] = 0;
                break;
            default:
                Data[2] = 16;
                Data[3] = 0;
                break;
        }
    }

    /// <summary>
    /// Unlike the base SetSize, this writes value into the payload itself. It puts BitConverter's
    /// four bytes, in platform byte order, at offsets 12 to 15, replacing bytes 12 and 13.
    /// </summary>
    internal void SetSize(int value)
    {
        System.Array.Copy((System.Array)System.BitConverter.GetBytes(value), 0, (System.Array)Data, 12, 4);
    }
}
