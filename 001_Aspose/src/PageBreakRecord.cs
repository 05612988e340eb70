/// <summary>
/// Builds record type 394 with an 8-byte body that repeats the vertical page-break count as two
/// 4-byte integers in BitConverter's platform byte order.
/// </summary>
internal sealed class PageBreakRecord : RecordBase
{
    internal PageBreakRecord(Aspose.Cells.VerticalPageBreakCollection breaks)
    {
        this.RecordType = 394;
        this.Data = new byte[8];
        System.Array.Copy(System.BitConverter.GetBytes(breaks.Count), 0, this.Data, 0, 4);
        System.Array.Copy(System.BitConverter.GetBytes(breaks.Count), 0, this.Data, 4, 4);
    }
}
